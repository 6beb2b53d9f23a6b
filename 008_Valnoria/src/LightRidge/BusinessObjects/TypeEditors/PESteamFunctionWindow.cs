/*
 * Dialog for building a formula around one public method of the MXSTEAMALib steam object: it binds
 * each input to a model value or a constant, evaluates the formula and returns it to the parent
 * FormulaWindow as a parameter. The constructor lists the callable methods and the formulas the
 * parent already holds. Load reads the hashtable in BELLATORFormulaDataStore.DataSource, ticks
 * modes and builds the model tree. Ticked modes in modesHash decide which value nodes exist, and
 * objectIDNodeMap leads grid rows back to them. Edits go to a cloned param list bound to the grid;
 * Save writes it into PESteamFormula, registers it, then creates or updates the parent's param.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;
using System.Reflection;
using MXSTEAMALib;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Globals.Enums;
using TreeNodeSorter = Valnoria.LightRidge.PEAdvisor.TreeNodeSorter;


namespace Valnoria.LightRidge.BusinessObjects.TypeEditors
{
    /// <summary>
    /// A form opened for one parent formula and its FormulaWindow. Both must be passed in, because
    /// saving adds params to the window's localCopyOfParams and stamps them with the formula's ID.
    /// </summary>
    public class PESteamFunctionWindow : System.Windows.Forms.Form
    {
        #region Vriables declaration

        /// <summary>
        /// COM steam object created when the function list is filled. Every evaluation passes it,
        /// together with a MethodInfo from peFunctionMethodHash, to PESteamFunctionCalculation.
        /// </summary>
        MXSTEAMALib.MXSteam mxSteamObj;
        /// <summary>
        /// Working param list for the formula being edited. Load and the existing-formula combo
        /// clone it from PESteamFormula.Params and bind it to gridFormulaParams. The two add
        /// buttons append to it, Evaluate reads it, and SavePeSteamFormulaLocaly assigns it back to
        /// the formula. It stays null when no formula was set before Load.
        /// </summary>
        private LRRPESteamFormulaParams localCopyOfPESteamParams;
        /// <summary>
        /// Maps a method name to its MethodInfo. Only the first method found under a name is
        /// stored, while the function combo gets one entry per method found, so overloads share one
        /// MethodInfo.
        /// </summary>
        private System.Collections.Hashtable peFunctionMethodHash = new System.Collections.Hashtable();
        /// <summary>
        /// Hashtable taken from BELLATORFormulaDataStore.DataSource, with integer keys. Entry 0 is
        /// the root collection, entry 1 the root label for historian data and entry 6 optional
        /// lookup qualifiers. The tree code reads other entries by index and calls ToString() on
        /// them to get the name of the child-collection property for the next level. Entries of
        /// type BELLATORAggregates are found by scanning.
        /// </summary>
        private System.Collections.Hashtable htdataSource = new System.Collections.Hashtable();
        /// <summary>
        /// Root collection, entry 0 of htdataSource. Its ItemType decides between historian tags
        /// and site data in both tree builders and in SavePeSteamFormulaLocaly.
        /// </summary>
        private Valnoria.BusinessObjects.CustomCollection dataSource = null;
        /// <summary>
        /// ID of the constant param picked in the grid. While it is set, the constant Add button
        /// overwrites that param instead of appending. The button itself, and selecting a
        /// non-constant row, reset it to null.
        /// </summary>
        private string _selectedParamID;
        /// <summary>
        /// PE-steam params of the parent formula, read once in the constructor. It becomes the
        /// existing-formula combo's data source, its count seeds the numbering of new PEPARAM
        /// names, and SavePeSteamFormulas appends to it.
        /// </summary>
        BELLATORFormulaParams _fParams;

        private BELLATORFormula perentFormula;
        /// <summary>
        /// These defaults are replaced in Load by the model's modes and qualifiers. The lookup
        /// qualifiers are replaced by entry 6 of htdataSource when it exists. ChildTree and
        /// btnSelectObj_Click read the replaced ones.
        /// </summary>
        private BELLATORModes _bellatorModes = new BELLATORModes();
        private BELLATORQualifiers _bellatorQualifiers = new BELLATORQualifiers();
        private BELLATORLookUpQualifiers _bellatorLkupQualifiers = new BELLATORLookUpQualifiers();
        private BELLATORSiteComponents siteComponents = new BELLATORSiteComponents();
        private BELLATORSiteComponentProperties siteComponentProps = new BELLATORSiteComponentProperties();

        /// <summary>
        /// Leaf node currently chosen as a parameter source, painted blue. trvModel_AfterSelect
        /// sets it to null when a node with children is selected, and btnSelectObj_Click reads its
        /// Tag and FullPath.
        /// </summary>
        private System.Windows.Forms.TreeNode prevSelNode = null;

        private System.Windows.Forms.TreeNode parentSelNode = null;

        /// <summary>
        /// Maps a lookup key to the tree node built for it, so a grid row can select its source
        /// node. Keys for site component and aggregate property values are ID plus mode ID. Grouped
        /// values use group property ID plus lookup property ID plus qualifier ID plus mode ID,
        /// historian tags use HistTagUID, and other levels use the raw ID object. The map is
        /// cleared whenever the tree is rebuilt.
        /// </summary>
        private Dictionary<object, System.Windows.Forms.TreeNode> objectIDNodeMap = new Dictionary<object, System.Windows.Forms.TreeNode>();
        /// <summary>
        /// Mode ID to mode name for the ticked modes. ChildTree adds a value node only when the
        /// value's ModeID is a key here, and the name becomes the node text after ' -'.
        /// </summary>
        private Dictionary<object, string> modesHash = new Dictionary<object, string>();
        private BELLATORChildModel _bellatorChildModel = new BELLATORChildModel();        
        private System.Collections.ArrayList _peSteamFormulas = new System.Collections.ArrayList();
        /// <summary>
        /// Formulas already in the model collection and represented by a parent param, keyed by
        /// formula ID. It is filled from the parent's params in the constructor and by
        /// SavePeSteamFormulas. It decides both whether a formula is added to the model and whether
        /// a new parent param is made.
        /// </summary>
        private Dictionary<string, LRRPESteamFormula> _createdPESteamFormulas = new Dictionary<string, LRRPESteamFormula>();
        /// <summary>
        /// Formulas saved by SavePeSteamFormulaLocaly and not yet pushed to the parent.
        /// SavePeSteamFormulas removes every entry it handles.
        /// </summary>
        private Dictionary<string, LRRPESteamFormula> _savedPESteamFormulas = new Dictionary<string, LRRPESteamFormula>();
        /// <summary>
        /// Formula under edit. It is null after construction when the parent already has PE-steam
        /// params and no existing formula got selected.
        /// </summary>
        private LRRPESteamFormula _peSteamFormula;

        /// <summary>
        /// Parent window. Its localCopyOfParams receives the params created in SavePeSteamFormulas
        /// and is searched for the params of formulas registered earlier.
        /// </summary>
        private FormulaWindow _fw;

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Label lblFormulaName;
        private System.Windows.Forms.TextBox txtFormulaDescription;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbPEFunctions;
        private System.Windows.Forms.Panel panelMode;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridModes;
        private System.Windows.Forms.Panel panelFormulaName;
        private System.Windows.Forms.Panel panelMiddle;
        private System.Windows.Forms.Panel pnlTree;
        private System.Windows.Forms.TreeView trvModel;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbFunctionParam;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtCode;
        private System.Windows.Forms.Button btnSelectObj;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnAddToParams;
        private System.Windows.Forms.TextBox txtConstantVal;
        private System.Windows.Forms.TextBox txtConstantName;
        private System.Windows.Forms.Label lblConstantVal;
        private System.Windows.Forms.Label lblConstantName;
        private System.Windows.Forms.CheckBox chkboxUsedAsConstant;
        private System.Windows.Forms.Panel panelParam;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridFormulaParams;
        private System.Windows.Forms.Panel panelAddParam;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.TextBox synTaxBox;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.Label lblExpression;
        private System.Windows.Forms.Button btnValidate;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbExistingFormula;
        private System.Windows.Forms.Button btnSave;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region constructors

        /// <summary>
        /// Order matters here. The function combo is filled before any existing formula is bound,
        /// because selecting an existing formula looks its function up in that combo. With existing
        /// PE-steam params, PESteamFormula is set by the combo's selection handler; without them a
        /// new empty formula is created here.
        /// </summary>
        public PESteamFunctionWindow(FormulaWindow fw,BELLATORFormula formula)
        {
            //
            // Required for Windows Form Designer support
            //

            InitializeComponent();
            LodePESteamFunctionCombo();
            this.ParentFormula = formula;
            this.FormulaWindowObj = fw;
            _fParams = formula.GetAllPESteamParams();
            if (_fParams.Count > 0)
            {
                // Each PE-steam param names a formula by ID. The formula is looked up in the model
                // and recorded as already created, so saving it later reuses the same param
                // instead of adding another. Dictionary.Add throws if two params name the same
                // formula.
                foreach (BELLATORFormulaParam fp in _fParams)
                {
                    if (fp.IsPESteamParam)
                    {
                        string peSteamFID = fp.PESteamFormulaID;
                        LRRPESteamFormula peSteamFormula = BELLATORModel.PESteamFormulaObj.GetFormulaObjFromID(peSteamFID);
                        _createdPESteamFormulas.Add(peSteamFormula.ID, peSteamFormula);
                    }
                }
                // The list is shown by ParamName with ID as value. The selection this binding
                // makes drives cmbExistingFormula_SelectedIndexChanged.
                cmbExistingFormula.DataSource = _fParams;
                cmbExistingFormula.DisplayMember = "ParamName";
                cmbExistingFormula.ValueMember = "ID";
            }
            else
            {
                // Nothing exists yet, so editing starts from an empty formula, which Load clones
                // into the working param list.
                this.PESteamFormula = new LRRPESteamFormula();
            }

            // Runs after InitializeComponent, so every control that has a Tag gets its localized
            // text.
            getControlText(this);
        }
        #endregion

        /// <summary>
        /// Fills the function combo and peFunctionMethodHash. The steam object is asked whether it
        /// is initialized for a new unit-of-measure object. The answer is compared as text, so any
        /// result whose string is not 'true' in some casing leaves the combo and the hash empty.
        /// </summary>
        private void LodePESteamFunctionCombo()
        {
            mxSteamObj = new MXSTEAMALib.MXSteamClass();
            MXSTEAMALib.MXUom mxUOMObj = new MXSTEAMALib.MXUomClass();

            object IntializationState = mxUOMObj.Initialized;
            object objState = mxSteamObj.get_Initialized(mxUOMObj);

            if (objState.ToString().ToUpper() == "TRUE")
            {
                System.Collections.ArrayList al = new System.Collections.ArrayList();
                // Reflection runs on the runtime COM wrapper type. DeclaredOnly keeps out
                // inherited members such as ToString. Property accessors show up as get_ methods,
                // which is why several get_ names sit in the skip list below.
                System.Reflection.MethodInfo[] mis = mxSteamObj.GetType().GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
                foreach (System.Reflection.MethodInfo mi in mis)
                {
                    // A fixed set of names is kept out of the list; any other declared public
                    // instance method becomes a choice, shown by its own name.
                    if (mi.Name.ToString() != "KillLicense" && mi.Name.ToString() != "License" && mi.Name.ToString() != "OperCurveAdjust1Var" && mi.Name.ToString() != "OperCurveAdjust2VarW" && mi.Name.ToString() != "OperCurveAdjust2VarY" && mi.Name.ToString() != "OperCurveAdjust3VarWZ" && mi.Name.ToString() != "OperCurveAdjust3VarY" && mi.Name.ToString() != "Warning" && mi.Name.ToString() != "get_Properties" && mi.Name.ToString() != "get_Initialized" && mi.Name.ToString() != "get_LastError" && mi.Name.ToString() != "get_Version" && mi.Name.ToString() != "get__NewPropertiesEnum")
                    {
                        this.cmbPEFunctions.Items.Add(mi.Name);
                        // Overloads share a name, and Hashtable.Add would throw on the repeat, so
                        // only the first MethodInfo seen is kept.
                        if (!peFunctionMethodHash.Contains(mi.Name))
                        {
                           peFunctionMethodHash.Add(mi.Name, mi);
                        }
                    }
                }
            }
        }

        // <summary>
        // these are initilize in - peSteamFunctionWindow window in - FormulaWindow
        // </summary>
        public BELLATORFormula ParentFormula
        {
            get
            {
                return this.perentFormula;
            }

            set
            {
                this.perentFormula = value;
            }
        }

        /// <summary>
        /// Must be set before saving, since SavePeSteamFormulas adds to and searches its
        /// localCopyOfParams.
        /// </summary>
        public FormulaWindow FormulaWindowObj
        {
            get
            {
                return _fw;
            }

            set
            {
                _fw = value;
            }
        }

        /// <summary>
        /// Formula being edited. cmbExistingFormula_SelectedIndexChanged swaps it for a registered
        /// formula, and RelodeScreen swaps it for a new one. Load, Evaluate and both save steps
        /// read it, and btnSelectObj_Click and btnAddToParams_Click stamp its ID on new params.
        /// </summary>
        public LRRPESteamFormula PESteamFormula
        {
            get
            {
                return _peSteamFormula;
            }

            set
            {
                this._peSteamFormula = value;
            }
        }

        /// <summary>
        /// Builds everything that depends on the shared data store: the root collections, the modes
        /// to tick, the model tree and the two grids. It expects
        /// BELLATORFormulaDataStore.DataSource to be a Hashtable with a CustomCollection under key
        /// 0. Without that, dataSource is null and building the tree throws.
        /// </summary>
        private void PESteamFunctionWindow_Load(object sender, EventArgs e)
        {

            this.htdataSource = BELLATORFormulaDataStore.DataSource as System.Collections.Hashtable;
            this.dataSource = htdataSource[0] as CustomCollection;
            // Entry 6 is optional; without it the empty default lookup qualifiers stay in place.
            if (htdataSource[6] != null)
                this._bellatorLkupQualifiers = htdataSource[6] as BELLATORLookUpQualifiers;
            this._bellatorQualifiers = BELLATORModel.ChildModel.Qualifiers;
            this._bellatorModes = BELLATORModel.Modes;
            // Modes are sorted by ModeId, so the modes grid lists them in that order.
            this._bellatorModes.SortColumn = "ModeId";
            this._bellatorModes.Sort();
            this._bellatorChildModel = BELLATORModel.ChildModel;
            //To copy LocalCopyOfParams
            if (this.PESteamFormula != null)
            {
                // Only when a formula exists: the grid and the add buttons work on this result,
                // and SavePeSteamFormulaLocaly later assigns it back to PESteamFormula.Params.
                this.localCopyOfPESteamParams = this.PESteamFormula.Params.Clone() as LRRPESteamFormulaParams;
                PESteamFunctionCalculation.SetCurrentValue(this.localCopyOfPESteamParams);
            }

            #region Modes grid inittilization
            // Every mode is unticked first, so only the modes used by this formula's params, or
            // the data store's default mode, end up ticked.
            foreach (BELLATORMode lrrmode in _bellatorModes)
            {
                lrrmode.IsSelected = false;
            }
            modesHash.Clear();
            //To show selected modes
            if (this.localCopyOfPESteamParams != null)
            {
                // Each param ticks the mode it uses, and modesHash gets each mode once even when
                // several params share it. For example, params in modes M1, M1 and M2 tick two
                // modes and leave two keys.
                foreach (LRRPESteamFormulaParam peFormulaParams in this.localCopyOfPESteamParams)
                {
                    foreach (BELLATORMode lrrmode in _bellatorModes)
                    {
                        if (lrrmode.ModeId.Equals(peFormulaParams.ModeID))
                        {
                            if (!modesHash.ContainsKey(lrrmode.ModeId))
                                modesHash.Add(lrrmode.ModeId, lrrmode.ModeName);
                            lrrmode.IsSelected = true;
                            break;
                        }
                    }
                }
            }
            // With no params, or none in a known mode, only the data store's ModeID is ticked. If
            // it matches no mode, modesHash stays empty and the tree gets no value nodes.
            if (modesHash.Count == 0)
            {
                string modeID = BELLATORFormulaDataStore.ModeID;
                foreach (BELLATORMode lrrmode in _bellatorModes)
                {
                    if (lrrmode.ModeId.Equals(modeID))
                    {
                        modesHash.Add(lrrmode.ModeId, lrrmode.ModeName);
                        lrrmode.IsSelected = true;
                        break;
                    }
                }
            }
            #endregion

            #region Model Tree grid inittilization
            // Both roots are built before sorting, and BeginUpdate holds repainting until
            // EndUpdate.
            this.trvModel.BeginUpdate();
            InitializeTree();
            InitializeAggTree();
            this.trvModel.TreeViewNodeSorter = new TreeNodeSorter();
            this.trvModel.Sort();
            this.trvModel.EndUpdate();
            #endregion

            #region Params Grid inittilization
            // The params grid is styled by hand, and header captions come from BELLATORHeaderText
            // by key.
            gridFormulaParams.Appearance.AnyHeaderCell.Font.Bold = true;
            gridFormulaParams.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
            gridFormulaParams.BackColor = SystemColors.Window;
            gridFormulaParams.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
            // Specify the Appearance properties for all column headers
            gridFormulaParams.TableDescriptor.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.ControlLight);

            gridFormulaParams.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;                        
            gridFormulaParams.TableDescriptor.Appearance.GroupCaptionCell.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.PatternStyle.None, SystemColors.WindowText, Color.RoyalBlue);
    	    
            // Specify the text to display at the top level group
            gridFormulaParams.TableDescriptor.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_FORMULA_PARAMS") + ": {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            gridFormulaParams.TableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
            // Remove relations and table columns
            this.gridFormulaParams.TableDescriptor.Relations.Clear();
            // Columns are cleared and rebuilt so that only the ones defined below are shown. The
            // grid stays unbound until they exist.
            this.gridFormulaParams.TableDescriptor.Columns.Clear();

            // Unbind the table from the current data source
            this.gridFormulaParams.DataSource = null;

            #region Formula Param Grid
            GridColumnDescriptor col0 = new GridColumnDescriptor();
            col0.HeaderText = BELLATORHeaderText.GetHeaderString("SID_PARAMNAME");
            col0.MappingName = "ParamName";
            col0.AllowFilter = true;
            GridTableCellStyleInfo gc1 = col0.Appearance.GetStyle(GridTableCellType.AnyHeaderCell);
            gc1.CellType = "Static";
            gc1.BackColor = Color.LightGray;
            gridFormulaParams.TableDescriptor.Columns.Add(col0);

            GridColumnDescriptor col1 = new GridColumnDescriptor();
            col1.HeaderText = BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION");
            col1.MappingName = "Description";
            col1.AllowFilter = true;
            gridFormulaParams.TableDescriptor.Columns.Add(col1);

            GridColumnDescriptor col2 = new GridColumnDescriptor();
            col2.HeaderText = BELLATORHeaderText.GetHeaderString("SID_CURRENTVALUE");
            // Shows the value converted to the user-interface unit, which btnSelectObj_Click
            // stores alongside the raw value.
            col2.MappingName = "CurrentValueInUIUOM";
            col2.AllowFilter = true;
            GridTableCellStyleInfo gc2 = col2.Appearance.GetStyle(GridTableCellType.AnyHeaderCell);
            gc2.CellType = "Static";
            gc2.BackColor = Color.LightGray;
            gridFormulaParams.TableDescriptor.Columns.Add(col2);

            GridColumnDescriptor col3 = new GridColumnDescriptor();

            GridTableCellStyleInfo gc3 = col3.Appearance.GetStyle(GridTableCellType.AnyHeaderCell);
            gc3.CellType = "ComboBox";
            gc3.DataSource = BELLATORModel.ChildModel.UOMs;
            gc3.BackColor = Color.LightGray;
            gc3.DisplayMember = "Name";
            gc3.ValueMember = "ID";
            gc3.ShowButtons = GridShowButtons.Show;
            gc3.ExclusiveChoiceList = false;
            gc3.ReadOnly = true;

            col3.HeaderText = BELLATORHeaderText.GetHeaderString("SID_UOM");//"UOM";
            // Bound to UIUOM, the unit ID in which CurrentValueInUIUOM is expressed.
            col3.MappingName = "UIUOM";
            gridFormulaParams.TableDescriptor.Columns.Add(col3);

            // The mode column appears only when modes apply, matching the modes grid below.
            if (BELLATORFormulaDataStore.ModeFlag)
            {
                GridColumnDescriptor col4 = new GridColumnDescriptor();
                col4.HeaderText = BELLATORHeaderText.GetHeaderString("SID_MODE");
                col4.MappingName = "ModeName";
                col4.AllowFilter = true;
                GridTableCellStyleInfo gc4 = col4.Appearance.GetStyle(GridTableCellType.AnyHeaderCell);
                gc4.CellType = "Static";
                gc4.BackColor = Color.LightGray;
                gridFormulaParams.TableDescriptor.Columns.Add(col4);
            }

            GridColumnDescriptor col7 = new GridColumnDescriptor();
            col7.HeaderText = BELLATORHeaderText.GetHeaderString("SID_PROPERTNAME");
            // PropertyName holds the label btnSelectObj_Click derives from the source, such as
            // 'Attr[Qualifier]' for a qualified group value.
            col7.MappingName = "PropertyName";
            col7.AllowFilter = true;
            GridTableCellStyleInfo gc7 = col7.Appearance.GetStyle(GridTableCellType.AnyHeaderCell);
            gc7.CellType = "Static";
            gc7.BackColor = Color.LightGray;
            gridFormulaParams.TableDescriptor.Columns.Add(col7);
            #endregion

            #region Modes Grid
            // Only with modes on are the modes grid bound and its edits hooked to rebuild the
            // tree. Otherwise the grid is hidden and the modes ticked above stay fixed.
            if (BELLATORFormulaDataStore.ModeFlag)
            {
                BindGridModes();
                gridModes.TableDescriptor.RecordValueChanged += new Syncfusion.Grouping.RecordValueChangedEventHandler(TableDescriptor_RecordValueChanged);

            }
            else
            {
                gridModes.Visible = false;
            }
            #endregion

            // Bound last, after every column exists; with no formula the grid stays unbound.
            if (this.localCopyOfPESteamParams != null)
            {
                // bind the grid to datasource LocalCopyOfPEParams
                gridFormulaParams.DataSource = this.localCopyOfPESteamParams;
            }
            #endregion
        }

        /// <summary>
        /// Runs when a record in the modes grid changes. modesHash is rebuilt from the ticked
        /// modes. Then the tree and objectIDNodeMap are both cleared and rebuilt, so the map never
        /// points at discarded nodes.
        /// </summary>
        private void TableDescriptor_RecordValueChanged(object sender, Syncfusion.Grouping.RecordValueChangedEventArgs e)
        {
            modesHash.Clear();
            foreach (BELLATORMode lrrmode in _bellatorModes)
            {
                if (lrrmode.IsSelected)
                {
                    modesHash.Add(lrrmode.ModeId, lrrmode.ModeName);
                }
            }
            trvModel.Nodes.Clear();
            objectIDNodeMap.Clear();
            this.trvModel.BeginUpdate();
            InitializeTree();
            InitializeAggTree();
            this.trvModel.EndUpdate();
        }

        /// <summary>
        /// Makes the modes grid a tick list bound straight to _bellatorModes. Editing is allowed,
        /// but rows cannot be added or removed. The IsSelected column writes the flag on the mode
        /// objects themselves, and TableDescriptor_RecordValueChanged reads it back.
        /// </summary>
        private void BindGridModes()
        {
            //Mode Grid
            gridModes.Appearance.AnyHeaderCell.Font.Bold = true;
            gridModes.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
            gridModes.BackColor = SystemColors.Window;
            gridModes.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
            // Specify the Appearance properties for all column headers
            gridModes.TableDescriptor.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.ControlLight);

            gridModes.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
            gridModes.TableDescriptor.Appearance.GroupCaptionCell.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.PatternStyle.None, SystemColors.WindowText, Color.RoyalBlue);
    	    
            // Specify the text to display at the top level group
            gridModes.TableDescriptor.TopLevelGroupOptions.CaptionText = "Specify Modes for Formula:";
            gridModes.TableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
            this.gridModes.TableDescriptor.AllowNew = false;
            this.gridModes.TableDescriptor.AllowEdit = true;
            this.gridModes.TableDescriptor.AllowRemove = false;
            this.gridModes.TableDescriptor.Columns.Clear();

            #region Modes Grid
            GridColumnDescriptor col00 = new GridColumnDescriptor();
            col00.HeaderText = BELLATORHeaderText.GetHeaderString("IsSelected");
            col00.MappingName = "IsSelected";
            col00.AllowFilter = true;
            GridTableCellStyleInfo gc00 = col00.Appearance.GetStyle(GridTableCellType.AnyHeaderCell);
            gc00.CellType = "CheckBox";
            gc00.BackColor = Color.LightGray;
            gc00.ReadOnly = false;
            gridModes.TableDescriptor.Columns.Add(col00);

            GridColumnDescriptor col11 = new GridColumnDescriptor();
            col11.HeaderText = BELLATORHeaderText.GetHeaderString("SID_MODENAME");
            col11.MappingName = "ModeName";
            col11.AllowFilter = true;
            col11.Width = 300;
            GridTableCellStyleInfo gc11 = col11.Appearance.GetStyle(GridTableCellType.AnyHeaderCell);
            gc11.ReadOnly = true;
            gridModes.TableDescriptor.Columns.Add(col11);
            #endregion

            // bind the grid to the modes
            this.gridModes.DataSource = _bellatorModes;
        }

        /// <summary>
        /// Builds the 'SiteComponents' branch, or, for historian data, a flat branch named by entry
        /// 1. For site data, entry 2 names the property on each root item that holds its site
        /// components. Each component becomes a node, and ChildTree fills it from its Properties
        /// starting at entry 3. Historian items are shown only when the hashtable has at most two
        /// entries. Any exception stops the loop for the remaining items, but the root is still
        /// added.
        /// </summary>
        private void InitializeTree()
        {
            //Initialize the tree grid
            //**********************
            TreeNode pref4Node = null;
            // With an aggregate object source, only components that are present and non-null in
            // BELLATORFormulaDataStore.SiteComponents are shown.
            bool isAggregate = false;
            if (BELLATORFormulaDataStore.ObjectSource == typeof(BELLATORAggregatePropertyValue).ToString())
                isAggregate = true;
            if (BELLATORFormulaDataStore.ObjectSource == typeof(BELLATORAggregateGroupedPropertyValue).ToString())
                isAggregate = true;

            // Historian roots take their label from entry 1; site data uses a fixed caption.
            if (dataSource.ItemType == typeof(BELLATORHistData))
                pref4Node = new TreeNode(htdataSource[1].ToString());
            else
            {
                pref4Node = new TreeNode("SiteComponents");
            }
            pref4Node.Expand();
            //*****************
            // Does not use(recursion) for populating the tree view by default
            // As the looping could be 5 based on the current configuration.
            // Because of the situation creating a option to user - AGG Formula - to include/exclude the aggregate on PEStesm Funct
            try
            {
                for (int i = 0; i < dataSource.Count; i++)
                {
                    string keyname = "";
                    if (dataSource.ItemType == typeof(BELLATORHistData))
                    { keyname = "HistTag"; }
                    else
                    {
                        keyname = "ID";
                    }
                    //We need to inset all the objects in to a hast table
                    string nodename = dataSource[i].GetType().GetProperty(keyname).GetValue(dataSource[i], null) == null ? "" : dataSource[i].GetType().GetProperty(keyname).GetValue(dataSource[i], null).ToString();
                    TreeNode pNode = null;
                    // Only historian items get a node of their own; the site components below hang
                    // straight off the root.
                    if (keyname != "ID")
                    {
                        pNode = new TreeNode(nodename);
                        pNode.Tag = dataSource[i];
                    }
                    Object rootItem = dataSource[i];
                    CustomCollection ChildData = null;
                    int htIndex = 2;
                    // More than two entries means deeper levels are described, so the
                    // site-component path is taken. Historian items use the else branch.
                    if (htdataSource.Count > 2)
                    {
                        ChildData = (rootItem.GetType().GetProperty(htdataSource[htIndex].ToString()).GetValue(rootItem, null)) as CustomCollection;
                        if (ChildData.ItemType == typeof(BELLATORSiteComponent))
                        {
                            for (int j = 0; j < ChildData.Count; j++)
                            {
                                string propNreNode = ((ChildData[j]).GetType().GetProperty("Name").GetValue(ChildData[j], null) == null) ? "" : ((ChildData[j]).GetType().GetProperty("Name").GetValue(ChildData[j], null)).ToString();
                                string siteCompID = ((ChildData[j]).GetType().GetProperty("SiteComponentID").GetValue(ChildData[j], null) == null) ? "" : ((ChildData[j]).GetType().GetProperty("SiteComponentID").GetValue(ChildData[j], null)).ToString();
                                // With an aggregate source, a component needs a non-null entry in
                                // the data store under its SiteComponentID. Otherwise the node is
                                // built the same way without that check.
                                if (isAggregate)
                                {
                                    if (BELLATORFormulaDataStore.SiteComponents.ContainsKey(siteCompID))
                                    {
                                        if (BELLATORFormulaDataStore.SiteComponents[siteCompID] != null)
                                        {
                                            pNode = new TreeNode(propNreNode);
                                            pNode.Tag = ChildData[j];
                                            pref4Node.Nodes.Add(pNode);
                                            CustomCollection AttributesData = (ChildData[j]).GetType().GetProperty("Properties").GetValue(ChildData[j], null) as CustomCollection;
                                            // ChildTree starts at entry 3 and reads each
                                            // property's mode values from its Values collection.
                                            ChildTree(AttributesData, pNode, htdataSource, htIndex + 1, "Values");
                                        }
                                    }
                                }
                                else
                                {
                                    pNode = new TreeNode(propNreNode);
                                    pNode.Tag = ChildData[j];
                                    pref4Node.Nodes.Add(pNode);
                                    CustomCollection AttributesData = (ChildData[j]).GetType().GetProperty("Properties").GetValue(ChildData[j], null) as CustomCollection;
                                    ChildTree(AttributesData, pNode, htdataSource, htIndex + 1, "Values");
                                }
                                
                            }
                        }
                    }
                    else
                    {
                        if (dataSource.ItemType == typeof(BELLATORHistData))
                        {
                            BELLATORHistData activeBellatorHData = dataSource[i] as BELLATORHistData;
                            string formulaID = activeBellatorHData.FormulaID;
                            // A historian tag is hidden only when its FormulaID resolves to a
                            // formula with an empty expression. No formula ID, or an ID that finds
                            // nothing, keeps the tag.
                            bool isCacluVal = true;
                            if (formulaID != null && formulaID != "")
                            {
                                BELLATORFormula cacFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(formulaID);
                                if (cacFormula != null)
                                {
                                    if (cacFormula.Expression == null || cacFormula.Expression == "")
                                    {
                                        isCacluVal = false;
                                    }
                                }
                            }
                            if (isCacluVal)
                            {
                                // Historian leaves are keyed by HistTagUID alone, the same value
                                // btnSelectObj_Click stores as a historian param's SourceOBJID. A
                                // repeated UID makes Add throw and ends the loop through the
                                // catch.
                                string objID = ((dataSource[i]).GetType().GetProperty("HistTagUID").GetValue(dataSource[i], null)).ToString();
                                objectIDNodeMap.Add(objID, pNode);
                                pref4Node.Nodes.Add(pNode);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The message is kept only in a local, and the tree shows whatever was added
                // before the failure.
                string fg = e.Message;
            }
            this.trvModel.Nodes.Add(pref4Node);
        }

        /// <summary>
        /// This builds the "Aggregates" branch from the BELLATORAggregates collection found in the
        /// hashtable, not from the root items. The same aggregates are therefore visited once for
        /// each root item.
        /// </summary>
        private void InitializeAggTree()
        {
            //Initialize the tree grid
            //**********************
            TreeNode pref4Node = null;
            // Same aggregate-source test as InitializeTree. It decides whether an aggregate needs
            // a non-null entry in BELLATORFormulaDataStore.Aggregates.
            bool isAggregate = false;
            if (BELLATORFormulaDataStore.ObjectSource == typeof(BELLATORAggregatePropertyValue).ToString())
                isAggregate = true;
            if (BELLATORFormulaDataStore.ObjectSource == typeof(BELLATORAggregateGroupedPropertyValue).ToString())
                isAggregate = true;
            // Names of aggregates already shown, so each name is added once however often the
            // outer loop passes over the aggregates. For example, with three root items and
            // aggregates A and B, the branch gets A and B once. Two aggregates with the same Name
            // also show once.
            Hashtable hstTable = new Hashtable();
            if (dataSource.ItemType == typeof(BELLATORHistData))
                pref4Node = new TreeNode(htdataSource[1].ToString());
            else
            {
                pref4Node = new TreeNode("Aggregates");
            }
            pref4Node.Expand();
            //*****************
            // Does not use(recursion) for populating the tree view by default
            // As the looping could be 5 based on the current configuration.
            // Because of the situation creating a option to user - AGG Formula - to include/exclude the aggregate on PEStesm Funct
            try
            {
                for (int i = 0; i < dataSource.Count; i++)
                {
                    string keyname = "";
                    if (dataSource.ItemType == typeof(BELLATORHistData))
                    { keyname = "HistTag"; }
                    else
                    {
                        keyname = "ID";
                    }
                    //We need to inset all the objects in to a hast table
                    string nodename = dataSource[i].GetType().GetProperty(keyname).GetValue(dataSource[i], null) == null ? "" : dataSource[i].GetType().GetProperty(keyname).GetValue(dataSource[i], null).ToString();
                    TreeNode pNode = null;
                    if (keyname != "ID")
                    {
                        pNode = new TreeNode(nodename);
                        pNode.Tag = dataSource[i];
                    }
                    Object rootItem = dataSource[i];
                    CustomCollection ChildData = null;
                    CustomCollection ChildData1 = null;
                    int htIndex = 0;
                    // If several entries are BELLATORAggregates, the last one wins. htIndex records its
                    // position so ChildTree can read the next level from htIndex + 1.
                    for (int tabIndex = 0; tabIndex < htdataSource.Count; tabIndex++)
                    {
                        if (htdataSource[tabIndex].GetType() == typeof(BELLATORAggregates))
                        {
                            ChildData = (htdataSource[tabIndex]) as CustomCollection;
                            htIndex = tabIndex;
                        }
                    }
                    // ChildData stays null when no BELLATORAggregates entry exists, which throws here
                    // and is absorbed by the catch.
                    if (ChildData.ItemType == typeof(BELLATORAggregate))
                    {
                        for (int j = 0; j < ChildData.Count; j++)
                        {
                            string propNreNode = ((ChildData[j]).GetType().GetProperty("Name").GetValue(ChildData[j], null) == null) ? "" : ((ChildData[j]).GetType().GetProperty("Name").GetValue(ChildData[j], null)).ToString();
                            string aggID = ((ChildData[j]).GetType().GetProperty("AggregateID").GetValue(ChildData[j], null) == null) ? "" : ((ChildData[j]).GetType().GetProperty("AggregateID").GetValue(ChildData[j], null)).ToString();

                                if (!hstTable.ContainsKey(propNreNode))
                                {
                                    hstTable.Add(propNreNode, aggID) ;
                                    if (isAggregate)
                                    {
                                        if (BELLATORFormulaDataStore.Aggregates.ContainsKey(aggID))
                                        {
                                            if (BELLATORFormulaDataStore.Aggregates[aggID] != null)
                                            {
                                                pNode = new TreeNode(propNreNode);
                                                pNode.Tag = ChildData[j];
                                                pref4Node.Nodes.Add(pNode);
                                                // Aggregate properties hang under each aggregate.
                                                // ChildTree reads their mode values from Values and,
                                                // for deeper levels, uses the entry after the
                                                // aggregates one.
                                                CustomCollection AttributesData = (ChildData[j]).GetType().GetProperty("AggregateProperties").GetValue(ChildData[j], null) as CustomCollection;
                                                ChildTree(AttributesData, pNode, htdataSource, htIndex + 1, "Values");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        pNode = new TreeNode(propNreNode);
                                        pNode.Tag = ChildData[j];
                                        pref4Node.Nodes.Add(pNode);
                                        CustomCollection AttributesData = (ChildData[j]).GetType().GetProperty("AggregateProperties").GetValue(ChildData[j], null) as CustomCollection;
                                        ChildTree(AttributesData, pNode, htdataSource, htIndex + 1, "Values");
                                    }
                                }
                            
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string fg = e.Message;
            }
            this.trvModel.Nodes.Add(pref4Node);
        }

        /// <summary>
        /// Adds one node level under sc per call and recurses. index is the htdataSource entry
        /// naming the next child-collection property, and sValues names the property holding mode
        /// values or qualifier values. The item type picks the shape: property values give one leaf
        /// per ticked mode, grouped attributes a bracketed sub-level, qualifier values a leaf per
        /// qualifier, and anything else a plain node whose children come from entry index.
        /// </summary>
        private void ChildTree(CustomCollection childData, TreeNode sc, System.Collections.Hashtable htdataSource, int index, string sValues)
        {
            // This is a recursive funciton for collecting the childs till the last level of Aggregate Properties
            for (int i = 0; i < childData.Count; i++)
            {
                object prop1, prop2;
                // Set only for a qualifier value that has a LookUpQualifierID, and the
                // qualifier-value branch below adds a node only when it is set. It is declared per
                // item, so it never carries over to the next one.
                string qualiName = "";
                if (childData.ItemType == typeof(BELLATORSiteComponentGroupProperty))
                {
                    //It's a Group Property
                    prop1 = ((childData[i]).GetType().GetProperty("AttributeName").GetValue(childData[i], null));
                    prop2 = ((childData[i]).GetType().GetProperty("GroupPropertyID").GetValue(childData[i], null));
                }
                else if (childData.ItemType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                {
                    // A qualifier value without a lookup qualifier is named after its lookup
                    // property. With one, the qualifier's name is fetched through the lookup
                    // qualifier's QualifierID.
                    object lkupQualID = (childData[i]).GetType().GetProperty("LookUpQualifierID").GetValue(childData[i], null);
                    if (lkupQualID == null)
                    {
                        object lkupPropID = (childData[i]).GetType().GetProperty("LookUpPropertiesID").GetValue(childData[i], null);
                        prop1 = BELLATORModel.ChildModel.LookUpProperties.getLookUpPropertyForLkupPropID(lkupPropID.ToString()).Name.ToString(SymConverter.Culture);
                    }
                    else
                    {
                        BELLATORLookUpQualifier lkupQual = _bellatorLkupQualifiers.getLookUpQualifierForLkupQualifierID(lkupQualID.ToString());
                        qualiName = _bellatorQualifiers.getQualifierObjectForQualifierID(lkupQual.QualifierID.ToString(SymConverter.Culture)).Name.ToString(SymConverter.Culture);
                        prop1 = (childData[i]).GetType().GetProperty("LookUpQualifierID").GetValue(childData[i], null);
                    }
                    prop2 = ((childData[i]).GetType().GetProperty("SiteGroupPropertyQualifierValueID").GetValue(childData[i], null));
                }
                else
                {
                    prop1 = ((childData[i]).GetType().GetProperty("Name").GetValue(childData[i], null));
                    prop2 = ((childData[i]).GetType().GetProperty("ID").GetValue(childData[i], null));
                }
                // A site component property gets one leaf per mode value whose mode is ticked.
                // Each leaf is labelled 'Name -ModeName' and keyed by the property ID followed by
                // the mode ID; a repeated key keeps the first node.
                if (childData.ItemType == typeof(BELLATORSiteComponentProperty))
                {
                    CustomCollection innerData = ((childData[i]).GetType().GetProperty(sValues).GetValue(childData[i], null) as CustomCollection);

                    // The loop is for multiple modes (Property Values)
                    for (int j = 0; j < innerData.Count; j++)
                    {
                        object modeID = ((innerData[j]).GetType().GetProperty("ModeID").GetValue(innerData[j], null));
                        if (modesHash.ContainsKey(modeID))
                        {
                            if (prop1 != null)
                            {
                                System.Windows.Forms.TreeNode tn = new TreeNode(prop1.ToString() + " -" + modesHash[modeID]);
                                tn.Tag = childData[i];
                                sc.Nodes.Add(tn);
                                if (!objectIDNodeMap.ContainsKey(prop2.ToString() + modeID.ToString()))
                                    objectIDNodeMap.Add(prop2.ToString() + modeID.ToString(), tn);
                            }
                        }
                    }

                    //to display the grouped attributes under attibutes
                    if (BELLATORFormulaDataStore.ShowGroupedAttributes)
                    {
                        // Grouped attributes are shown only when the data store asks for them and
                        // entry index + 1 names the property holding the group properties.
                        if (htdataSource[index + 1] != null)
                        {
                            prop1 = ((childData[i]).GetType().GetProperty("Name").GetValue(childData[i], null));
                            string attriname = prop1.ToString();
                            CustomCollection prop1_1; // for the group prop
                            prop1_1 = ((childData[i]).GetType().GetProperty(htdataSource[index + 1].ToString()).GetValue(childData[i], null) as CustomCollection);
                            // The property type's IsDataArray flag decides the layout. Arrays list
                            // their qualifier values directly as leaves; other types get a
                            // bracketed node and a recursive call.
                            object typeID = ((childData[i]).GetType().GetProperty("Type").GetValue(childData[i], null));
                            bool isArray = false;
                            if (typeID != null)
                                isArray = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(typeID.ToString()).IsDataArray;

                            if (prop1_1.Count > 0)
                            {
                                // The loop is for multiple Group Properties
                                for (int j = 0; j < prop1_1.Count; j++)
                                {
                                    prop1 = ((prop1_1[j]).GetType().GetProperty("AttributeName").GetValue(prop1_1[j], null));
                                    prop2 = ((prop1_1[j]).GetType().GetProperty("GroupPropertyID").GetValue(prop1_1[j], null));
    
                                    // Get the Next CustomCollection

                                    if (htdataSource[index] != null)
                                    {
                                        // Entry index + 2 names the property on each group
                                        // property that holds its qualifier values for the
                                        // recursive call.
                                        int nextindex = index + 2;
                                        CustomCollection prop2_1; // for the group prop fractinal vals
                                        prop2_1 = ((prop1_1[j]).GetType().GetProperty(htdataSource[nextindex].ToString()).GetValue(prop1_1[j], null) as CustomCollection);

                                        if (isArray)
                                        {
                                            // For arrays, the qualifier values are read from
                                            // GroupPptiesQualifierValues directly. Each
                                            // ticked-mode value becomes 'Attr [Property] -Mode',
                                            // keyed by group property ID, lookup property ID,
                                            // qualifier ID (empty when null) and mode ID. For
                                            // example, 'G1' + 'L2' + '' + 'M1' gives 'G1L2M1'.
                                            CustomCollection prop2_2 = ((prop1_1[j]).GetType().GetProperty("GroupPptiesQualifierValues").GetValue(prop1_1[j], null) as CustomCollection);
                                            // The loop is for multiple modes (Property Values)
                                            for (int arrayIndex = 0; arrayIndex < prop2_2.Count; arrayIndex++)
                                            {
                                                object modeID1 = ((prop2_2[arrayIndex]).GetType().GetProperty("ModeID").GetValue(prop2_2[arrayIndex], null));
                                                object _propID = ((prop2_2[arrayIndex]).GetType().GetProperty("GroupPropertyID").GetValue(prop2_2[arrayIndex], null));
                                                object lkupQualID = ((prop2_2[arrayIndex]).GetType().GetProperty("LookUpQualifierID").GetValue(prop2_2[arrayIndex], null));
                                                object lkupPropID = ((prop2_2[arrayIndex]).GetType().GetProperty("LookUpPropertiesID").GetValue(prop2_2[arrayIndex], null));
                                                string qualifierID = lkupQualID == null ? "" : lkupQualID.ToString();

                                                if (modesHash.ContainsKey(modeID1))
                                                {
                                                    if (prop1 != null)
                                                    {
                                                        System.Windows.Forms.TreeNode tn = new TreeNode(prop1.ToString() + " [" + attriname + "] -" + modesHash[modeID1]);
                                                        tn.Tag = prop2_2[arrayIndex];
                                                        sc.Nodes.Add(tn);
                                                        if (!objectIDNodeMap.ContainsKey(_propID.ToString() + lkupPropID.ToString() + qualifierID.ToString() + modeID1.ToString()))
                                                            objectIDNodeMap.Add(_propID.ToString() + lkupPropID.ToString() + qualifierID.ToString() + modeID1.ToString(), tn);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Non-array group properties get an expanded node and
                                            // recurse two entries further.
                                            // GroupPptiesQualifierValues is passed as sValues, so
                                            // the qualifier-value branch below takes effect there.
                                            System.Windows.Forms.TreeNode tn = new TreeNode(prop1.ToString() + " [" + attriname + "]");
                                            tn.Tag = prop1_1[j];
                                            sc.Nodes.Add(tn);
                                            tn.Expand();
                                            ChildTree(prop2_1, tn, htdataSource, index + 2, "GroupPptiesQualifierValues");
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
                else if (childData.ItemType == typeof(BELLATORSiteComponentGroupProperty) || childData.ItemType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                {
                    //to display the grouped attributes under attibutes
                    if (sValues == "GroupPptiesQualifierValues")
                    {
                        // The loop is for multiple modes (Property Values)
                        object modeID1 = ((childData[i]).GetType().GetProperty("ModeID").GetValue(childData[i], null));
                        object _propID = ((childData[i]).GetType().GetProperty("GroupPropertyID").GetValue(childData[i], null));
                        object lkupQualID = ((childData[i]).GetType().GetProperty("LookUpQualifierID").GetValue(childData[i], null));
                        object lkupPropID = ((childData[i]).GetType().GetProperty("LookUpPropertiesID").GetValue(childData[i], null));
                        string qualifierID = lkupQualID == null ? "" : lkupQualID.ToString();

                        // A leaf needs a ticked mode and a qualifier name. Values without a lookup
                        // qualifier add nothing here, and the key has the same four parts as the
                        // array leaves.
                        if (modesHash.ContainsKey(modeID1))
                        {
                            if ((qualiName != ""))
                            {

                                System.Windows.Forms.TreeNode tn = new TreeNode(qualiName + " -" + modesHash[modeID1]);
                                tn.Tag = childData[i];
                                sc.Nodes.Add(tn);
                                tn.Expand();

                                if (!objectIDNodeMap.ContainsKey(_propID.ToString() + lkupPropID.ToString() + qualifierID.ToString() + modeID1.ToString()))
                                    objectIDNodeMap.Add(_propID.ToString() + lkupPropID.ToString() + qualifierID.ToString() + modeID1.ToString(), tn);
                            }
                        }

                    }
                }
                else if (childData.ItemType == typeof(BELLATORAggregateProperty))
                {
                    // Aggregate properties follow the site property pattern: one 'Name -Mode' leaf
                    // per ticked mode, keyed by ID plus mode ID.
                    CustomCollection innerData = ((childData[i]).GetType().GetProperty(sValues).GetValue(childData[i], null) as CustomCollection);

                    // The loop is for multiple modes (Property Values)
                    for (int j = 0; j < innerData.Count; j++)
                    {
                        object modeID = ((innerData[j]).GetType().GetProperty("ModeID").GetValue(innerData[j], null));
                        prop1 = ((childData[i]).GetType().GetProperty("Name").GetValue(childData[i], null));
                        prop2 = ((childData[i]).GetType().GetProperty("ID").GetValue(childData[i], null));
                        if (modesHash.ContainsKey(modeID))
                        {
                            if (prop1 != null)
                            {
                                System.Windows.Forms.TreeNode tn = new TreeNode(prop1.ToString() + " -" + modesHash[modeID]);
                                tn.Tag = childData[i];
                                sc.Nodes.Add(tn);
                                if (!objectIDNodeMap.ContainsKey(prop2.ToString()  + modeID.ToString()))
                                    objectIDNodeMap.Add(prop2.ToString()  + modeID.ToString(), tn);
                            }
                        }
                    }
                }
                else
                {

                    // Other levels get a plain node keyed by the ID object itself, and Add throws
                    // on a repeated ID. When entry index is set, its text names the child
                    // collection, and the recursion moves one entry down with no values property.
                    if (prop1 != null)
                    {
                        System.Windows.Forms.TreeNode tn = new System.Windows.Forms.TreeNode(prop1.ToString());
                        tn.Tag = childData[i];
                        sc.Nodes.Add(tn);
                        objectIDNodeMap.Add(prop2, tn);
                        if (htdataSource[index] != null)
                        {
                            // Get the Next CustomCollection
                            CustomCollection prop1_1 = ((childData[i]).GetType().GetProperty(htdataSource[index].ToString()).GetValue(childData[i], null) as CustomCollection);
                            ChildTree(prop1_1, tn, htdataSource, index + 1, "");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the control tree depth-first. Any control whose Tag is set gets the header string
        /// for that key as its text; for example, groupBox1's 'Constant' is replaced by the text
        /// for SID_CONSTANT. Controls without a Tag keep their designer text.
        /// </summary>
        private void getControlText(Control ctl)
        {
            if (ctl.Tag != null)
            {
                ctl.Text = BELLATORHeaderText.GetHeaderString(ctl.Tag.ToString());
            }
            foreach (Control ctl1 in ctl.Controls)
            {
                getControlText(ctl1);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows the chosen function's parameters in the parameter combo and writes a call pattern
        /// into the expression box. For a method Fn with parameters a and b, the loop builds
        /// 'Fn(a,b,', then the last comma is cut and ')' added to give 'Fn(a,b)'. With no
        /// parameters the result is 'Fn()'. The box text is later saved as the formula's
        /// Expression.
        /// </summary>
        private void cmbPEFunctions_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbFunctionParam.Items.Clear();
            string name = this.cmbPEFunctions.SelectedItem.ToString();
            MethodInfo mi = peFunctionMethodHash[name] as MethodInfo;
            ParameterInfo[] pis = mi.GetParameters();
            string peSteamFSynTax = this.cmbPEFunctions.SelectedItem.ToString() + "(";
            foreach (ParameterInfo pi in pis)
            {
                cmbFunctionParam.Items.Add(pi.Name);
                peSteamFSynTax += pi.Name + ",";
            }
            if (pis.Length == 0)
            {
                peSteamFSynTax += ")";
                synTaxBox.Text = peSteamFSynTax;
            }
            else
            {
                peSteamFSynTax = peSteamFSynTax.Remove(peSteamFSynTax.LastIndexOf(','));
                peSteamFSynTax += ")";
                synTaxBox.Text = peSteamFSynTax;
            }
        }

        /// <summary>
        /// Suggests 'param(function)' as the name of the next parameter; for example, parameter a
        /// of Fn gives 'a(Fn)'. It goes to the constant name box when the constant check box is
        /// ticked, and to the source name box otherwise.
        /// </summary>
        private void cmbFunctionParam_SelectedIndexChanged(object sender, EventArgs e)
        {
            string name = this.cmbPEFunctions.SelectedItem.ToString();
            string paramName = this.cmbFunctionParam.SelectedItem.ToString();
            MethodInfo mi = peFunctionMethodHash[name] as MethodInfo;
            ParameterInfo[] pis = mi.GetParameters();
            if (!chkboxUsedAsConstant.Checked)
            {
                txtCode.Text = this.cmbFunctionParam.SelectedItem.ToString() + "(" + name + ")";
            }
            else
            {
                txtConstantName.Text = this.cmbFunctionParam.SelectedItem.ToString() + "(" + name + ")";
            }

        }

        /// <summary>
        /// This moves the suggested name between the two boxes so that only one of them holds it.
        /// It does nothing if no function or parameter is selected yet.
        /// </summary>
        private void chkboxUsedAsConstant_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cmbPEFunctions.SelectedItem == null || this.cmbFunctionParam.SelectedItem == null)
                return;
            string name = this.cmbPEFunctions.SelectedItem.ToString();
            string paramName = this.cmbFunctionParam.SelectedItem.ToString();
            MethodInfo mi = peFunctionMethodHash[name] as MethodInfo;
            ParameterInfo[] pis = mi.GetParameters();

            // Ticking moves the suggestion into the constant name and clears the source name;
            // unticking does the reverse.
            CheckBox chkbox = sender as CheckBox;
            if (chkbox.Checked)
            {
                txtCode.Text = "";
                txtConstantName.Text = this.cmbFunctionParam.SelectedItem.ToString() + "(" + name + ")";
            }
            else
            {
                txtConstantName.Text = "";
                txtCode.Text = this.cmbFunctionParam.SelectedItem.ToString() + "(" + name + ")";
            }

        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Turns the selected tree leaf into a parameter and appends it to the working list. The
        /// name is the typed text, or else the selected function parameter's name in upper case.
        /// The leaf's Tag type picks the case: a historian tag, a grouped qualifier value, an
        /// aggregate property or, otherwise, a site component property. Each case fills the value,
        /// units, mode and source IDs it can. Any exception inside the try, such as having no leaf
        /// selected, ends the handler without adding anything.
        /// </summary>
        private void btnSelectObj_Click(object sender, EventArgs e)
        {
            string objTar = "";
            string property = "";
            string paraName = txtCode.Text;
            string qualifier = "";
            if (txtCode.Text == "")
            {
                paraName = this.cmbFunctionParam.SelectedItem.ToString().ToUpper();
            }
            else
            {
                paraName = txtCode.Text;
            }
            try
            {
                // Get the new param. If it's already there in paraams, then add param will take it and update the new values on the existing param
                LRRPESteamFormulaParam param = new LRRPESteamFormulaParam();
                param.ParamName = paraName;
                string paraPath = this.prevSelNode.FullPath;
                param.ParamPath = paraPath;
                object obj = this.prevSelNode.Tag;
                string idText = "";
                // Types are matched by their simple Name.
                if (obj.GetType().Name.Equals(typeof(BELLATORHistData).Name))
                {
                    idText = "HistTag";
                    
                    param.SourceOBJID = (obj).GetType().GetProperty("HistTagUID").GetValue(obj, null) == null ? "" : (obj).GetType().GetProperty("HistTagUID").GetValue(obj, null).ToString();
                    param.CurrentValue = (obj).GetType().GetProperty("InterfaceValue").GetValue(obj, null) == null ? "" : (obj).GetType().GetProperty("InterfaceValue").GetValue(obj, null).ToString();

                    string uomID = "";

                    // Missing units become the text 'null' so they can be compared as strings. The
                    // param's unit is the interface unit when present, else the historian unit,
                    // else empty. For example, interface null and historian 'U1' give 'U1'.
                    string iuom = (obj).GetType().GetProperty("InterfaceUnits").GetValue(obj, null) == null ? "null" : (obj).GetType().GetProperty("InterfaceUnits").GetValue(obj, null).ToString();
                    string histUOM = (obj).GetType().GetProperty("HistUnits").GetValue(obj, null) == null ? "null" : (obj).GetType().GetProperty("HistUnits").GetValue(obj, null).ToString ();
                    if (iuom == "null")
                    {
                        if(histUOM != "null")
                            uomID = histUOM;
                    }
                    else
                    {
                        if(iuom != "null")
                            uomID = iuom;
                    }
                    param.UOM = uomID;
                    
                    // The value is converted from historian units to interface units. When
                    // interface units are missing, the historian units are the target, so the value is kept.
                    param.CurrentValueInUIUOM = ConvertUOM(histUOM, iuom == "null" ? histUOM : iuom, param.CurrentValue);
                    param.UIUOM = uomID;


                    param.SourceCollectioName = typeof(BELLATORHistData).ToString();
                }
                else
                {
                    // For the remaining sources, PropertyName is read from the Name property,
                    // except for qualifier values, which use the label built below.
                    idText = "Name";
                    if (obj.GetType().Name.Equals(typeof(BELLATORSiteGroupPropertyQualifierValue).Name))
                    {
                        property = "PropertyValue";
                        objTar = "GroupPropertyID";
                        // Missing IDs become empty strings. The mode ID is stored as is, then
                        // swapped for the mode name through GetModeByID.
                        string modeID=(obj).GetType().GetProperty("ModeID").GetValue(obj, null) == null ? "" : (obj).GetType().GetProperty("ModeID").GetValue(obj, null).ToString();
                        string groupPropID=(obj).GetType().GetProperty("GroupPropertyID").GetValue(obj, null) == null ? "" : (obj).GetType().GetProperty("GroupPropertyID").GetValue(obj, null).ToString();
                        string lkupQID=(obj).GetType().GetProperty("LookUpQualifierID").GetValue(obj, null) == null ? "" : (obj).GetType().GetProperty("LookUpQualifierID").GetValue(obj, null).ToString();
                        string lkupPropID=(obj).GetType().GetProperty("LookUpPropertiesID").GetValue(obj, null) == null ? "" : (obj).GetType().GetProperty("LookUpPropertiesID").GetValue(obj, null).ToString();
                        string arrayValueText = "";

                        param.ModeID = modeID;
                        modeID = _bellatorModes.GetModeByID(modeID).ModeName;
                        param.ModeName = modeID;
                        param.SourceCollectioName = typeof(BELLATORSiteGroupPropertyQualifierValue).ToString();
                        param.CurrentValue = (obj).GetType().GetProperty("PropertyValue").GetValue(obj, null) == null ? "" : (obj).GetType().GetProperty("PropertyValue").GetValue(obj, null).ToString();
                        
                        // Get the text for the group property
                        BELLATORSiteComponentGroupProperty grpProp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(groupPropID);
                        // Without a lookup qualifier, the label is the attribute name. The UI unit
                        // comes from the property type found by the group property's PropertyID,
                        // resolved for the project's user-interface measurement system. If that
                        // type is not found, UIUOM is left unset.
                        if (lkupQID == "")
                        {
                            qualifier = grpProp.AttributeName;
                            param.SourceLookUpPropertyID = lkupPropID;
                            string propTypeID = grpProp.PropertyID;
                            BELLATORPropertyType propType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(propTypeID);
                            if (propType != null)
                            {
                                BELLATORMeasurementSystemDefinitions msDef = BELLATORModel.ChildModel.MeasSysDef;
                                string uomID = msDef.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID, propType.UOMTypeID);
                                param.UIUOM = uomID;
                            }
                        }
                        else
                        {
                            // With a lookup qualifier, the label becomes 'Attribute[Qualifier]',
                            // both lookup IDs are stored, and the UI unit comes from the lookup
                            // qualifier's UOM type.
                            BELLATORLookUpQualifier lkupQual = _bellatorLkupQualifiers.getLookUpQualifierForLkupQualifierID(lkupQID);
                            arrayValueText = _bellatorQualifiers.getQualifierObjectForQualifierID(lkupQual.QualifierID.ToString(SymConverter.Culture)).Name.ToString(SymConverter.Culture);
                            qualifier = grpProp.AttributeName + "[" + arrayValueText + "]";
                            param.SourceLookUpPropertyID = lkupPropID;
                            param.SourceLookUpQualifierID = lkupQID;
                            string uomTypeID = lkupQual.UOMTypeID;
                            BELLATORMeasurementSystemDefinitions msDef = BELLATORModel.ChildModel.MeasSysDef;
                            string uomID = msDef.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID, uomTypeID);
                            param.UIUOM = uomID;
                        }

                        // The stored value's unit comes from ModelUOM when it has one. ConvertUOM
                        // then gives the value in the UI unit, or an empty string when either unit
                        // is missing.
                        string uom = (obj).GetType().GetProperty("ModelUOM").GetValue(obj, null) == null ? "" : (obj).GetType().GetProperty("ModelUOM").GetValue(obj, null).ToString();
                        if (uom != "")
                        {
                            param.UOM = uom;
                        }
                        param.CurrentValueInUIUOM = ConvertUOM(param.UOM, param.UIUOM, param.CurrentValue);
                    }
                    else
                    {
                        if (obj.GetType().Name.Equals(typeof(BELLATORAggregateProperty).Name))
                        {
                            property = "Values";
                            objTar = "ID";
                            param.SourceCollectioName = typeof(BELLATORAggregatePropertyValue).ToString();

                            // Each tree leaf of this property stands for one mode, but its Tag is
                            // the property itself, so the mode is recovered from the leaf text.
                            // The value taken is the first one whose mode is ticked and whose mode
                            // name ends the text. For a leaf 'Flow -Winter', only the value in the
                            // mode named 'Winter' qualifies.
                            CustomCollection vals = (obj.GetType().GetProperty(property).GetValue(obj, null) as CustomCollection);
                            for (int j = 0; j < vals.Count; j++)
                            {
                                object nodemodeID = (vals[j].GetType().GetProperty("ModeID").GetValue(vals[j], null));
                                string modeName = "";
                                foreach (BELLATORMode bellatorMode in _bellatorModes)
                                {
                                    if (bellatorMode.ModeId.Equals(nodemodeID.ToString()))
                                    {
                                        modeName = bellatorMode.ModeName;
                                        break;
                                    }
                                }
                                if ((modesHash.ContainsKey(nodemodeID)) && (prevSelNode.Text.EndsWith(modeName)))
                                {
                                    param.CurrentValue = (vals[j].GetType().GetProperty("PropertyValue").GetValue(vals[j], null) == null ? "" : (vals[j].GetType().GetProperty("PropertyValue").GetValue(vals[j], null)).ToString());
                                    param.ModeID = nodemodeID.ToString();
                                    param.ModeName = modeName;
                                    string uom = (obj).GetType().GetProperty("UOM").GetValue(obj, null) == null ? "" : (obj).GetType().GetProperty("UOM").GetValue(obj, null).ToString();
                                    param.UOM = uom;
                                    string uomTypeID = (obj).GetType().GetProperty("UOMTypeID").GetValue(obj, null) == null ? "" : (obj).GetType().GetProperty("UOMTypeID").GetValue(obj, null).ToString();
                                    BELLATORProjectConfiguration projConfig = BELLATORModel.ChildModel.BELLATORProjConfigObj;
                                    string defUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(projConfig.MeasurementSystemUserInterfaceID, uomTypeID);
                                    // The value is converted from the property's stored unit to
                                    // the locale unit of its UOM type in the user-interface
                                    // measurement system, and that unit is kept as UIUOM.
                                    param.CurrentValueInUIUOM = ConvertUOM(uom, defUOM, param.CurrentValue);
                                    param.UIUOM = defUOM;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Same mode matching as the aggregate branch, but the param is
                            // recorded as a site component property value.
                            property = "Values";
                            objTar = "ID";
                            param.SourceCollectioName = typeof(BELLATORSiteComponentPropertyValue).ToString();

                            CustomCollection vals = (obj.GetType().GetProperty(property).GetValue(obj, null) as CustomCollection);
                            for (int j = 0; j < vals.Count; j++)
                            {
                                object nodemodeID = (vals[j].GetType().GetProperty("ModeID").GetValue(vals[j], null));
                                string modeName = "";
                                foreach (BELLATORMode bellatorMode in _bellatorModes)
                                {
                                    if (bellatorMode.ModeId.Equals(nodemodeID.ToString()))
                                    {
                                        modeName = bellatorMode.ModeName;
                                        break;
                                    }
                                }
                                if ((modesHash.ContainsKey(nodemodeID)) && (prevSelNode.Text.EndsWith(modeName)))
                                {
                                    param.CurrentValue = (vals[j].GetType().GetProperty("PropertyValue").GetValue(vals[j], null) == null ? "" : (vals[j].GetType().GetProperty("PropertyValue").GetValue(vals[j], null)).ToString ());
                                    param.ModeID = nodemodeID.ToString();
                                    param.ModeName = modeName;
                                    string uom = (obj).GetType().GetProperty("UOM").GetValue(obj, null) == null ? "" : (obj).GetType().GetProperty("UOM").GetValue(obj, null).ToString();
                                    param.UOM = uom;
                                    string uomTypeID = (obj).GetType().GetProperty("UOMTypeID").GetValue(obj, null) == null ? "" : (obj).GetType().GetProperty("UOMTypeID").GetValue(obj, null).ToString();
                                    BELLATORProjectConfiguration projConfig = BELLATORModel.ChildModel.BELLATORProjConfigObj;
                                    string defUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(projConfig.MeasurementSystemUserInterfaceID, uomTypeID);
                                    param.CurrentValueInUIUOM = ConvertUOM(uom, defUOM, param.CurrentValue);
                                    param.UIUOM = defUOM;
                                    break;
                                }
                            }
                        }
                    }
                    // SourceOBJID is the GroupPropertyID for qualifier values and the ID
                    // otherwise. Together with the mode ID, it forms the objectIDNodeMap key used
                    // to find the node again.
                    param.SourceOBJID = (obj).GetType().GetProperty(objTar).GetValue(obj, null) == null ? "" : (obj).GetType().GetProperty(objTar).GetValue(obj, null).ToString();
                }

                param.FormulaID = this.PESteamFormula.ID;
                // Qualifier values use the label built above; the other sources use Name, or
                // HistTag for historian data.
                if (obj.GetType().Name.Equals(typeof(BELLATORSiteGroupPropertyQualifierValue).Name))
                {
                    param.PropertyName = qualifier;
                }
                else
                    param.PropertyName = (obj).GetType().GetProperty(idText).GetValue(obj, null) == null ? "" : (obj).GetType().GetProperty(idText).GetValue(obj, null).ToString();
                this.localCopyOfPESteamParams.Add(param);
                this.txtCode.Text = "";
            }
            catch { };

        }
        /// <summary>
        /// Returns an empty string for a null or empty value. Equal units return the value
        /// unchanged, so ('U1','U1','5') gives '5'. Otherwise both units must be non-empty for
        /// UOMConversionUtility to be called, so ('U1','','5') gives ''.
        /// </summary>
        private string ConvertUOM(string fromUOMID, string newUOMID, string currentValue)
        {
            string retVal = "";
            if (currentValue != null)
            {
                if (currentValue != "")
                {
                    if (fromUOMID == newUOMID)
                    {
                        retVal = currentValue;

                    }
                    else
                    {
                        if ((fromUOMID != null) && (fromUOMID != "") && (newUOMID != null) && (newUOMID != ""))
                        {
                            retVal = Valnoria.LightRidge.BusinessObjects.Utilities.UOMConversionUtility.ConvertUOM(fromUOMID, newUOMID, currentValue, null);
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Only leaves can be chosen. A chosen leaf turns blue and the earlier one turns black.
        /// Selecting a node with children clears the choice, so btnSelectObj_Click finds no source.
        /// </summary>
        private void trvModel_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Nodes.Count == 0)
            {
                if (prevSelNode != null)
                {
                    prevSelNode.ForeColor = Color.Black;
                }
                e.Node.ForeColor = Color.Blue;
                prevSelNode = e.Node;
                parentSelNode = e.Node.Parent;
            }
            else
            {
                if (prevSelNode != null)
                {
                    prevSelNode.ForeColor = Color.Black;
                }
                prevSelNode = null;
                parentSelNode = null;
            }
        }

        /// <summary>
        /// Adds a constant param, or, when a constant row was selected in the grid, overwrites that
        /// one. The name falls back to the selected function parameter in upper case. The value
        /// goes unconverted into both value fields. The BELLATORConstant collection name is what
        /// marks the param as a constant for the grid handler.
        /// </summary>
        private void btnAddToParams_Click(object sender, EventArgs e)
        {
            string constantName = txtConstantName.Text;
            string constantVal = txtConstantVal.Text;
            if (txtConstantName.Text == "")
            {
                constantName = this.cmbFunctionParam.SelectedItem.ToString().ToUpper();
            }
            else
            {
                constantName = txtConstantName.Text;
            }
            try
            {
                // Get the new param. If it's already there in paraams, then add param will take it and update the new values on the existing param
                LRRPESteamFormulaParam param = null;
                
                // Update the exit Constant param
                if (_selectedParamID != null)
                {
                    param = localCopyOfPESteamParams.GetParamByParamID(_selectedParamID);
                }

                // Add the new constant param
                if (param == null)
                {
                    // A GetParamByParamID result of null, for an ID no longer in the list, also
                    // leads here, so the constant is appended.
                    param = new LRRPESteamFormulaParam();
                    this.localCopyOfPESteamParams.Add(param);
                }

                param.ParamName = constantName;
                param.CurrentValueInUIUOM = constantVal;
                param.CurrentValue = constantVal;
                param.FormulaID = this.PESteamFormula.ID;
                param.SourceCollectioName = typeof(BELLATORConstant).ToString();
                
                // Clear the fields
                txtConstantName.Text = "";
                txtConstantVal.Text = "";
                // Clearing the ID ends update mode, so the next Add appends again.
                _selectedParamID = null;
            }
            catch { };
        }

        /// <summary>
        /// Evaluates the chosen function with the working params and shows the result. Failure is
        /// signalled by the exact text 'Evalution Failed'; that text is shown after a stop message.
        /// </summary>
        private void btnValidate_Click(object sender, EventArgs e)
        {
            string name = this.cmbPEFunctions.SelectedItem.ToString();
            MethodInfo mi = peFunctionMethodHash[name] as MethodInfo;
            string resVal = PESteamFunctionCalculation.EvaluatePESteamFunction(mi, mxSteamObj, this.localCopyOfPESteamParams);
            if (resVal != "Evalution Failed")
            {
                this.lblResult.Text = resVal;
            }
            else
            {
                 BELLATORMessagBox.ShowMessage("SID_FORMULA_FAILED", "SID_LABLE",MessageBoxButtons.OK, MessageBoxIcon.Stop);
                this.lblResult.Text = resVal;
            }
            
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Starts a fresh formula after a save. The grid is unbound, a new formula and its cloned
        /// param list are created and rebound, and the description, parameter combo, result and
        /// expression are cleared. The function combo, modes and tree keep their state.
        /// </summary>
        private void RelodeScreen()
        {
            this.gridFormulaParams.DataSource = null;
            this.PESteamFormula = new LRRPESteamFormula();
            this.localCopyOfPESteamParams = this.PESteamFormula.Params.Clone() as LRRPESteamFormulaParams;
            this.gridFormulaParams.DataSource = this.localCopyOfPESteamParams;
            this.txtFormulaDescription.Text = "";
            this.cmbFunctionParam.Items.Clear();
            this.lblResult.Text = "";
            this.synTaxBox.Text = "";
        }

        /// <summary>
        /// When a grid row has finished becoming current, the tree node for its source is selected.
        /// A constant row is also loaded into the constant box for editing.
        /// </summary>
        private void gridFormulaParams_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
        {
            LRRPESteamFormulaParam selPESteamFormulaParam = gridFormulaParams.CurrencyManager.Current as LRRPESteamFormulaParam;
            if (selPESteamFormulaParam != null)
            {
                if ((e.Action == (Syncfusion.Grouping.CurrentRecordAction.EnterRecordComplete)))
                {
                    // For grouped site attributes, the key has four parts, matching the keys
                    // ChildTree gives grouped values. The indexer throws KeyNotFoundException when
                    // the source has no node in the current tree.
                    if ((BELLATORFormulaDataStore.ShowGroupedAttributes) && (BELLATORFormulaDataStore.ObjectSource != typeof(BELLATORAggregatePropertyValue).ToString()) && (BELLATORFormulaDataStore.ObjectSource != typeof(BELLATORAggregateGroupedPropertyValue).ToString()))
                    {
                        string qualifierOBJID = selPESteamFormulaParam.SourceLookUpQualifierID == null ? "" : selPESteamFormulaParam.SourceLookUpQualifierID;
                        if (selPESteamFormulaParam.SourceCollectioName != "Valnoria.LightRidge.BusinessObjects.BELLATORConstant")
                        {
                            System.Windows.Forms.TreeNode tn = objectIDNodeMap[selPESteamFormulaParam.SourceOBJID + selPESteamFormulaParam.SourceLookUpPropertyID + qualifierOBJID + selPESteamFormulaParam.ModeID];
                            trvModel.SelectedNode = tn;
                        }
                    }
                    else
                    {
                        // This key is SourceOBJID followed by ModeID, the same form ChildTree uses
                        // for site-component and aggregate property nodes. For example, "P7" +
                        // "M1" gives "P7M1". A constant param has no such node, so no lookup
                        // is made for one.
                        if (selPESteamFormulaParam.SourceCollectioName != typeof(BELLATORConstant).ToString())
                        {
                            System.Windows.Forms.TreeNode tn = objectIDNodeMap[selPESteamFormulaParam.SourceOBJID + selPESteamFormulaParam.ModeID];
                            trvModel.SelectedNode = tn;
                        }
                    }
                    // Remembering the ID makes the next constant Add update this param. Any other
                    // row clears the box and the ID.
                    if (selPESteamFormulaParam.SourceCollectioName == typeof(BELLATORConstant).ToString())
                    {
                        //Display Constant information in Constant Parameter.
                        txtConstantName.Text = selPESteamFormulaParam.ParamName;
                        txtConstantVal.Text = selPESteamFormulaParam.CurrentValue;
                        _selectedParamID = selPESteamFormulaParam.ID;
                    }
                    else
                    {
                        txtConstantName.Text = "";
                        txtConstantVal.Text = "";
                        _selectedParamID = null;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a tooltip to param cells whose source is a site component property value: the
        /// owning component's name and equipment tag. For example, 'Pump' with no tag gives 'Pump'
        /// followed by a line 'Tag:'. The record is found from the row index minus a fixed offset;
        /// cells whose record is not a param get no tip.
        /// </summary>
        private void gridFormulaParams_TableControlPrepareViewStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventArgs e)
        {
            Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo style = (e.Inner.Style as Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo);
            if (style.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.AlternateRecordFieldCell || style.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.RecordFieldCell)
            {
                LRRPESteamFormulaParam peSteamParam = (style.TableCellIdentity.Table.Records[e.Inner.RowIndex - 3].GetData()) as LRRPESteamFormulaParam;
                if (peSteamParam != null)
                {
                    string collectionName = peSteamParam.SourceCollectioName == null ? "" : peSteamParam.SourceCollectioName.ToString (SymConverter.Culture);
                    if (collectionName == typeof(BELLATORSiteComponentPropertyValue).ToString())
                    {
                        string siteCompPropID = peSteamParam.SourceOBJID == null ? "" : peSteamParam.SourceOBJID.ToString (SymConverter.Culture);
                        BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropID);
                        if (siteCompProp != null)
                        {
                            string siteCompID = siteCompProp.ComponentID.ToString(SymConverter.Culture);
                            BELLATORSiteComponent siteComp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteCompID);
                            string eqTag = siteComp.EquipmentTag == null ? "" : siteComp.EquipmentTag.ToString(SymConverter.Culture);
                            e.Inner.Style.CellTipText = siteComp.Name.ToString(SymConverter.Culture) + "\nTag:" + eqTag;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the registered formula whose ID matches the chosen param's PESteamFormulaID. The
        /// working list is recloned and rebound. The function combo is set to the formula name
        /// without 'Formula for ', so 'Formula for Fn' selects 'Fn', which rebuilds the parameter
        /// combo and the expression box. With no match, PESteamFormula keeps its earlier value.
        /// </summary>
        private void cmbExistingFormula_SelectedIndexChanged(object sender, EventArgs e)
        {
            BELLATORFormulaParam fParam = cmbExistingFormula.SelectedItem as BELLATORFormulaParam;
            foreach (LRRPESteamFormula peSteamFormula in _createdPESteamFormulas.Values)
            {
                if (peSteamFormula.ID == fParam.PESteamFormulaID)
                {
                    PESteamFormula = peSteamFormula;
                    foreach (LRRPESteamFormulaParam peSteamParam in PESteamFormula.Params)
                    {
                        // Values are refreshed on the formula's own params before the clone is
                        // taken below.
                        peSteamParam.CurrentValue = PESteamFunctionCalculation.GetCurrentValue(peSteamParam);
                        peSteamParam.CurrentValueInUIUOM = PESteamFunctionCalculation.GetCurrentValueInUIUOM(peSteamParam);
                    }
                    localCopyOfPESteamParams = PESteamFormula.Params.Clone() as LRRPESteamFormulaParams;
                    gridFormulaParams.DataSource = localCopyOfPESteamParams;
                    break;
                }
            }

            string formulaName = PESteamFormula.FormulaName;
            formulaName = formulaName.Replace("Formula for ", "");
            foreach (object o in cmbPEFunctions.Items)
            {
                if (o.ToString() == formulaName)
                {
                    cmbPEFunctions.SelectedItem = o;
                    break;
                }
            }
        }

        /// <summary>
        /// Saving has two steps, in this order: the working params are written into the formula and
        /// registered, then every locally saved formula is pushed to the parent window. The user
        /// then chooses between a fresh formula and closing.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SavePeSteamFormulaLocaly();
            SavePeSteamFormulas();
            DialogResult dr = BELLATORMessagBox.ShowMessage("SID_ADD_NEW_PEFORMULA", "SID_LABLE", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == DialogResult.Yes)
            {
                RelodeScreen();
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Writes the working state into PESteamFormula. It evaluates first so that a failed
        /// evaluation can be reported at the end, but it saves either way. Name, description and
        /// expression come from the controls; the source IDs come from the data store.
        /// </summary>
        private void SavePeSteamFormulaLocaly()
        {
            string name = this.cmbPEFunctions.SelectedItem.ToString();
            MethodInfo mi = peFunctionMethodHash[name] as MethodInfo;
            string resVal = PESteamFunctionCalculation.EvaluatePESteamFunction(mi, mxSteamObj, this.localCopyOfPESteamParams);

            this.PESteamFormula.Params = this.localCopyOfPESteamParams;
            this.PESteamFormula.FormulaDescription = txtFormulaDescription.Text;
            // Later code relies on this 'Formula for ' prefix:
            // cmbExistingFormula_SelectedIndexChanged and SavePeSteamFormulas strip it to find the
            // function again.
            this.PESteamFormula.FormulaName = "Formula for " + this.cmbPEFunctions.SelectedItem.ToString();
            this.PESteamFormula.Expression = this.synTaxBox.Text;
            //Set the Functionality
            this.PESteamFormula.SourceObjectID = BELLATORFormulaDataStore.SourceObjectID;
            this.PESteamFormula.SourcePropertyID = BELLATORFormulaDataStore.SourcePropertyID;

            // The collection name is decided by later checks overriding earlier ones. The data
            // item type comes first, then grouped attributes, and an aggregate object source last
            // of all.
            if (dataSource.ItemType == typeof(BELLATORHistData))
            {
                this.PESteamFormula.SourceCollectionName = typeof(BELLATORHistData).ToString();
            }
            if (dataSource.ItemType == typeof(BELLATORMasterComponent))
            {
                // For site data, the data store's collection name is used when a property value
                // exists for the source object.
                BELLATORSiteComponentPropertyValue bellatorPropVal = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(this.PESteamFormula.SourceObjectID);
                if (bellatorPropVal != null)
                {
                    this.PESteamFormula.SourceCollectionName = BELLATORFormulaDataStore.SourceCollectionName;

                }
                if ((BELLATORFormulaDataStore.ShowGroupedAttributes) && ((BELLATORFormulaDataStore.ObjectSource != typeof(BELLATORAggregatePropertyValue).ToString()) && (BELLATORFormulaDataStore.ObjectSource != typeof(BELLATORAggregateGroupedPropertyValue).ToString())))
                {
                    this.PESteamFormula.SourceCollectionName = BELLATORFormulaDataStore.SourceCollectionName;
                    BELLATORSiteGroupPropertyQualifierValue lrrfracVal = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(this.PESteamFormula.SourceObjectID);
                    // A lookup property alone is stored when there is no qualifier; both are
                    // stored when both are set.
                    if (BELLATORFormulaDataStore.SourceLookupQualifierID == "" && BELLATORFormulaDataStore.SourceLookupPropertyID != "")
                    {
                        this.PESteamFormula.SourceLookUpPropertyID = BELLATORFormulaDataStore.SourceLookupPropertyID;
                    }
                    if (BELLATORFormulaDataStore.SourceLookupQualifierID != "" && BELLATORFormulaDataStore.SourceLookupPropertyID != "")
                    {
                        this.PESteamFormula.SourceLookUpPropertyID = BELLATORFormulaDataStore.SourceLookupPropertyID;
                        this.PESteamFormula.SourceLookUpQualifierID = BELLATORFormulaDataStore.SourceLookupQualifierID;
                    }
                }
            }
            if (BELLATORFormulaDataStore.ObjectSource == typeof(BELLATORAggregatePropertyValue).ToString())
            {
                this.PESteamFormula.SourceCollectionName = typeof(BELLATORAggregatePropertyValue).ToString();
            }
            if (BELLATORFormulaDataStore.ObjectSource == typeof(BELLATORAggregateGroupedPropertyValue).ToString())
            {
                this.PESteamFormula.SourceCollectionName = typeof(BELLATORAggregateGroupedPropertyValue).ToString();
            }
            if (BELLATORFormulaDataStore.ModeFlag)
            {
                this.PESteamFormula.ModeID = BELLATORFormulaDataStore.ModeID;

            }

            // Only formulas not yet registered, by the parent formula or an earlier save, are added
            // to the model collection, which keeps existing ones from being added twice.
            if (!_createdPESteamFormulas.ContainsKey(PESteamFormula.ID))
            {
                BELLATORModel.PESteamFormulaObj.Add(this.PESteamFormula);
            }

            // The saved set is keyed by ID. An entry is replaced only when the formula's
            // ObjectState is not Unchanged; otherwise the first entry stays.
            if (!_savedPESteamFormulas.ContainsKey(PESteamFormula.ID))
            {
                _savedPESteamFormulas.Add(PESteamFormula.ID, PESteamFormula);
            }
            else
            {
                if (PESteamFormula.ObjectState != DBOperation.Unchanged)
                {
                    _savedPESteamFormulas.Remove(PESteamFormula.ID);
                    _savedPESteamFormulas.Add(PESteamFormula.ID, PESteamFormula);
                }
            }

            // The failure text from the evaluation above only triggers a warning here, after the
            // save has already happened.
            if (resVal == "Evalution Failed")
            {
                BELLATORMessagBox.ShowMessage("SID_FORMULA_FAILED", "SID_LABLE", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }

        }

        /// <summary>
        /// Pushes each locally saved formula to the parent window as a BELLATORFormulaParam whose
        /// current value is the formula's evaluated result. Afterwards it removes those formulas
        /// from the saved set.
        /// </summary>
        private void SavePeSteamFormulas()
        {
            string paramsToBeRemoved = "";
            char[] delimiter = { '|' };
            // New params are numbered after the existing ones: with two PE-steam params already
            // present, the next one is named PEPARAM3.
            int numParams = _fParams.Count;
            BELLATORFormulaParam param = null;
            foreach (LRRPESteamFormula peForumulaLocal in _savedPESteamFormulas.Values)
            {
                // A formula that is not yet registered gets a new parent param and is registered. A
                // registered formula reuses the param in the parent window's local copy whose
                // PESteamFormulaID matches.
                if (!_createdPESteamFormulas.ContainsKey(peForumulaLocal.ID))
                {
                    numParams++;
                    param = new BELLATORFormulaParam();
                    param.ParamName = "PEPARAM" + numParams;
                    FormulaWindowObj.localCopyOfParams.Add(param);

                    param.PESteamFormulaID = peForumulaLocal.ID;
                    param.FormulaID = ParentFormula.ID;
                    param.Description = "Represented PE-Steam Function " + peForumulaLocal.FormulaName;
                    param.IsPESteamParam = true;
                    _fParams.Add(param);
                    _createdPESteamFormulas.Add(peForumulaLocal.ID, peForumulaLocal);

                    // When the constructor found no params, the combo was never bound, so the
                    // first new param binds it.
                    if (cmbExistingFormula.DataSource == null)
                    {
                        cmbExistingFormula.DataSource = _fParams;
                        cmbExistingFormula.DisplayMember = "ParamName";
                        cmbExistingFormula.ValueMember = "ID";

                    }
                }
                else
                {
                    // For a registered formula, the param is the one in the parent's list with the
                    // matching PESteamFormulaID. With no match, param keeps its value from the
                    // previous round.
                    foreach (BELLATORFormulaParam fParam in FormulaWindowObj.localCopyOfParams)
                    {
                        if (fParam.PESteamFormulaID == peForumulaLocal.ID)
                        {
                            param = fParam;
                            break;
                        }
                    }
                }
                // The function name is recovered from the description, which keys
                // peFunctionMethodHash. For example, 'Represented PE-Steam Function Formula for
                // Fn' gives 'Fn'.
                string peFormulaName = param.Description.Replace("Represented PE-Steam Function Formula for ", "");
                MethodInfo mi = peFunctionMethodHash[peFormulaName] as MethodInfo;
                param.CurrentValue = PESteamFunctionCalculation.EvaluatePESteamFunction(mi, mxSteamObj, peForumulaLocal.Params);
                // A failed evaluation leaves the param without a value. The UI value is the same
                // string, with no unit conversion.
                if (param.CurrentValue == "Evalution Failed")
                {
                    param.CurrentValue = null;
                }
                param.CurrentValueInUIUOM = param.CurrentValue;
                // IDs are collected and removed after the loop, because removing from a Dictionary
                // while enumerating its Values throws InvalidOperationException. Splitting 'A|B|'
                // gives 'A', 'B' and a trailing empty string, which the length check skips.
                paramsToBeRemoved += peForumulaLocal.ID + delimiter[0];
            }
            string[] parasToBeRemoved = paramsToBeRemoved.Split(delimiter);

            foreach (string paraToBeRemoved in parasToBeRemoved)
            {
                string paraID = paraToBeRemoved.ToString();
                if (paraID.Length > 0)
                {
                    _savedPESteamFormulas.Remove(paraID);
                }
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PESteamFunctionWindow));
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelMode = new System.Windows.Forms.Panel();
            this.gridModes = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.panelFormulaName = new System.Windows.Forms.Panel();
            this.cmbExistingFormula = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.chkboxUsedAsConstant = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbFunctionParam = new System.Windows.Forms.ComboBox();
            this.lblFormulaName = new System.Windows.Forms.Label();
            this.cmbPEFunctions = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFormulaDescription = new System.Windows.Forms.TextBox();
            this.panelMiddle = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panelParam = new System.Windows.Forms.Panel();
            this.gridFormulaParams = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.panelAddParam = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.btnSelectObj = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnAddToParams = new System.Windows.Forms.Button();
            this.txtConstantVal = new System.Windows.Forms.TextBox();
            this.txtConstantName = new System.Windows.Forms.TextBox();
            this.lblConstantVal = new System.Windows.Forms.Label();
            this.lblConstantName = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlTree = new System.Windows.Forms.Panel();
            this.trvModel = new System.Windows.Forms.TreeView();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.synTaxBox = new System.Windows.Forms.TextBox();
            this.lblResult = new System.Windows.Forms.Label();
            this.lblExpression = new System.Windows.Forms.Label();
            this.btnValidate = new System.Windows.Forms.Button();
            this.panelTop.SuspendLayout();
            this.panelMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridModes)).BeginInit();
            this.panelFormulaName.SuspendLayout();
            this.panelMiddle.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFormulaParams)).BeginInit();
            this.panelAddParam.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnlTree.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.panelMode);
            this.panelTop.Controls.Add(this.panelFormulaName);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(793, 137);
            this.panelTop.TabIndex = 0;
            // 
            // panelMode
            // 
            this.panelMode.Controls.Add(this.gridModes);
            this.panelMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMode.Location = new System.Drawing.Point(432, 0);
            this.panelMode.Name = "panelMode";
            this.panelMode.Size = new System.Drawing.Size(361, 137);
            this.panelMode.TabIndex = 16;
            // 
            // gridModes
            // 
            this.gridModes.BackColor = System.Drawing.SystemColors.Window;
            this.gridModes.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridModes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridModes.Location = new System.Drawing.Point(0, 0);
            this.gridModes.Name = "gridModes";
            this.gridModes.Size = new System.Drawing.Size(361, 137);
            this.gridModes.TabIndex = 2;
            this.gridModes.TableDescriptor.AllowNew = false;
            this.gridModes.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType;
            this.gridModes.ThemesEnabled = false;
            // 
            // panelFormulaName
            // 
            this.panelFormulaName.Controls.Add(this.cmbExistingFormula);
            this.panelFormulaName.Controls.Add(this.label3);
            this.panelFormulaName.Controls.Add(this.chkboxUsedAsConstant);
            this.panelFormulaName.Controls.Add(this.label2);
            this.panelFormulaName.Controls.Add(this.cmbFunctionParam);
            this.panelFormulaName.Controls.Add(this.lblFormulaName);
            this.panelFormulaName.Controls.Add(this.cmbPEFunctions);
            this.panelFormulaName.Controls.Add(this.label1);
            this.panelFormulaName.Controls.Add(this.txtFormulaDescription);
            this.panelFormulaName.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelFormulaName.Location = new System.Drawing.Point(0, 0);
            this.panelFormulaName.Name = "panelFormulaName";
            this.panelFormulaName.Size = new System.Drawing.Size(432, 137);
            this.panelFormulaName.TabIndex = 15;
            // 
            // cmbExistingFormula
            // 
            this.cmbExistingFormula.FormattingEnabled = true;
            this.cmbExistingFormula.Location = new System.Drawing.Point(151, 3);
            this.cmbExistingFormula.Name = "cmbExistingFormula";
            this.cmbExistingFormula.Size = new System.Drawing.Size(150, 21);
            this.cmbExistingFormula.TabIndex = 18;
            this.cmbExistingFormula.SelectedIndexChanged += new System.EventHandler(this.cmbExistingFormula_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(134, 16);
            this.label3.TabIndex = 17;
            this.label3.Tag = "SID_EXISTING_FORMULA";
            // 
            // chkboxUsedAsConstant
            // 
            this.chkboxUsedAsConstant.AutoSize = true;
            this.chkboxUsedAsConstant.Location = new System.Drawing.Point(318, 98);
            this.chkboxUsedAsConstant.Name = "chkboxUsedAsConstant";
            this.chkboxUsedAsConstant.Size = new System.Drawing.Size(15, 14);
            this.chkboxUsedAsConstant.TabIndex = 16;
            this.chkboxUsedAsConstant.Tag = "SID_USED_AS_CONSTANT";
            this.chkboxUsedAsConstant.UseVisualStyleBackColor = true;
            this.chkboxUsedAsConstant.CheckedChanged += new System.EventHandler(this.chkboxUsedAsConstant_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 89);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(134, 23);
            this.label2.TabIndex = 14;
            this.label2.Tag = "SID_PE_STEAM_FUNCTION_PARAMS";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // cmbFunctionParam
            // 
            this.cmbFunctionParam.FormattingEnabled = true;
            this.cmbFunctionParam.Location = new System.Drawing.Point(151, 89);
            this.cmbFunctionParam.Name = "cmbFunctionParam";
            this.cmbFunctionParam.Size = new System.Drawing.Size(150, 21);
            this.cmbFunctionParam.TabIndex = 13;
            this.cmbFunctionParam.SelectedIndexChanged += new System.EventHandler(this.cmbFunctionParam_SelectedIndexChanged);
            // 
            // lblFormulaName
            // 
            this.lblFormulaName.Location = new System.Drawing.Point(6, 35);
            this.lblFormulaName.Name = "lblFormulaName";
            this.lblFormulaName.Size = new System.Drawing.Size(134, 16);
            this.lblFormulaName.TabIndex = 10;
            this.lblFormulaName.Tag = "SID_PE_FORMULAS";
            // 
            // cmbPEFunctions
            // 
            this.cmbPEFunctions.FormattingEnabled = true;
            this.cmbPEFunctions.Location = new System.Drawing.Point(151, 32);
            this.cmbPEFunctions.Name = "cmbPEFunctions";
            this.cmbPEFunctions.Size = new System.Drawing.Size(150, 21);
            this.cmbPEFunctions.TabIndex = 12;
            this.cmbPEFunctions.SelectedIndexChanged += new System.EventHandler(this.cmbPEFunctions_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 61);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(134, 23);
            this.label1.TabIndex = 11;
            this.label1.Tag = "SID_FORMULA_DESC";
            // 
            // txtFormulaDescription
            // 
            this.txtFormulaDescription.Location = new System.Drawing.Point(152, 61);
            this.txtFormulaDescription.Name = "txtFormulaDescription";
            this.txtFormulaDescription.Size = new System.Drawing.Size(181, 20);
            this.txtFormulaDescription.TabIndex = 9;
            // 
            // panelMiddle
            // 
            this.panelMiddle.Controls.Add(this.panel3);
            this.panelMiddle.Controls.Add(this.splitter1);
            this.panelMiddle.Controls.Add(this.pnlTree);
            this.panelMiddle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMiddle.Location = new System.Drawing.Point(0, 137);
            this.panelMiddle.Name = "panelMiddle";
            this.panelMiddle.Size = new System.Drawing.Size(793, 236);
            this.panelMiddle.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panelParam);
            this.panel3.Controls.Add(this.panelAddParam);
            this.panel3.Controls.Add(this.groupBox1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(203, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(590, 236);
            this.panel3.TabIndex = 9;
            // 
            // panelParam
            // 
            this.panelParam.Controls.Add(this.gridFormulaParams);
            this.panelParam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelParam.Location = new System.Drawing.Point(98, 0);
            this.panelParam.Name = "panelParam";
            this.panelParam.Size = new System.Drawing.Size(492, 169);
            this.panelParam.TabIndex = 11;
            // 
            // gridFormulaParams
            // 
            this.gridFormulaParams.BackColor = System.Drawing.SystemColors.Window;
            this.gridFormulaParams.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridFormulaParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFormulaParams.Location = new System.Drawing.Point(0, 0);
            this.gridFormulaParams.Name = "gridFormulaParams";
            this.gridFormulaParams.Size = new System.Drawing.Size(492, 169);
            this.gridFormulaParams.TabIndex = 1;
            this.gridFormulaParams.TableDescriptor.AllowNew = false;
            this.gridFormulaParams.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType;
            this.gridFormulaParams.ThemesEnabled = false;
            this.gridFormulaParams.TableControlPrepareViewStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventHandler(this.gridFormulaParams_TableControlPrepareViewStyleInfo);
            this.gridFormulaParams.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridFormulaParams_CurrentRecordContextChange);
            // 
            // panelAddParam
            // 
            this.panelAddParam.Controls.Add(this.label5);
            this.panelAddParam.Controls.Add(this.txtCode);
            this.panelAddParam.Controls.Add(this.btnSelectObj);
            this.panelAddParam.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelAddParam.Location = new System.Drawing.Point(0, 0);
            this.panelAddParam.Name = "panelAddParam";
            this.panelAddParam.Size = new System.Drawing.Size(98, 169);
            this.panelAddParam.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(9, 42);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(72, 16);
            this.label5.TabIndex = 7;
            this.label5.Tag = "SID_PARAMNAME";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtCode
            // 
            this.txtCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCode.Location = new System.Drawing.Point(9, 66);
            this.txtCode.MaxLength = 4;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(74, 20);
            this.txtCode.TabIndex = 6;
            this.txtCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnSelectObj
            // 
            this.btnSelectObj.Location = new System.Drawing.Point(22, 92);
            this.btnSelectObj.Name = "btnSelectObj";
            this.btnSelectObj.Size = new System.Drawing.Size(48, 32);
            this.btnSelectObj.TabIndex = 8;
            this.btnSelectObj.Text = ">>";
            this.btnSelectObj.Click += new System.EventHandler(this.btnSelectObj_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnAddToParams);
            this.groupBox1.Controls.Add(this.txtConstantVal);
            this.groupBox1.Controls.Add(this.txtConstantName);
            this.groupBox1.Controls.Add(this.lblConstantVal);
            this.groupBox1.Controls.Add(this.lblConstantName);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox1.Location = new System.Drawing.Point(0, 169);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(590, 67);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Tag = "SID_CONSTANT";
            this.groupBox1.Text = "Constant";
            // 
            // btnAddToParams
            // 
            this.btnAddToParams.Location = new System.Drawing.Point(314, 40);
            this.btnAddToParams.Name = "btnAddToParams";
            this.btnAddToParams.Size = new System.Drawing.Size(112, 23);
            this.btnAddToParams.TabIndex = 15;
            this.btnAddToParams.Tag = "SID_ADD_PARAMS";
            this.btnAddToParams.Click += new System.EventHandler(this.btnAddToParams_Click);
            // 
            // txtConstantVal
            // 
            this.txtConstantVal.Location = new System.Drawing.Point(170, 40);
            this.txtConstantVal.Name = "txtConstantVal";
            this.txtConstantVal.Size = new System.Drawing.Size(120, 20);
            this.txtConstantVal.TabIndex = 14;
            // 
            // txtConstantName
            // 
            this.txtConstantName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtConstantName.Location = new System.Drawing.Point(10, 40);
            this.txtConstantName.Name = "txtConstantName";
            this.txtConstantName.Size = new System.Drawing.Size(136, 20);
            this.txtConstantName.TabIndex = 13;
            // 
            // lblConstantVal
            // 
            this.lblConstantVal.Location = new System.Drawing.Point(172, 16);
            this.lblConstantVal.Name = "lblConstantVal";
            this.lblConstantVal.Size = new System.Drawing.Size(96, 16);
            this.lblConstantVal.TabIndex = 12;
            this.lblConstantVal.Tag = "SID_CONSTANT_VAL";
            // 
            // lblConstantName
            // 
            this.lblConstantName.Location = new System.Drawing.Point(13, 17);
            this.lblConstantName.Name = "lblConstantName";
            this.lblConstantName.Size = new System.Drawing.Size(136, 16);
            this.lblConstantName.TabIndex = 11;
            this.lblConstantName.Tag = "SID_CONSTANT_NAME";
            // 
            // splitter1
            // 
            this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitter1.Location = new System.Drawing.Point(200, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 236);
            this.splitter1.TabIndex = 4;
            this.splitter1.TabStop = false;
            // 
            // pnlTree
            // 
            this.pnlTree.Controls.Add(this.trvModel);
            this.pnlTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlTree.Location = new System.Drawing.Point(0, 0);
            this.pnlTree.Name = "pnlTree";
            this.pnlTree.Size = new System.Drawing.Size(200, 236);
            this.pnlTree.TabIndex = 3;
            // 
            // trvModel
            // 
            this.trvModel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvModel.Location = new System.Drawing.Point(0, 0);
            this.trvModel.Name = "trvModel";
            this.trvModel.Size = new System.Drawing.Size(200, 236);
            this.trvModel.TabIndex = 0;
            this.trvModel.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvModel_AfterSelect);
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.btnSave);
            this.panelBottom.Controls.Add(this.btnCancel);
            this.panelBottom.Controls.Add(this.synTaxBox);
            this.panelBottom.Controls.Add(this.lblResult);
            this.panelBottom.Controls.Add(this.lblExpression);
            this.panelBottom.Controls.Add(this.btnValidate);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(0, 373);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(793, 98);
            this.panelBottom.TabIndex = 2;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(623, 68);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 32;
            this.btnSave.Tag = "SID_SAVE";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(704, 68);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 31;
            this.btnCancel.Tag = "SID_CANCEL";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // synTaxBox
            // 
            this.synTaxBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.synTaxBox.Location = new System.Drawing.Point(120, 15);
            this.synTaxBox.Name = "synTaxBox";
            this.synTaxBox.Size = new System.Drawing.Size(584, 20);
            this.synTaxBox.TabIndex = 29;
            // 
            // lblResult
            // 
            this.lblResult.Location = new System.Drawing.Point(665, 41);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(120, 16);
            this.lblResult.TabIndex = 28;
            this.lblResult.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblExpression
            // 
            this.lblExpression.Location = new System.Drawing.Point(6, 18);
            this.lblExpression.Name = "lblExpression";
            this.lblExpression.Size = new System.Drawing.Size(96, 16);
            this.lblExpression.TabIndex = 27;
            this.lblExpression.Tag = "SID_EXPRESSION";
            // 
            // btnValidate
            // 
            this.btnValidate.Location = new System.Drawing.Point(710, 15);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(75, 23);
            this.btnValidate.TabIndex = 26;
            this.btnValidate.Tag = "SID_EVEALUAT";
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // PESteamFunctionWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(793, 471);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelMiddle);
            this.Controls.Add(this.panelTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PESteamFunctionWindow";
            this.Tag = "SID_PE_STEAM_FUNCTIONS";
            this.Load += new System.EventHandler(this.PESteamFunctionWindow_Load);
            this.panelTop.ResumeLayout(false);
            this.panelMode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridModes)).EndInit();
            this.panelFormulaName.ResumeLayout(false);
            this.panelFormulaName.PerformLayout();
            this.panelMiddle.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panelParam.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridFormulaParams)).EndInit();
            this.panelAddParam.ResumeLayout(false);
            this.panelAddParam.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pnlTree.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
