/*
 * Menu, toolbar and MDI tab handlers for the main window. Most handlers forward to the active
 * child's container interface, ask the application's UI manager to show a window by numeric id, or
 * open a modal form. The dynamic-case items form a small state machine: creating or opening a case
 * disables Create and Open and enables Clear, and clearing strips every IsDynamic record from the
 * shared BELLATORModel collections before switching Create and Open back on. Right-clicking the
 * tab strip selects the tab under the pointer, enables or disables the Restore, Minimize and
 * Maximize context items by that child's window state, and then shows the menu. Those items are
 * owner-drawn: Measure and Draw handlers load a GIF from the assembly's resources and size and
 * paint each item around it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Diagram.Controls;
using Syncfusion.Windows.Forms.Diagram;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Valnoria.Utils;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.LightRidge.PEAdvisor.ScreenManagement;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using Rectangle = System.Drawing.Rectangle;

namespace Valnoria.LightRidge.PEAdvisor
{
	public partial class PEMainWindow : System.Windows.Forms.Form
	{
        #region UI Event Handlers

        /// <summary>
        /// Asks the active MDI child to open a view, but only if the child implements
        /// ILRRUIContainer. Children without that interface are ignored with no message, and any
        /// exception from OpenView is caught and shown as the localised open-error box.
        /// </summary>
        private void barItemOpenView_Click(object sender, System.EventArgs e)
		{
            // The wait cursor is set before the child is checked and is reset after the try block,
            // whether or not the child implemented the interface.
            this.Cursor = Cursors.WaitCursor;
		    ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
            if(container != null)
            {
                try
                {
                    container.OpenView();
                }
                catch
                {
                    BELLATORMessagBox.ShowMessage(this, "SID_CV_OPEN_ERROR", "SID_ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
            this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Same pattern as the view handler but calls OpenQuery; the error box reuses the same
		/// SID_CV_OPEN_ERROR and SID_ERROR string ids.
		/// </summary>
		private void barItemOpenQuery_Click(object sender, System.EventArgs e)
		{
            this.Cursor = Cursors.WaitCursor;
            ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
            if(container != null)
            {
                try
                {
                    container.OpenQuery();
                }
                catch
                {
                    BELLATORMessagBox.ShowMessage(this, "SID_CV_OPEN_ERROR", "SID_ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
            this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Same pattern again for OpenCompositeView, with the same error string ids.
		/// </summary>
		private void barItemOpenCompositeView_Click(object sender, System.EventArgs e)
		{
            this.Cursor = Cursors.WaitCursor;
            ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
            if(container != null)
            {
                try
                {
                    container.OpenCompositeView();
                }
                catch
                {
                    BELLATORMessagBox.ShowMessage(this, "SID_CV_OPEN_ERROR", "SID_ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
            this.Cursor = Cursors.Default;
		}

		private void barItemTransposeView_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container != null)
			{
			    container.TransposeView();
			}
			this.Cursor = Cursors.Default;
		}


        /// <summary>
        /// Builds the view organiser from parentBarItem18 and the main bar manager and stores it in
        /// _screenListView before showing it modally, so that field refers to the latest organiser
        /// while the dialog is open.
        /// </summary>
        private void barItemOrganizeViews_Click(object sender, EventArgs e)
        {
            ScreenListView screenListView;
            screenListView = new ScreenListView(this.parentBarItem18,this.mainFrameBarManager1);
            this._screenListView = screenListView;
            screenListView.ShowDialog();
        }

        /// <summary>
        /// Shows the window by id through the UI manager's ShowWindow method, named as a string and
        /// run by the wait-window utility in UI execution mode, so a wait window accompanies the
        /// call. The same one-argument pattern recurs below for ids 610, 420, 430, 440 and 450.
        /// </summary>
        private void barItemSavedViews_Click(object sender, System.EventArgs e)
        {
			object[] parameters = new object[1];
			parameters[0] = 500; // 500 is SavedViewEventSetListForm
			BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow",parameters, MethodExecutionMode.UI);
        }

        /// <summary>
        /// Runs the dashboard wizard as a modal dialog; its DialogResult is not inspected.
        /// </summary>
        private void barItemDashBoard_Click(object sender, EventArgs e)
        {
			DashBoard.WizardMainFrame dashBoardForm = new DashBoard.WizardMainFrame();
			dashBoardForm.ShowDialog();
        }

        private void barItemDashBoardDesigner_Click(object sender, EventArgs e)
        {
			object[] parameters = new object[1];
			parameters[0] = 610; // 610 is DashBoardDesignerForm
			BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow",parameters, MethodExecutionMode.UI);
        }

        /// <summary>
        /// Lets the user pick a dashboard. Only an OK result with a non-null SelectedDashBoardView
        /// goes on. The chosen view becomes the single entry of the parameter list for window 620,
        /// its SavedViewName is passed with it, and the wait cursor is shown only around that call.
        /// </summary>
        private void barItemDashBoardViewer_Click(object sender, EventArgs e)
        {
            DashBoard.OpenDashBoardForm frmOpenDashBoard = new Valnoria.LightRidge.PEAdvisor.DashBoard.OpenDashBoardForm();
            DialogResult drOpenDashBoard = frmOpenDashBoard.ShowDialog();
            if ((drOpenDashBoard == DialogResult.OK) && (frmOpenDashBoard.SelectedDashBoardView != null))
            {
                Cursor = Cursors.WaitCursor;
                ArrayList paramsList = new ArrayList();
                paramsList.Add(frmOpenDashBoard.SelectedDashBoardView);
                bellatorApp.LRRUIManagerObj.ShowWindow(620, paramsList, frmOpenDashBoard.SelectedDashBoardView.SavedViewName, true);
                Cursor = Cursors.Default;
            }
        }

        private void tlbSaveRun_Click(object sender, System.EventArgs e)
        {
			SavedViews.SaveSetForm setForm = new Valnoria.LightRidge.PEAdvisor.SavedViews.SaveSetForm();
			setForm.ShowDialog();
        }
		
        private void tlbOpenCase_Click(object sender, System.EventArgs e)
        {
			SavedViews.OpenCaseForm openCaseForm = new Valnoria.LightRidge.PEAdvisor.SavedViews.OpenCaseForm();
			openCaseForm.ShowDialog();
        }

        private void barItem21_Click(object sender, System.EventArgs e)
        {
			object[] parameters = new object[1];
			parameters[0] = 420; // 420 is RunHistoryForm
			BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow",parameters, MethodExecutionMode.UI);
        }

        /// <summary>
        /// Like the save-set and open-case dialogs above, the clear-case dialog is modal and its
        /// result is ignored here.
        /// </summary>
        private void tlbClearCase_Click(object sender, System.EventArgs e)
        {
			SavedViews.ClearCaseForm clearCaseForm = new Valnoria.LightRidge.PEAdvisor.SavedViews.ClearCaseForm();
			clearCaseForm.ShowDialog();
        }

        private void PEMainWindow_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;
            string copyrightText = "Copyright  ©  2002-2006 Example Vendor Ltd. All rights reserved";
            System.Drawing.Font font = new System.Drawing.Font("arial", 30f, FontStyle.Bold);
            SolidBrush shadowBrush = new SolidBrush(Color.FromArgb(153, 0, 0, 0));
            e.Graphics.DrawString(copyrightText, font, shadowBrush, e.ClipRectangle, stringFormat);
            SolidBrush textBrush = new SolidBrush(Color.FromArgb(153, 255, 255, 255));
            e.Graphics.DrawString(copyrightText, font, textBrush, e.ClipRectangle, stringFormat);
        }

        /// <summary>
        /// Looks up the help keyword for the active MDI child by matching its Name against each
        /// ControlName in _helpsettings.forms, stopping at the first match. If there is no active
        /// child or no match, _helpKeyWord keeps its earlier value, so the previous keyword is
        /// reused.
        /// </summary>
        private void barItemHelp_Click(object sender, System.EventArgs e)
        {
            int i;
            if(this.ActiveMdiChild!=null)
            {
                for(i=0;i<_helpsettings.forms.Length;i++)
                {
                    // Names are compared with ==, so the match is exact and case-sensitive.
                    if(_helpsettings.forms[i].ControlName == this.ActiveMdiChild.Name)
                    {
                        this._helpKeyWord = _helpsettings.forms[i].HelpKeyword;
                        break;
                    }
                
                }
            }
            // The compiled help file is expected in a help folder under the application's startup
            // path.
            string helpPath = System.Windows.Forms.Application.StartupPath +@"\help\PE-Advisor Help.chm";
            Help.ShowHelp(this.bellatorApp.MainFrame, helpPath,this._helpKeyWord);

        }

		#endregion

        private void barItemMsgSubscriptions_Click(object sender, System.EventArgs e)
        {
            bellatorApp.LRRUIManagerObj.ShowMessageSubscriptionDialog();
        }

		/// <summary>
		/// Window 430 is opened through the same wait-window path as the other numbered windows.
		/// </summary>
		private void barItemAggregateGrpedPpty_Click(object sender, EventArgs eventargs)
		{
            object[] parameters = new object[1];
            parameters[0] = 430;
            BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow",parameters, MethodExecutionMode.UI);
		}

        /// <summary>
        /// Only an OK from the create dialog opens window 440 and changes the menu state. Open and
        /// Create are disabled and Clear is enabled, so a second dynamic case cannot be started
        /// until Clear runs; Cancel leaves the menu as it was.
        /// </summary>
        private void barItemCreateDynamicCase_Click(object sender, EventArgs e)
        {
            CreateDynamicCaseForm dynamicCaseForm = new CreateDynamicCaseForm();
            DialogResult drDynamicCase = dynamicCaseForm.ShowDialog();
            if (drDynamicCase == DialogResult.OK)
            {
                object[] parameters = new object[1];
                parameters[0] = 440; // 440 is HistorianPropCompPropMapForm
                BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow",parameters, MethodExecutionMode.UI);
                barItemOpenDynamicCase.Enabled = false;
                barItemCreateDynamicCase.Enabled = false;
                barItemClearDynamicCase.Enabled = true;
            }
        }

        /// <summary>
        /// Initialises the dynamic model against the DB manager before the saved-case dialog is
        /// shown. After OK, the loop below reads
        /// BELLATORDynamicModel.DynamicHistPropCompPropMappings.
        /// </summary>
        private void barItemOpenDynamicCase_Click(object sender, EventArgs e)
        {
            BELLATORDynamicModel.Initialize(bellatorApp.DBManagerObj);
            SavedViews.DynamicSavedCaseForm dynamicSavedCaseForm = new Valnoria.LightRidge.PEAdvisor.SavedViews.DynamicSavedCaseForm();
            DialogResult drDynamicCaseForm = dynamicSavedCaseForm.ShowDialog();
            if (drDynamicCaseForm == DialogResult.OK)
            {
                // Each dynamic mapping is copied field by field into a regular mapping and
                // appended to BELLATORModel.HistPropMaps.
                foreach (BELLATORDynamicHistPropCompPropMapping hProp in BELLATORDynamicModel.DynamicHistPropCompPropMappings)
                {
                    BELLATORHistPropCompPropMapping histPpm = new BELLATORHistPropCompPropMapping();
                    histPpm.ComponentID = hProp.ComponentID;
                    histPpm.ComponentPropertyName = hProp.ComponentPropertyName;
                    histPpm.EffectivePlantTime = hProp.EffectivePlantTime;
                    histPpm.GroupPropertyID = hProp.GroupPropertyID;
                    histPpm.GroupPropertyValID = hProp.GroupPropertyValID;
                    histPpm.HistPropID = hProp.HistPropID;
                    histPpm.HistTag = hProp.HistTag;
                    histPpm.LookUpPropertiesID = hProp.LookUpPropertiesID;
                    histPpm.LookupQualifierID = hProp.LookupQualifierID;
                    histPpm.MappingId = hProp.MappingId;
                    histPpm.SiteComponentPropID = hProp.SiteComponentPropID;
                    histPpm.SiteComponentPropValID = hProp.SiteComponentPropValID;
                    // IsDynamic marks the copy so that the Clear handler can later find these
                    // appended mappings in HistPropMaps and remove them.
                    histPpm.IsDynamic = true;
                    BELLATORModel.HistPropMaps.Add(histPpm);                    
                }
                // The historian binding is refreshed only after every copy is in HistPropMaps. The
                // menu then moves to the case-loaded state, exactly as after Create.
                this.bellatorApp.SetPropertyHistorianBinding();
                object[] parameters = new object[1];
                parameters[0] = 440; // 440 is HistorianPropCompPropMapForm
                BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", parameters, MethodExecutionMode.UI);
                barItemOpenDynamicCase.Enabled = false;
                barItemCreateDynamicCase.Enabled = false;
                barItemClearDynamicCase.Enabled = true;
            }
        }

        /// <summary>
        /// Undoes a dynamic case by removing every IsDynamic record from six model collections in
        /// turn: site components, component properties, property values, group properties, group
        /// qualifier values and historian mappings. Afterwards the binding is rebuilt, the menu
        /// returns to its no-case state, window 440 is closed if still stored, and DynamicCaseID is
        /// cleared.
        /// </summary>
        private void barItemClearDynamicCase_Click(object sender, EventArgs e)
        {
            // Matches are gathered in a first pass and removed in a second, so a collection is
            // never changed while foreach is enumerating it.
            System.Collections.ArrayList dynamicDataToRemove = new ArrayList();

            foreach (BELLATORSiteComponent siteComponent in BELLATORModel.SiteComponentsObj)
            {
                if (siteComponent.IsDynamic)
                    dynamicDataToRemove.Add(siteComponent);
            }
            for (int iLoop = 0; iLoop < dynamicDataToRemove.Count; iLoop++)
            {
                BELLATORSiteComponent _siteComp = dynamicDataToRemove[iLoop] as BELLATORSiteComponent;
                BELLATORModel.SiteComponentsObj.Remove(_siteComp);
            }

            // RefreshCollection runs once after each batch of removals; the same gather, remove
            // and refresh sequence repeats for each collection below.
            BELLATORModel.SiteComponentsObj.RefreshCollection();

            //Remove dynamic data from BELLATORSiteComponentProperty
            System.Collections.ArrayList siteCompPropDataToRemove = new ArrayList();

            foreach (BELLATORSiteComponentProperty siteCompProp in BELLATORModel.SiteComponentPropertiesObj)
            {
                if (siteCompProp.IsDynamic)
                    siteCompPropDataToRemove.Add(siteCompProp);
            }

            for (int iLoop = 0; iLoop < siteCompPropDataToRemove.Count; iLoop++)
            {
                BELLATORSiteComponentProperty _siteCompProp = siteCompPropDataToRemove[iLoop] as BELLATORSiteComponentProperty;
                BELLATORModel.SiteComponentPropertiesObj.Remove(_siteCompProp);
            }

            BELLATORModel.SiteComponentPropertiesObj.RefreshCollection();

            //Remove dynamic data from SiteComponentPropertyVal
            System.Collections.ArrayList siteCompPropValToRemove = new ArrayList();

            foreach (BELLATORSiteComponentPropertyValue siteCompPropVal in BELLATORModel.PropertyValuesObj)
            {
                if (siteCompPropVal.IsDynamic)
                    siteCompPropValToRemove.Add(siteCompPropVal);
            }

            for (int iLoop = 0; iLoop < siteCompPropValToRemove.Count; iLoop++)
            {
                BELLATORSiteComponentPropertyValue _siteCompPropVal = siteCompPropValToRemove[iLoop] as BELLATORSiteComponentPropertyValue;
                BELLATORModel.PropertyValuesObj.Remove(_siteCompPropVal);
            }

            BELLATORModel.PropertyValuesObj.RefreshCollection();

            //Remove dynamic data from BELLATORSiteComponentGroupProperty
            System.Collections.ArrayList siteCompGpPropDataToRemove = new ArrayList();

            foreach (BELLATORSiteComponentGroupProperty siteCompGpProp in BELLATORModel.SiteComponentGroupPropertiesObj)
            {
                if (siteCompGpProp.IsDynamic)
                    siteCompGpPropDataToRemove.Add(siteCompGpProp);
            }

            for (int iLoop = 0; iLoop < siteCompGpPropDataToRemove.Count; iLoop++)
            {
                BELLATORSiteComponentGroupProperty _siteCompGpProp = siteCompGpPropDataToRemove[iLoop] as BELLATORSiteComponentGroupProperty;
                BELLATORModel.SiteComponentGroupPropertiesObj.Remove(_siteCompGpProp);
            }

            BELLATORModel.SiteComponentGroupPropertiesObj.RefreshCollection();
            System.Collections.ArrayList siteGpPropQualifierValToRemove = new ArrayList();

            foreach (BELLATORSiteGroupPropertyQualifierValue siteGpPropQualifierVal in BELLATORModel.SiteGroupPropertyQualifierValuesObj)
            {
                if (siteGpPropQualifierVal.IsDynamic)
                    siteGpPropQualifierValToRemove.Add(siteGpPropQualifierVal);
            }

            for (int iLoop = 0; iLoop < siteGpPropQualifierValToRemove.Count; iLoop++)
            {
                BELLATORSiteGroupPropertyQualifierValue _siteGpPropQualifierVal = siteGpPropQualifierValToRemove[iLoop] as BELLATORSiteGroupPropertyQualifierValue;
                BELLATORModel.SiteGroupPropertyQualifierValuesObj.Remove(_siteGpPropQualifierVal);
            }

            BELLATORModel.SiteGroupPropertyQualifierValuesObj.RefreshCollection();

            // Historian mappings go last; they include the copies the open handler appended with
            // IsDynamic set.
            System.Collections.ArrayList histPpmNodesToRemove = new ArrayList();

            foreach (BELLATORHistPropCompPropMapping histPpmNode in BELLATORModel.HistPropMaps)
            {
                if (histPpmNode.IsDynamic)
                    histPpmNodesToRemove.Add(histPpmNode);
            }

            for (int iLoop = 0; iLoop < histPpmNodesToRemove.Count; iLoop++)
            {
                BELLATORHistPropCompPropMapping histPpmNodeToRemove = histPpmNodesToRemove[iLoop] as BELLATORHistPropCompPropMapping;
                BELLATORModel.HistPropMaps.Remove(histPpmNodeToRemove);
            }

            BELLATORModel.HistPropMaps.RefreshCollection();
            // Rebinding runs after HistPropMaps has been trimmed and refreshed, so it works on the
            // collections without their dynamic entries.
            this.bellatorApp.SetPropertyHistorianBinding();

            barItemOpenDynamicCase.Enabled = true;
            barItemCreateDynamicCase.Enabled = true;
            barItemClearDynamicCase.Enabled = false;

            // Window 440 is the mapping window opened by Create and Open. It is closed only if the
            // UI manager's _windowStore still holds an entry under that id, and that entry is cast
            // to Form.
            if (bellatorApp.LRRUIManagerObj._windowStore.ContainsKey(440))
            {
                Form dynamicHistPropAttribMappingForm = bellatorApp.LRRUIManagerObj._windowStore[440] as Form;
                dynamicHistPropAttribMappingForm.Close();
            }
            // DynamicCaseID is reset last, after the dynamic data and the mapping window are gone;
            // a confirmation box then reports the clear.
            bellatorApp.DynamicCaseID = null;
            MessageBox.Show("Dynamic Case Cleared Successfully");
            
        }

        private void barItemFullScreen_Click(object sender, EventArgs e)
        {

            BarItem barItem = (sender as BarItem);
            barItem.Checked = !barItem.Checked;
            this.SetFullScreenMode(true);
            this.Refresh();

        }

        /// <summary>
        /// The functional-test form opens as a non-modal MDI child of this window, so the handler
        /// returns at once and the form lives alongside the other children.
        /// </summary>
        private void barFunctionalTest_Click(object sender, EventArgs e)
        {
            Valnoria.LightRidge.PEAdvisor.TestAutomation.FunctionTest functionTestForm = new Valnoria.LightRidge.PEAdvisor.TestAutomation.FunctionTest();
            functionTestForm.MdiParent = this;
            functionTestForm.Show();

        }

		private void barItemHistPtEntry_Click(object sender, System.EventArgs e)
		{
			object[] parameters = new object[1];
			parameters[0] = 450; // 450 is HistPointEntryForm
			BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow",parameters, MethodExecutionMode.UI);
		}

        /// <summary>
        /// Only children implementing ILRRUISpecificContainer, a different interface from the one
        /// the view handlers test, can change the unit-of-measure set; other children ignore the
        /// click.
        /// </summary>
        private void tlbChangeUOMSetDefinition_Click(object sender, EventArgs e)
        {
			ILRRUISpecificContainer container = this.ActiveMdiChild as ILRRUISpecificContainer;
			if(container != null)
			{
			    container.ChangeUOMSet();
			}
        }
		/// <summary>
		/// This and the next two run handlers forward straight to the application object, with no
		/// cursor change or error handling.
		/// </summary>
		private void barRunNextStep_Click(object sender, System.EventArgs e)
		{
            bellatorApp.RunNextStep();
		}

		private void barItemRunEnteredWindow_Click(object sender, System.EventArgs e)
		{
            bellatorApp.RunEnteredWindow();
		}

		private void barItemRunAdvancetoNow_Click(object sender, System.EventArgs e)
		{
			bellatorApp.RunAdvanceToNow();
		}

		/// <summary>
		/// Opens window 310 with a two-item list: the application's RunOptionsObj first, then this
		/// form's timeWindow.
		/// </summary>
		private void barItem13_Click(object sender, System.EventArgs e)
		{
            ArrayList aParams = new ArrayList();
            aParams.Add(bellatorApp.RunOptionsObj);
            aParams.Add(timeWindow);
			bellatorApp.LRRUIManagerObj.ShowWindow(310, aParams);
		}

        /// <summary>
        /// The Restore, Minimize, Maximize and Close items act on ActiveMdiChild, which the tab
        /// right-click handler reads just after selecting the tab under the pointer.
        /// </summary>
        private void menuItemRestore_Click(object sender, EventArgs e)
        {
            Form activeChildForm = this.ActiveMdiChild;
            activeChildForm.WindowState = FormWindowState.Normal;
        }

        private void menuItemMinimize_Click(object sender, EventArgs e)
        {
            Form activeChildForm = this.ActiveMdiChild;
            activeChildForm.WindowState = FormWindowState.Minimized;

        }

        private void menuItemMaximize_Click(object sender, EventArgs e)
        {
            Form activeChildForm = this.ActiveMdiChild;
            activeChildForm.WindowState = FormWindowState.Maximized;
        }

        private void menuItemClose_Click(object sender, EventArgs e)
        {
            Form activeChildForm = this.ActiveMdiChild;
            activeChildForm.Close();

        }

        /// <summary>
        /// All three window-state items are re-enabled first, so items disabled for an earlier
        /// child do not stay disabled; setVisibilityForContextItems only ever disables. Only the
        /// right button does anything further.
        /// </summary>
        private void tabMDIChildControls_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //Restoring the default state for context menu enabled/disabled state
            menuItemMinimize.Enabled = true;
            menuItemMaximize.Enabled = true;
            menuItemRestore.Enabled = true;
            if (e.Button == MouseButtons.Right)
            {
                // Starts from the selected tab and compares the pointer's X with that tab's
                // rectangle; GetTabRect is queried by index each time.
                int selectedTab = tabMDIChildControls.SelectedIndex;
                Point p = new Point(e.X, e.Y);
                int leftBoundary = tabMDIChildControls.GetTabRect(selectedTab).Left;
                int rightBoundary = tabMDIChildControls.GetTabRect(selectedTab).Right;
                int xVal = e.X;
                // If the pointer lies strictly inside the selected tab, the menu is shown at once
                // with no tab change. A click exactly on the selected tab's left edge matches none
                // of the three branches and keeps the current tab.
                if ((leftBoundary < xVal) && (rightBoundary > xVal))
                {
                    Form selectedForm = this.ActiveMdiChild;
                    setVisibilityForContextItems(selectedForm);
                    contextMenu1.Show(this.tabMDIChildControls, p);
                    return;
                }
                else if (leftBoundary > xVal)
                {
                    while (leftBoundary > xVal)
                    {
                        if (selectedTab != 0)
                        {
                            selectedTab--;
                            leftBoundary = tabMDIChildControls.GetTabRect(selectedTab).Left;
                        }
                        else
                            break;
                    }
                }
                else if (leftBoundary < xVal)
                {
                    while (leftBoundary < xVal)
                    {
                        selectedTab++;
                        if (selectedTab < tabMDIChildControls.TabPages.Count)
                        {
                            leftBoundary = tabMDIChildControls.GetTabRect(selectedTab).Left;
                            rightBoundary = tabMDIChildControls.GetTabRect(selectedTab).Right;
                            if ((leftBoundary < xVal) && (rightBoundary > xVal))
                                break;
                        }
                        else
                        {
                            // Walking past the last tab, as when X lies beyond every tab, clamps
                            // the index to the last tab instead of leaving it out of range.
                            selectedTab = tabMDIChildControls.TabPages.Count - 1;
                            break;
                        }
                    }
                }
                // The tab is selected before ActiveMdiChild is read and passed to
                // setVisibilityForContextItems. The menu is then shown at the click point,
                // relative to the tab control.
                tabMDIChildControls.SelectedTab = tabMDIChildControls.TabPages[selectedTab];
                Form selForm = this.ActiveMdiChild;
                setVisibilityForContextItems(selForm);
                contextMenu1.Show(this.tabMDIChildControls, p);
            }
        }

		/// <summary>
		/// Each toggle flips its own check mark and copies the new state to the matching
		/// application flag, so the button and the flag stay in step.
		/// </summary>
		private void tlbToggleTrending_Click(object sender, EventArgs e)
		{
			tlbToggleTrending.Checked = !tlbToggleTrending.Checked;
			bellatorApp.ToggleTrending = tlbToggleTrending.Checked;
		}

		private void tlbToggleRecording_Click(object sender, EventArgs e)
		{
			tlbToggleRecording.Checked = !tlbToggleRecording.Checked;
			bellatorApp.ToggleRecording = tlbToggleRecording.Checked;
		}

        /// <summary>
        /// Based on the window state of the active form the context menu items get enabled /
        /// disabled
        /// </summary>
        /// <param name="frm"></param>
        private void setVisibilityForContextItems(Form frm)
        {
            // A form has one WindowState, so at most one of these checks matches and only the item
            // for the current state is disabled; re-enabling is left to the tab MouseDown handler.
            if (frm.WindowState == FormWindowState.Normal)
            {
                menuItemRestore.Enabled = false;
            }
            if (frm.WindowState == FormWindowState.Minimized)
            {
                menuItemMinimize.Enabled = false;
            }
            if (frm.WindowState == FormWindowState.Maximized)
            {
                menuItemMaximize.Enabled = false;
            }

        }

        /// <summary>
        /// Based on the image name the image is retrived from assembly and returned the loaded image
        /// </summary>
        /// <param name="ImageName"></param>
        /// <returns></returns>
        private Image LodeImagesForContextMenu(string ImageName)
        {
            // Finds this form's assembly from a type named by string and opens the Restore
            // resource stream up front; the empty-name case reads from that stream.
            System.Reflection.Assembly _myAssembly = System.Reflection.Assembly.GetAssembly(Type.GetType("Valnoria.LightRidge.PEAdvisor.PEMainWindow"));
            System.IO.Stream imageStream = _myAssembly.GetManifestResourceStream("Valnoria.BelreRen.PEAdvisor.Restore.gif");
            System.Drawing.Image restore = null;

            // Four names each load their own GIF and an empty name reuses the stream opened above;
            // any other name leaves the result null.
            switch (ImageName)
            {
                case "Restore": imageStream = _myAssembly.GetManifestResourceStream("Valnoria.BelreRen.PEAdvisor.Restore.gif");
                    restore = Image.FromStream(imageStream);
                    break;
                case "Minimize": imageStream = _myAssembly.GetManifestResourceStream("Valnoria.BelreRen.PEAdvisor.minimize.gif");
                    restore = Image.FromStream(imageStream);
                    break;
                case "Maximize": imageStream = _myAssembly.GetManifestResourceStream("Valnoria.BelreRen.PEAdvisor.maximize.gif");
                    restore = Image.FromStream(imageStream);
                    break;
                case "Close": imageStream = _myAssembly.GetManifestResourceStream("Valnoria.BelreRen.PEAdvisor.close.gif");
                    restore = Image.FromStream(imageStream);
                    break;
                case (""):
                    restore = Image.FromStream(imageStream);
                    break;
            }

            //Closing the stream only when no image was read from it; an image needs its stream open for its lifetime
            if (imageStream != null && restore == null)
            {
                imageStream.Close();
                imageStream = null;
            }
            return restore;
        }

        /// <summary>
        /// Event handling for restore menuitem in context menu
        /// MeasureItem event
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        private void MeasureItemMenuItemRestore(object obj, MeasureItemEventArgs e)
        {
            // Width is the text width, measured with a 500-pixel layout width and rounded up, plus
            // the icon width; height is the icon height alone. Example: text 47.3 px wide with a
            // 16x16 icon gives ceil(47.3) + 16 = 64 wide by 16 high.
            System.Drawing.Image restore = null;
            restore = LodeImagesForContextMenu("Restore");
            // Get the size of the MenuItem and add the size of the bitmap to it.
            MenuItem thisMenuItem = (MenuItem)obj;
            System.Drawing.Font font = SystemInformation.MenuFont;
            StringFormat sFormat = new StringFormat();
            SizeF tmpsize = e.Graphics.MeasureString(thisMenuItem.Text, font, 500, sFormat);
            Bitmap utilityBitmap = new Bitmap(restore);
            e.ItemWidth = (int)(Math.Ceiling((double)tmpsize.Width)) + utilityBitmap.Width;
            e.ItemHeight = utilityBitmap.Height;
        }

        /// <summary>
        /// Event handling for restore menuitem in context menu
        /// DrawItem Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DrawMenuItemRestore(Object sender, DrawItemEventArgs e)
        {
            // Text colour follows the item state: grey when disabled, highlight text when
            // selected, menu text otherwise. The background fills the whole item bounds, the icon
            // is drawn at its natural size in the top-left corner, and the text starts just right
            // of the icon.
            MenuItem thisMenuItem = (MenuItem)sender;
            Image restore = null;
            restore = LodeImagesForContextMenu("Restore");
            System.Drawing.Font font = SystemInformation.MenuFont;
            SolidBrush sBrush = null;
            if (!thisMenuItem.Enabled)
            {
                //set the forecolor with the disabled color
                sBrush = new SolidBrush(SystemColors.GrayText);
            }
            else
            {
                //If the item is highlighted set the color to the default highlight
                if ((e.State & DrawItemState.Selected) != 0)
                {
                    sBrush = new SolidBrush(SystemColors.HighlightText);
                }
                else
                {
                    //set the forecolor to the default value
                    sBrush = new SolidBrush(SystemColors.MenuText);
                }
            }
            StringFormat stringformat = new StringFormat();
            stringformat.LineAlignment = StringAlignment.Near;
            Bitmap utilityBitmap = new Bitmap(restore);
            //Draw the bitmap image for Context menu
            //set the rectangle from where the bitmap has to be Drawn.
            Rectangle bitmap = e.Bounds;
            //Set the width and the height of the rectangle to draw the image.
            bitmap.Width = utilityBitmap.Width;
            bitmap.Height = utilityBitmap.Height;
            //Set the rectangle from where the text has to be drawn.
            Rectangle text = e.Bounds;
            text.X = text.X + bitmap.Width;
            //Check if the item is selected
            //Draw the background of the item
            if ((e.State & DrawItemState.Selected) != 0)
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(SystemBrushes.Menu, e.Bounds);
            }
            //finally Draw the text and the image
            e.Graphics.DrawImage(utilityBitmap, bitmap);
            // Text Y is Top plus (Height minus font height), which puts the text at the bottom of
            // the item; for bounds 16 high and a 13-pixel font it starts 3 pixels down.
            e.Graphics.DrawString(thisMenuItem.Text, font, sBrush, e.Bounds.Left + utilityBitmap.Width, e.Bounds.Top + (e.Bounds.Height - font.Height), stringformat);
        }

        /// <summary>
        /// Event handling for minimize menuitem in context menu
        /// MeasureItem Event
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        private void MeasureItemMenuItemMinimize(object obj, MeasureItemEventArgs e)
        {
            // Same measuring rule as the Restore item, using the Minimize icon.
            System.Drawing.Image minimize = null;
            minimize = LodeImagesForContextMenu("Minimize");
            //Get the size of the MenuItem and add the size of the bitmap to it.
            MenuItem thisMenuItem = (MenuItem)obj;
            System.Drawing.Font font = SystemInformation.MenuFont;
            StringFormat sFormat = new StringFormat();
            SizeF tmpsize = e.Graphics.MeasureString(thisMenuItem.Text, font, 500, sFormat);
            Bitmap utilityBitmap = new Bitmap(minimize);
            e.ItemWidth = (int)(Math.Ceiling((double)tmpsize.Width)) + utilityBitmap.Width;
            e.ItemHeight = utilityBitmap.Height;
        }

        /// <summary>
        /// Event handling for minimize menuitem in context menu
        /// DrawItem Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DrawMenuItemMinimize(Object sender, DrawItemEventArgs e)
        {
            // Draws exactly as the Restore item does, except that the Minimize icon is loaded.
            MenuItem thisMenuItem = (MenuItem)sender;
            Image minimize = null;
            //loading the image for minimize menuiteame
            minimize = LodeImagesForContextMenu("Minimize");
            System.Drawing.Font font = SystemInformation.MenuFont;
            SolidBrush sBrush = null;
            if (!thisMenuItem.Enabled)
            {
                //set the forecolor with the disabled color
                sBrush = new SolidBrush(SystemColors.GrayText);
            }
            else
            {
                //If the item is highlighted set the color to default highlight color
                if ((e.State & DrawItemState.Selected) != 0)
                {
                    sBrush = new SolidBrush(SystemColors.HighlightText);
                }
                else
                {
                    //set the forecolor to the default value
                    sBrush = new SolidBrush(SystemColors.MenuText);
                }
            }
            StringFormat stringformat = new StringFormat();
            stringformat.LineAlignment = StringAlignment.Near;
            Bitmap utilityBitmap = new Bitmap(minimize);
            //Draw the bitmap image for Context menu
            //set the rectangle from where the bitmap has to be Drawn.
            Rectangle bitmap = e.Bounds;
            //Set the width and the height of the rectangle to draw the image.
            bitmap.Width = utilityBitmap.Width;
            bitmap.Height = utilityBitmap.Height;

            //Set the rectangle from where the text has to be drawn.
            Rectangle text = e.Bounds;
            text.X = text.X + bitmap.Width;
            //Check if the item is selected
            //Draw the background of the item
            if ((e.State & DrawItemState.Selected) != 0)
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(SystemBrushes.Menu, e.Bounds);
            }
            //Finally Draw the image and the text
            e.Graphics.DrawImage(utilityBitmap, bitmap);
            e.Graphics.DrawString(thisMenuItem.Text, font, sBrush, e.Bounds.Left + utilityBitmap.Width, e.Bounds.Top + (e.Bounds.Height - font.Height), stringformat);
        }

        /// <summary>
        /// Event handling for maximize menuitem in context menu
        /// Measure Item event
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        private void MeasureItemMenuItemMaximize(object obj, MeasureItemEventArgs e)
        {
            // Same measuring rule again with the Maximize icon; because height comes only from the
            // icon, each of the three measured items is as tall as its GIF.
            System.Drawing.Image maximize = null;
            maximize = LodeImagesForContextMenu("Maximize");
            //Get the size of the MenuItem and add the size of the bitmap to it.
            MenuItem thisMenuItem = (MenuItem)obj;
            System.Drawing.Font font = SystemInformation.MenuFont;
            StringFormat sFormat = new StringFormat();
            SizeF tmpsize = e.Graphics.MeasureString(thisMenuItem.Text, font, 500, sFormat);
            Bitmap utilityBitmap = new Bitmap(maximize);
            e.ItemWidth = (int)(Math.Ceiling((double)tmpsize.Width)) + utilityBitmap.Width;
            e.ItemHeight = utilityBitmap.Height;
        }
	}
}
