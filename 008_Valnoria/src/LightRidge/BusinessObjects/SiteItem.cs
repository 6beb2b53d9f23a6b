/*
 * Serializable ID and name pair for a site item, with a PlantItemType. ToString returns the name,
 * so a list control that uses ToString shows it.
 */
using System;
using Fenvevel.Utils;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    [Serializable()]
    public class SiteItem
    {
        private string _id;
        private string _name;
        private PlantItemType _siteItemType;

        public SiteItem()
        {
        }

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
        /// XmlSerializer skips this property, so an item read back from XML has the default
        /// PlantItemType.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]     
        public PlantItemType SiteItemType
        {
            set { _siteItemType = value; }
            get { return _siteItemType; }
        }
    }
}
