/*
 * Defines the application's main window. It is a Windows Forms form whose menus, toolbars and
 * status bar are run by a Syncfusion MainFrameBarManager, and each MDI child has its own child bar
 * manager. The constructor that takes a BELLATORApp builds the controls, localizes their text,
 * sets tooltips from header strings, appends the client version to the title, hides four bars,
 * caches the app and its options and sets the menu palette; the parameterless constructor does
 * only the first three. SetFullScreenMode reads the check state of the full-screen menu item and
 * either hides the visible non-menu bars while recording them in two hashtables, or shows the
 * recorded bars again. Those two hashtables are the state shared between calls, so a call with the
 * item checked must come before the matching call with it unchecked.
 */
using Valnoria.CCLibrary.Controls;
using Valnoria.ColorSchemes;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.ExcelWrapper;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.PEAdvisor.Global;
using Valnoria.LightRidge.PEAdvisor.ScreenManagement;
using Valnoria.LightRidge.ProjectOptions;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageLogger;
using Fenvevel.Utils;
using Fenvevel.Utils.HelpUtils;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.LightRidge.ExecutionEngine;
using MessageLogger = Valnoria.Utils.MessageLogger;

namespace Valnoria.LightRidge.PEAdvisor
{
    public partial class PEMainWindow : System.Windows.Forms.Form
    {

        /// <summary>
        /// Relative path, so file APIs resolve it against the process's current working directory
        /// rather than the executable's folder; starting the program from another directory changes
        /// which file is read.
        /// </summary>
        private const string projOptionsFile = @".\config\ProjectOptions.xml";

        /// <summary>
        /// Container that InitializeComponent fills; both constructors pass its Components to
        /// InternationalizationUtils.GetControlText, so it must be non-null by then or construction
        /// fails with a NullReferenceException.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Syncfusion.Windows.Forms.Tools.XPMenus.MainFrameBarManager mainFrameBarManager1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuLogout;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuReconnect;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuExit;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem2;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem2;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem3;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem3;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem4;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem5;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem6;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem7;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem8;
        private Syncfusion.Windows.Forms.Tools.XPMenus.MdiListBarItem mdiListBarItem1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem9;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem9;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuMasterComponents;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuSiteComponents;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem10;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuDataHistorian;
        private System.Windows.Forms.ImageList smallImageList;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem4;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCreateSiteOverview;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCreateSiteOverviewUpdate;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem6;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem7;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barLevel;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barAggregates;
        private System.Windows.Forms.ImageList imageList2;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem tlbSave;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem tlbRefresh;
        private Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar xpToolBar2;
        private System.Windows.Forms.ImageList imageList1;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem tlbExport;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem tlbRemoveFilter;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem tlbDelete;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem tlbClearSort;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barComplexEquipment;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barCopyMasterProperties;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem_InsertNewRows;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem_ImportToExcel;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barImportExcel;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barCalc;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem tlbPasteSelection;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem barItemSeedData;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem12;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuDataHistorianMapping;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem5;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem10;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem lblDBPath;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barProgress;
        private Syncfusion.Windows.Forms.Tools.TabbedGroupedMDIManager tabbedGroupedMDIManager;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem11;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuAssignUsersForHistorianData;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barSave;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barRefersh;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barRefresh;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barPaste;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barExport;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barClearFilter;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barDelete;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barClearSort;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barReport;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barSelectionPaste;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barVerticalAlign;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barHorizontelAlign;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barCascade;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem tlbRun;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barOptions;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem tlbAlerts;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemRun;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemRunEnteredWnd;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemRunNextStep;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemRunAdvanced;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem12;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem tlbRight;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem tlbLeft;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem tlbUp;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem tlbDown;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemLevels;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem13;
        private Syncfusion.Windows.Forms.Tools.XPMenus.Bar barLevels;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemRightLevel;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemLeftLevel;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemUpLevel;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemDownLevel;
        private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar2;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barRunNextStep;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemRunEnteredWindow;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemRunAdvancetoNow;
        private Syncfusion.Windows.Forms.Tools.XPMenus.Bar barRunControl;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem barStandardToolbar;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemAddQuery;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemQueryList;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem13;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItemQuery;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemResults;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem8;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemUserHistData;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemUserHistWriteMapping;
        private System.Windows.Forms.ToolTip tooltip;

