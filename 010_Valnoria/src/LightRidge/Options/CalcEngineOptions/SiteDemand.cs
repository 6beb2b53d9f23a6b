/*
 * Describes one site demand entry: a name, a value kept as text, a selection flag and a Parent
 * reference. SiteDemands points Parent at itself while the item is in that list, and sets it back
 * to null once the item leaves.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel;

namespace Valnoria.LightRidge.Options.CalcEngineOptions
{
    [Serializable]
    public class SiteDemand
    {
        #region constructors
        public SiteDemand()
        { }
        #endregion

        #region private fields
        private string _name = "";
        private string _theValue = "";
        private bool _selected = false;
        /// <summary>
        /// Null while the item is in no SiteDemands list; inserting it into another list overwrites
        /// the reference.
        /// </summary>
        private object _parent = null;
        #endregion

        #region public properties
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }

        public string TheValue
        {
            set { _theValue = value; }
            get { return _theValue; }
        }

        public bool Selected
        {
            set { _selected = value; }
            get { return _selected; }
        }


        [XmlIgnoreAttribute, Browsable(false)] // <-- No XML serialize, no Object Explorer
        public object Parent
        {
            set { _parent = value; }
            get { return _parent; }
        }

        #endregion


    }


  
}
