/*
 * Holds the per-grid bookkeeping a grid view works with: lists for sort managers, headers, rows
 * and columns, a binding manager, a header text, a unit table, and a map from property value ID to
 * cell address. The two handlers take a property value as sender. Each turns the sender's ID into
 * a row and column through PropValueCellAddress and re-raises the change as a ColorEventArgs from
 * this manager. That map must therefore hold an entry for every value whose colour events are
 * wired here before any change fires.
 */
using System.Collections;

using Valnoria.Utils;

using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor.CommonViews
{
    public class GridControlManager
    {
        private ArrayList _sortManagerList = new ArrayList();
        private ArrayList _colHeaderCellList = new ArrayList();
        private ArrayList _rowHeader = new ArrayList();
        private ArrayList _colHeader = new ArrayList();
        private ArrayList _rowList = new ArrayList();
        private ArrayList _colList = new ArrayList();
        private BELLATORBindingManager _bindingManager = new BELLATORBindingManager();
        private string _headerText = null;
       
        private Hashtable _uiUOMHash = new Hashtable();
        /// <summary>
        /// Keyed by IPropertyValue.GetID() and valued with GridCellAddress; both colour handlers
        /// look the sender up here.
        /// </summary>
        private Hashtable _propValueCellAddress = new Hashtable();

        public GridControlManager()
        {
            

        }

        #region properties

        public ArrayList SortManagerList
        {
            get
            {
                return _sortManagerList;
            }
            set
            {
                _sortManagerList = value;
            }
        }

        public ArrayList RowHeader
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

        public ArrayList ColHeader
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

        public ArrayList RowList
        {
            get
            {
                return _rowList;
            }
            set
            {
                _rowList = value;
            }
        }

        public ArrayList ColList
        {
            get
            {
                return _colList;
            }
            set
            {
                _colList = value;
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


        #endregion


        #region ForeColorChanged

        public delegate void ForeColorChangesDel(object sender, ColorEventArgs e);

        public event ForeColorChangesDel ForeColorChanged;

        /// <summary>
        /// Resolves the sender to its cell and raises ForeColorChanged with this manager as sender,
        /// while the original property value travels in args.PropValueObj. If the sender is not an
        /// IPropertyValue, or its ID has no address, a NullReferenceException follows on refValue
        /// or cellAddress.
        /// </summary>
        public void ForeColorChangedHandler(object sender, System.EventArgs e)
        {
            IPropertyValue refValue = sender as IPropertyValue;
            
            string key = refValue.GetID();

            GridCellAddress cellAddress = PropValueCellAddress[key] as GridCellAddress;

            ColorEventArgs args = new ColorEventArgs();
            args.PropValueObj = refValue;
            args.Row = cellAddress.Row;
            args.Col = cellAddress.Col;

            // This check makes a colour change with no subscribers a no-op instead of a call
            // through a null delegate.
            if (ForeColorChanged != null)
                ForeColorChanged(this, args);
        }
        #endregion

        #region BackColorChanged

        public delegate void BackColorChangesDel(object sender, ColorEventArgs e);

        public event BackColorChangesDel BackColorChanged;

        /// <summary>
        /// Does the same lookup as ForeColorChangedHandler but raises BackColorChanged. Both
        /// handlers share PropValueCellAddress, so one registered cell serves both events.
        /// </summary>
        public void BackColorChangedHandler(object sender, System.EventArgs e)
        {
            IPropertyValue refValue = sender as IPropertyValue;

            string key = refValue.GetID();
            GridCellAddress cellAddress = PropValueCellAddress[key] as GridCellAddress;

            ColorEventArgs args = new ColorEventArgs();
            args.PropValueObj = refValue;
            args.Row = cellAddress.Row;
            args.Col = cellAddress.Col;

            if (BackColorChanged != null)
                BackColorChanged(this, args);
        }
        #endregion 



    }
}