        /// <summary>
        /// Also relative, with the same working-directory dependence as projOptionsFile.
        /// </summary>
        string optionsFile = @".\config\options.xml";
        private TimeWindow timeWindow = null;
        System.Collections.Hashtable htUIEntities = new System.Collections.Hashtable();

        /// <summary>
        /// Used as a set of Bar objects (values are always null) from the main bar manager that
        /// were visible when full-screen mode was entered; the unchecked branch of
        /// SetFullScreenMode makes exactly these visible again.
        /// </summary>
        private System.Collections.Hashtable _mainvisibleBarStore = new Hashtable();
        /// <summary>
        /// Set of Bar objects (values null) hidden from the child bar managers on entering
        /// full-screen mode. The bar is stored without the manager it came from, so restoring has
        /// to try every child manager.
        /// </summary>
        private System.Collections.Hashtable _childvisibleBarStore = new Hashtable();
        public bool ApplicationLoadedFirstTime = false;

 		ProjectOptions.BELLATORProjectOptions _bellatorProjOptions; //Project option cached variable

        #region Help Variables
        HelpSettings _helpsettings;
        private string _helpKeyWord = null;
        #endregion

        System.Threading.Thread th;

        /// <summary>
        /// Filled from app.GetOptions() in the BELLATORApp constructor only; stays null when the
        /// parameterless constructor is used.
        /// </summary>
        private Valnoria.LightRidge.Options.BELLATOROptions _bellatorOptions;

        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemActiveDBs;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem14;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem15;
        private System.Windows.Forms.TabControl tabControl1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuOperationalMode;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemCompositeViews;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem14;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barengSettings;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barSettings;
        private Syncfusion.Windows.Forms.Tools.StatusBarAdvPanel statusBarAdvPanel11;
        
        /// <summary>
        /// Assigned only by the BELLATORApp constructor. SetFullScreenMode reads LRRUIManagerObj
        /// from it when it reactivates windows, so that path depends on the app constructor having
        /// run.
        /// </summary>
        private BELLATORApp bellatorApp;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem tblRun;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem16;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemGroupedPlantAttribView;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem15;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem16;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem17;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemExpRecordedValues;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barRunSetManager;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem tblStop;


        private TimeWindow timeWndDlg;
        private RunControlPanelDialog runDlg;
        
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemModes;

        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemDataQuality;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemTimeWindow;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barShowExcel;

        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem berHideExcel;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barCopyUOMTypes;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem tlbPrint;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem tlbPrintPreview;

        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemOverrides;
        private Syncfusion.Windows.Forms.Tools.XPMenus.Bar barResultsFilter;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemPropertyList;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemComponentList;

        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemEventViewer;
        private TabControl tabMDIChildControls;
        /// <summary>
        /// Hidden while full-screen mode is on and shown again when it is turned off, together with
        /// xpToolBar2.
        /// </summary>
        private Valnoria.CCLibrary.Controls.StatusBar statusBarPE;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barEngineImport;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemRecProps;
       
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem18;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem19;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem20;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem21;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItemDashBoard;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem17;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem18;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem11;
        private BarItem barItemRightColMovement;
        private BarItem barItemLeftColMovement;
        private BarItem barItemGP;
        private ParentBarItem parentBarItem22;
        private BarItem barItemPrint;
        private BarItem barItemPrintPreview;
        private BarItem barItemPageSetup;
        private BarItem barItemUndo;
        private BarItem barItem19;
        private BarItem barItemAlerts;
        private BarItem barItemDataArrays;
        private BarItem barItemOrganizeViews;
        private BarItem barItem20;
        private BarItem barItemOpenView;
        private BarItem barItemOpenQuery;
        private BarItem barItemOpenCompositeView;
        private BarItem barItemTransposeView;
        private Bar CompositeViewBar;
        private BarItem tlbPageSetUp;
        private BarItem barItemSavedViews;
        private BarItem barItemDashBoard;
        private BarItem barItemDashBoardDesigner;
        private BarItem barItemDashBoardViewer;
        private BarItem tlbSaveRun;
        private BarItem tlbOpenCase;
        private BarItem barItem21;
        private BarItem tlbClearCase;
        private ImageList imageList3;
        private BarItem barItemMsgSubscriptions;
        private BarItem barItemAggregateGrpedPpty;
        private BarItem barItemHelp;
        private BarItem barItemCreateDynamicCase;
        private BarItem barItemOpenDynamicCase;
        private BarItem barItemClearDynamicCase;
        private BarItem barItemFullScreen;
        private BarItem barFunctionalTest;
        private BarItem barItemHistPtEntry;
        private BarItem tlbChangeUOMSetDefinition;
        private ContextMenu contextMenu1;
        private MenuItem menuItemRestore;
        private MenuItem menuItemMinimize;
        private MenuItem menuItemMaximize;
        private MenuItem menuItem4;
        private MenuItem menuItemClose;
        private BarItem tlbToggleRecording;
        private BarItem tlbToggleTrending;
        private BarItem barItem22;
        private BarItem barItemTrendedProps;
        private BarItem tlbUndo;
        private BarItem barItemPlantItemIndices;
        public BarItem tlbPublishToWeb;
        private BarItem barItemPlantLevelRollUpValues;
        private BarItem bItemFormulaBrowser;
        private BarItem barItem23;
        
