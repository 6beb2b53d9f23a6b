/*
 * Serializable ID and name pair whose ToString returns the name, so controls that call ToString
 * show it.
 */
using System;

namespace Valnoria.LightRidge.BusinessObjects
{
    [Serializable()]
    public class MasterPlantItem
    {
        private string _id;
        private string _name;

        public MasterPlantItem()
        {
        }

        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public string Name
        {
            set { _name = value; }
            get { return _name; }            
        }
        public override string ToString()
        {
            // Returns null when Name was never set.
            return _name;
        }
    }
}
