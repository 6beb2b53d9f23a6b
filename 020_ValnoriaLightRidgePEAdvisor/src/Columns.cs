using System.Xml.Serialization;

namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// A saved grid column: its name, width and header text, kept in Grid.GridColumns.
    /// </summary>
    [XmlType]
    public class Columns
    {
        private string _name;
        private int _width;
        private string _header;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public string Header
        {
            get { return _header; }
            set { _header = value; }
        }
    }
}