        /// <summary>
        /// Lightweight constructor: it builds, localizes and sets tooltips only. It leaves
        /// bellatorApp and _bellatorOptions null, keeps the designer's bar visibility, and skips
        /// the version suffix and the colour scheme.
        /// </summary>
        public PEMainWindow()
        {
            InitializeComponent();
            InternationalizationUtils.GetControlText(this, this.components.Components);
            setToolTips();
        }
        /// <summary>
        /// Full constructor used with a running application: it builds the UI, then fixes the
        /// startup bar layout, caches the app and its options, and applies the menu palette.
        /// </summary>
        public PEMainWindow(BELLATORApp app)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Runs after InitializeComponent because it walks the components that call creates;
            // localized text is in place before the title suffix is appended.
            InternationalizationUtils.GetControlText(this, this.components.Components);
            // The version is appended in parentheses with no space, so a localized title T and
            // client version V give the caption "T(V)".
            String ver = app.VersionInfo.ClientVersion;
            this.Text = this.Text + "(" + ver + ")";
            setToolTips();
            this.statusBarPE.IsAccessible = true;
            // The run control, levels, results filter and composite view bars start hidden through
            // the command bar manager; other code can show them later with the same
            // SetBarVisibility call.
            mainFrameBarManager1.GetCommandBarManager().SetBarVisibility(barRunControl, false);

            mainFrameBarManager1.GetCommandBarManager().SetBarVisibility(barLevels, false);
            mainFrameBarManager1.GetCommandBarManager().SetBarVisibility(barResultsFilter, false);
            mainFrameBarManager1.GetCommandBarManager().SetBarVisibility(CompositeViewBarObj, false);

            // Caching the app here is what later lets SetFullScreenMode reach the graphics form
            // through LRRUIManagerObj.
            bellatorApp = app;
            _bellatorOptions = app.GetOptions();
            
            #region ColorScheme
            // Each menu palette entry is set from an explicit ARGB value so menus, drop-downs,
            // selections and toolbars share one colour family.
            MenuColors.MenuBGColor = Color.FromArgb(251, 249, 243);
            MenuColors.DropDownBorderColor = Color.FromArgb(158, 133, 56);
            MenuColors.CheckedSelColor = Color.FromArgb(247, 243, 229);
            MenuColors.MenuLeftStripColor = Color.FromArgb(234, 222, 187);
            MenuColors.PressedSelColor = Color.FromArgb(220, 204, 158);
            MenuColors.SelBorderColor = Color.FromArgb(194, 163, 69);
            MenuColors.SelColor = Color.FromArgb(253, 252, 248);
            MenuColors.CommandBarBackColor = Color.FromArgb(234, 222, 187);
            // BackColor is assigned first on purpose: the main menu and status bar colours are
            // copied from it on the next two lines, so all three show the same colour, and
            // reordering would copy the previous BackColor.
            BackColor = Color.FromKnownColor(KnownColor.InactiveCaptionText);
            MenuColors.MainMenuBackColor = BackColor;
            MenuColors.StatusBarBackColor = BackColor;
            MenuColors.FloatingCommandBarCaptionColor = Color.FromArgb(198, 166, 70);
            MenuColors.ExpandedMenuStripBackColor = Color.FromArgb(227, 211, 164);
            MenuColors.InactiveItemAlphaBlendFactor = 200;
            MenuColors.MenuTextColor = Color.Black;
            MenuColors.MenuActiveTextColor = Color.FromArgb(154, 64, 23);
            MenuColors.DisabledMenuTextColorBase = Color.FromArgb(214, 187, 111);
            MenuColors.DisabledToolbarItemTextColorBase = Color.FromArgb(214, 187, 111);
            #endregion

