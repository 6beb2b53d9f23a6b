/*
 * Stores a control's name, size, position and dock style as a plain object for XmlSerializer. Each
 * public property reads and writes one private field with no checks, so the serializer can
 * round-trip every value under the grid-setting namespace.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Valnoria.LightRidge.PEAdvisor
{
    [XmlType(Namespace = "urn:xmlns:Valnoria-com:BELLATORGridSetting")]
    public class OtherControl
    {
        #region private

        private int _width;
        private int _height;
        private string _controlName;
        private DockStyle _dock = DockStyle.None;
        /// <summary>
        /// Both coordinates start at -1 rather than 0, so an instance whose position was never
        /// assigned can be told apart from one placed at the origin.
        /// </summary>
        private float _locationX = -1;
        private float _locationY = -1;
        #endregion

        #region public

        public string ControlName
        {
            get { return _controlName; }
            set { _controlName = value; }
        }
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }
        public int Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public float LocationX
        {
            get { return _locationX; }
            set { _locationX = value; }
        }

        public float LocationY
        {
            get { return _locationY; }
            set { _locationY = value; }
        }
        #endregion

        public DockStyle Dock
        {
            get { return _dock; }
            set { _dock = value; }
        }
    }
}
