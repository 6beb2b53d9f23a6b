/*
 * Holds the shared state of a grid screen and turns change notifications from property values into
 * events addressed to one grid cell. The three handlers look up a cell in PropValueCellAddress,
 * using the ID of the changed property value as the key. Each then raises a color or flag event
 * whose ColorEventArgs carries the value and that cell's row and column. The tracking handler is
 * different: it receives a property and repeats this for every project mode that has a value for
 * it. PropValueCellAddress therefore has to be filled before any handler runs, keyed by GetID()
 * with GridCellAddress entries. The other properties expose grid data, headers, a unit hash, sort
 * managers and a binding manager as settable members that this class does not fill itself.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid.Grouping;

using Valnoria.LightRidge.BusinessObjects;
using System.Xml.Serialization;

using Syncfusion.Windows.Forms.Grid;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;

using Valnoria.LightRidge.PEAdvisor.DataStore;


namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
    public class GridControlManager
    {
        //-------------------------------------------------------------
        //----------DECLARATIONS---------------------------------------
        //-------------------------------------------------------------
        #region Variable_Decalarations
        private ArrayList _sortManagerList = new ArrayList();
        private System.Collections.Hashtable _uiUOMHash = new System.Collections.Hashtable();
        /// <summary>
        /// Starts null, so any reader of GridData has to handle the unset case until a caller
        /// assigns the array.
        /// </summary>
        private object[,] _gridData;
        private ArrayList _colHeaderCellList = new ArrayList();
        private string _headerText;
        private BELLATORBindingManager _bindingManager = new BELLATORBindingManager();
        private System.Collections.Hashtable _rowHeader = new System.Collections.Hashtable();
        private System.Collections.Hashtable _colHeader = new System.Collections.Hashtable();
        /// <summary>
        /// Keyed by the string from IPropertyValue.GetID(), with a GridCellAddress as each value;
        /// every handler below finds its event's row and column through this table.
        /// </summary>
        private System.Collections.Hashtable _propValueCellAddress = new System.Collections.Hashtable();

        /// <summary>
        /// All four delegates share one signature, so one subscriber method can handle any of the
        /// color or flag events with the same ColorEventArgs.
        /// </summary>
        public delegate  void BackColorChangesDel(object sender, ColorEventArgs e);
        public delegate void ForeColorChangesDel(object sender, ColorEventArgs e);
        public delegate void IsTrackChangesDel(object sender, ColorEventArgs e);
        public delegate void IsTrendedChangesDel(object sender, ColorEventArgs e);
       

        public event ForeColorChangesDel ForeColorChanged;
        public event BackColorChangesDel BackColorChanged;
        public event IsTrackChangesDel IsTrackChanged;
        public event IsTrendedChangesDel IsTrendedChanged;
        #endregion
        //-------------------------------------------------------------
        //--------CONSTRUCTOR ------------------------------------------
        //-------------------------------------------------------------
        #region CONTRUCTORS

        public GridControlManager()
        { 
        }
        #endregion

        //-------------------------------------------------------------
        //-----EVENT LISTENER----------------------------------------
        //-------------------------------------------------------------
        #region LISTENER_METHODS

        public void ForeColorChangedHandler(object sender, EventArgs e)
        {

            // The sender is treated as the changed property value; its ID is the key into
            // PropValueCellAddress.
            IPropertyValue propValueObj = sender as IPropertyValue;
            string id = propValueObj.GetID();
            GridCellAddress cellAddress = PropValueCellAddress[id] as GridCellAddress;

            // A new args object is built for each notification, holding the value and its cell so
            // a subscriber can update just that cell.
            ColorEventArgs cEvent = new ColorEventArgs();
            cEvent.PropValueObj = propValueObj;
            cEvent.Row = cellAddress.Row;
            cEvent.Col = cellAddress.Col;

            // When no subscriber is attached the event is simply not raised.
            if (ForeColorChanged != null)
                ForeColorChanged(this, cEvent);
           
        }

        public void BackColorChangedHandler(object sender, EventArgs e)
        {
            IPropertyValue propValueObj = sender as IPropertyValue;
            string id = propValueObj.GetID();
            GridCellAddress cellAddress = PropValueCellAddress[id] as GridCellAddress;

            ColorEventArgs cEvent = new ColorEventArgs();
            cEvent.PropValueObj = propValueObj;
            cEvent.Row = cellAddress.Row;
            cEvent.Col = cellAddress.Col;

            // Same lookup and args as the foreground handler, but only BackColorChanged is raised.
            if (BackColorChanged != null)
                BackColorChanged(this, cEvent);
           
        }

        public void IsTrackChangedHandler(object sender, EventArgs e)
        {
            
            // Here the sender is a property, not a value, so one change to its tracking reaches
            // the cell of every mode that holds a value for it.
            IProperty propObj = sender as IProperty;

            // Walks all project modes; a mode with no value for this property is skipped by the
            // null check below.
            foreach (BELLATORMode modeObj in BELLATORModel.ProjectModes)
            {
                IPropertyValue propValueObj = propObj.GetPropertyValueForMode(modeObj.ModeId) as IPropertyValue;
                if (propValueObj != null)
                {
                    string id = propValueObj.GetID();
                    GridCellAddress cellAddress = PropValueCellAddress[id] as GridCellAddress;

                    ColorEventArgs cEvent = new ColorEventArgs();
                    cEvent.PropValueObj = propValueObj;
                    cEvent.Row = cellAddress.Row;
                    cEvent.Col = cellAddress.Col;

                    // Both flags are read from the property itself, so the event for every mode
                    // carries the same tracked and trended values.
                    cEvent.IsRecordedValue = propObj.GetIsTrackedValue();
                    cEvent.IsTrendedValue = propObj.GetTrended();

                    // Each mode raises both events in turn, IsTrackChanged first, using one shared
                    // args object; with three modes holding values, subscribers receive six calls
                    // in total.
                    if (IsTrackChanged != null)
                        IsTrackChanged(this, cEvent);

                    if (IsTrendedChanged != null)
                        IsTrendedChanged(this, cEvent);
                }
            }
        }

        #endregion
        //-------------------------------------------------------------
        //--------PROPERTIES-------------------------------------------
        //-------------------------------------------------------------
        #region PUBLIC_PROPERTIES

        public ArrayList SortManagerList
        {
            get { return _sortManagerList; }
            // Setters replace the whole collection instead of copying into it, so code that keeps
            // the old reference no longer sees what this manager holds.
            set { _sortManagerList = value; }
        }

        public System.Collections.Hashtable UIUOMHash
        {
            get { return _uiUOMHash; }
            set { _uiUOMHash = value; }
        }

        public object[,] GridData
        {
            get { return _gridData; }
            set { _gridData = value; }
        }

        public ArrayList ColHeaderCellList
        {
            get { return _colHeaderCellList; }
            set { _colHeaderCellList = value; }
        }

        public BELLATORBindingManager BindingManager
        {
            get { return _bindingManager; }
            set { _bindingManager = value; }
        }

        public System.Collections.Hashtable RowHeader
        {
            get { return _rowHeader; }
            set { _rowHeader = value; }
        }

        public System.Collections.Hashtable ColHeader
        {
            get { return _colHeader; }
            set { _colHeader = value; }
        }

        public System.Collections.Hashtable PropValueCellAddress
        {
            // The handlers read this table through the property on each call, so replacing it
            // changes where every later notification looks up its cell.
            get { return _propValueCellAddress; }
            set { _propValueCellAddress = value; }
        }

       

        public string HeaderText
        {
            // Starts null and is never set inside this class.
            get { return _headerText; }
            set { _headerText = value; }
        }

        #endregion
    }
}
