/*
 * Serializable holder for a link's ID, name and integer type. ToString returns the name, so list
 * controls that use ToString show it. The LinkType constants list the values used in LinkTypeID.
 */
using System;

namespace Valnoria.LightRidge.BusinessObjects
{
    [Serializable()]
    public class GraphicalLink
    {
        private string _id;
        private string _name;
        private int _linkTypeID;

        public GraphicalLink()
        { }       

        public override string ToString()
        {
            return _name;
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
        /// <summary>
        /// The values of LinkTypeID: what kind of view the link opens.
        /// </summary>
        public static class LinkType
        {
            public const int VIEW = 1;
            public const int QUERY = 2;
            public const int UNIFIEDVIEW = 3;
            public const int COMPOSITEVIEW = 4;
            public const int EXCELVIEW = 5;
            public const int MULTITREND = 6;
        }

        /// <summary>
        /// This is a plain int: any value is accepted and none is checked against LinkType.
        /// </summary>
        public int LinkTypeID
        {
            get { return _linkTypeID; }
            set { _linkTypeID = value; }
        }
    
    }
}
