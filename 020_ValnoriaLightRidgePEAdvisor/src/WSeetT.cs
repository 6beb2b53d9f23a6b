/*
 * Describes a grid's saved layout for XmlSerializer: a name plus arrays of column settings, sort
 * order and record filters, together with each sorted column's direction.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using Syncfusion.Grouping;

namespace Valnoria.LightRidge.PEAdvisor
{
    [XmlType(Namespace = "urn:xmlns:Valnoria-com:BELLATORGridSetting")]
    public class Grid
    {
        #region Private

        private string _gridName;

        #endregion

        #region Public

        public string GridName
        {
            get { return _gridName; }
            set { _gridName = value; }
        }

        #endregion

        /// <summary>
        /// XmlElement on an array writes each item as its own Columns element directly inside Grid,
        /// with no wrapping list element; a null array writes nothing.
        /// </summary>
        [XmlElement("Columns")]
        public Columns[] GridColumns;

        [XmlElement("SortedColumns")]
        public SortedColumns[] GridSortedColumns;

        [XmlElement("Filters")]
        public RecordFilterDescriptor[] Filter;
    }

    [XmlType]
    public class SortedColumns
    {
        private string _name;
        public ListSortDirection SortDirection;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
