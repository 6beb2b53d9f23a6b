/*
 * Defines plain data holders. A column header pairs an ID string with a Type. An
 * XmlSerializer-mapped tree has an ExcelMap root holding repeated Entry elements, each with a name
 * and repeated Columns elements that each pair a Source string with a Target string.
 */
using System;


using System.Xml;
using System.Xml.Serialization;
using System.Web.Services;
using Valnoria.Utils.MessageLogger;





namespace Valnoria.LightRidge.PEAdvisor
{
    public class ColomnHeaderInfo
    {
        String _id;
        Type _objectType;
        public ColomnHeaderInfo()
        {

        }
       
        public string ID
        {
            get { return _id; }
            set { this._id = value; }
        }
        public Type ObjectType
        {
            get { return _objectType; }
            set { this._objectType = value; }
        }
    }
    [XmlType(Namespace = "urn:xmlns:Valnoria-com:ExcelMap")]
    [XmlRoot("ExcelMap", Namespace = "urn:xmlns:Valnoria-com:ExcelMap", IsNullable = false)]
    public class ExcelMap
    {

        /// <summary>
        /// Each Entry element directly under the root becomes one item of this array, in document
        /// order, with no wrapper element around them.
        /// </summary>
        [XmlElement("Entry")]
        public Entry[] mapInstance;
        
        
    }
  
    [XmlType(Namespace = "urn:xmlns:Valnoria-com:ExcelMap")]

    public class Entry
    {
        string _entryName;
        /// <summary>
        /// Each Columns element inside an Entry becomes one item here, also without a wrapper
        /// element.
        /// </summary>
        [XmlElement("Columns")]
        public nColumns[] EntryColumns;
        public string EntryName
        {
            get
            {
                return _entryName;
            }
            set
            {
                _entryName = value;
            }
        }
    }
    /// <summary>
    /// XmlType with no arguments keeps the default type name; Source and Target are public
    /// read/write properties, so XmlSerializer maps them as child elements.
    /// </summary>
    [XmlType()]
    public class nColumns
    {

        string _source;
        string _target;


        public string Source
        {
            get
            {
                return _source;
            }
            set
            {
                _source = value;
            }
        }
        public string Target
        {
            get
            {
                return _target;
            }
            set
            {
                _target = value;
            }
        }
    }
}
