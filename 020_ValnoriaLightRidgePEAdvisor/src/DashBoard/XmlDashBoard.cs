using System;

namespace Valnoria.LightRidge.PEAdvisor.DashBoard
{
    /// <summary>
    /// The dashboard layout the wizard builds and saves as XML: its name, a grid of Rows x Cols
    /// and one Cell per grid position, row by row.
    /// </summary>
    [Serializable()]
    public class XmlDashBoard
    {
        private string _name;
        private int _rows;
        private int _cols;
        private Cell[] _cells;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int Rows
        {
            get { return _rows; }
            set { _rows = value; }
        }

        public int Cols
        {
            get { return _cols; }
            set { _cols = value; }
        }

        public Cell[] Cells
        {
            get { return _cells; }
            set { _cells = value; }
        }
    }

    /// <summary>
    /// One position of the dashboard: the control type shown there, what it is bound to, its
    /// limits and size.
    /// </summary>
    [Serializable()]
    public class Cell
    {
        private string _controlName;
        private BindingInfo _bindInfo = new BindingInfo();
        private string _maxLimit;
        private string _minLimit;
        private float _height;
        private float _width;

        public string ControlName
        {
            get { return _controlName; }
            set { _controlName = value; }
        }

        public BindingInfo BindInfo
        {
            get { return _bindInfo; }
            set { _bindInfo = value; }
        }

        public string MaxLimit
        {
            get { return _maxLimit; }
            set { _maxLimit = value; }
        }

        public string MinLimit
        {
            get { return _minLimit; }
            set { _minLimit = value; }
        }

        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public float Width
        {
            get { return _width; }
            set { _width = value; }
        }
    }

    /// <summary>
    /// The properties of a dashboard control as the property form edits them.
    /// </summary>
    public class ControlProperties
    {
        private string _maxValue;
        private string _minValue;
        private float _height;
        private float _width;
        private string _mode;
        private string _sourceItem;
        private string _attributeName;

        public string MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        public string MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public float Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public string Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        public string SourceItem
        {
            get { return _sourceItem; }
            set { _sourceItem = value; }
        }

        public string AttributeName
        {
            get { return _attributeName; }
            set { _attributeName = value; }
        }
    }

    /// <summary>
    /// Carries the edited control properties when the property form closes.
    /// </summary>
    public class ControlPropertiesEventArgs : EventArgs
    {
        private ControlProperties _ctrlProperties;

        public ControlProperties CtrlProperties
        {
            get { return _ctrlProperties; }
            set { _ctrlProperties = value; }
        }
    }
}
