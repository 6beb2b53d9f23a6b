/*
 * Builds the main MDI window's menu bar, toolbars, bottom tab strip, status bar and window context
 * menu. Each item is created, registered with the bar manager, grouped into menus or bars, and
 * wired to the form's handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using System.Reflection.Emit;

using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Runtime;

using Valnoria.CCLibrary.Controls;
using Valnoria.Elronor.ScriptRunner;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.LightRidge.ExecutionEngine;
using System.Runtime.Remoting;
using Valnoria.ColorSchemes;
using System.ComponentModel.Design;
using System.Security.Principal;

using System.IO.Compression;

using NetForms = System.Windows.Forms;

namespace Valnoria.LightRidge.PEAdvisor
{
    public partial class PEMainWindow : System.Windows.Forms.Form 
    {

        /// <summary>
        /// The BeginInit and SuspendLayout calls hold the bar manager and layout until every item
        /// is configured. Each ImageIndex selects an image from a list loaded from the form's
        /// resources.
        /// </summary>
        private void InitializeComponent()
        {

            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PEMainWindow));
            this.mainFrameBarManager1 = new Syncfusion.Windows.Forms.Tools.XPMenus.MainFrameBarManager(this.components, this);
            this.bar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.mainFrameBarManager1, "MainFrame");
            this.parentBarItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.smallImageList = new System.Windows.Forms.ImageList(this.components);
            this.mnuLogout = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.imageList3 = new System.Windows.Forms.ImageList(this.components);
            this.mnuReconnect = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemPageSetup = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemPrint = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemPrintPreview = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuExit = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItem3 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.parentBarItem10 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barItemLevels = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem12 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemActiveDBs = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemDataQuality = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemEventViewer = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem19 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemModes = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemOverrides = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemTimeWindow = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemAlerts = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemRecProps = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemFullScreen = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemTrendedProps = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem23 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItem2 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barItemUndo = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem2 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem3 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem_InsertNewRows = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barCopyMasterProperties = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barCopyUOMTypes = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItem4 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barItemSeedData = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuMasterComponents = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItem5 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barLevel = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuSiteComponents = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemGP = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem21 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem6 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barAggregates = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemAggregateGrpedPpty = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barComplexEquipment = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemPlantItemIndices = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemPlantLevelRollUpValues = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItem12 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuDataHistorian = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuDataHistorianMapping = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemUserHistData = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemUserHistWriteMapping = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemHistPtEntry = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItem18 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.parentBarItem21 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.parentBarItem19 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuCreateSiteOverview = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuOperationalMode = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItem20 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barItem17 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem18 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemDataArrays = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItem11 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.parentBarItem15 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.parentBarItem16 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.parentBarItem17 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barItemCompositeViews = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem22 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barReport = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemSavedViews = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItemDashBoard = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barItemDashBoard = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemDashBoardDesigner = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemDashBoardViewer = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemOrganizeViews = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItem7 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barOptions = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem4 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barImportExcel = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barCalc = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barRunSetManager = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.barItemMsgSubscriptions = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.bItemFormulaBrowser = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemExpRecordedValues = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemOpenDynamicCase = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemCreateDynamicCase = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemClearDynamicCase = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItem14 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barengSettings = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barSettings = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barEngineImport = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barShowExcel = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.berHideExcel = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItem22 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.parentBarItem8 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barVerticalAlign = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.barHorizontelAlign = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barCascade = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mdiListBarItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.MdiListBarItem();
            this.parentBarItem9 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barItem9 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem8 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemHelp = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCreateSiteOverviewUpdate = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barLevels = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.mainFrameBarManager1, "Levels");
            this.barItemLeftLevel = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemRightLevel = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemDownLevel = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemUpLevel = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barRunControl = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.mainFrameBarManager1, "Run Control");
            this.barRunNextStep = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemRunEnteredWindow = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemRunAdvancetoNow = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem13 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barResultsFilter = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.mainFrameBarManager1, "Results Filter");
            this.barItemPropertyList = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemComponentList = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemRightColMovement = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemLeftColMovement = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.CompositeViewBar = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.mainFrameBarManager1, "Composite View");
            this.barItemOpenCompositeView = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemOpenView = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemOpenQuery = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemTransposeView = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barClearSort = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemResults = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuAssignUsersForHistorianData = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barSave = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barRefersh = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barStandardToolbar = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barExport = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barClearFilter = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barDelete = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barSelectionPaste = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barRefresh = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barPaste = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemQueryList = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItem6 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barItem7 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem5 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem10 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.lblDBPath = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barProgress = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem11 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItemQuery = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barItemGroupedPlantAttribView = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barFunctionalTest = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem14 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem15 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem_ImportToExcel = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbSave = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbRefresh = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.xpToolBar2 = new Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar();
            this.tlbDelete = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbRemoveFilter = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbClearSort = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbExport = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbPasteSelection = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tblRun = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tblStop = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbSaveRun = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbOpenCase = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbClearCase = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbPageSetUp = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbPrintPreview = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbPrint = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbChangeUOMSetDefinition = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbToggleRecording = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbToggleTrending = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbUndo = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbPublishToWeb = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbAlerts = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbRun = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbLeft = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbRight = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbUp = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tlbDown = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemRun = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemRunEnteredWnd = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemRunNextStep = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemRunAdvanced = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.tabMDIChildControls = new System.Windows.Forms.TabControl();
            this.statusBarPE = new Valnoria.CCLibrary.Controls.StatusBar(this.components);
            this.barItem20 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            contextMenu1 = new ContextMenu();
            menuItemRestore = new MenuItem();
            menuItemMinimize = new MenuItem();
            menuItemMaximize = new MenuItem();
            menuItem4 = new MenuItem();
            menuItemClose = new MenuItem();

            ((System.ComponentModel.ISupportInitialize)(this.mainFrameBarManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // mainFrameBarManager1
            // 
           
            this.mainFrameBarManager1.BarPositionInfo = ((System.IO.MemoryStream)(resources.GetObject("mainFrameBarManager1.BarPositionInfo")));
            this.mainFrameBarManager1.Bars.Add(this.bar1);
            this.mainFrameBarManager1.Bars.Add(this.barLevels);
            this.mainFrameBarManager1.Bars.Add(this.barRunControl);
            this.mainFrameBarManager1.Bars.Add(this.barResultsFilter);
            this.mainFrameBarManager1.Bars.Add(this.CompositeViewBar);
            this.mainFrameBarManager1.Categories.Add("&Session");
            this.mainFrameBarManager1.Categories.Add("&Edit");
            this.mainFrameBarManager1.Categories.Add("&Create");
            this.mainFrameBarManager1.Categories.Add("&Tools");
            this.mainFrameBarManager1.Categories.Add("&Window");
            this.mainFrameBarManager1.Categories.Add("&View");
            this.mainFrameBarManager1.Categories.Add("&Help");
            this.mainFrameBarManager1.Categories.Add("Run");
            this.mainFrameBarManager1.Categories.Add("Levels");
            this.mainFrameBarManager1.Categories.Add("Results");
            this.mainFrameBarManager1.Categories.Add("En&gine");
            this.mainFrameBarManager1.Categories.Add("Results Filter");
            this.mainFrameBarManager1.Categories.Add("Screens");
            this.mainFrameBarManager1.Categories.Add("Composite View");
            this.mainFrameBarManager1.CurrentBaseFormType = "";
            this.mainFrameBarManager1.DisabledImageList = null;
            this.mainFrameBarManager1.DisabledLargeImageList = null;
            this.mainFrameBarManager1.Form = this;
            this.mainFrameBarManager1.ImageList = null;
            this.mainFrameBarManager1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                              this.barClearSort,
                                                                                                              this.parentBarItem3,
                                                                                                              this.barOptions,
                                                                                                              this.parentBarItem18,
                                                                                                              this.barReport,
                                                                                                              this.parentBarItem10,
                                                                                                              this.barCopyUOMTypes,
                                                                                                              this.barItem12,
                                                                                                              this.parentBarItem7,
                                                                                                              this.parentBarItem19,
                                                                                                              this.barItem4,
                                                                                                              this.barItemLevels,
                                                                                                              this.barCopyMasterProperties,
                                                                                                              this.barImportExcel,
                                                                                                              this.barItemResults,
                                                                                                              this.barCalc,
                                                                                                              this.parentBarItem20,
                                                                                                              this.mnuAssignUsersForHistorianData,
                                                                                                              this.parentBarItemDashBoard,
                                                                                                              this.barSave,
                                                                                                              this.mnuDataHistorian,
                                                                                                              this.barRefersh,
                                                                                                              this.barStandardToolbar,
                                                                                                              this.barRefresh,
                                                                                                              this.parentBarItem21,
                                                                                                              this.barPaste,
                                                                                                              this.barItemActiveDBs,
                                                                                                              this.barExport,
                                                                                                              this.barClearFilter,
                                                                                                              this.parentBarItem15,
                                                                                                              this.barDelete,
                                                                                                              this.barItem18,
                                                                                                              this.barSelectionPaste,
                                                                                                              this.parentBarItem16,
                                                                                                              this.barItemExpRecordedValues,
                                                                                                              this.barRunSetManager,
                                                                                                              this.parentBarItem17,
                                                                                                              this.parentBarItem11,
                                                                                                              this.barItemMsgSubscriptions,
                                                                                                              this.barItemModes,
                                                                                                              this.bItemFormulaBrowser,
                                                                                                              this.barItemOpenDynamicCase,
                                                                                                              this.barItemDataQuality,
                                                                                                              this.barItemHistPtEntry,
                                                                                                              this.barItemOrganizeViews,
                                                                                                              this.barItemUserHistData,
                                                                                                              this.barItemTimeWindow,
                                                                                                              this.barItemUserHistWriteMapping,
                                                                                                              this.barItemCompositeViews,
                                                                                                              this.barItem17,
                                                                                                              this.barItemRecProps,
                                                                                                              this.barItemEventViewer,
                                                                                                              this.barItemDataArrays,
                                                                                                              this.barItemAlerts,
                                                                                                              this.barItemSavedViews,
                                                                                                              this.barItemCreateDynamicCase,
                                                                                                              this.barItemOverrides,
                                                                                                              this.barItem22,
                                                                                                              this.barItemClearDynamicCase,
                                                                                                              this.barItemFullScreen,
                                                                                                              this.barItem23,
                                                                                                              this.barItemDashBoard,
                                                                                                              this.barItemDashBoardDesigner,
                                                                                                              this.barItemDashBoardViewer,
                                                                                                              this.barItemTrendedProps,
                                                                                                              this.parentBarItem4,
                                                                                                              this.mnuMasterComponents,
                                                                                                              this.parentBarItem5,
                                                                                                              this.mnuCreateSiteOverview,
                                                                                                              this.mnuCreateSiteOverviewUpdate,
                                                                                                              this.barItemQueryList,
                                                                                                              this.barItem6,
                                                                                                              this.mnuSiteComponents,
                                                                                                              this.parentBarItem6,
                                                                                                              this.barLevel,
                                                                                                              this.parentBarItem8,
                                                                                                              this.barAggregates,
                                                                                                              this.barComplexEquipment,
                                                                                                              this.barItemSeedData,
                                                                                                              this.parentBarItem12,
                                                                                                              this.mdiListBarItem1,
                                                                                                              this.mnuDataHistorianMapping,
                                                                                                              this.mnuOperationalMode,
                                                                                                              this.barItem7,
                                                                                                              this.barVerticalAlign,
                                                                                                              this.barHorizontelAlign,
                                                                                                              this.barCascade,
                                                                                                              this.parentBarItem1,
                                                                                                              this.mnuLogout,
                                                                                                              this.mnuReconnect,
                                                                                                              this.mnuExit,
                                                                                                              this.parentBarItem2,
                                                                                                              this.barItem1,
                                                                                                              this.barItem2,
                                                                                                              this.barItem3,
                                                                                                              this.parentBarItem8,
                                                                                                              this.mdiListBarItem1,
                                                                                                              this.parentBarItem9,
                                                                                                              this.barItem9,
                                                                                                              this.barItem_InsertNewRows,
                                                                                                              this.barItem5,
                                                                                                              this.barItem10,
                                                                                                              this.lblDBPath,
                                                                                                              this.barProgress,
                                                                                                              this.barItem11,
                                                                                                              this.barClearSort,
                                                                                                              this.barReport,
                                                                                                              this.barItem13,
                                                                                                              this.barItemRightLevel,
                                                                                                              this.barItemLeftLevel,
                                                                                                              this.barItemUpLevel,
                                                                                                              this.barItemDownLevel,
                                                                                                              this.barRunNextStep,
                                                                                                              this.barItemRunEnteredWindow,
                                                                                                              this.barItemRunAdvancetoNow,
                                                                                                              this.parentBarItemQuery,
                                                                                                              this.barItem8,
                                                                                                              this.parentBarItem14,
                                                                                                              this.barengSettings,
                                                                                                              this.barSettings,
                                                                                                              this.barItemGroupedPlantAttribView,
                                                                                                              this.barShowExcel,
                                                                                                              this.berHideExcel,
                                                                                                              this.barItemPropertyList,
                                                                                                              this.barItemComponentList,
                                                                                                              this.barEngineImport,
                                                                                                              this.barItemRightColMovement,
                                                                                                              this.barItemLeftColMovement,
                                                                                                              this.barItemGP,
                                                                                                              this.parentBarItem22,
                                                                                                              this.barItemPrint,
                                                                                                              this.barItemPrintPreview,
                                                                                                              this.barItemPageSetup,
                                                                                                              this.barItemUndo,
                                                                                                              this.barItem19,
                                                                                                              this.barItemOpenView,
                                                                                                              this.barItemOpenQuery,
                                                                                                              this.barItemOpenCompositeView,
                                                                                                              this.barItemTransposeView,
                                                                                                              this.barItem21,
                                                                                                              this.barItemAggregateGrpedPpty,
                                                                                                              this.barItemHelp,
                                                                                                              this.barFunctionalTest,
                                                                                                              this.barItemPlantItemIndices,
                                                                                                              this.barItemPlantLevelRollUpValues});
            this.mainFrameBarManager1.LargeImageList = null;
            this.mainFrameBarManager1.ResetCustomization = false;
            this.mainFrameBarManager1.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            // 
            // bar1
            // 
            this.bar1.BarName = "MainFrame";
            this.bar1.BarStyle = Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.AllowQuickCustomizing | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.IsMainMenu | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.RotateWhenVertical | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.Visible;
            this.bar1.Caption = "MainFrame";
            this.bar1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                               this.parentBarItem1,
                                                                                               this.parentBarItem3,
                                                                                               this.parentBarItem2,
                                                                                               this.parentBarItem4,
                                                                                               this.parentBarItem18,
                                                                                               this.parentBarItem7,
                                                                                               this.parentBarItem14,
                                                                                               this.parentBarItem8,
                                                                                               this.parentBarItem9});
            this.bar1.Manager = this.mainFrameBarManager1;
            // 
            // parentBarItem1
            // 
            this.parentBarItem1.CategoryIndex = 0;
            this.parentBarItem1.ID = "&Session";
            this.parentBarItem1.ImageIndex = 40;
            this.parentBarItem1.ImageList = this.smallImageList;
            this.parentBarItem1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                        this.mnuLogout,
                                                                                                        this.mnuReconnect,
                                                                                                        this.barItemPageSetup,
                                                                                                        this.barItemPrint,
                                                                                                        this.barItemPrintPreview,
                                                                                                        this.mnuExit});
            this.parentBarItem1.SeparatorIndices.AddRange(new int[] {
                                                                        2,
                                                                        5});
            this.parentBarItem1.Style = Syncfusion.Windows.Forms.VisualStyle.OfficeXP;
            this.parentBarItem1.Tag = "1";
            this.parentBarItem1.Tooltip = "Session";
            // 
            // smallImageList
            // 
            this.smallImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallImageList.ImageStream")));
            this.smallImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.smallImageList.Images.SetKeyName(0, "");
            this.smallImageList.Images.SetKeyName(1, "");
            this.smallImageList.Images.SetKeyName(2, "");
            this.smallImageList.Images.SetKeyName(3, "");
            this.smallImageList.Images.SetKeyName(4, "");
            this.smallImageList.Images.SetKeyName(5, "");
            this.smallImageList.Images.SetKeyName(6, "");
            this.smallImageList.Images.SetKeyName(7, "");
            this.smallImageList.Images.SetKeyName(8, "");
            this.smallImageList.Images.SetKeyName(9, "");
            this.smallImageList.Images.SetKeyName(10, "");
            this.smallImageList.Images.SetKeyName(11, "");
            this.smallImageList.Images.SetKeyName(12, "");
            this.smallImageList.Images.SetKeyName(13, "");
            this.smallImageList.Images.SetKeyName(14, "");
            this.smallImageList.Images.SetKeyName(15, "");
            this.smallImageList.Images.SetKeyName(16, "");
            this.smallImageList.Images.SetKeyName(17, "");
            this.smallImageList.Images.SetKeyName(18, "");
            this.smallImageList.Images.SetKeyName(19, "");
            this.smallImageList.Images.SetKeyName(20, "");
            this.smallImageList.Images.SetKeyName(21, "");
            this.smallImageList.Images.SetKeyName(22, "");
            this.smallImageList.Images.SetKeyName(23, "");
            this.smallImageList.Images.SetKeyName(24, "");
            this.smallImageList.Images.SetKeyName(25, "");
            this.smallImageList.Images.SetKeyName(26, "");
            this.smallImageList.Images.SetKeyName(27, "");
            this.smallImageList.Images.SetKeyName(28, "");
            this.smallImageList.Images.SetKeyName(29, "");
            this.smallImageList.Images.SetKeyName(30, "");
            this.smallImageList.Images.SetKeyName(31, "");
            this.smallImageList.Images.SetKeyName(32, "");
            this.smallImageList.Images.SetKeyName(33, "");
            this.smallImageList.Images.SetKeyName(34, "");
            this.smallImageList.Images.SetKeyName(35, "");
            this.smallImageList.Images.SetKeyName(36, "");
            this.smallImageList.Images.SetKeyName(37, "");
            this.smallImageList.Images.SetKeyName(38, "");
            this.smallImageList.Images.SetKeyName(39, "");
            this.smallImageList.Images.SetKeyName(40, "");
            this.smallImageList.Images.SetKeyName(41, "");
            this.smallImageList.Images.SetKeyName(42, "");
            this.smallImageList.Images.SetKeyName(43, "");
            this.smallImageList.Images.SetKeyName(44, "");
            this.smallImageList.Images.SetKeyName(45, "");
            this.smallImageList.Images.SetKeyName(46, "");
            this.smallImageList.Images.SetKeyName(47, "");
            this.smallImageList.Images.SetKeyName(48, "");
            this.smallImageList.Images.SetKeyName(49, "");
            this.smallImageList.Images.SetKeyName(50, "");
            this.smallImageList.Images.SetKeyName(51, "");
            this.smallImageList.Images.SetKeyName(52, "");
            this.smallImageList.Images.SetKeyName(53, "");
            this.smallImageList.Images.SetKeyName(54, "");
            this.smallImageList.Images.SetKeyName(55, "");
            this.smallImageList.Images.SetKeyName(56, "");
            this.smallImageList.Images.SetKeyName(57, "");
            this.smallImageList.Images.SetKeyName(58, "");
            this.smallImageList.Images.SetKeyName(59, "");
            this.smallImageList.Images.SetKeyName(60, "");
            this.smallImageList.Images.SetKeyName(61, "");
            this.smallImageList.Images.SetKeyName(62, "");
            this.smallImageList.Images.SetKeyName(63, "");
            this.smallImageList.Images.SetKeyName(64, "");
            this.smallImageList.Images.SetKeyName(65, "");
            this.smallImageList.Images.SetKeyName(66, "");
            this.smallImageList.Images.SetKeyName(67, "");
            this.smallImageList.Images.SetKeyName(68, "");
            this.smallImageList.Images.SetKeyName(69, "");
            this.smallImageList.Images.SetKeyName(70, "");
            this.smallImageList.Images.SetKeyName(71, "");
            this.smallImageList.Images.SetKeyName(72, "");
            this.smallImageList.Images.SetKeyName(73, "");
            this.smallImageList.Images.SetKeyName(74, "");
            this.smallImageList.Images.SetKeyName(75, "");
            this.smallImageList.Images.SetKeyName(76, "");
            this.smallImageList.Images.SetKeyName(77, "");
            this.smallImageList.Images.SetKeyName(78, "");
            this.smallImageList.Images.SetKeyName(79, "");
            this.smallImageList.Images.SetKeyName(80, "");
            this.smallImageList.Images.SetKeyName(81, "");
            this.smallImageList.Images.SetKeyName(82, "");
            this.smallImageList.Images.SetKeyName(83, "");
            this.smallImageList.Images.SetKeyName(84, "");
            this.smallImageList.Images.SetKeyName(85, "");
            this.smallImageList.Images.SetKeyName(86, "");
            this.smallImageList.Images.SetKeyName(87, "");
            this.smallImageList.Images.SetKeyName(88, "");
            this.smallImageList.Images.SetKeyName(89, "");
            this.smallImageList.Images.SetKeyName(90, "");
            this.smallImageList.Images.SetKeyName(91, "");
            this.smallImageList.Images.SetKeyName(92, "");
            this.smallImageList.Images.SetKeyName(93, "");
            this.smallImageList.Images.SetKeyName(94, "");
            this.smallImageList.Images.SetKeyName(95, "");
            this.smallImageList.Images.SetKeyName(96, "");
            this.smallImageList.Images.SetKeyName(97, "");
            this.smallImageList.Images.SetKeyName(98, "");
            this.smallImageList.Images.SetKeyName(99, "");
            this.smallImageList.Images.SetKeyName(100, "");
            this.smallImageList.Images.SetKeyName(101, "");
            this.smallImageList.Images.SetKeyName(102, "");
            this.smallImageList.Images.SetKeyName(103, "");
            this.smallImageList.Images.SetKeyName(104, "");
            this.smallImageList.Images.SetKeyName(105, "");
            this.smallImageList.Images.SetKeyName(106, "");
            this.smallImageList.Images.SetKeyName(107, "");
            this.smallImageList.Images.SetKeyName(108, "");
            this.smallImageList.Images.SetKeyName(109, "");
            this.smallImageList.Images.SetKeyName(110, "");
            // 
            // imageList3
            // 
            this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
            this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList3.Images.SetKeyName(0, "");
            this.imageList3.Images.SetKeyName(1, "");
            this.imageList3.Images.SetKeyName(2, "");
            this.imageList3.Images.SetKeyName(3, "");
            this.imageList3.Images.SetKeyName(4, "");
            this.imageList3.Images.SetKeyName(5, "");
            this.imageList3.Images.SetKeyName(6, "");
            this.imageList3.Images.SetKeyName(7, "");
            this.imageList3.Images.SetKeyName(8, "");
            this.imageList3.Images.SetKeyName(9, "");
            this.imageList3.Images.SetKeyName(10, "");
            this.imageList3.Images.SetKeyName(11, "");
            this.imageList3.Images.SetKeyName(12, "");
            this.imageList3.Images.SetKeyName(13, "");
            this.imageList3.Images.SetKeyName(14, "");
            this.imageList3.Images.SetKeyName(15, "");
            this.imageList3.Images.SetKeyName(16, "");
            this.imageList3.Images.SetKeyName(17, "");
            this.imageList3.Images.SetKeyName(18, "");
            this.imageList3.Images.SetKeyName(19, "");
            this.imageList3.Images.SetKeyName(20, "");
            this.imageList3.Images.SetKeyName(21, "");
            this.imageList3.Images.SetKeyName(22, "");
            this.imageList3.Images.SetKeyName(23, "");
            this.imageList3.Images.SetKeyName(24, "");
            this.imageList3.Images.SetKeyName(25, "");
            this.imageList3.Images.SetKeyName(26, "");
            this.imageList3.Images.SetKeyName(27, "");
            this.imageList3.Images.SetKeyName(28, "");
            this.imageList3.Images.SetKeyName(29, "");
            this.imageList3.Images.SetKeyName(30, "");
            this.imageList3.Images.SetKeyName(31, "");
            this.imageList3.Images.SetKeyName(32, "");
            this.imageList3.Images.SetKeyName(33, "");
            this.imageList3.Images.SetKeyName(34, "");
            this.imageList3.Images.SetKeyName(35, "");
            this.imageList3.Images.SetKeyName(36, "");
            this.imageList3.Images.SetKeyName(37, "");
            this.imageList3.Images.SetKeyName(38, "");
            this.imageList3.Images.SetKeyName(39, "");
            this.imageList3.Images.SetKeyName(40, "");
            this.imageList3.Images.SetKeyName(41, "");
            this.imageList3.Images.SetKeyName(42, "");
            this.imageList3.Images.SetKeyName(43, "");
            this.imageList3.Images.SetKeyName(44, "");
            this.imageList3.Images.SetKeyName(45, "");
            this.imageList3.Images.SetKeyName(46, "");
            this.imageList3.Images.SetKeyName(47, "");
            this.imageList3.Images.SetKeyName(48, "");
            this.imageList3.Images.SetKeyName(49, "");
            this.imageList3.Images.SetKeyName(50, "");
            this.imageList3.Images.SetKeyName(51, "");
            this.imageList3.Images.SetKeyName(52, "");
            this.imageList3.Images.SetKeyName(53, "");
            this.imageList3.Images.SetKeyName(54, "");
            this.imageList3.Images.SetKeyName(55, "");
            this.imageList3.Images.SetKeyName(56, "");
            this.imageList3.Images.SetKeyName(57, "");
            this.imageList3.Images.SetKeyName(58, "");
            this.imageList3.Images.SetKeyName(59, "");
            this.imageList3.Images.SetKeyName(60, "");
            this.imageList3.Images.SetKeyName(61, "");
            this.imageList3.Images.SetKeyName(62, "");
            this.imageList3.Images.SetKeyName(63, "");
            this.imageList3.Images.SetKeyName(64, "");
            this.imageList3.Images.SetKeyName(65, "");
            this.imageList3.Images.SetKeyName(66, "");
            this.imageList3.Images.SetKeyName(67, "");
            this.imageList3.Images.SetKeyName(68, "");
            // 
            // mnuLogout
            // 
            this.mnuLogout.CategoryIndex = 0;
            this.mnuLogout.ID = "&Logout";
            this.mnuLogout.ImageIndex = 8;
            this.mnuLogout.ImageList = this.imageList3;
            this.mnuLogout.MergeOrder = 10;
            this.mnuLogout.Tag = "2";
            this.mnuLogout.Click += new System.EventHandler(this.mnuLogout_Click);
            // 
            // mnuReconnect
            // 
            this.mnuReconnect.CategoryIndex = 0;
            this.mnuReconnect.ID = "Reconnect";
            this.mnuReconnect.ImageIndex = 77;
            this.mnuReconnect.ImageList = this.smallImageList;
            this.mnuReconnect.MergeOrder = 20;
            this.mnuReconnect.Tag = "3";
            this.mnuReconnect.Click += new System.EventHandler(this.mnuReconnect_Click);
            // 
            // barItemPageSetup
            // 
            this.barItemPageSetup.CategoryIndex = 0;
            this.barItemPageSetup.Enabled = false;
            this.barItemPageSetup.ID = "PageSetup";
            this.barItemPageSetup.ImageIndex = 99;
            this.barItemPageSetup.ImageList = this.smallImageList;
            this.barItemPageSetup.Tag = "SID_PAGE_SETUP";
            this.barItemPageSetup.Click += new System.EventHandler(this.barItemPageSetup_Click);
            // 
            // barItemPrint
            // 
            this.barItemPrint.CategoryIndex = 0;
            this.barItemPrint.Enabled = false;
            this.barItemPrint.ID = "Print";
            this.barItemPrint.ImageIndex = 20;
            this.barItemPrint.ImageList = this.imageList3;
            this.barItemPrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.barItemPrint.Tag = "SID_PRINT";
            this.barItemPrint.Click += new System.EventHandler(this.barItemPrint_Click);
            // 
            // barItemPrintPreview
            // 
            this.barItemPrintPreview.CategoryIndex = 0;
            this.barItemPrintPreview.Enabled = false;
            this.barItemPrintPreview.ID = "PrintPreview";
            this.barItemPrintPreview.ImageIndex = 11;
            this.barItemPrintPreview.ImageList = this.imageList3;
            this.barItemPrintPreview.Tag = "SID_PRINT_VIEW";
            this.barItemPrintPreview.Click += new System.EventHandler(this.barItemPrintPreview_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.CategoryIndex = 0;
            this.mnuExit.ID = "E&xit";
            this.mnuExit.ImageIndex = 4;
            this.mnuExit.ImageList = this.smallImageList;
            this.mnuExit.MergeOrder = 30;
            this.mnuExit.Tag = "4";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // parentBarItem3
            // 
            this.parentBarItem3.CategoryIndex = 5;
            this.parentBarItem3.ID = "&View";
            this.parentBarItem3.ImageIndex = 9;
            this.parentBarItem3.ImageList = this.smallImageList;
            this.parentBarItem3.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                        this.parentBarItem10,
                                                                                                        this.barItemActiveDBs,
                                                                                                        this.barItemDataQuality,
                                                                                                        this.barItemEventViewer,
                                                                                                        this.barItem19,
                                                                                                        this.barItemModes,
                                                                                                        this.barItemOverrides,
                                                                                                        this.barItemTimeWindow,
                                                                                                        this.barItemAlerts,
                                                                                                        this.barItemRecProps,
                                                                                                        this.barItemFullScreen,
                                                                                                        this.barItemTrendedProps,
                                                                                                        this.barItem23});
            this.parentBarItem3.SeparatorIndices.AddRange(new int[] {
                                                                        9});
            this.parentBarItem3.Tag = "10";
            this.parentBarItem3.Tooltip = "View";
            // 
            // parentBarItem10
            // 
            this.parentBarItem10.CategoryIndex = 5;
            this.parentBarItem10.ID = "&Toolbars";
            this.parentBarItem10.ImageIndex = 10;
            this.parentBarItem10.ImageList = this.smallImageList;
            this.parentBarItem10.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                         this.barItemLevels,
                                                                                                         this.barItem12});
            this.parentBarItem10.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.parentBarItem10.Tag = "11";
            // 
            // barItemLevels
            // 
            this.barItemLevels.CategoryIndex = 5;
            this.barItemLevels.Enabled = false;
            this.barItemLevels.ID = "&Levels";
            this.barItemLevels.ImageIndex = 7;
            this.barItemLevels.ImageList = this.imageList3;
            this.barItemLevels.Tag = "19";
            this.barItemLevels.Click += new System.EventHandler(this.barItemLevels_Click);
            // 
            // barItem12
            // 
            this.barItem12.CategoryIndex = 5;
            this.barItem12.ID = "&Run";
            this.barItem12.ImageIndex = 57;
            this.barItem12.ImageList = this.smallImageList;
            this.barItem12.Tag = "20";
            this.barItem12.Click += new System.EventHandler(this.barItem12_Click);
            // 
            // barItemActiveDBs
            // 
            this.barItemActiveDBs.CategoryIndex = 5;
            this.barItemActiveDBs.ID = "Active Databases Window";
            this.barItemActiveDBs.ImageIndex = 3;
            this.barItemActiveDBs.ImageList = this.imageList3;
            this.barItemActiveDBs.Tag = "14";
            this.barItemActiveDBs.Visible = false;
            this.barItemActiveDBs.Click += new System.EventHandler(this.barItemActiveDBs_Click);
            // 
            // barItemDataQuality
            // 
            this.barItemDataQuality.CategoryIndex = 5;
            this.barItemDataQuality.ID = "Data Quality";
            this.barItemDataQuality.ImageIndex = 29;
            this.barItemDataQuality.ImageList = this.imageList3;
            this.barItemDataQuality.Tag = "15";
            this.barItemDataQuality.Click += new System.EventHandler(this.barItemDataQuality_Click);
            // 
            // barItemEventViewer
            // 
            this.barItemEventViewer.CategoryIndex = 5;
            this.barItemEventViewer.ID = "Event Viewer";
            this.barItemEventViewer.ImageIndex = 84;
            this.barItemEventViewer.ImageList = this.smallImageList;
            this.barItemEventViewer.Tag = "18";
            this.barItemEventViewer.Visible = false;
            this.barItemEventViewer.Click += new System.EventHandler(this.barItemEventViewer_Click);
            // 
            // barItem19
            // 
            this.barItem19.CategoryIndex = 10;
            this.barItem19.ID = "Log File";
            this.barItem19.ImageIndex = 37;
            this.barItem19.ImageList = this.imageList3;
            this.barItem19.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItem19.Tag = "SID_APPLLOG";
            this.barItem19.Click += new System.EventHandler(this.barItem19_Click);
            // 
            // barItemModes
            // 
            this.barItemModes.CategoryIndex = 5;
            this.barItemModes.ID = "Modes";
            this.barItemModes.ImageIndex = 38;
            this.barItemModes.ImageList = this.imageList3;
            this.barItemModes.Tag = "13";
            this.barItemModes.Click += new System.EventHandler(this.barItemModes_Click);
            // 
            // barItemOverrides
            // 
            this.barItemOverrides.CategoryIndex = 5;
            this.barItemOverrides.ID = "Overrides Window";
            this.barItemOverrides.ImageIndex = 30;
            this.barItemOverrides.ImageList = this.imageList3;
            this.barItemOverrides.Tag = "17";
            this.barItemOverrides.Click += new System.EventHandler(this.barItemOverrides_Click);
            // 
            // barItemTimeWindow
            // 
            this.barItemTimeWindow.CategoryIndex = 5;
            this.barItemTimeWindow.ID = "Time Window";
            this.barItemTimeWindow.ImageIndex = 80;
            this.barItemTimeWindow.ImageList = this.smallImageList;
            this.barItemTimeWindow.Tag = "16";
            this.barItemTimeWindow.Click += new System.EventHandler(this.barItemTimeWindow_Click);
            // 
            // barItemAlerts
            // 
            this.barItemAlerts.CategoryIndex = 5;
            this.barItemAlerts.ID = "Alerts";
            this.barItemAlerts.ImageIndex = 13;
            this.barItemAlerts.ImageList = this.imageList3;
            this.barItemAlerts.Tag = "SID_ALERTS";
            this.barItemAlerts.Click += new System.EventHandler(this.barItemAlerts_Click);
            // 
            // barItemRecProps
            // 
            this.barItemRecProps.CategoryIndex = 5;
            this.barItemRecProps.ID = "Recorded Properties";
            this.barItemRecProps.ImageIndex = 28;
            this.barItemRecProps.ImageList = this.imageList3;
            this.barItemRecProps.Tag = "1000";
            this.barItemRecProps.Click += new System.EventHandler(this.barItemRecProps_Click);
            // 
            // barItemFullScreen
            // 
            this.barItemFullScreen.CategoryIndex = 5;
            this.barItemFullScreen.ID = "Full Screen";
            this.barItemFullScreen.ImageIndex = 60;
            this.barItemFullScreen.ImageList = this.imageList3;
            this.barItemFullScreen.Tag = "SID_FULL_SCREEN";
            this.barItemFullScreen.Click += new System.EventHandler(this.barItemFullScreen_Click);
            // 
            // barItemTrendedProps
            // 
            this.barItemTrendedProps.CategoryIndex = 5;
            this.barItemTrendedProps.ID = "Trended Property Dialog";
            this.barItemTrendedProps.ImageIndex = 28;
            this.barItemTrendedProps.ImageList = this.imageList3;
            this.barItemTrendedProps.Tag = "900";
            this.barItemTrendedProps.Click += new System.EventHandler(this.barItemTrendedProps_Click);
            // 
            // barItem23
            // 
            this.barItem23.CategoryIndex = 5;
            this.barItem23.ID = "Deviations Alert Window";
            this.barItem23.Tag = "SID_DEVIATION_ALERT_WINDOW";
            this.barItem23.Text = "Deviations Alert Window";
            this.barItem23.Click += new System.EventHandler(this.barItem23_Click);
            // 
            // parentBarItem2
            // 
            this.parentBarItem2.CategoryIndex = 1;
            this.parentBarItem2.ID = "&Edit";
            this.parentBarItem2.ImageIndex = 5;
            this.parentBarItem2.ImageList = this.smallImageList;
            this.parentBarItem2.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                        this.barItemUndo,
                                                                                                        this.barItem1,
                                                                                                        this.barItem2,
                                                                                                        this.barItem3,
                                                                                                        this.barItem_InsertNewRows,
                                                                                                        this.barCopyMasterProperties,
                                                                                                        this.barCopyUOMTypes});
            this.parentBarItem2.SeparatorIndices.AddRange(new int[] {
                                                                        1,
                                                                        4});
            this.parentBarItem2.Tag = "5";
            this.parentBarItem2.Tooltip = "Edit";
            // 
            // barItemUndo
            // 
            this.barItemUndo.CategoryIndex = 1;
            this.barItemUndo.Enabled = false;
            this.barItemUndo.ID = "Undo";
            this.barItemUndo.ImageIndex = 35;
            this.barItemUndo.ImageList = this.smallImageList;
            this.barItemUndo.Tag = "SID_UNDO";
            this.barItemUndo.Click += new System.EventHandler(this.barItem22_Click);
            // 
            // barItem1
            // 
            this.barItem1.CategoryIndex = 1;
            this.barItem1.Enabled = false;
            this.barItem1.ID = "Cu&t";
            this.barItem1.ImageIndex = 36;
            this.barItem1.ImageList = this.imageList3;
            this.barItem1.Tag = "6";
            this.barItem1.Click += new System.EventHandler(this.barItem1_Click);
            // 
            // barItem2
            // 
            this.barItem2.CategoryIndex = 1;
            this.barItem2.Enabled = false;
            this.barItem2.ID = "&Copy";
            this.barItem2.ImageIndex = 4;
            this.barItem2.ImageList = this.imageList3;
            this.barItem2.Tag = "7";
            this.barItem2.Click += new System.EventHandler(this.barItem2_Click);
            // 
            // barItem3
            // 
            this.barItem3.CategoryIndex = 1;
            this.barItem3.Enabled = false;
            this.barItem3.ID = "&Paste";
            this.barItem3.ImageIndex = 10;
            this.barItem3.ImageList = this.imageList3;
            this.barItem3.Tag = "8";
            this.barItem3.Click += new System.EventHandler(this.barItem3_Click);
            // 
            // barItem_InsertNewRows
            // 
            this.barItem_InsertNewRows.CategoryIndex = 1;
            this.barItem_InsertNewRows.Enabled = false;
            this.barItem_InsertNewRows.ID = "Insert New Rows";
            this.barItem_InsertNewRows.ImageIndex = 41;
            this.barItem_InsertNewRows.ImageList = this.imageList3;
            this.barItem_InsertNewRows.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItem_InsertNewRows.Tag = "9";
            this.barItem_InsertNewRows.Click += new System.EventHandler(this.barItem_InsertNewRows_Click);
            // 
            // barCopyMasterProperties
            // 
            this.barCopyMasterProperties.CategoryIndex = 3;
            this.barCopyMasterProperties.Enabled = false;
            this.barCopyMasterProperties.ID = "&Copy Master Properties";
            this.barCopyMasterProperties.ImageIndex = 6;
            this.barCopyMasterProperties.ImageList = this.imageList3;
            this.barCopyMasterProperties.Tag = "30";
            this.barCopyMasterProperties.Click += new System.EventHandler(this.barCopyMasterProperties_Click);
            // 
            // barCopyUOMTypes
            // 
            this.barCopyUOMTypes.CategoryIndex = 3;
            this.barCopyUOMTypes.ID = "Copy UOM Types";
            this.barCopyUOMTypes.ImageIndex = 85;
            this.barCopyUOMTypes.ImageList = this.smallImageList;
            this.barCopyUOMTypes.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barCopyUOMTypes.Tag = "31";
            this.barCopyUOMTypes.Click += new System.EventHandler(this.barCopyUOMTypes_Click);
            // 
            // parentBarItem4
            // 
            this.parentBarItem4.CategoryIndex = 2;
            this.parentBarItem4.ID = "Create";
            this.parentBarItem4.ImageIndex = 12;
            this.parentBarItem4.ImageList = this.smallImageList;
            this.parentBarItem4.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                        this.barItemSeedData,
                                                                                                        this.parentBarItem5,
                                                                                                        this.parentBarItem12});
            this.parentBarItem4.Tag = "SID_PLANTDATA";
            this.parentBarItem4.Tooltip = "Plant Data";
            // 
            // barItemSeedData
            // 
            this.barItemSeedData.CategoryIndex = 2;
            this.barItemSeedData.ID = "Plant Structure &Configuration";
            this.barItemSeedData.ImageIndex = 43;
            this.barItemSeedData.ImageList = this.imageList3;
            this.barItemSeedData.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                          this.mnuMasterComponents});
            this.barItemSeedData.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.barItemSeedData.Tag = "25";
            // 
            // mnuMasterComponents
            // 
            this.mnuMasterComponents.CategoryIndex = 2;
            this.mnuMasterComponents.ID = "&Master Plant Items";
            this.mnuMasterComponents.ImageIndex = 14;
            this.mnuMasterComponents.ImageList = this.smallImageList;
            this.mnuMasterComponents.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
            this.mnuMasterComponents.Tag = "100";
            this.mnuMasterComponents.Click += new System.EventHandler(this.mnuMasterComponents_Click);
            // 
            // parentBarItem5
            // 
            this.parentBarItem5.CategoryIndex = 2;
            this.parentBarItem5.ID = "&Plant Structure";
            this.parentBarItem5.ImageIndex = 16;
            this.parentBarItem5.ImageList = this.smallImageList;
            this.parentBarItem5.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                        this.barLevel,
                                                                                                        this.mnuSiteComponents,
                                                                                                        this.barItemGP,
                                                                                                        this.barItem21,
                                                                                                        this.barItem6,
                                                                                                        this.barAggregates,
                                                                                                        this.barItemAggregateGrpedPpty,
                                                                                                        this.barComplexEquipment,
                                                                                                        this.barItemPlantItemIndices,
                                                                                                        this.barItemPlantLevelRollUpValues});
            this.parentBarItem5.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.parentBarItem5.Tag = "26";
            this.parentBarItem5.Text = "&Plant Structure";
            // 
            // barLevel
            // 
            this.barLevel.CategoryIndex = 2;
            this.barLevel.ID = "Plant Levels";
            this.barLevel.ImageIndex = 7;
            this.barLevel.ImageList = this.imageList3;
            this.barLevel.Tag = "180";
            this.barLevel.Click += new System.EventHandler(this.barLevel_Click);
            // 
            // mnuSiteComponents
            // 
            this.mnuSiteComponents.CategoryIndex = 2;
            this.mnuSiteComponents.ID = "Plant Items &Attributes";
            this.mnuSiteComponents.ImageIndex = 50;
            this.mnuSiteComponents.ImageList = this.imageList3;
            this.mnuSiteComponents.Tag = "130";
            this.mnuSiteComponents.Click += new System.EventHandler(this.mnuSiteComponents_Click);
            // 
            // barItemGP
            // 
            this.barItemGP.CategoryIndex = 2;
            this.barItemGP.ID = "Plant Item Grouped Attributes";
            this.barItemGP.ImageIndex = 52;
            this.barItemGP.ImageList = this.imageList3;
            this.barItemGP.Tag = "350";
            this.barItemGP.Click += new System.EventHandler(this.barItemGP_Click);
            // 
            // barItem21
            // 
            this.barItem21.CategoryIndex = 2;
            this.barItem21.ID = "PlantItemGroupedDataArrays";
            this.barItem21.ImageIndex = 51;
            this.barItem21.ImageList = this.imageList3;
            this.barItem21.Tag = "420";
            this.barItem21.Click += new System.EventHandler(this.barItem21_Click);
            // 
            // barItem6
            // 
            this.barItem6.CategoryIndex = 2;
            this.barItem6.ID = "Plant Item Connectors";
            this.barItem6.ImageIndex = 49;
            this.barItem6.ImageList = this.imageList3;
            this.barItem6.Tag = "170";
            this.barItem6.Click += new System.EventHandler(this.barItem6_Click);
            // 
            // barAggregates
            // 
            this.barAggregates.CategoryIndex = 2;
            this.barAggregates.ID = "Plant Aggregates";
            this.barAggregates.ImageIndex = 39;
            this.barAggregates.ImageList = this.smallImageList;
            this.barAggregates.Tag = "190";
            this.barAggregates.Click += new System.EventHandler(this.barAggregates_Click);
            // 
            // barItemAggregateGrpedPpty
            // 
            this.barItemAggregateGrpedPpty.CategoryIndex = 2;
            this.barItemAggregateGrpedPpty.ID = "Plant Item Grouped Aggregates";
            this.barItemAggregateGrpedPpty.ImageIndex = 39;
            this.barItemAggregateGrpedPpty.ImageList = this.smallImageList;
            this.barItemAggregateGrpedPpty.Tag = "430";
            this.barItemAggregateGrpedPpty.Click += new System.EventHandler(this.barItemAggregateGrpedPpty_Click);
            // 
            // barComplexEquipment
            // 
            this.barComplexEquipment.CategoryIndex = 2;
            this.barComplexEquipment.ID = "Complex Equipment";
            this.barComplexEquipment.ImageIndex = 1;
            this.barComplexEquipment.ImageList = this.imageList3;
            this.barComplexEquipment.Tag = "220";
            this.barComplexEquipment.Click += new System.EventHandler(this.barComplexEquipment_Click);
            // 
            // barItemPlantItemIndices
            // 
            this.barItemPlantItemIndices.CategoryIndex = 2;
            this.barItemPlantItemIndices.ID = "Plant Energy Indices";
            this.barItemPlantItemIndices.ImageIndex = 108;
            this.barItemPlantItemIndices.ImageList = this.smallImageList;
            this.barItemPlantItemIndices.Tag = "SID_PLANT_INDICES";
            this.barItemPlantItemIndices.Click += new System.EventHandler(this.barItemPlantItemIndices_Click);
            // 
            // barItemPlantLevelRollUpValues
            // 
            this.barItemPlantLevelRollUpValues.CategoryIndex = 2;
            this.barItemPlantLevelRollUpValues.ID = "Plant Level RollUp Values";
            this.barItemPlantLevelRollUpValues.ImageIndex = 107;
            this.barItemPlantLevelRollUpValues.ImageList = this.smallImageList;
            this.barItemPlantLevelRollUpValues.Tag = "SID_PLANT_LVL_ROLLUP_VALUES";
            this.barItemPlantLevelRollUpValues.Click += new System.EventHandler(this.barItemPlantLevelRollUpValues_Click);
            // 
            // parentBarItem12
            // 
            this.parentBarItem12.CategoryIndex = 2;
            this.parentBarItem12.ID = "Data Historian";
            this.parentBarItem12.ImageIndex = 49;
            this.parentBarItem12.ImageList = this.smallImageList;
            this.parentBarItem12.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                         this.mnuDataHistorian,
                                                                                                         this.mnuDataHistorianMapping,
                                                                                                         this.barItemUserHistData,
                                                                                                         this.barItemUserHistWriteMapping,
                                                                                                         this.barItemHistPtEntry});
            this.parentBarItem12.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.parentBarItem12.Tag = "27";
            // 
            // mnuDataHistorian
            // 
            this.mnuDataHistorian.CategoryIndex = 5;
            this.mnuDataHistorian.ID = "&Historian Points";
            this.mnuDataHistorian.ImageIndex = 11;
            this.mnuDataHistorian.ImageList = this.smallImageList;
            this.mnuDataHistorian.ShortcutText = "";
            this.mnuDataHistorian.Tag = "150";
            this.mnuDataHistorian.Click += new System.EventHandler(this.mnuDataHistorian_Click);
            // 
            // mnuDataHistorianMapping
            // 
            this.mnuDataHistorianMapping.CategoryIndex = 2;
            this.mnuDataHistorianMapping.ID = "Mapping";
            this.mnuDataHistorianMapping.ImageIndex = 24;
            this.mnuDataHistorianMapping.ImageList = this.smallImageList;
            this.mnuDataHistorianMapping.Tag = "140";
            this.mnuDataHistorianMapping.Click += new System.EventHandler(this.mnuDataHistorianMapping_Click);
            // 
            // barItemUserHistData
            // 
            this.barItemUserHistData.CategoryIndex = 3;
            this.barItemUserHistData.ID = "Write Access for Historian Points";
            this.barItemUserHistData.ImageIndex = 109;
            this.barItemUserHistData.ImageList = this.smallImageList;
            this.barItemUserHistData.Tag = "520";
            this.barItemUserHistData.Click += new System.EventHandler(this.barItemUserHistData_Click);
            // 
            // barItemUserHistWriteMapping
            // 
            this.barItemUserHistWriteMapping.CategoryIndex = 3;
            this.barItemUserHistWriteMapping.ID = "Write Access for Historian Points Mappings";
            this.barItemUserHistWriteMapping.ImageIndex = 109;
            this.barItemUserHistWriteMapping.ImageList = this.smallImageList;
            this.barItemUserHistWriteMapping.Tag = "530";
            this.barItemUserHistWriteMapping.Click += new System.EventHandler(this.barItemUserHistWriteMapping_Click);
            // 
            // barItemHistPtEntry
            // 
            this.barItemHistPtEntry.CategoryIndex = 3;
            this.barItemHistPtEntry.ID = "Manual Entry For Historian Points";
            this.barItemHistPtEntry.ImageIndex = 61;
            this.barItemHistPtEntry.ImageList = this.imageList3;
            this.barItemHistPtEntry.Tag = "450";
            this.barItemHistPtEntry.Click += new System.EventHandler(this.barItemHistPtEntry_Click);
            // 
            // parentBarItem18
            // 
            this.parentBarItem18.CategoryIndex = 12;
            this.parentBarItem18.ID = "Screens";
            this.parentBarItem18.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                         this.parentBarItem21,
                                                                                                         this.barItemOrganizeViews});
            this.parentBarItem18.SeparatorIndices.AddRange(new int[] {
                                                                         1});
            this.parentBarItem18.Tag = "501";
            this.parentBarItem18.Tooltip = "Screens";
            // 
            // parentBarItem21
            // 
            this.parentBarItem21.CategoryIndex = 12;
            this.parentBarItem21.ID = "Design";
            this.parentBarItem21.ImageIndex = 39;
            this.parentBarItem21.ImageList = this.imageList3;
            this.parentBarItem21.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                         this.parentBarItem19,
                                                                                                         this.parentBarItem20,
                                                                                                         this.parentBarItem15,
                                                                                                         this.barItemCompositeViews,
                                                                                                         this.barItem22,
                                                                                                         this.barReport,
                                                                                                         this.barItemSavedViews,
                                                                                                         this.parentBarItemDashBoard});
            this.parentBarItem21.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.parentBarItem21.Tag = "502";
            // 
            // parentBarItem19
            // 
            this.parentBarItem19.CategoryIndex = 12;
            this.parentBarItem19.ID = "Graphics";
            this.parentBarItem19.ImageIndex = 53;
            this.parentBarItem19.ImageList = this.imageList3;
            this.parentBarItem19.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                         this.mnuCreateSiteOverview,
                                                                                                         this.mnuOperationalMode});
            this.parentBarItem19.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.parentBarItem19.Tag = "503";
            // 
            // mnuCreateSiteOverview
            // 
            this.mnuCreateSiteOverview.CategoryIndex = 2;
            this.mnuCreateSiteOverview.ID = "Implementer &Screens";
            this.mnuCreateSiteOverview.ImageIndex = 54;
            this.mnuCreateSiteOverview.ImageList = this.imageList3;
            this.mnuCreateSiteOverview.Tag = "160";
            this.mnuCreateSiteOverview.Click += new System.EventHandler(this.mnuCreateSiteOverview_Click);
            // 
            // mnuOperationalMode
            // 
            this.mnuOperationalMode.CategoryIndex = 2;
            this.mnuOperationalMode.ID = "&Operator Screens";
            this.mnuOperationalMode.ImageIndex = 55;
            this.mnuOperationalMode.ImageList = this.imageList3;
            this.mnuOperationalMode.Tag = "270";
            this.mnuOperationalMode.Click += new System.EventHandler(this.mnuOperationalMode_Click);
            // 
            // parentBarItem20
            // 
            this.parentBarItem20.CategoryIndex = 12;
            this.parentBarItem20.ID = "Tables";
            this.parentBarItem20.ImageIndex = 9;
            this.parentBarItem20.ImageList = this.imageList3;
            this.parentBarItem20.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                         this.barItem17,
                                                                                                         this.barItem18,
                                                                                                         this.barItemDataArrays,
                                                                                                         this.parentBarItem11});
            this.parentBarItem20.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.parentBarItem20.Tag = "504";
            // 
            // barItem17
            // 
            this.barItem17.CategoryIndex = 12;
            this.barItem17.ID = "Search / Result(s)";
            this.barItem17.ImageIndex = 44;
            this.barItem17.ImageList = this.imageList3;
            this.barItem17.Tag = "505";
            this.barItem17.Click += new System.EventHandler(this.barItem17_Click);
            // 
            // barItem18
            // 
            this.barItem18.CategoryIndex = 12;
            this.barItem18.ID = "Plant Item Attributes (Grouped)";
            this.barItem18.ImageIndex = 89;
            this.barItem18.ImageList = this.smallImageList;
            this.barItem18.Tag = "506";
            this.barItem18.Click += new System.EventHandler(this.barItem18_Click);
            // 
            // barItemDataArrays
            // 
            this.barItemDataArrays.CategoryIndex = 12;
            this.barItemDataArrays.ID = "Plant Item Attributes (Data Arrays)";
            this.barItemDataArrays.ImageIndex = 89;
            this.barItemDataArrays.ImageList = this.smallImageList;
            this.barItemDataArrays.Tag = "400";
            this.barItemDataArrays.Click += new System.EventHandler(this.barItemDataArrays_Click);
            // 
            // parentBarItem11
            // 
            this.parentBarItem11.CategoryIndex = 12;
            this.parentBarItem11.ID = "Miscellaneous";
            this.parentBarItem11.ImageIndex = 95;
            this.parentBarItem11.ImageList = this.smallImageList;
            this.parentBarItem11.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.parentBarItem11.Tag = "507";
            // 
            // parentBarItem15
            // 
            this.parentBarItem15.CategoryIndex = 5;
            this.parentBarItem15.ID = "Charts";
            this.parentBarItem15.ImageIndex = 2;
            this.parentBarItem15.ImageList = this.imageList3;
            this.parentBarItem15.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                         this.parentBarItem16,
                                                                                                         this.parentBarItem17});
            this.parentBarItem15.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.parentBarItem15.Tag = "12";
            // 
            // parentBarItem16
            // 
            this.parentBarItem16.CategoryIndex = 5;
            this.parentBarItem16.ID = "All Charts";
            this.parentBarItem16.ImageIndex = 71;
            this.parentBarItem16.ImageList = this.smallImageList;
            this.parentBarItem16.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.parentBarItem16.Tag = "23";
            // 
            // parentBarItem17
            // 
            this.parentBarItem17.CategoryIndex = 5;
            this.parentBarItem17.ID = "Chart Groups";
            this.parentBarItem17.ImageIndex = 72;
            this.parentBarItem17.ImageList = this.smallImageList;
            this.parentBarItem17.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.parentBarItem17.Tag = "24";
            // 
            // barItemCompositeViews
            // 
            this.barItemCompositeViews.CategoryIndex = 5;
            this.barItemCompositeViews.ID = "Composite Views";
            this.barItemCompositeViews.ImageIndex = 42;
            this.barItemCompositeViews.ImageList = this.imageList3;
            this.barItemCompositeViews.Tag = "22";
            this.barItemCompositeViews.Click += new System.EventHandler(this.barItemCompositeViews_Click);
            // 
            // barItem22
            // 
            this.barItem22.CategoryIndex = 12;
            this.barItem22.ID = "Multi Attribute Trend(s)";
            this.barItem22.ImageIndex = 67;
            this.barItem22.ImageList = this.imageList3;
            this.barItem22.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftM;
            this.barItem22.Tag = "SID_MULTI_ATTRIBUTE_TRENDS";
            this.barItem22.Click += new System.EventHandler(this.barItemMultiAttributeTrend_Click);
            // 
            // barReport
            // 
            this.barReport.CategoryIndex = 3;
            this.barReport.ID = "Reports";
            this.barReport.ImageIndex = 68;
            this.barReport.ImageList = this.imageList3;
            this.barReport.Tag = "SID_REPORTS";
            this.barReport.Click += new System.EventHandler(this.barReport_Click);
            // 
            // barItemSavedViews
            // 
            this.barItemSavedViews.CategoryIndex = 12;
            this.barItemSavedViews.ID = "Unified Views";
            this.barItemSavedViews.ImageIndex = 47;
            this.barItemSavedViews.ImageList = this.imageList3;
            this.barItemSavedViews.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftS;
            this.barItemSavedViews.Text = "Unified Views";
            this.barItemSavedViews.Click += new System.EventHandler(this.barItemSavedViews_Click);
            // 
            // parentBarItemDashBoard
            // 
            this.parentBarItemDashBoard.CategoryIndex = 12;
            this.parentBarItemDashBoard.ID = "DashBoard";
            this.parentBarItemDashBoard.ImageIndex = 9;
            this.parentBarItemDashBoard.ImageList = this.imageList3;
            this.parentBarItemDashBoard.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                                this.barItemDashBoard,
                                                                                                                this.barItemDashBoardDesigner,
                                                                                                                this.barItemDashBoardViewer});
            this.parentBarItemDashBoard.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.parentBarItemDashBoard.Tag = "600";
            // 
            // barItemDashBoard
            // 
            this.barItemDashBoard.CategoryIndex = 12;
            this.barItemDashBoard.ID = "DashBoard Wizard";
            this.barItemDashBoard.ImageIndex = 47;
            this.barItemDashBoard.ImageList = this.imageList3;
            this.barItemDashBoard.Text = "DashBoard Wizard";
            this.barItemDashBoard.Visible = false;
            this.barItemDashBoard.Click += new System.EventHandler(this.barItemDashBoard_Click);
            // 
            // barItemDashBoardDesigner
            // 
            this.barItemDashBoardDesigner.CategoryIndex = 12;
            this.barItemDashBoardDesigner.ID = "DashBoard Designer";
            this.barItemDashBoardDesigner.ImageIndex = 47;
            this.barItemDashBoardDesigner.ImageList = this.imageList3;
            this.barItemDashBoardDesigner.Text = "DashBoard Designer";
            this.barItemDashBoardDesigner.Click += new System.EventHandler(this.barItemDashBoardDesigner_Click);
            // 
            // barItemDashBoardViewer
            // 
            this.barItemDashBoardViewer.CategoryIndex = 12;
            this.barItemDashBoardViewer.ID = "DashBoard Viewer";
            this.barItemDashBoardViewer.ImageIndex = 47;
            this.barItemDashBoardViewer.ImageList = this.imageList3;
            this.barItemDashBoardViewer.Text = "DashBoard Viewer";
            this.barItemDashBoardViewer.Click += new System.EventHandler(this.barItemDashBoardViewer_Click);
            // 
            // barItemOrganizeViews
            // 
            this.barItemOrganizeViews.CategoryIndex = 12;
            this.barItemOrganizeViews.ID = "Organize Menus";
            this.barItemOrganizeViews.ImageIndex = 16;
            this.barItemOrganizeViews.ImageList = this.imageList3;
            this.barItemOrganizeViews.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItemOrganizeViews.Tag = "5001";
            this.barItemOrganizeViews.Click += new System.EventHandler(this.barItemOrganizeViews_Click);
            // 
            // parentBarItem7
            // 
            this.parentBarItem7.CategoryIndex = 3;
            this.parentBarItem7.ID = "&Tools";
            this.parentBarItem7.ImageIndex = 21;
            this.parentBarItem7.ImageList = this.smallImageList;
            this.parentBarItem7.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                        this.barOptions,
                                                                                                        this.barItem4,
                                                                                                        this.barImportExcel,
                                                                                                        this.barCalc,
                                                                                                        this.barRunSetManager,
                                                                                                        this.barItemMsgSubscriptions,
                                                                                                        this.bItemFormulaBrowser,
                                                                                                        this.barItemExpRecordedValues,
                                                                                                        this.barItemOpenDynamicCase,
                                                                                                        this.barItemCreateDynamicCase,
                                                                                                        this.barItemClearDynamicCase});
            this.parentBarItem7.SeparatorIndices.AddRange(new int[] {
                                                                        6});
            this.parentBarItem7.Tag = "SID_TOOLS";
            this.parentBarItem7.Tooltip = "Tools";
            // 
            // barOptions
            // 
            this.barOptions.CategoryIndex = 3;
            this.barOptions.ID = "&Options";
            this.barOptions.ImageIndex = 48;
            this.barOptions.ImageList = this.imageList3;
            this.barOptions.Tag = "260";
            this.barOptions.Click += new System.EventHandler(this.barOptions_Click);
            // 
            // barItem4
            // 
            this.barItem4.CategoryIndex = 3;
            this.barItem4.ID = "Run";
            this.barItem4.ImageIndex = 57;
            this.barItem4.ImageList = this.smallImageList;
            this.barItem4.Tag = "2004";
            this.barItem4.Click += new System.EventHandler(this.mnuRun_Click);
            // 
            // barImportExcel
            // 
            this.barImportExcel.CategoryIndex = 3;
            this.barImportExcel.Enabled = false;
            this.barImportExcel.ID = "&Import From Excel";
            this.barImportExcel.ImageIndex = 46;
            this.barImportExcel.ImageList = this.imageList3;
            this.barImportExcel.Tag = "32";
            this.barImportExcel.Click += new System.EventHandler(this.barItem_ImportToExcel_Click);
            // 
            // barCalc
            // 
            this.barCalc.CategoryIndex = 3;
            this.barCalc.ID = "Calculator";
            this.barCalc.ImageIndex = 46;
            this.barCalc.Tag = "SID_Calculator";
            this.barCalc.Text = "Calculator";
            this.barCalc.Click += new System.EventHandler(this.barItem_Calculator_Click);
            // 
            // barRunSetManager
            // 
            this.barRunSetManager.CategoryIndex = 3;
            this.barRunSetManager.ID = "RunSetManager";
            this.barRunSetManager.ImageIndex = 10;
            this.barRunSetManager.ImageList = this.imageList1;
            this.barRunSetManager.Tag = "SID_RunSetManager";
            this.barRunSetManager.Click += new System.EventHandler(this.barItem_RunSetManager_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.SystemColors.Desktop;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "");
            this.imageList1.Images.SetKeyName(6, "");
            this.imageList1.Images.SetKeyName(7, "");
            this.imageList1.Images.SetKeyName(8, "");
            this.imageList1.Images.SetKeyName(9, "");
            this.imageList1.Images.SetKeyName(10, "");
            this.imageList1.Images.SetKeyName(11, "");
            this.imageList1.Images.SetKeyName(12, "");
            this.imageList1.Images.SetKeyName(13, "");
            // 
            // barItemMsgSubscriptions
            // 
            this.barItemMsgSubscriptions.CategoryIndex = 3;
            this.barItemMsgSubscriptions.ID = "Message Subscriptions";
            this.barItemMsgSubscriptions.ImageIndex = 3;
            this.barItemMsgSubscriptions.ImageList = this.smallImageList;
            this.barItemMsgSubscriptions.Tag = "SID_MSG_SUBSCRIPTIONS";
            this.barItemMsgSubscriptions.Click += new System.EventHandler(this.barItemMsgSubscriptions_Click);
            // 
            // bItemFormulaBrowser
            // 
            this.bItemFormulaBrowser.CategoryIndex = 3;
            this.bItemFormulaBrowser.ID = "FormulaBrowser";
            this.bItemFormulaBrowser.ImageIndex = 110;
            this.bItemFormulaBrowser.ImageList = this.smallImageList;
            this.bItemFormulaBrowser.Tag = "SID_FORMULA_BROWSER";
            this.bItemFormulaBrowser.Click += new System.EventHandler(this.bItemFormulaBrowser_Click);
            // 
            // barItemExpRecordedValues
            // 
            this.barItemExpRecordedValues.CategoryIndex = 3;
            this.barItemExpRecordedValues.ID = "Export Recorded Values";
            this.barItemExpRecordedValues.ImageIndex = 47;
            this.barItemExpRecordedValues.ImageList = this.imageList3;
            this.barItemExpRecordedValues.Tag = "33";
            this.barItemExpRecordedValues.Click += new System.EventHandler(this.barItemExpRecordedValues_Click);
            // 
            // barItemOpenDynamicCase
            // 
            this.barItemOpenDynamicCase.CategoryIndex = 3;
            this.barItemOpenDynamicCase.ID = "Open Dynamic Case";
            this.barItemOpenDynamicCase.ImageIndex = 18;
            this.barItemOpenDynamicCase.ImageList = this.smallImageList;
            this.barItemOpenDynamicCase.Tag = "SID_OPENDYNAMIC_CASE";
            this.barItemOpenDynamicCase.Click += new System.EventHandler(this.barItemOpenDynamicCase_Click);
            // 
            // barItemCreateDynamicCase
            // 
            this.barItemCreateDynamicCase.CategoryIndex = 5;
            this.barItemCreateDynamicCase.ID = "Create Dynamic Case";
            this.barItemCreateDynamicCase.ImageIndex = 24;
            this.barItemCreateDynamicCase.ImageList = this.smallImageList;
            this.barItemCreateDynamicCase.Tag = "SID_CREAT_DYANMIC_CASE";
            this.barItemCreateDynamicCase.Tooltip = "Create Dynamic Case";
            this.barItemCreateDynamicCase.Click += new System.EventHandler(this.barItemCreateDynamicCase_Click);
            // 
            // barItemClearDynamicCase
            // 
            this.barItemClearDynamicCase.CategoryIndex = 5;
            this.barItemClearDynamicCase.ID = "Clear Dynamic Case";
            this.barItemClearDynamicCase.ImageIndex = 35;
            this.barItemClearDynamicCase.ImageList = this.smallImageList;
            this.barItemClearDynamicCase.Tag = "SID_CLEAR_DYANMIC_CASE";
            this.barItemClearDynamicCase.Click += new System.EventHandler(this.barItemClearDynamicCase_Click);
            // 
            // parentBarItem14
            // 
            this.parentBarItem14.CategoryIndex = 10;
            this.parentBarItem14.ID = "En&gine";
            this.parentBarItem14.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                         this.barengSettings,
                                                                                                         this.barSettings,
                                                                                                         this.barEngineImport,
                                                                                                         this.barShowExcel,
                                                                                                         this.berHideExcel,
                                                                                                         this.parentBarItem22});
            this.parentBarItem14.SeparatorIndices.AddRange(new int[] {
                                                                         3});
            this.parentBarItem14.Tag = "512";
            this.parentBarItem14.Tooltip = "Engine";
            // 
            // barengSettings
            // 
            this.barengSettings.CategoryIndex = 10;
            this.barengSettings.ID = "Execution Sequence";
            this.barengSettings.ImageIndex = 57;
            this.barengSettings.ImageList = this.imageList3;
            this.barengSettings.Tag = "34";
            this.barengSettings.Click += new System.EventHandler(this.barengSettings_Click);
            // 
            // barSettings
            // 
            this.barSettings.CategoryIndex = 10;
            this.barSettings.ID = "Settings";
            this.barSettings.ImageIndex = 45;
            this.barSettings.ImageList = this.imageList3;
            this.barSettings.Tag = "35";
            this.barSettings.Click += new System.EventHandler(this.barSettings_Click);
            // 
            // barEngineImport
            // 
            this.barEngineImport.CategoryIndex = 10;
            this.barEngineImport.ID = "Import Values from Engine";
            this.barEngineImport.ImageIndex = 6;
            this.barEngineImport.ImageList = this.imageList3;
            this.barEngineImport.Tag = "508";
            this.barEngineImport.Click += new System.EventHandler(this.barEngineImport_Click);
            // 
            // barShowExcel
            // 
            this.barShowExcel.CategoryIndex = 6;
            this.barShowExcel.ID = "Show Excel";
            this.barShowExcel.ImageIndex = 59;
            this.barShowExcel.ImageList = this.imageList3;
            this.barShowExcel.Tag = "509";
            this.barShowExcel.Click += new System.EventHandler(this.barShowExcel_Click);
            // 
            // berHideExcel
            // 
            this.berHideExcel.CategoryIndex = 6;
            this.berHideExcel.ID = "Hide Excel";
            this.berHideExcel.ImageIndex = 63;
            this.berHideExcel.ImageList = this.imageList3;
            this.berHideExcel.Tag = "510";
            this.berHideExcel.Click += new System.EventHandler(this.berHideExcel_Click);
            // 
            // parentBarItem22
            // 
            this.parentBarItem22.CategoryIndex = 10;
            this.parentBarItem22.ID = "Logs";
            this.parentBarItem22.ImageIndex = 37;
            this.parentBarItem22.ImageList = this.imageList3;
            this.parentBarItem22.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.parentBarItem22.Tag = "513";
            // 
            // parentBarItem8
            // 
            this.parentBarItem8.CategoryIndex = 4;
            this.parentBarItem8.ID = "&Window";
            this.parentBarItem8.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                        this.barVerticalAlign,
                                                                                                        this.barHorizontelAlign,
                                                                                                        this.barCascade,
                                                                                                        this.mdiListBarItem1});
            this.parentBarItem8.SeparatorIndices.AddRange(new int[] {
                                                                        3});
            this.parentBarItem8.Tag = "SID_WINDOW";
            this.parentBarItem8.Tooltip = "Window";
            // 
            // barVerticalAlign
            // 
            this.barVerticalAlign.CategoryIndex = 4;
            this.barVerticalAlign.ID = "Tile Vertically";
            this.barVerticalAlign.ImageIndex = 9;
            this.barVerticalAlign.ImageList = this.imageList2;
            this.barVerticalAlign.Tag = "SID_TILEVERTICALLY";
            this.barVerticalAlign.Click += new System.EventHandler(this.barVerticalAlign_Click);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.SystemColors.Desktop;
            this.imageList2.Images.SetKeyName(0, "");
            this.imageList2.Images.SetKeyName(1, "");
            this.imageList2.Images.SetKeyName(2, "");
            this.imageList2.Images.SetKeyName(3, "");
            this.imageList2.Images.SetKeyName(4, "");
            this.imageList2.Images.SetKeyName(5, "");
            this.imageList2.Images.SetKeyName(6, "");
            this.imageList2.Images.SetKeyName(7, "");
            this.imageList2.Images.SetKeyName(8, "");
            this.imageList2.Images.SetKeyName(9, "");
            this.imageList2.Images.SetKeyName(10, "");
            // 
            // barHorizontelAlign
            // 
            this.barHorizontelAlign.CategoryIndex = 4;
            this.barHorizontelAlign.ID = "Tile Horizontally";
            this.barHorizontelAlign.ImageIndex = 8;
            this.barHorizontelAlign.ImageList = this.imageList2;
            this.barHorizontelAlign.Tag = "SID_TILEHORIZ";
            this.barHorizontelAlign.Click += new System.EventHandler(this.barHorizontelAlign_Click);
            // 
            // barCascade
            // 
            this.barCascade.CategoryIndex = 4;
            this.barCascade.ID = "Cascade";
            this.barCascade.ImageIndex = 48;
            this.barCascade.ImageList = this.smallImageList;
            this.barCascade.Tag = "SID_CASCADE";
            this.barCascade.Click += new System.EventHandler(this.barCascade_Click);
            // 
            // mdiListBarItem1
            // 
            this.mdiListBarItem1.CategoryIndex = 4;
            this.mdiListBarItem1.ID = "Window List";
            this.mdiListBarItem1.ImageIndex = 48;
            this.mdiListBarItem1.ImageList = this.smallImageList;
            this.mdiListBarItem1.Tag = "SID_WND_LIST";
            // 
            // parentBarItem9
            // 
            this.parentBarItem9.CategoryIndex = 6;
            this.parentBarItem9.ID = "&Help";
            this.parentBarItem9.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                         this.barItem9,
                                                                                                         this.barItem8,
                                                                                                         this.barItemHelp,
                                                                                                         this.mnuCreateSiteOverviewUpdate});
            this.parentBarItem9.Tag = "SID_HELP";
            // 
            // barItem9
            // 
            this.barItem9.CategoryIndex = 6;
            this.barItem9.ID = "&About";
            this.barItem9.ImageIndex = 11;
            this.barItem9.ImageList = this.imageList1;
            this.barItem9.Tag = "SID_ABOUT";
            this.barItem9.Click += new System.EventHandler(this.barItem9_Click);
            // 
            // barItem8
            // 
            this.barItem8.CategoryIndex = 6;
            this.barItem8.ID = "Test_1";
            this.barItem8.ImageIndex = 86;
            this.barItem8.ImageList = this.smallImageList;
            this.barItem8.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftT;
            this.barItem8.Tag = "511";
            this.barItem8.Visible = false;
            this.barItem8.Click += new System.EventHandler(this.barItem8_Click);
            // 
            // barItemHelp
            // 
            this.barItemHelp.CategoryIndex = 6;
            this.barItemHelp.ID = "Help";
            this.barItemHelp.ImageIndex = 62;
            this.barItemHelp.ImageList = this.imageList3;
            this.barItemHelp.Shortcut = System.Windows.Forms.Shortcut.F1;
            this.barItemHelp.Tag = "SID_HELP";
            this.barItemHelp.Click += new System.EventHandler(this.barItemHelp_Click);
            // 
            // mnuCreateSiteOverviewUpdate
            // 
            this.mnuCreateSiteOverviewUpdate.CategoryIndex = 2;
            this.mnuCreateSiteOverviewUpdate.ID = "Updates";
            this.mnuCreateSiteOverviewUpdate.ImageList = this.imageList3;
            this.mnuCreateSiteOverviewUpdate.Text = "Update Graphics";
            this.mnuCreateSiteOverviewUpdate.Click += new System.EventHandler(this.mnuCreateSiteOverviewUpdate_Click);
            // 
            // barLevels
            // 
            this.barLevels.BarName = "Levels";
            this.barLevels.Caption = "Levels";
            this.barLevels.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                   this.barItemLeftLevel,
                                                                                                   this.barItemRightLevel,
                                                                                                   this.barItemDownLevel,
                                                                                                   this.barItemUpLevel});
            this.barLevels.Manager = this.mainFrameBarManager1;
            // 
            // barItemLeftLevel
            // 
            this.barItemLeftLevel.CategoryIndex = 8;
            this.barItemLeftLevel.ID = "Right";
            this.barItemLeftLevel.ImageIndex = 52;
            this.barItemLeftLevel.ImageList = this.smallImageList;
            this.barItemLeftLevel.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItemLeftLevel.Tag = "1902";
            this.barItemLeftLevel.Click += new System.EventHandler(this.tlbLeft_Click);
            // 
            // barItemRightLevel
            // 
            this.barItemRightLevel.CategoryIndex = 8;
            this.barItemRightLevel.ID = "Left";
            this.barItemRightLevel.ImageIndex = 53;
            this.barItemRightLevel.ImageList = this.smallImageList;
            this.barItemRightLevel.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItemRightLevel.Tag = "1901";
            this.barItemRightLevel.Click += new System.EventHandler(this.tlbRight_Click);
            // 
            // barItemDownLevel
            // 
            this.barItemDownLevel.CategoryIndex = 8;
            this.barItemDownLevel.ID = "Down Level";
            this.barItemDownLevel.ImageIndex = 55;
            this.barItemDownLevel.ImageList = this.smallImageList;
            this.barItemDownLevel.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItemDownLevel.Tag = "1903";
            this.barItemDownLevel.Click += new System.EventHandler(this.tlbDown_Click);
            // 
            // barItemUpLevel
            // 
            this.barItemUpLevel.CategoryIndex = 8;
            this.barItemUpLevel.ID = "Up Level";
            this.barItemUpLevel.ImageIndex = 54;
            this.barItemUpLevel.ImageList = this.smallImageList;
            this.barItemUpLevel.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItemUpLevel.Tag = "1904";
            this.barItemUpLevel.Click += new System.EventHandler(this.tlbUp_Click);
            // 
            // barRunControl
            // 
            this.barRunControl.BarName = "Run Control";
            this.barRunControl.Caption = "Run Control";
            this.barRunControl.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                       this.barRunNextStep,
                                                                                                       this.barItemRunEnteredWindow,
                                                                                                       this.barItemRunAdvancetoNow,
                                                                                                       this.barItem13});
            this.barRunControl.Manager = this.mainFrameBarManager1;
            // 
            // barRunNextStep
            // 
            this.barRunNextStep.CategoryIndex = 7;
            this.barRunNextStep.ID = "Run [Next Step]";
            this.barRunNextStep.ImageIndex = 33;
            this.barRunNextStep.ImageList = this.imageList3;
            this.barRunNextStep.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barRunNextStep.Tag = "2001";
            this.barRunNextStep.Click += new System.EventHandler(this.barRunNextStep_Click);
            // 
            // barItemRunEnteredWindow
            // 
            this.barItemRunEnteredWindow.CategoryIndex = 7;
            this.barItemRunEnteredWindow.ID = "Run [Entered Window]";
            this.barItemRunEnteredWindow.ImageIndex = 34;
            this.barItemRunEnteredWindow.ImageList = this.imageList3;
            this.barItemRunEnteredWindow.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItemRunEnteredWindow.Tag = "2002";
            this.barItemRunEnteredWindow.Click += new System.EventHandler(this.barItemRunEnteredWindow_Click);
            // 
            // barItemRunAdvancetoNow
            // 
            this.barItemRunAdvancetoNow.CategoryIndex = 7;
            this.barItemRunAdvancetoNow.ID = "Run [Advance to Now]";
            this.barItemRunAdvancetoNow.ImageIndex = 32;
            this.barItemRunAdvancetoNow.ImageList = this.imageList3;
            this.barItemRunAdvancetoNow.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItemRunAdvancetoNow.Tag = "2003";
            this.barItemRunAdvancetoNow.Click += new System.EventHandler(this.barItemRunAdvancetoNow_Click);
            // 
            // barItem13
            // 
            this.barItem13.CategoryIndex = 7;
            this.barItem13.ID = "Run_1";
            this.barItem13.ImageIndex = 57;
            this.barItem13.ImageList = this.smallImageList;
            this.barItem13.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItem13.Tag = "2004";
            this.barItem13.Click += new System.EventHandler(this.barItem13_Click);
            // 
            // barResultsFilter
            // 
            this.barResultsFilter.AllowCustomizing = false;
            this.barResultsFilter.AllowHiding = false;
            this.barResultsFilter.BarName = "Results Filter";
            this.barResultsFilter.Caption = "Results Filter";
            this.barResultsFilter.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                           this.barItemPropertyList,
                                                                                                           this.barItemComponentList,
                                                                                                           this.barItemRightColMovement,
                                                                                                           this.barItemLeftColMovement});
            this.barResultsFilter.Manager = this.mainFrameBarManager1;
            // 
            // barItemPropertyList
            // 
            this.barItemPropertyList.CategoryIndex = 11;
            this.barItemPropertyList.ID = "Properties List";
            this.barItemPropertyList.ImageIndex = 12;
            this.barItemPropertyList.ImageList = this.imageList3;
            this.barItemPropertyList.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItemPropertyList.Tag = "SID_PROP_LIST";
            this.barItemPropertyList.Click += new System.EventHandler(this.barItemPropertyList_Click);
            // 
            // barItemComponentList
            // 
            this.barItemComponentList.CategoryIndex = 11;
            this.barItemComponentList.ID = "Components List";
            this.barItemComponentList.ImageIndex = 105;
            this.barItemComponentList.ImageList = this.smallImageList;
            this.barItemComponentList.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItemComponentList.Tag = "SID_COMP_LIST";
            this.barItemComponentList.Click += new System.EventHandler(this.barItemComponentList_Click);
            // 
            // barItemRightColMovement
            // 
            this.barItemRightColMovement.CategoryIndex = 11;
            this.barItemRightColMovement.ID = "Right Column Movement";
            this.barItemRightColMovement.ImageIndex = 53;
            this.barItemRightColMovement.ImageList = this.smallImageList;
            this.barItemRightColMovement.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItemRightColMovement.Tooltip = "Right Column Movement";
            this.barItemRightColMovement.Click += new System.EventHandler(this.barItemRightColMovement_Click);
            // 
            // barItemLeftColMovement
            // 
            this.barItemLeftColMovement.CategoryIndex = 11;
            this.barItemLeftColMovement.ID = "Left Column Movement";
            this.barItemLeftColMovement.ImageIndex = 52;
            this.barItemLeftColMovement.ImageList = this.smallImageList;
            this.barItemLeftColMovement.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItemLeftColMovement.Tooltip = "Left Column Movement";
            this.barItemLeftColMovement.Click += new System.EventHandler(this.barItemLeftColMovement_Click);
            // 
            // CompositeViewBar
            // 
            this.CompositeViewBar.AllowCustomizing = false;
            this.CompositeViewBar.AllowHiding = false;
            this.CompositeViewBar.BarName = "Composite View";
            this.CompositeViewBar.Caption = "Composite View";
            this.CompositeViewBar.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                          this.barItemOpenCompositeView,
                                                                                                          this.barItemOpenView,
                                                                                                          this.barItemOpenQuery,
                                                                                                          this.barItemTransposeView});
            this.CompositeViewBar.Manager = this.mainFrameBarManager1;
            // 
            // barItemOpenCompositeView
            // 
            this.barItemOpenCompositeView.CategoryIndex = 13;
            this.barItemOpenCompositeView.ID = "Open Composite View";
            this.barItemOpenCompositeView.Text = "Open Composite View";
            this.barItemOpenCompositeView.Click += new System.EventHandler(this.barItemOpenCompositeView_Click);
            // 
            // barItemOpenView
            // 
            this.barItemOpenView.CategoryIndex = 13;
            this.barItemOpenView.ID = "Open 1";
            this.barItemOpenView.ImageIndex = 24;
            this.barItemOpenView.ImageList = this.imageList3;
            this.barItemOpenView.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItemOpenView.Tag = "SID_OPEN1";
            this.barItemOpenView.Click += new System.EventHandler(this.barItemOpenQuery_Click);
            // 
            // barItemOpenQuery
            // 
            this.barItemOpenQuery.CategoryIndex = 13;
            this.barItemOpenQuery.ID = "Open 2";
            this.barItemOpenQuery.ImageIndex = 24;
            this.barItemOpenQuery.ImageList = this.imageList3;
            this.barItemOpenQuery.IsRecentlyUsedItem = false;
            this.barItemOpenQuery.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItemOpenQuery.Tag = "SID_OPEN2";
            this.barItemOpenQuery.Click += new System.EventHandler(this.barItemOpenView_Click);
            // 
            // barItemTransposeView
            // 
            this.barItemTransposeView.CategoryIndex = 13;
            this.barItemTransposeView.ID = "Transpose View";
            this.barItemTransposeView.ImageIndex = 35;
            this.barItemTransposeView.ImageList = this.imageList3;
            this.barItemTransposeView.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItemTransposeView.Tag = "SID_TRANSPOSE_VIEW";
            this.barItemTransposeView.Click += new System.EventHandler(this.barItemTransposeView_Click);
            // 
            // barClearSort
            // 
            this.barClearSort.CategoryIndex = 3;
            this.barClearSort.ID = "Clear Sort";
            this.barClearSort.ImageIndex = 9;
            this.barClearSort.ImageList = this.imageList1;
            this.barClearSort.Text = "Clear Sort";
            // 
            // barItemResults
            // 
            this.barItemResults.CategoryIndex = 5;
            this.barItemResults.ID = "Results";
            this.barItemResults.ImageIndex = 69;
            this.barItemResults.ImageList = this.smallImageList;
            this.barItemResults.Tag = "21";
            this.barItemResults.Text = "Results";
            // 
            // mnuAssignUsersForHistorianData
            // 
            this.mnuAssignUsersForHistorianData.CategoryIndex = 3;
            this.mnuAssignUsersForHistorianData.ID = "User Permissions";
            this.mnuAssignUsersForHistorianData.ImageIndex = 10;
            this.mnuAssignUsersForHistorianData.ImageList = this.imageList1;
            this.mnuAssignUsersForHistorianData.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.mnuAssignUsersForHistorianData.Tag = "230";
            this.mnuAssignUsersForHistorianData.Click += new System.EventHandler(this.mnuAssignUsersForHistorianData_Click);
            // 
            // barSave
            // 
            this.barSave.CategoryIndex = 3;
            this.barSave.ID = "Save";
            this.barSave.ImageIndex = 0;
            this.barSave.ImageList = this.imageList1;
            this.barSave.Text = "Save";
            this.barSave.Click += new System.EventHandler(this.barSave_Click);
            this.barSave.Tooltip = "Save";
            // 
            // barRefersh
            // 
            this.barRefersh.CategoryIndex = 3;
            this.barRefersh.ID = "Refresh";
            this.barRefersh.ImageIndex = 2;
            this.barRefersh.ImageList = this.imageList1;
            this.barRefersh.Text = "Refresh";
            this.barRefersh.Click += new System.EventHandler(this.barRefersh_Click);
            // 
            // barStandardToolbar
            // 
            this.barStandardToolbar.CategoryIndex = 5;
            this.barStandardToolbar.Enabled = false;
            this.barStandardToolbar.ID = "Standard Toolbar";
            this.barStandardToolbar.ImageIndex = 68;
            this.barStandardToolbar.ImageList = this.smallImageList;
            this.barStandardToolbar.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                            this.barSave,
                                                                                                            this.barRefersh,
                                                                                                            this.barExport,
                                                                                                            this.barClearFilter,
                                                                                                            this.barDelete,
                                                                                                            this.barClearSort,
                                                                                                            this.barReport,
                                                                                                            this.barSelectionPaste});
            this.barStandardToolbar.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.barStandardToolbar.Text = "Standard Toolbar";
            // 
            // barExport
            // 
            this.barExport.CategoryIndex = 3;
            this.barExport.ID = "Export";
            this.barExport.ImageIndex = 6;
            this.barExport.ImageList = this.imageList1;
            this.barExport.Text = "Export";
            this.barExport.Click += new System.EventHandler(this.barExport_Click);
            // 
            // barClearFilter
            // 
            this.barClearFilter.CategoryIndex = 3;
            this.barClearFilter.ID = "Clear Filter";
            this.barClearFilter.ImageIndex = 7;
            this.barClearFilter.ImageList = this.imageList1;
            this.barClearFilter.Text = "Clear Filter";
            this.barClearFilter.Click += new System.EventHandler(this.barClearFilter_Click);
            // 
            // barDelete
            // 
            this.barDelete.CategoryIndex = 3;
            this.barDelete.ID = "Delete";
            this.barDelete.ImageIndex = 4;
            this.barDelete.ImageList = this.imageList1;
            this.barDelete.Text = "Delete";
            // 
            // barSelectionPaste
            // 
            this.barSelectionPaste.CategoryIndex = 3;
            this.barSelectionPaste.ID = "Selection Paste";
            this.barSelectionPaste.ImageIndex = 3;
            this.barSelectionPaste.ImageList = this.imageList1;
            this.barSelectionPaste.Text = "Selection Paste";
            this.barSelectionPaste.Click += new System.EventHandler(this.barSelectionPaste_Click);
            // 
            // barRefresh
            // 
            this.barRefresh.CategoryIndex = 3;
            this.barRefresh.ID = "Copy";
            this.barRefresh.ImageIndex = 8;
            this.barRefresh.ImageList = this.imageList1;
            this.barRefresh.Text = "Copy";
            // 
            // barPaste
            // 
            this.barPaste.CategoryIndex = 3;
            this.barPaste.ID = "Paste";
            this.barPaste.ImageIndex = 3;
            this.barPaste.ImageList = this.imageList1;
            this.barPaste.Text = "Paste";
            // 
            // barItemQueryList
            // 
            this.barItemQueryList.CategoryIndex = 9;
            this.barItemQueryList.ID = "Screen List";
            this.barItemQueryList.ImageIndex = 75;
            this.barItemQueryList.ImageList = this.smallImageList;
            this.barItemQueryList.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItemQueryList.Tag = "1101";
            this.barItemQueryList.Text = "Screen List";
            // 
            // parentBarItem6
            // 
            this.parentBarItem6.CategoryIndex = 2;
            this.parentBarItem6.ID = "Graphical Representations";
            this.parentBarItem6.ImageIndex = 19;
            this.parentBarItem6.ImageList = this.smallImageList;
            this.parentBarItem6.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.parentBarItem6.Tag = "28";
            // 
            // barItem7
            // 
            this.barItem7.CategoryIndex = 2;
            this.barItem7.ID = "Test";
            this.barItem7.Text = "Test";
            // 
            // barItem5
            // 
            this.barItem5.CategoryIndex = -1;
            this.barItem5.ID = "_1";
            // 
            // barItem10
            // 
            this.barItem10.CategoryIndex = -1;
            this.barItem10.ID = "_2";
            // 
            // lblDBPath
            // 
            this.lblDBPath.CategoryIndex = -1;
            this.lblDBPath.ID = "lblDBPath";
            this.lblDBPath.Text = "Database Path";
            // 
            // barProgress
            // 
            this.barProgress.CategoryIndex = -1;
            this.barProgress.ID = "barProgress";
            // 
            // barItem11
            // 
            this.barItem11.CategoryIndex = -1;
            this.barItem11.ID = "_3";
            // 
            // parentBarItemQuery
            // 
            this.parentBarItemQuery.CategoryIndex = 9;
            this.parentBarItemQuery.ID = "test3";
            this.parentBarItemQuery.ImageIndex = 76;
            this.parentBarItemQuery.ImageList = this.smallImageList;
            this.parentBarItemQuery.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.parentBarItemQuery.Tag = "1102";
            this.parentBarItemQuery.Text = "Active Screen List";
            // 
            // barItemGroupedPlantAttribView
            // 
            this.barItemGroupedPlantAttribView.CategoryIndex = 2;
            this.barItemGroupedPlantAttribView.ID = "Plant Item Attributes (Grouped)_1";
            this.barItemGroupedPlantAttribView.ImageIndex = 12;
            this.barItemGroupedPlantAttribView.ImageList = this.smallImageList;
            this.barItemGroupedPlantAttribView.Tag = "300";
            this.barItemGroupedPlantAttribView.Click += new System.EventHandler(this.barItemGroupedPlantAttribView_Click);
            // 
            // barFunctionalTest
            // 
            this.barFunctionalTest.CategoryIndex = 6;
            this.barFunctionalTest.ID = "barFunctionalTesting";
            this.barFunctionalTest.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftF;
            this.barFunctionalTest.Tag = "5001";
            this.barFunctionalTest.Click += new System.EventHandler(this.barFunctionalTest_Click);
            // 
            // barItem14
            // 
            this.barItem14.CategoryIndex = -1;
            this.barItem14.ID = "Back";
            this.barItem14.ImageIndex = 56;
            this.barItem14.ImageList = this.smallImageList;
            this.barItem14.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItem14.Text = "Back";
            this.barItem14.Click += new System.EventHandler(this.barItem14_Click);
            // 
            // barItem15
            // 
            this.barItem15.CategoryIndex = -1;
            this.barItem15.ID = "Forward";
            this.barItem15.ImageIndex = 57;
            this.barItem15.ImageList = this.smallImageList;
            this.barItem15.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItem15.Text = "Forward";
            this.barItem15.Click += new System.EventHandler(this.barItem15_Click);
            // 
            // barItem_ImportToExcel
            // 
            this.barItem_ImportToExcel.CategoryIndex = -1;
            this.barItem_ImportToExcel.ID = "";
            // 
            // tlbSave
            // 
            this.tlbSave.CategoryIndex = -1;
            this.tlbSave.Enabled = false;
            this.tlbSave.ID = "Save";
            this.tlbSave.ImageIndex = 14;
            this.tlbSave.ImageList = this.imageList3;
            this.tlbSave.Tag = "SID_SAVE";
            this.tlbSave.Click += new System.EventHandler(this.tlbSave_Click);
            this.tlbSave.Tooltip = "Save";
            // 
            // tlbRefresh
            // 
            this.tlbRefresh.CategoryIndex = -1;
            this.tlbRefresh.Enabled = false;
            this.tlbRefresh.ID = "Refresh";
            this.tlbRefresh.ImageIndex = 2;
            this.tlbRefresh.ImageList = this.imageList1;
            this.tlbRefresh.Tag = "SID_REFRESH";
            this.tlbRefresh.Click += new System.EventHandler(this.tlbRefresh_Click);
            // 
            // xpToolBar2
            // 
            this.xpToolBar2.Dock = System.Windows.Forms.DockStyle.Top;
            this.xpToolBar2.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                    this.tlbSave,
                                                                                                    this.tlbDelete,
                                                                                                    this.tlbRemoveFilter,
                                                                                                    this.tlbClearSort,
                                                                                                    this.tlbRefresh,
                                                                                                    this.tlbExport,
                                                                                                    this.tlbPasteSelection,
                                                                                                    this.tblRun,
                                                                                                    this.tblStop,
                                                                                                    this.tlbSaveRun,
                                                                                                    this.tlbOpenCase,
                                                                                                    this.tlbClearCase,
                                                                                                    this.tlbPageSetUp,
                                                                                                    this.tlbPrintPreview,
                                                                                                    this.tlbPrint,
                                                                                                    this.tlbChangeUOMSetDefinition,
                                                                                                    this.tlbToggleRecording,
                                                                                                    this.tlbToggleTrending,
                                                                                                    this.tlbUndo,
                                                                                                    this.tlbPublishToWeb});
            this.xpToolBar2.Location = new System.Drawing.Point(0, 26);
            this.xpToolBar2.Name = "xpToolBar2";
            this.xpToolBar2.Size = new System.Drawing.Size(1028, 31);
            this.xpToolBar2.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.xpToolBar2.TabIndex = 9;
            this.xpToolBar2.Text = "xpToolBar2";
            this.xpToolBar2.ThemesEnabled = true;
            // 
            // tlbDelete
            // 
            this.tlbDelete.CategoryIndex = -1;
            this.tlbDelete.Enabled = false;
            this.tlbDelete.ID = "Delete";
            this.tlbDelete.ImageIndex = 18;
            this.tlbDelete.ImageList = this.imageList3;
            this.tlbDelete.Tag = "SID_DEL";
            this.tlbDelete.Click += new System.EventHandler(this.tlbDelete_Click);
            // 
            // tlbRemoveFilter
            // 
            this.tlbRemoveFilter.CategoryIndex = -1;
            this.tlbRemoveFilter.Enabled = false;
            this.tlbRemoveFilter.ID = "Clear Filter";
            this.tlbRemoveFilter.ImageIndex = 23;
            this.tlbRemoveFilter.ImageList = this.imageList3;
            this.tlbRemoveFilter.Tag = "SID_CLEAR_FILTER";
            this.tlbRemoveFilter.Click += new System.EventHandler(this.tlbRemoveFilter_Click);
            // 
            // tlbClearSort
            // 
            this.tlbClearSort.CategoryIndex = -1;
            this.tlbClearSort.Enabled = false;
            this.tlbClearSort.ID = "Clear Sort";
            this.tlbClearSort.ImageIndex = 102;
            this.tlbClearSort.ImageList = this.smallImageList;
            this.tlbClearSort.Tag = "SID_CLEAR_SORT";
            this.tlbClearSort.Click += new System.EventHandler(this.tlbClearSort_Click);
            // 
            // tlbExport
            // 
            this.tlbExport.CategoryIndex = -1;
            this.tlbExport.Enabled = false;
            this.tlbExport.ID = "Export";
            this.tlbExport.ImageIndex = 6;
            this.tlbExport.ImageList = this.imageList1;
            this.tlbExport.Tag = "SID_EXPORT";
            this.tlbExport.Click += new System.EventHandler(this.tlbExport_Click);
            // 
            // tlbPasteSelection
            // 
            this.tlbPasteSelection.CategoryIndex = -1;
            this.tlbPasteSelection.Enabled = false;
            this.tlbPasteSelection.ID = "Selection Paste";
            this.tlbPasteSelection.ImageIndex = 10;
            this.tlbPasteSelection.ImageList = this.imageList3;
            this.tlbPasteSelection.Tag = "SID_SEL_PASTE";
            this.tlbPasteSelection.Click += new System.EventHandler(this.tlbPasteSelection_Click);
            // 
            // tblRun
            // 
            this.tblRun.CategoryIndex = -1;
            this.tblRun.ID = "Run";
            this.tblRun.ImageIndex = 57;
            this.tblRun.ImageList = this.smallImageList;
            this.tblRun.Tag = "2004";
            this.tblRun.Click += new System.EventHandler(this.mnuRun_Click);
            this.tblRun.ContainmentChanged += new Syncfusion.Windows.Forms.Tools.XPMenus.ContainmentChangedEventHandler(this.tblRun_ContainmentChanged);
            // 
            // tblStop
            // 
            this.tblStop.CategoryIndex = -1;
            this.tblStop.Enabled = false;
            this.tblStop.ID = "STOP";
            this.tblStop.ImageIndex = 15;
            this.tblStop.ImageList = this.imageList3;
            this.tblStop.Tag = "2005";
            this.tblStop.Click += new System.EventHandler(this.tblStop_Click);
            // 
            // tlbSaveRun
            // 
            this.tlbSaveRun.CategoryIndex = -1;
            this.tlbSaveRun.ID = "Save Case";
            this.tlbSaveRun.ImageIndex = 40;
            this.tlbSaveRun.ImageList = this.imageList3;
            this.tlbSaveRun.Tag = "SID_SAVED_CASE";
            this.tlbSaveRun.Click += new System.EventHandler(this.tlbSaveRun_Click);
            // 
            // tlbOpenCase
            // 
            this.tlbOpenCase.CategoryIndex = -1;
            this.tlbOpenCase.ID = "Open Case";
            this.tlbOpenCase.ImageIndex = 24;
            this.tlbOpenCase.ImageList = this.imageList3;
            this.tlbOpenCase.Tag = "SID_OPEN_CASE";
            this.tlbOpenCase.Click += new System.EventHandler(this.tlbOpenCase_Click);
            // 
            // tlbClearCase
            // 
            this.tlbClearCase.CategoryIndex = -1;
            this.tlbClearCase.ID = "Clear Case";
            this.tlbClearCase.ImageIndex = 26;
            this.tlbClearCase.ImageList = this.imageList3;
            this.tlbClearCase.Tag = "SID_CLEAR_CASE";
            this.tlbClearCase.Click += new System.EventHandler(this.tlbClearCase_Click);
            // 
            // tlbPageSetUp
            // 
            this.tlbPageSetUp.CategoryIndex = -1;
            this.tlbPageSetUp.Enabled = false;
            this.tlbPageSetUp.ID = "&PageSetUp";
            this.tlbPageSetUp.ImageIndex = 99;
            this.tlbPageSetUp.ImageList = this.smallImageList;
            this.tlbPageSetUp.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.tlbPageSetUp.Click += new System.EventHandler(this.barItemPageSetup_Click);
            // 
            // tlbPrintPreview
            // 
            this.tlbPrintPreview.CategoryIndex = -1;
            this.tlbPrintPreview.Enabled = false;
            this.tlbPrintPreview.ID = "&PrintPreview";
            this.tlbPrintPreview.ImageIndex = 11;
            this.tlbPrintPreview.ImageList = this.imageList3;
            this.tlbPrintPreview.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.tlbPrintPreview.Click += new System.EventHandler(this.tlbPrintPreview_Click);
            // 
            // tlbPrint
            // 
            this.tlbPrint.CategoryIndex = -1;
            this.tlbPrint.Enabled = false;
            this.tlbPrint.ID = "&Print";
            this.tlbPrint.ImageIndex = 20;
            this.tlbPrint.ImageList = this.imageList3;
            this.tlbPrint.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.tlbPrint.Click += new System.EventHandler(this.tlbPrint_Click);
            // 
            // tlbChangeUOMSetDefinition
            // 
            this.tlbChangeUOMSetDefinition.CategoryIndex = -1;
            this.tlbChangeUOMSetDefinition.Enabled = false;
            this.tlbChangeUOMSetDefinition.ID = "SID_UOMSETDEFN";
            this.tlbChangeUOMSetDefinition.ImageIndex = 64;
            this.tlbChangeUOMSetDefinition.ImageList = this.imageList3;
            this.tlbChangeUOMSetDefinition.Tag = "SID_UOMSETDEFN";
            this.tlbChangeUOMSetDefinition.Click += new System.EventHandler(this.tlbChangeUOMSetDefinition_Click);
            // 
            // tlbToggleRecording
            // 
            this.tlbToggleRecording.CategoryIndex = -1;
            this.tlbToggleRecording.ID = "Toggle Recorded Properties";
            this.tlbToggleRecording.ImageIndex = 28;
            this.tlbToggleRecording.ImageList = this.imageList3;
            this.tlbToggleRecording.Tag = "SID_TOGGLE_RECORDING";
            this.tlbToggleRecording.Click += new System.EventHandler(this.tlbToggleRecording_Click);
            // 
            // tlbToggleTrending
            // 
            this.tlbToggleTrending.CategoryIndex = -1;
            this.tlbToggleTrending.ID = "Toggle Trending";
            this.tlbToggleTrending.ImageIndex = 2;
            this.tlbToggleTrending.ImageList = this.imageList3;
            this.tlbToggleTrending.Tag = "SID_TOGGLE_TRENDING";
            this.tlbToggleTrending.Click += new System.EventHandler(this.tlbToggleTrending_Click);
            // 
            // tlbUndo
            // 
            this.tlbUndo.CategoryIndex = -1;
            this.tlbUndo.Enabled = false;
            this.tlbUndo.ID = "Undo";
            this.tlbUndo.ImageIndex = 0;
            this.tlbUndo.ImageList = this.imageList3;
            this.tlbUndo.Tag = "SID_UNDO";
            this.tlbUndo.Click += new System.EventHandler(this.tlbUndo_Click);
            // 
            // tlbPublishToWeb
            // 
            this.tlbPublishToWeb.CategoryIndex = -1;
            this.tlbPublishToWeb.ID = "WebPublish";
            this.tlbPublishToWeb.ImageIndex = 34;
            this.tlbPublishToWeb.ImageList = this.imageList3;
            this.tlbPublishToWeb.Tag = "SID_WEB_PUBLISH";
            this.tlbPublishToWeb.Click += new System.EventHandler(this.tlbPublishToWeb_Click);
            // 
            // tlbAlerts
            // 
            this.tlbAlerts.CategoryIndex = -1;
            this.tlbAlerts.ID = "";
            // 
            // tlbRun
            // 
            this.tlbRun.CategoryIndex = -1;
            this.tlbRun.ID = "Run";
            this.tlbRun.ImageIndex = 31;
            this.tlbRun.ImageList = this.smallImageList;
            this.tlbRun.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.tlbRun.Text = "Run";
            this.tlbRun.Click += new System.EventHandler(this.mnuRun_Click);
            // 
            // tlbLeft
            // 
            this.tlbLeft.CategoryIndex = -1;
            this.tlbLeft.ID = "Left";
            this.tlbLeft.ImageIndex = 52;
            this.tlbLeft.ImageList = this.smallImageList;
            this.tlbLeft.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.tlbLeft.Click += new System.EventHandler(this.tlbLeft_Click);
            // 
            // tlbRight
            // 
            this.tlbRight.CategoryIndex = -1;
            this.tlbRight.ID = "Right";
            this.tlbRight.ImageIndex = 53;
            this.tlbRight.ImageList = this.smallImageList;
            this.tlbRight.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.tlbRight.Click += new System.EventHandler(this.tlbRight_Click);
            // 
            // tlbUp
            // 
            this.tlbUp.CategoryIndex = -1;
            this.tlbUp.ID = "Up";
            this.tlbUp.ImageIndex = 54;
            this.tlbUp.ImageList = this.smallImageList;
            this.tlbUp.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.tlbUp.Click += new System.EventHandler(this.tlbUp_Click);
            // 
            // tlbDown
            // 
            this.tlbDown.CategoryIndex = -1;
            this.tlbDown.ID = "Down";
            this.tlbDown.ImageIndex = 55;
            this.tlbDown.ImageList = this.smallImageList;
            this.tlbDown.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.tlbDown.Click += new System.EventHandler(this.tlbDown_Click);
            // 
            // barItemRun
            // 
            this.barItemRun.CategoryIndex = -1;
            this.barItemRun.ID = "Run";
            this.barItemRun.Text = "Run";
            // 
            // barItemRunEnteredWnd
            // 
            this.barItemRunEnteredWnd.CategoryIndex = -1;
            this.barItemRunEnteredWnd.ID = "Run[Entered Window]";
            this.barItemRunEnteredWnd.Text = "Run[Entered Window]";
            // 
            // barItemRunNextStep
            // 
            this.barItemRunNextStep.CategoryIndex = -1;
            this.barItemRunNextStep.ID = "Run[Next Step]";
            this.barItemRunNextStep.Text = "Run[Next Step]";
            // 
            // barItemRunAdvanced
            // 
            this.barItemRunAdvanced.CategoryIndex = -1;
            this.barItemRunAdvanced.ID = "Run[Advanced to Now]";
            this.barItemRunAdvanced.Text = "Run[Advanced to Now]";
            // 
            // tabMDIChildControls
            // 
            this.tabMDIChildControls.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabMDIChildControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tabMDIChildControls.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.tabMDIChildControls.ItemSize = new System.Drawing.Size(0, 18);
            this.tabMDIChildControls.Location = new System.Drawing.Point(0, 636);
            this.tabMDIChildControls.Name = "tabMDIChildControls";
            this.tabMDIChildControls.SelectedIndex = 0;
            this.tabMDIChildControls.Size = new System.Drawing.Size(1028, 20);
            this.tabMDIChildControls.TabIndex = 23;
            this.tabMDIChildControls.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabMDIChildControls_MouseDown);
            // 
            // statusBarPE
            // 
            this.statusBarPE.ActivityDownColor = System.Drawing.Color.Red;
            this.statusBarPE.ActivityInProgressColor = System.Drawing.Color.Lime;
            this.statusBarPE.ActivityUpColor = System.Drawing.Color.Green;
            this.statusBarPE.ApplicationMsgText = "";
            this.statusBarPE.ApplicationMsgTextColor = System.Drawing.Color.Empty;
            this.statusBarPE.ApplicationMsgTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.statusBarPE.DateFormat = null;
            this.statusBarPE.DBName = null;
            this.statusBarPE.DBPath = null;
            this.statusBarPE.DBType = null;
            this.statusBarPE.LinkDownColor = System.Drawing.Color.Red;
            this.statusBarPE.LinkUpColor = System.Drawing.Color.Green;
            this.statusBarPE.Location = new System.Drawing.Point(0, 656);
            this.statusBarPE.Name = "statusBarPE";
            this.statusBarPE.ShowPanels = true;
            this.statusBarPE.Size = new System.Drawing.Size(1028, 22);
            this.statusBarPE.TabIndex = 26;
            this.statusBarPE.TabStop = true;
            this.statusBarPE.TimeFormat = null;
            this.statusBarPE.UserName = null;
            // 
            // barItem20
            // 
            this.barItem20.CategoryIndex = 13;
            this.barItem20.ID = "OpenQuery";
            this.barItem20.Text = "OpenQuery";
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                          menuItemRestore,
                                                                                          menuItemMinimize,
                                                                                          menuItemMaximize,
                                                                                          menuItem4,
                                                                                          menuItemClose});
            // 
            // menuItemRestore
            // 
            menuItemRestore.Index = 0;
            menuItemRestore.OwnerDraw = true;
            menuItemRestore.Text = "Restore";
            menuItemRestore.DrawItem += new DrawItemEventHandler(this.DrawMenuItemRestore);
            menuItemRestore.Click += new System.EventHandler(this.menuItemRestore_Click);
            menuItemRestore.MeasureItem += new MeasureItemEventHandler(this.MeasureItemMenuItemRestore);
            // 
            // menuItemMinimize
            // 
            menuItemMinimize.Index = 1;
            menuItemMinimize.OwnerDraw = true;
            menuItemMinimize.Text = "Minimize";
            menuItemMinimize.DrawItem += new DrawItemEventHandler(this.DrawMenuItemMinimize);
            menuItemMinimize.Click += new System.EventHandler(this.menuItemMinimize_Click);
            menuItemMinimize.MeasureItem += new MeasureItemEventHandler(this.MeasureItemMenuItemMinimize);
            // 
            // menuItemMaximize
            // 
            menuItemMaximize.Index = 2;
            menuItemMaximize.OwnerDraw = true;
            menuItemMaximize.Text = "Maximize";
            menuItemMaximize.DrawItem += new DrawItemEventHandler(this.DrawMenuItemMaximize);
            menuItemMaximize.Click += new System.EventHandler(this.menuItemMaximize_Click);
            menuItemMaximize.MeasureItem += new MeasureItemEventHandler(this.MeasureItemMenuItemMaximize);
            // 
            // menuItem4
            // 
            menuItem4.Index = 3;
            menuItem4.Text = "-";
            // 
            // menuItemClose
            // 
            menuItemClose.Index = 4;
            menuItemClose.OwnerDraw = true;
            menuItemClose.Text = "Close";
            menuItemClose.DrawItem += new DrawItemEventHandler(this.DrawMenuItemClose);
            menuItemClose.Click += new System.EventHandler(this.menuItemClose_Click);
            menuItemClose.MeasureItem += new MeasureItemEventHandler(this.MeasureItemMenuItemClose);
            // 
            // PEMainWindow
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.ClientSize = new System.Drawing.Size(1028, 678);
            this.Controls.Add(this.tabMDIChildControls);
            this.Controls.Add(this.xpToolBar2);
            this.Controls.Add(this.statusBarPE);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Name = "PEMainWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SID_PEADVISOR";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.PEMainWindow_Load);
            this.MdiChildActivate += new System.EventHandler(this.PEMainWindow_MdiChildActivate);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainFrame_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.mainFrameBarManager1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
