/*
 * Holds the state a group-properties grid is built from and turns color changes on property values
 * into grid-cell events. PropValueCellAddress maps each property value's ID to its
 * GridCellAddress. Each handler takes its sender as an IPropertyValue, looks up that value's cell
 * by ID, and raises ForeColorChanged or BackColorChanged with the value and its row and column.
 * The header lists, header tables, IDs, header text, UOM table and binding manager are plain
 * settable properties that this class itself never reads.
 */
#region Namespaces

using System;
using System.Collections;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.XlsIO;

#endregion

namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{

    public class GridGroupPropertiesManager
    {
        #region Attributes

        /// <summary>
        /// The lists and tables start empty rather than null, but their setters accept any
        /// replacement, including null.
        /// </summary>
        private ArrayList _rowHeaderCellList = new ArrayList();
        private ArrayList _colHeaderCellList = new ArrayList();
        private string _qualifierID;
        private string _propertyType;
        private string _siteCompID;

        private string _headerText;

        /// <summary>
        /// Created here so BindingManager is non-null until a caller assigns another one.
        /// </summary>
        private BELLATORBindingManager _bindingManager = new BELLATORBindingManager();
        private Hashtable _rowHeader = new Hashtable();
        private Hashtable _colHeader = new Hashtable();
        /// <summary>
        /// Keyed by the string from IPropertyValue.GetID(). Each value should be a GridCellAddress,
        /// since both color handlers cast entries to that type.
        /// </summary>
        private Hashtable _propValueCellAddress = new Hashtable();
        private Hashtable _uiUOMHash = new Hashtable();

        #endregion

        #region Constructors
        public GridGroupPropertiesManager()
        {
        }
        #endregion

        #region Properties
        public ArrayList RowHeaderCellList
        {
            get
            {
                return _rowHeaderCellList;
            }
            set
            {
                _rowHeaderCellList = value;
            }
        }

        public ArrayList ColHeaderCellList
        {
            get
            {
                return _colHeaderCellList;
            }
            set
            {
                _colHeaderCellList = value;
            }
        }

        public BELLATORBindingManager BindingManager
        {
            get
            {
                return _bindingManager;
            }
            set
            {
                _bindingManager = value;
            }
        }

        public Hashtable RowHeader
        {
            get
            {
                return _rowHeader;
            }
            set
            {
                _rowHeader = value;
            }
        }

        public Hashtable ColHeader
        {
            get
            {
                return _colHeader;
            }
            set
            {
                _colHeader = value;
            }
        }

        public string QualifierID
        {
            get
            {
                return _qualifierID;
            }
            set
            {
                _qualifierID = value;
            }
        }

        public string SiteComponentID
        {
            get
            {
                return _siteCompID;
            }
            set
            {
                _siteCompID = value;
            }
        }

        public string PropertyType
        {
            get 
            { 
                return _propertyType; 
            }
            set 
            { 
                _propertyType = value; 
            }
        }

        /// <summary>
        /// The handlers read the field each time they run, so replacing this table changes which
        /// cells later color events report.
        /// </summary>
        public Hashtable PropValueCellAddress
        {
            get
            {
                return _propValueCellAddress;
            }
            set
            {
                _propValueCellAddress = value;
            }
        }

        public Hashtable UIUOMHash
        {
            get
            {
                return _uiUOMHash;
            }
            set
            { 
                _uiUOMHash = value; 
            }
        }

        public string HeaderText
        {
            get
            {
                return _headerText;
            }
            set
            {
                _headerText = value;
            } 
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// The sender must be an IPropertyValue whose ID is already a key in PropValueCellAddress.
        /// With any other sender the 'as' cast gives null and GetID throws. With an unmapped ID the
        /// lookup gives null and reading Row throws. The EventArgs argument is not used.
        /// </summary>
        public void ForeColorChangedHandler(object sender, System.EventArgs e)
        {
            Valnoria.LightRidge.BusinessObjects.IPropertyValue PropValueObj = sender as Valnoria.LightRidge.BusinessObjects.IPropertyValue;
            string key = PropValueObj.GetID();

            GridCellAddress gridCellAddress = _propValueCellAddress[key] as GridCellAddress;

            ColorEventArgs mEvent = new ColorEventArgs();

            mEvent.PropValueObj = PropValueObj;
            // Row and Col are copied into the event at this moment, so subscribers get the cell as
            // mapped when the change was handled.
            mEvent.Row = gridCellAddress.Row;
            mEvent.Col = gridCellAddress.Col;

            // With no subscribers the lookup still runs but nothing is raised, and the null check
            // keeps an empty event from being invoked.
            if(ForeColorChanged!=null)
                // Invokes the delegates. 
                ForeColorChanged(this, mEvent);  
        }

        /// <summary>
        /// Works step for step like ForeColorChangedHandler, with the same preconditions on the
        /// sender and the table, but raises BackColorChanged.
        /// </summary>
        public void BackColorChangedHandler(object sender, System.EventArgs e)
        {
            Valnoria.LightRidge.BusinessObjects.IPropertyValue PropValueObj = sender as Valnoria.LightRidge.BusinessObjects.IPropertyValue;
            string key = PropValueObj.GetID();

            GridCellAddress gridCellAddress = _propValueCellAddress[key] as GridCellAddress;

            ColorEventArgs mEvent = new ColorEventArgs();

            mEvent.PropValueObj = PropValueObj;
            mEvent.Row = gridCellAddress.Row;
            mEvent.Col = gridCellAddress.Col;

            if (BackColorChanged != null)
                // Invokes the delegates. 
                BackColorChanged(this, mEvent);  
        }
        #endregion

        #region Events
        // Declare the delegates to the event.
        public delegate void ForeColorChangesDel( object sender, ColorEventArgs e);
        public delegate void BackColorChangesDel( object sender, ColorEventArgs e);

        // Declare the event.
        public event ForeColorChangesDel ForeColorChanged;
        /// <summary>
        /// Both events pass this manager as the sender, not the property value; the value itself
        /// travels in ColorEventArgs.PropValueObj.
        /// </summary>
        public event BackColorChangesDel BackColorChanged;
        #endregion
    }
}
