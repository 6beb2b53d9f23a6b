/*
 * Handles the main MDI frame's menu and toolbar events and exposes several of its controls to
 * other classes. Most menu handlers open a screen by passing one integer identifier to the UI
 * manager's ShowWindow, usually through a wait-window helper. Grid commands such as save, refresh,
 * filter, paste and export go to the active MDI child when it implements ILRRUIContainer. Each
 * time a child is activated, the frame asks that child which commands it supports and enables
 * items or hides bars to match. The load handler builds menus and restores settings, the closing
 * handler saves settings and shuts down the application and messaging client, and a
 * window-procedure override hides pan-and-zoom panels while the frame is minimized.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.ComponentModel;

using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Grid.Grouping;

using Valnoria.LightRidge.PEAdvisor.Global;
using Valnoria.LightRidge.PEAdvisor.ScreenManagement;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.BusinessObjects;

using Boolean = System.Boolean;

using System.Web;
using System.Collections.Generic;

using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.MessageDispatcher;

using Valnoria.BusinessObjects;


namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// PE Main Window Form.
	/// </summary>
	public partial class PEMainWindow : System.Windows.Forms.Form
	{
        /// <summary>
        /// Creates the deviations alert window on first use and shows that same instance on later
        /// clicks. The BELLATORDeviationsAlertWindow property shares the field, so setting it to
        /// null there makes the next click build a fresh window.
        /// </summary>
        void barItem23_Click(object sender, System.EventArgs e)
        {
            if (_deviationAlertWindow == null)
                _deviationAlertWindow = new DeviationsAlertWindow();
            _deviationAlertWindow.Show();

        }

        /// <summary>
        /// Builds a new update dialog on each click and shows it modally, so the frame is blocked
        /// until the dialog closes.
        /// </summary>
        private void mnuCreateSiteOverviewUpdate_Click(object sender, System.EventArgs e)
        {
            UpdateGraphics ug = new UpdateGraphics();           
            ug.ShowDialog();
        }
        /// <summary>
        /// Toggles web publishing. PublishToWeb flips the toolbar button first, and only then is
        /// the flipped state copied into the options. Example: Checked is false,
        /// PublishToWeb(false) sets it to true, and PublishWeb is stored as true.
        /// </summary>
        private void tlbPublishToWeb_Click(object sender, System.EventArgs e)
        {
            PublishToWeb(tlbPublishToWeb.Checked);
            _bellatorOptions.PublishWeb = tlbPublishToWeb.Checked;
        }

        /// <summary>
        /// Sets the toolbar button to the opposite of the value passed in. It neither reads nor
        /// writes the options, so a caller that wants the setting kept must update
        /// _bellatorOptions.PublishWeb itself, as tlbPublishToWeb_Click does.
        /// </summary>
        public void PublishToWeb(bool isChecked)
        {
            if (isChecked)
            {
                tlbPublishToWeb.Checked = false;
              
            }
            else
            {
                tlbPublishToWeb.Checked = true; 
               
            }
        }

        /// <summary>
        /// Opens a screen through the wait-window helper, which is given the UI manager, the method
        /// name "ShowWindow" as a string, a one-element argument array and UI execution mode. The
        /// screen handlers below use the same pattern and differ only in the integer they pass.
        /// Because the method is named by a string, renaming ShowWindow would not be caught at
        /// compile time.
        /// </summary>
        private void barReport_Click(object sender, System.EventArgs e)
        {
            object[] obj = new object[1] {640};
            BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", obj, MethodExecutionMode.UI);
        }

        private void barItemUserHistWriteMapping_Click(object sender, System.EventArgs e)
        {
            object[] obj = new object[1] { 530 };
            BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", obj, MethodExecutionMode.UI);
        }

        private void barItemUserHistData_Click(object sender, System.EventArgs e)
        {
            object[] obj = new object[1] { 520 };
            BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", obj, MethodExecutionMode.UI);
        }
        private void barItemPlantLevelRollUpValues_Click(object sender, System.EventArgs e)
        {
            object[] obj = new object[1] { 630 };
            BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", obj, MethodExecutionMode.UI);
        }

        /// <summary>
        /// Calls the UI manager directly, without the wait-window helper, so no wait window is
        /// shown.
        /// </summary>
        private void barItemTrendedProps_Click(object sender, System.EventArgs e)
        {
            bellatorApp.LRRUIManagerObj.ShowTrendedPropsDialog();
        }

        /// <summary>
        /// Runs when the frame is asked to close. With no MDI children open, the close is forced to
        /// go ahead even if e.Cancel was already set. With children open, any cancel already on e
        /// is kept, and nothing below runs.
        /// </summary>
        private void MainFrame_Closing(object sender, CancelEventArgs e)
        {
            if (MdiChildren.Length == 0)
                e.Cancel = false;
                            
            if (!e.Cancel)
            {
                // Leaves full-screen mode and repaints before SaveAppSettings runs, so the
                // settings are saved from the frame in its normal layout. The application and the
                // messaging client are terminated only after that save, and the flag is set last.
                barItemFullScreen.Checked = false;
                SetFullScreenMode(false);
                Refresh();
                ApplicationPersistanceUtil.SaveAppSettings(bellatorApp, this);
                bellatorApp.Terminate();
                MessagingClient.Terminate();
                bellatorApp.IsMainFrameClosingCalled = true;
            }
        }

        private void mnuMasterComponents_Click(object sender, System.EventArgs e)
        {
            object[] obj = new object[1] { 100 };
            BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", obj, MethodExecutionMode.UI);
        }

        private void mnuMasterProperties_Click(object sender, System.EventArgs e)
        {
            object[] obj = new object[1] { 120 };
            BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", obj, MethodExecutionMode.UI);
        }

        private void mnuSiteComponents_Click(object sender, System.EventArgs e)
        {
            object[] obj = new object[1] { 130 };
            BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", obj, MethodExecutionMode.UI);
        }

        /// <summary>
        /// Gives other classes read and write access to the lazily created deviations window used
        /// by barItem23_Click. A value assigned here is the window that handler will show next.
        /// </summary>
        public DeviationsAlertWindow BELLATORDeviationsAlertWindow
        {
            get
            {
                return _deviationAlertWindow;
            }
            set
            {
                _deviationAlertWindow = value;
            }
        }

        /// <summary>
        /// Plain wrapper over _screenListView; nothing is created or checked here.
        /// </summary>
        public ScreenListView BELLATORScreenListView
        {
            get
            {                
                return _screenListView;
            }
            set
            {
                _screenListView = value;
            }
        }

        /// <summary>
        /// Read-only wrappers over designer-created controls. They let other classes use the tabbed
        /// MDI manager, tab list, column-movement items, image lists and composite view bar without
        /// being able to replace them.
        /// </summary>
        public TabbedGroupedMDIManager TabbedGroupedMDIManagerObj
        {
            get
            {
                return tabbedGroupedMDIManager;
            }         
        }

        public TabControl TabbedMDIChildList
        {
            get
            {
                return tabMDIChildControls;
            }
        }

        public BarItem BarItemLeftColMovement
        {
            get
            {
                return barItemLeftColMovement;
            }
        }

        public BarItem BarItemRightColMovement
        {
            get
            {
                return barItemRightColMovement;
            }
        }

        public ImageList SmallImageList
        {
            get
            {
                return smallImageList;
            }
        }

        public ImageList ImageList3
        {
            get
            {
                return imageList3;
            }
        }
       
        /// <summary>
        ///  PropertyName Bar of Composite View
        /// </summary>
        public Bar CompositeViewBarObj
        {
            get
            {
                return CompositeViewBar;
            }
        }

        public bool StripAmpersands
        {
            get
            {
                return this._stripampersands;
            }
            set
            {
                this._stripampersands = value;
            }
        }

        /// <summary>
        /// Builds a new details form on every click, with no reuse of an earlier one, and adds it
        /// to the tabbed group looked up by the key "Implementor".
        /// </summary>
        private void mnuAggregateView_Click(object sender, System.EventArgs e)
        {
            AggregateDetails aggregateDetails = new AggregateDetails();
            tabbedGroupedMDIManager.TabbedGroups["Implementor"].AddForm(aggregateDetails);
        }

        private void mnuDataHistorian_Click(object sender, System.EventArgs e)
        {
            object[] obj = new object[1] { 150 };
            BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", obj, MethodExecutionMode.UI);
        }

        /// <summary>
        /// Unlike the other screen handlers, this one passes a list holding the run options first
        /// and the current time window second. It calls ShowWindow directly, so no wait window
        /// appears.
        /// </summary>
        private void mnuRun_Click(object sender, System.EventArgs e)
        {            
            System.Collections.ArrayList obj = new System.Collections.ArrayList();
            obj.Add(bellatorApp.RunOptionsObj);
            obj.Add(timeWindow);
            bellatorApp.LRRUIManagerObj.ShowWindow(310, obj);
        }

        private void mnuDataHistorianMapping_Click(object sender, System.EventArgs e)
        {
            object[] obj = new object[1] { 140 };
            BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", obj, MethodExecutionMode.UI);
        }

        /// <summary>
        /// Enabling and Disabling Picture Panning while Showing windows.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // 0x0005 is the Win32 WM_SIZE message, whose WParam gives the size type: 1 when the
            // window was minimized and 2 when it was maximized.
            if (m.Msg == 0x0005)
            {
                try
                {
                    // On minimize, stores each screen's current pan-and-zoom visibility in a field
                    // before hiding it, so the maximize branch can tell which panels were showing.
                    if ((int)m.WParam == 1)
                    {
                        ImplementerScreen sc = bellatorApp.LRRUIManagerObj.GetImplementerScreen();
                        if (sc != null)
                        {
                            this._implementerPanAndZoom = sc.GetPanAndZoomVisibility();
                            sc.SetPanAndZoomVisibility(false);
                        }
                        OperatorsScreen sc1 = bellatorApp.LRRUIManagerObj.GetOperatorScreen();
                        if (sc1 != null)
                        {
                            this._operatorPanAndZoom = sc1.GetPanAndZoomVisibility();
                            sc1.SetPanAndZoomVisibility(false);
                            
                        }
                    }
                    // On maximize, a panel is turned back on only if it was visible when stored;
                    // one that was hidden stays hidden. Other size types, including a restore to
                    // normal size, change nothing here.
                    if ((int)m.WParam == 2)
                    {
                        if (bellatorApp != null)
                        {
                            ImplementerScreen sc = bellatorApp.LRRUIManagerObj.GetImplementerScreen();
                            if (sc != null)
                            {
                                if (this._implementerPanAndZoom)
                                    sc.SetPanAndZoomVisibility(this._implementerPanAndZoom);
                            }
                            OperatorsScreen sc1 = bellatorApp.LRRUIManagerObj.GetOperatorScreen();
                            if (sc1 != null)
                            {
                                if (this._operatorPanAndZoom)
                                    sc1.SetPanAndZoomVisibility(this._operatorPanAndZoom);
                            }
                        }

                    }
                }
                catch
                { }
            }
            // The base procedure runs for every message, whatever happened above, so the frame
            // still sizes and paints normally even when a screen lookup throws and the empty catch
            // swallows it.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Create Site Overview Global in Menu Tool Bar 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuCreateSiteOverview_Click(object sender, System.EventArgs e)
        {
            object[] obj = new object[1] { 160 };
            BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", obj, MethodExecutionMode.UI);
        }

        /// <summary>
        /// On MDI Child Activate , configure tool bar buttons, and Menu Items
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PEMainWindow_MdiChildActivate(object sender, System.EventArgs e)
        {
            // When there is no active child, or the active child does not implement
            // ILRRUIContainer, the else branch runs and turns every child-specific command off.
            ILRRUIContainer sc = ActiveMdiChild as ILRRUIContainer;
            if (sc != null)
            {                
                // Each capability query drives its own command. Some queries drive more than one
                // item: SupportsUndo drives both tlbUndo and barItemUndo, and SupportsCopy drives
                // both barItem1 and barItem2.
                if (sc.SupportsMasterPropertiesCopy())
                    barCopyMasterProperties.Enabled = true;
                else
                    barCopyMasterProperties.Enabled = false;

                if (sc.SupportsInsertNewRows())
                    barItem_InsertNewRows.Enabled = true;
                else
                    barItem_InsertNewRows.Enabled = false;
                if (sc.SupportsImportToExcel())
                    this.barImportExcel.Enabled = true;
                else
                    this.barImportExcel.Enabled = false;

                if (sc.SupportsCopyUOMTypes())
                    this.barCopyUOMTypes.Enabled = true;
                else
                    this.barCopyUOMTypes.Enabled = false;

                // Level support also shows or hides the whole levels bar through the command bar
                // manager, not just the menu item.
                if (sc.SupportsLevel())
                {
                    barItemLevels.Enabled = true;
                    mainFrameBarManager1.GetCommandBarManager().SetBarVisibility(barLevels, true);

                }
                else
                {
                    barItemLevels.Enabled = false;
                    mainFrameBarManager1.GetCommandBarManager().SetBarVisibility(barLevels, false);
                }

                if (sc.SupportsSave())
                    this.tlbSave.Enabled = true;
                else
                    this.tlbSave.Enabled = false;
                if (sc.SupportsRefresh())
                    this.tlbRefresh.Enabled = true;
                else
                    this.tlbRefresh.Enabled = false;
                if (sc.SupportsExport())
                    this.tlbExport.Enabled = true;
                else
                    this.tlbExport.Enabled = false;
                if (sc.SupportsClearFilter())
                    this.tlbRemoveFilter.Enabled = true;
                else
                    this.tlbRemoveFilter.Enabled = false;
                if (sc.SupportsClearSort())
                    this.tlbClearSort.Enabled = true;
                else
                    this.tlbClearSort.Enabled = false;
                if (sc.SupportsDelete())
                    this.tlbDelete.Enabled = true;
                else
                    this.tlbDelete.Enabled = false;
                if (sc.SupportsUndo())
                    this.tlbUndo.Enabled = true;
                else
                    this.tlbUndo.Enabled = false;
                if (sc.SupportsSelectionPaste())
                    this.tlbPasteSelection.Enabled = true;
                else
                    this.tlbPasteSelection.Enabled = false;
                if (sc.SupportsCopy())
                      this.barItem2.Enabled = true;
                else
                      this.barItem2.Enabled = false;
                if (sc.SupportsPaste())
                      this.barItem3.Enabled = true;
                else
                      this.barItem3.Enabled = false;
                if (sc.SupportsCopy())
                      this.barItem1.Enabled = true;
                else
                      this.barItem1.Enabled = false;       
                if (sc.SupportsUndo())
                {
                    barItemUndo.Enabled = true;
                }
                else
                {
                    barItemUndo.Enabled = false;
                }
                // Page setup and print support each switch the toolbar and menu copies of their
                // commands together, so the two stay in step.
                if (sc.SupportsPageSetup())
                {
                    barItemPageSetup.Enabled = true;
                    this.tlbPageSetUp.Enabled = true;
                }
                else
                {
                    barItemPageSetup.Enabled = false;
                    this.tlbPageSetUp.Enabled = false;
                }
                if (sc.SupportsPrint())
                {
                    this.tlbPrint.Enabled = true;
                    this.tlbPrintPreview.Enabled = true;
                    barItemPrint.Enabled = true;
                    barItemPrintPreview.Enabled = true;
                }
                else
                {
                    this.tlbPrint.Enabled = false;
                    this.tlbPrintPreview.Enabled = false;
                    barItemPrint.Enabled = false;
                    barItemPrintPreview.Enabled = false;
                }
                // The composite view and results filter bars are hidden, not just disabled, for
                // children that do not support them.
                if (sc.SupportsCompositeView())

                    mainFrameBarManager1.GetCommandBarManager().SetBarVisibility(CompositeViewBar, true);

                else
                    mainFrameBarManager1.GetCommandBarManager().SetBarVisibility(CompositeViewBar, false);
                if (sc.SupportsResultsFilter())

                    mainFrameBarManager1.GetCommandBarManager().SetBarVisibility(barResultsFilter, true);

                else
                    mainFrameBarManager1.GetCommandBarManager().SetBarVisibility(barResultsFilter, false);
                
            }
            else
            {                
                  // With no container child, the child commands are disabled and the levels,
                  // results filter and composite view bars are hidden. barCalc and
                  // barRunSetManager are enabled here but not touched in the branch above, so they
                  // keep whatever state this branch last gave them.
                  this.barCopyMasterProperties.Enabled = false;
                  this.barImportExcel.Enabled = false;
                  this.barCalc.Enabled = true;
                  this.barRunSetManager.Enabled = true;
                  this.barItemLevels.Enabled = false;
                  barItem_InsertNewRows.Enabled = false;
                  this.barItem1.Enabled = false;
                  this.barItem2.Enabled = false;
                  this.barItem3.Enabled = false;
                  this.barCopyUOMTypes.Enabled = false;
                  this.barItemPrint.Enabled = false;
                  this.barItemPrintPreview.Enabled = false;
                  this.barItemPageSetup.Enabled = false;
                  this.barItemUndo.Enabled = false;
                  this.tlbSave.Enabled = false;
                  this.tlbRefresh.Enabled = false;
                  this.tlbExport.Enabled = false;
                  this.tlbRemoveFilter.Enabled = false;
                  this.tlbClearSort.Enabled = false;
                  this.tlbDelete.Enabled = false;
                  
                  this.tlbPasteSelection.Enabled = false;
                  this.tlbPrint.Enabled = false;
                  this.tlbPrintPreview.Enabled = false;
                  this.tlbPageSetUp.Enabled = false;
                  this.tlbUndo.Enabled = false;

                 mainFrameBarManager1.GetCommandBarManager().SetBarVisibility(barLevels, false);
                 mainFrameBarManager1.GetCommandBarManager().SetBarVisibility(barResultsFilter, false);
                 mainFrameBarManager1.GetCommandBarManager().SetBarVisibility(CompositeViewBar, false);

                
            }

            // The UOM-set command is checked separately against ILRRUISpecificContainer, so its
            // state does not depend on whether the child also implements ILRRUIContainer.
            ILRRUISpecificContainer sc1 = ActiveMdiChild as ILRRUISpecificContainer;
            if (sc1 != null)
            {
                if (sc1.SupportsChangeUOMSet())
                {
                    this.tlbChangeUOMSetDefinition.Enabled = true;
                }
                else
                {
                    this.tlbChangeUOMSetDefinition.Enabled = false;
                }
            }
            else
            {
                this.tlbChangeUOMSetDefinition.Enabled = false;
            }
        }

        /// <summary>
        /// About Menu Item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barItem9_Click(object sender, System.EventArgs e)
        {
            // Shown modally with the frame as owner, so it stays above the frame until it is
            // closed.
            About AboutForm = new About();
            AboutForm.ShowDialog(this);
        }

        /// <summary>
        /// Complex Equipment
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barComplexEquipment_Click(object sender, System.EventArgs e)
        {
            object[] obj = new object[1] { 220 };
            BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", obj, MethodExecutionMode.UI);
        }

        /// <summary>
        /// Data Mapping
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barItem6_Click(object sender, System.EventArgs e)
        {
            object[] obj = new object[1] { 170 };
            BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", obj, MethodExecutionMode.UI);
        }

        /// <summary>
        /// Level
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barLevel_Click(object sender, System.EventArgs e)
        {
            object[] obj = new object[1] { 180 };
            BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", obj, MethodExecutionMode.UI);
        }

        /// <summary>
        /// Generation Point
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barItemGP_Click(object sender, System.EventArgs e)
        {
            object[] obj = new object[1] { 350 };
            BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", obj, MethodExecutionMode.UI);
        }

        /// <summary>
        /// Aggregates
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barAggregates_Click(object sender, System.EventArgs e)
        {
            object[] obj = new object[1] { 190 };
            BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", obj, MethodExecutionMode.UI);
        }

        /// <summary>
        /// Filter Component
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barFilter_Click(object sender, System.EventArgs e)
        {
            object[] obj = new object[1] { 200 };
            BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", obj, MethodExecutionMode.UI);
        }

        /// <summary>
        /// Plant Data Point
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barPlantItems_Click(object sender, System.EventArgs e)
        {
            object[] obj = new object[1] { 210 };
            BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", obj, MethodExecutionMode.UI);
        }

        /// <summary>
        /// Save Updates made for Grid, Page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tlbSave_Click(object sender, System.EventArgs e)
        {
            // Saves the active child, then removes the entry held in the GridChangedRecordLists
            // singleton under the text of the child's tab page. That entry therefore has to have
            // been stored under the same caption text.
            this.Cursor = Cursors.WaitCursor;
            ILRRUIContainer sc = null;
            sc = ActiveMdiChild as ILRRUIContainer;
            string sourceName = sc.ParentTabPage.Text;   // sc is a Child Window, parentTabPage is the Page Name
            if (sc != null)
            {
                sc.Save();
                GridChangedRecordLists.GetInstance().Remove(sourceName);
            }
            this.Cursor = Cursors.Default;
        }

        private void tlbRefresh_Click(object sender, System.EventArgs e)
        {
            // Keeps grid settings across a refresh: settings are saved for each direct child
            // control of the active form, the container reloads, and the same settings are applied
            // again. Both calls also receive the form's Tag. Nested controls are not visited by
            // these loops.
            this.Cursor = Cursors.WaitCursor;
            ILRRUIContainer sc = ActiveMdiChild as ILRRUIContainer;
            Form Ch = this.ActiveMdiChild;
            if (sc != null)
            {
                try
                {
                    Control ctrl;
                    foreach (var c in Ch.Controls)
                    {
                        ctrl = (Control)c;
                        ApplicationPersistanceUtil.SaveGridSettings(ctrl, sc, Ch.Tag);
                    }
                    sc.Refresh();
                    foreach (var c in Ch.Controls)
                    {
                        ctrl = (Control)c;
                        ApplicationPersistanceUtil.ApplyGridSettings(ctrl, sc, Ch.Tag);
                    }
                    
                }
                catch (Exception ex)
                {
                    // A failure in saving, refreshing or re-applying is logged at error level with
                    // the handler name as a prefix, and the remaining steps are skipped. The
                    // cursor is put back to the default either way.
                    Logger.LogMessage(typeof(PEMainWindow), "tlbRefresh_Click:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
                    this.Cursor = Cursors.Default;
                }
            }
            this.Cursor = Cursors.Default;
        }

        private void tlbRemoveFilter_Click(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            ILRRUIContainer sc = ActiveMdiChild as ILRRUIContainer;
            if (sc != null)
            {
                try
                {
                    // An exception from ClearFilter is logged instead of being raised, so the
                    // click never takes down the frame.
                    sc.ClearFilter();
                }
                catch (Exception ex)
                {
                    Logger.LogMessage(typeof(PEMainWindow), "tlbRemoveFilter_Click :" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
                    this.Cursor = Cursors.Default;
                }
            }
            this.Cursor = Cursors.Default;
        }

        private void barCopyMasterProperties_Click(object sender, System.EventArgs e)
        {
            // Forwards the command only when the active child implements ILRRUIContainer;
            // otherwise the click does nothing. The insert, import and paste handlers below follow
            // the same rule.
            ILRRUIContainer sc = ActiveMdiChild as ILRRUIContainer;
            if (sc != null)
            {
                sc.CopyMasterProperties();
            }
        }

        private void barOptions_Click(object sender, System.EventArgs e)
        {
            // Calls ShowWindow directly with a single integer and no argument list, without the
            // wait-window helper.
            bellatorApp.LRRUIManagerObj.ShowWindow(260);
        }

        private void barItem_InsertNewRows_Click(object sender, System.EventArgs e)
        {
            ILRRUIContainer sc = ActiveMdiChild as ILRRUIContainer;
            if (sc != null)
            {
                sc.InsertNewRows();
            }
        }

        /// <summary>
        /// Import to Excel from Site Overview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barItem_ImportToExcel_Click(object sender, System.EventArgs e)
        {
            ILRRUIContainer sc = ActiveMdiChild as ILRRUIContainer;
            if (sc != null)
            {
                sc.ImportToExcel();
            }
        }

        private void barItem_Calculator_Click(object sender, System.EventArgs e)
        {
            // Starts the calculator through Process.Start, leaving the operating system to resolve
            // the program name "calc".
            System.Diagnostics.Process.Start("calc");            
        }

        private void barItem_RunSetManager_Click(object sender, System.EventArgs e)
        {
            // A new run set manager is built on each click and shown modally.
            RecordedRunSetManager RRunSetManager = new RecordedRunSetManager();
            RRunSetManager.ShowDialog();
        }

        private void tlbExport_Click(object sender, System.EventArgs e)
        {
            // Decides what to export by asking the user. When both the trended and recorded
            // property windows are active, the recorded grid is offered first and then the trended
            // grid. Answering No to both exports the active child, and Cancel at any prompt
            // exports nothing.
            if (bellatorApp.LRRUIManagerObj.IsTrendedPropsWindowActive && bellatorApp.LRRUIManagerObj.IsRecordedPropsWindowActive)
            {

                DialogResult res = BELLATORMessagBox.ShowMessage("SID_EXPORT_RECORDEDPROPS", "SID_LABLE", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                {
                    ExportToExcel OExcel = new ExportToExcel(bellatorApp.LRRUIManagerObj._recordedPropsWindow.gridRecordedValues);  // Export Recorded Properties
                    OExcel.ShowDialog(this);
                }
                else if (res == DialogResult.No)
                {
                    DialogResult res1 = BELLATORMessagBox.ShowMessage("SID_EXPORT_TRENDEDPROPS", "SID_LABLE", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (res1 == DialogResult.Yes)
                    {
                        ExportToExcel OExcel = new ExportToExcel(bellatorApp.LRRUIManagerObj._trendedPropsDialog.gridTrendedProperties);  // Export Trended Properties
                        OExcel.ShowDialog(this);
                    }
                    else if (res1 == DialogResult.No)
                    {
                        ILRRUIContainer sc = ActiveMdiChild as ILRRUIContainer;  // Export Current Window
                        if (sc != null)
                        {
                            sc.Export();
                        }
                    }
                    else
                        return;
                }

            }
            else if (bellatorApp.LRRUIManagerObj.IsRecordedPropsWindowActive)
            {
                // With only the recorded window active there is one prompt: Yes exports the
                // recorded grid, No exports the active child, and Cancel exports nothing.
                DialogResult res = BELLATORMessagBox.ShowMessage("SID_EXPORT_RECORDEDPROPS", "SID_LABLE", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                {
                    ExportToExcel OExcel = new ExportToExcel(bellatorApp.LRRUIManagerObj._recordedPropsWindow.gridRecordedValues);  // Export Recorded Properties
                    OExcel.ShowDialog(this);
                }
                else if (res == DialogResult.No)
                {
                    ILRRUIContainer sc = ActiveMdiChild as ILRRUIContainer;  // Export Current Window
                    if (sc != null)
                    {
                        sc.Export();
                    }
                }
                else
                    return;
            }
            else if (bellatorApp.LRRUIManagerObj.IsTrendedPropsWindowActive)
            {
                // The same single-prompt flow as the recorded branch, but offering the trended
                // properties grid instead.
                DialogResult res = BELLATORMessagBox.ShowMessage("SID_EXPORT_TRENDEDPROPS", "SID_LABLE", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                {
                    ExportToExcel OExcel = new ExportToExcel(bellatorApp.LRRUIManagerObj._trendedPropsDialog.gridTrendedProperties);  // Export Trended Properties
                    OExcel.ShowDialog(this);
                }
                else if (res == DialogResult.No)
                {
                    ILRRUIContainer sc = ActiveMdiChild as ILRRUIContainer;  // Export Current Window
                    if (sc != null)
                    {
                        sc.Export();
                    }
                }
                else
                    return;
            }
            else
            {
                // With neither property window active, the active child is exported without any
                // prompt.
                ILRRUIContainer sc = ActiveMdiChild as ILRRUIContainer;  // Export Current Window
                if (sc != null)
                {
                    sc.Export();
                }
            }


        }

        private void tlbPasteSelection_Click(object sender, System.EventArgs e)
        {
            ILRRUIContainer sc = ActiveMdiChild as ILRRUIContainer;
            if (sc != null)
            {
                sc.SelectionPaste();
            }
        }

        private void label1_Click(object sender, System.EventArgs e)
        {

        }

        private void s(object sender, System.EventArgs e)
        {

        }

        private void barItem11_Click(object sender, System.EventArgs e)
        {
            // Creates a new window on every click and makes it an MDI child of this frame. Showing
            // it changes the active child, which raises MdiChildActivate and updates the toolbar
            // state.
            ExecutionEngineModel _executionEngine = new ExecutionEngineModel();
            _executionEngine.MdiParent = this;
            _executionEngine.Show();
        }

        private void PEMainWindow_Load(object sender, System.EventArgs e)
        {

            // Restores the designer's bar layout only when the application asks for menus to be
            // reset. This happens before any menu items are added, so those additions are not
            // overwritten.
            if (bellatorApp.ResetMenus)
            {
                mainFrameBarManager1.LoadDesignerBarState();
            }
            // ApplicationLoadedFirstTime stays true while the log menus are added, access
            // permissions are applied, chart and misc menus are added, and saved settings, alerts
            // and help are set up. It is cleared before the help file is read and the publish
            // state is set.
            ApplicationLoadedFirstTime = true;
            this.TabbedMDIChildList.Visible = false;

            AddLogsMenuItems();
            this.ApplyAccessPermissions();
            AddChartMenuItems();
            AddMiscMenuItems();


            ApplicationPersistanceUtil.LoadAppSettings(this.bellatorApp, this);
            Valnoria.Utils.Alert.Messages.BELLATORAlert.Initialize(this);
            Fenvevel.Utils.HelpUtility.HelpUtils.ApplyHelpSettings(this);

            this.xpToolBar2.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            ApplicationLoadedFirstTime = false;            

            this.LoadhelpSettings();

            // The toolbar button takes the stored PublishWeb value. When that value is true,
            // PublishToWeb(false) sets Checked to true again, so the button ends up checked and
            // the options are left unchanged.
            tlbPublishToWeb.Checked = _bellatorOptions.PublishWeb;
            if (_bellatorOptions.PublishWeb)
            {
                PublishToWeb(false);
            }
        }

        private void LoadhelpSettings()
        {
            // Reads HelpConfig.xml from the config folder under the startup path and deserializes
            // it with XmlSerializer. A missing or malformed file throws from the StreamReader or
            // from Deserialize. Nothing here catches it, so the exception reaches
            // PEMainWindow_Load.
            string fileName = Application.StartupPath + @"\config\HelpConfig.xml";
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Fenvevel.Utils.HelpUtils.HelpSettings));
            TextReader reader = new StreamReader(fileName);
            _helpsettings = (Fenvevel.Utils.HelpUtils.HelpSettings)serializer.Deserialize(reader);
            reader.Close();
        }

        /// <summary>
        /// Creating WaterMark For JPG Files
        /// </summary>
        /// <param name="strBlankFilePath">Blank File PATH</param>
        /// <param name="strFilePath">Application Image File</param>
        /// <param name="strWaterMarkFile">Final Water Marked File </param>
        private void CreateWaterMark(string strBlankFilePath, string strFilePath, string strWaterMarkFile)
        {

            string strText = "Copyright  ©  2002-2006 Belreren Resources Inc. All rights reserved";
            // Loads the source image and copies it onto a new 24-bit RGB bitmap of the same pixel
            // size and resolution. It then draws the overlay image onto a copy of that bitmap and
            // saves the result as JPEG to strWaterMarkFile.
            Image imgPhoto = Image.FromFile(strFilePath);
            int phWidth = imgPhoto.Width;
            int phHeight = imgPhoto.Height;

            //create a Bitmap the Size of the original photograph
            Bitmap bmPhoto = new Bitmap(phWidth, phHeight, PixelFormat.Format24bppRgb);
            bmPhoto.SetResolution(imgPhoto.HorizontalResolution, imgPhoto.VerticalResolution);

            //load the Bitmap into a Graphics object 
            Graphics grPhoto = Graphics.FromImage(bmPhoto);

            // The overlay image is drawn at its own pixel size; it is not scaled to fit the photo.
            Image imgForeground = new Bitmap(strBlankFilePath);
            int forwidth = imgForeground.Width;
            int forheight = imgForeground.Height;


            grPhoto.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            grPhoto.DrawImage(
                imgPhoto,
                new Rectangle(0, 0, phWidth, phHeight),
                0,
                0,
                phWidth,
                phHeight,
                GraphicsUnit.Pixel);

            int[] sizes = new int[] { 16, 14, 12, 10, 8, 6, 4 };
            Font crFont = null;
            SizeF crSize = new SizeF();
            for (int i = 0; i < 7; i++)
            {
                crFont = new Font("arial", sizes[i], FontStyle.Bold);
                crSize = grPhoto.MeasureString(strText, crFont);

                if ((ushort)crSize.Width < (ushort)phWidth)
                    break;
            }

            int yPixlesFromBottom = (int)(phHeight*0.05);
            float yPosFromBottom = (phHeight - yPixlesFromBottom) - (crSize.Height / 2);
            float xCenterOfImg = (phWidth / 2);



            StringFormat StrFormat = new StringFormat();
            StrFormat.Alignment = StringAlignment.Center;

            SolidBrush semiTransPen = new SolidBrush(Color.FromArgb(153, 0, 0, 0));
            SolidBrush semiTransBrush = new SolidBrush(Color.FromArgb(153, 255, 255, 255));

            Bitmap bm_new = new Bitmap(bmPhoto);
            bm_new.SetResolution(imgPhoto.HorizontalResolution, imgPhoto.VerticalResolution);

            Graphics g = Graphics.FromImage(bm_new);
            ImageAttributes imageAttributes = new ImageAttributes();

            // Set the background of the blank bitmap to a transparent color.
            ColorMap colorMap = new ColorMap();
            // Opaque pure green in the overlay is remapped to fully transparent, so those areas
            // let the photo show through.
            colorMap.OldColor = Color.FromArgb(255, 0, 255, 0);
            colorMap.NewColor = Color.FromArgb(0, 0, 0, 0);
            ColorMap[] remapTable = { colorMap };
            imageAttributes.SetRemapTable(remapTable, ColorAdjustType.Bitmap);

            // An identity colour matrix except that alpha is multiplied by 0.3. A fully opaque
            // overlay pixel (alpha 255) is drawn with alpha of about 76, since 255 × 0.3 = 76.5.
            float[][] colorMatrixElements =
                {
                   new float[] {1,  0,  0,  0, 0},    
                   new float[] {0,  1,  0,  0, 0},    
                   new float[] {0,  0,  1,  0, 0},    
                   new float[] {0,  0,  0, 0.3f,0},
                   new float[] {0,  0,  0,  0, 1},    
                };
            ColorMatrix wmColorMatrix = new ColorMatrix(colorMatrixElements);

            imageAttributes.SetColorMatrix(
                wmColorMatrix,
                ColorMatrixFlag.Default,
                ColorAdjustType.Bitmap);
            // Draw the semitransparent watermark image.

            int forxpos = phWidth - forwidth - 10;
            int foryPos = 10;
            // Places the overlay in the top-right corner with a 10-pixel margin. For an
            // 800-pixel-wide photo and a 120-pixel-wide overlay, x = 800 − 120 − 10 = 670 and y =
            // 10. An overlay wider than the photo gives a negative x and is clipped on the left.
            g.DrawImage(
                imgForeground,
                new Rectangle(forxpos,foryPos, forwidth, forheight),
                0,
                0,
                forwidth,
                forheight,
                GraphicsUnit.Pixel,
                imageAttributes);

            // bm_new replaces imgPhoto, so the image saved and disposed below is the watermarked
            // copy.
            imgPhoto = bm_new;
            grPhoto.Dispose();
            g.Dispose();


            // Always written in JPEG format, whatever extension strWaterMarkFile has.
            imgPhoto.Save(strWaterMarkFile, ImageFormat.Jpeg);
            imgPhoto.Dispose();
            imgForeground.Dispose();

        }

        /// <summary>
        /// Add A Chart Menu Item to whatever menu it is part of
        /// </summary>
        /// <param name="chart">the Chart object</param>
        public void AddChartMenuItem(BELLATORChart chart)
        {
            try
            {
                // Adds a menu item only when the chart's ID matches an Excel view in the child
                // model. The item's Tag holds that view ID for onChartMenuItemClick to use.
                BELLATORExcelView excelView = BELLATORModel.ChildModel.ExcelViews.GetExcelViewFromViewID(chart.ID);
                if (null != excelView)
                {
                    BarItem item = new BarItem(chart.DisplayName, new EventHandler(onChartMenuItemClick));
                    item.Tag = excelView.ID;
                    // The item goes both under parentBarItem16 and into the bar manager's item
                    // collection. Any exception from the lookup or the adds is swallowed, so a
                    // failing chart just gets no menu item.
                    parentBarItem16.Items.Add(item);
                    this.mainFrameBarManager1.Items.Add(item);
                }
            }
            catch
            { }
        }
	}
}