            #region SchemeSetting
            try
            {
            }
            catch (Exception ex)
            {
               MessageLogger.Logger.LogMessage(typeof(PEMainWindow), "PEMainWindow:" + ex.Message, Logger.Level.INFO);
            }
            #endregion
        }

        /// <summary>
        /// Looks up each tooltip by key through BELLATORHeaderText.GetHeaderString; the four
        /// level-navigation items use numeric keys and the others use symbolic SID_ keys. It writes
        /// to bar items that InitializeComponent creates, which is why both constructors call it
        /// only after that call.
        /// </summary>
        private void setToolTips()
        {
            barItemLeftLevel.Tooltip = BELLATORHeaderText.GetHeaderString("1901");
            barItemRightLevel.Tooltip = BELLATORHeaderText.GetHeaderString("1902");
            barItemDownLevel.Tooltip = BELLATORHeaderText.GetHeaderString("1903");
            barItemUpLevel.Tooltip = BELLATORHeaderText.GetHeaderString("1904");
            tlbSaveRun.Tooltip = BELLATORHeaderText.GetHeaderString("SID_SAVED_CASE");
            tlbOpenCase.Tooltip = BELLATORHeaderText.GetHeaderString("SID_OPEN_CASE");
            tlbClearCase.Tooltip = BELLATORHeaderText.GetHeaderString("SID_CLEAR_CASE");
            tlbClearCase.Tooltip = BELLATORHeaderText.GetHeaderString("SID_CLEAR_CASE");
            tlbPageSetUp.Tooltip = BELLATORHeaderText.GetHeaderString("SID_PAGE_SETUP");
            tlbPrintPreview.Tooltip = BELLATORHeaderText.GetHeaderString("SID_PRINT_VIEW");
            tlbPrint.Tooltip = BELLATORHeaderText.GetHeaderString("SID_PRINT");
            tlbChangeUOMSetDefinition.Tooltip = BELLATORHeaderText.GetHeaderString("SID_UOM_SET_DEF");
            tlbToggleRecording.Tooltip = BELLATORHeaderText.GetHeaderString("SID_TOGGLE_RECORDING");
            tlbToggleTrending.Tooltip = BELLATORHeaderText.GetHeaderString("SID_TOGGLE_TRENDING");
            tlbPublishToWeb.Tooltip = BELLATORHeaderText.GetHeaderString("SID_WEB_PUBLISH");
         }
        /// <summary>
        /// Enters or leaves full-screen mode according to barItemFullScreen.Checked rather than a
        /// parameter, so callers must update the check state before calling. Entering hides the
        /// bars and window border; leaving restores the recorded bars and a sizable border.
        /// useRefresh decides whether the active MDI child is reactivated and the window repainted
        /// afterwards. Any exception is caught here and does not reach the caller.
        /// </summary>
        public void SetFullScreenMode(bool useRefresh)
        {
            try
            {
                // Captured before any layout change so the same child can be reactivated at the
                // end, even though hiding bars may shift focus.
                Form form = this.ActiveMdiChild;
                BarItem barItem = barItemFullScreen;
                if (barItem.Checked)
                {
                    // Both stores are emptied on every entry so bars from an earlier full-screen
                    // session are not restored again; this also keeps the unguarded Hashtable.Add
                    // below from throwing ArgumentException on a key left from a previous session.
                    _mainvisibleBarStore.Clear();
                    _childvisibleBarStore.Clear();
                    //Get the bar with visibility ON and store it and set the visibility off
                    //storing these bars' name will help while restoring the bar visibility
                    for (int ictrl = 0; ictrl < this.mainFrameBarManager1.Bars.Count; ictrl++)
                    {
                        // Main-menu bars are skipped by testing the IsMainMenu flag in BarStyle,
                        // so the menu stays usable and is never recorded or hidden.
                        Bar b = this.mainFrameBarManager1.Bars[ictrl];
                        //Menu bars stay visible
                        if ((b.BarStyle & BarStyle.IsMainMenu) == BarStyle.IsMainMenu)
                            continue;
                        
                        // Only bars visible right now are recorded; a bar the user had already
                        // closed is not stored, so leaving full-screen mode does not make it
                        // appear.
                        if (this.mainFrameBarManager1.GetCommandBarManager().IsBarVisible(b))
                        {
                            _mainvisibleBarStore.Add(b, null);
                            this.mainFrameBarManager1.GetCommandBarManager().SetBarVisibility(b, false);
                        }
                    }

                    //MDIIsland included in childFrameBarManager
                    //hide all the visible bars
                    //get the bar with visible bar and store it and set the visibility off
                    for (int ik = 0; ik < mainFrameBarManager1.ChildManagers.Count; ik++)
                    {
                        // Child bar managers belong to the MDI children. Their bars are judged by
                        // the user's visibility preference rather than by current on-screen
                        // visibility, so bars of children that are not active are also recorded
                        // and hidden.
                        ChildFrameBarManager _childbarmanager = (ChildFrameBarManager)mainFrameBarManager1.ChildManagers[ik]; //take the childbarmanager
                        foreach (Bar b in _childbarmanager.MainFrameBarManager.Bars)
                        {
                            if ((b.BarStyle & BarStyle.IsMainMenu) == BarStyle.IsMainMenu)
                                continue;
                            if (_childbarmanager.GetCommandBarManager().GetUserVisibilityPrefOfBar(b))
                            {
                                // The ContainsKey check stops a bar reached through more than one
                                // child manager from being added twice, because Hashtable.Add
                                // throws on a duplicate key.
                                if (!_childvisibleBarStore.ContainsKey(b))
                                    _childvisibleBarStore.Add(b, null);
                                _childbarmanager.GetCommandBarManager().SetBarVisibility(b, false);
                            }
                        }
                    }
                    // With the border removed, the form shows only its client area and the main
                    // menu.
                    this.FormBorderStyle = FormBorderStyle.None;
                }
                else
                {
                    //restore all the bars and mdi islands by iterating the visible bar store
                    foreach (Bar b in _mainvisibleBarStore.Keys)
                    {
                        this.mainFrameBarManager1.GetCommandBarManager().SetBarVisibility(b, true);
                    }

                    // Each recorded child bar is shown through every child manager, because the
                    // store does not keep which manager the bar came from.
                    foreach (Bar b in _childvisibleBarStore.Keys)
                    {
                        for (int ik = 0; ik < mainFrameBarManager1.ChildManagers.Count; ik++)
                        {
                            ChildFrameBarManager _childbarmanager = (ChildFrameBarManager)mainFrameBarManager1.ChildManagers[ik]; //take the childbarmanager
                            _childbarmanager.GetCommandBarManager().SetBarVisibility(b, true);
                        }

                    }
                    // The border is always set back to Sizable, whatever style the form had before
                    // entering full-screen mode.
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                }
                // Set on both paths from the same check state: the toolbar and status bar are
                // hidden when full-screen is on and shown when it is off.
                xpToolBar2.Visible = !barItem.Checked;
                statusBarPE.Visible = !barItem.Checked;

                // Reactivation happens only if a child was active at the start and the caller
                // asked for it. The graphics form is activated first and the captured child last,
                // so the child ends up as the active window before the repaint.
                if (form != null && useRefresh)
                {
                    Form graphicsForm = this.bellatorApp.LRRUIManagerObj.GetGraphicsForm();
                    if (graphicsForm != null)
                        graphicsForm.Activate();
                    form.Activate();
                    this.Refresh();

                }

            }
            catch
            { 
            }
        
        }


        bool _implementerPanAndZoom = false;
        bool _operatorPanAndZoom = false;
        private Global.DeviationsAlertWindow _deviationAlertWindow = null;
        private bool _stripampersands = false;
        
        private ScreenListView _screenListView;

    }
}
