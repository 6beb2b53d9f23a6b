/*
 * Builds and handles the main window's menus and toolbars. Chart, tabular-view and log menu
 * entries are created at run time from the model and the database, and each entry's Tag holds the
 * key that its click handler passes to the UI manager's ShowWindow. Most toolbar commands are
 * forwarded to the active MDI child when it implements ILRRUIContainer; when it doesn't, they do
 * nothing. Other menu items open windows or dialogs through bellatorApp's managers. SetPQueryList
 * stores the ScreenListView it builds in _screenListView, and GetPQueryList reads the current
 * selection back from that field.
 */
#region using

using System;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using System.ComponentModel;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.ExecutionEngine;
using Valnoria.LightRidge.ExecutionEngine.Model;
using Valnoria.LightRidge.PEAdvisor.ScreenManagement;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
using Alert = Valnoria.Utils.Alert.Messages.BELLATORAlert;
#endregion

namespace Valnoria.LightRidge.PEAdvisor
{
	public partial class PEMainWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// Finds the first item under parentBarItem16 whose Tag text equals the given view ID and
		/// removes it from both the submenu and the bar manager, so both collections stay in step.
		/// Every item in that submenu needs a Tag, because ToString is called on it. When nothing
		/// matches, nothing changes.
		/// </summary>
		public void RemoveChartMenuItem(string bellatorExcelViewID)
		{
			Syncfusion.Windows.Forms.Tools.XPMenus.BarItem itemFound = null;
			foreach(Syncfusion.Windows.Forms.Tools.XPMenus.BarItem item in parentBarItem16.Items)
			{
				if(item.Tag.ToString()==bellatorExcelViewID)
				{
					itemFound = item;
					// Stops at the first match, so if two items share the ID "12", one call
					// removes only the first of them.
					break;
				}
			}
			if(itemFound!=null)
			{
				parentBarItem16.Items.Remove(itemFound);
				this.mainFrameBarManager1.Items.Remove(itemFound);
			}
		}

		/// <summary>
		/// Runs two passes. The first adds model charts through AddChartMenuItem. The second loads
		/// chart items from the database and adds each one under parentBarItem17, but only when its
		/// ID resolves to an Excel view.
		/// </summary>
		private void AddChartMenuItems()
		{
			BELLATORCharts charts = BELLATORModel.ChildModel.ExcelCharts;
			foreach(BELLATORChart chart in charts)
			{
				// Skips charts whose ID is "0" and any chart that isn't "ChartData". A chart with
				// ID "5" and type "TabularData" is left out here and is picked up by
				// AddMiscMenuItems instead.
				if(chart.ID!="0" && chart.DataType=="ChartData")
				{
					AddChartMenuItem(chart);
				}
			}
			BELLATORChartItems chartItems = new BELLATORChartItems();
			bellatorApp.DBManagerObj.PopulateCollection(chartItems,false);
			foreach (BELLATORChartItem chartItem in chartItems)
			{
				// An exception for one chart item is swallowed, so the remaining items are still
				// added.
				try
				{
					BELLATORExcelView excelView = BELLATORModel.ChildModel.ExcelViews.GetExcelViewFromViewID(chartItem.ID);
					if(excelView!=null)
					{
						// The caption comes from chartItem.Name, while the Tag holds the resolved
						// view's ID, which is the value the click handler sends to ShowWindow.
						Syncfusion.Windows.Forms.Tools.XPMenus.BarItem tblSave = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem(chartItem.Name,new System.EventHandler(onChartItemsMenuItemClick));
						tblSave.Tag = excelView.ID;
						parentBarItem17.Items.Add(tblSave);
						this.mainFrameBarManager1.Items.Add(tblSave);
					}
				}
				catch{}
			}
		}
		/// <summary>
		/// Uses the Tag text both as the window key and as the only constructor argument for the
		/// ExcelView.
		/// </summary>
		private void onChartItemsMenuItemClick(object sender, System.EventArgs e)
		{
			
			Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem = sender as Syncfusion.Windows.Forms.Tools.XPMenus.BarItem;
			bellatorApp.LRRUIManagerObj.ShowWindow(barItem.Tag.ToString(),typeof(ExcelView),new object[]{barItem.Tag.ToString()});
		}
		/// <summary>
		/// Does the same as onChartItemsMenuItemClick for the chart items added by
		/// AddChartMenuItem.
		/// </summary>
		private void onChartMenuItemClick(object sender, System.EventArgs e)
		{
			Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem = sender as Syncfusion.Windows.Forms.Tools.XPMenus.BarItem;
			bellatorApp.LRRUIManagerObj.ShowWindow(barItem.Tag.ToString(),typeof(ExcelView),new object[]{barItem.Tag.ToString()});
		}

		private void mnuAssignUsersForHistorianData_Click(object sender, System.EventArgs e)
		{
			// Shows the wait cursor while ShowWindow(230) runs by name through
			// ExecuteMethodWithWait on the UI thread mode, then restores the default cursor.
			Cursor = Cursors.WaitCursor;
			BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", new object[]{230}, MethodExecutionMode.UI);
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Pastes into the active child. With no active child, or one that isn't an
		/// ILRRUIContainer, the click does nothing.
		/// </summary>
		private void barSelectionPaste_Click(object sender, System.EventArgs e)
		{
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
			{
				container.SelectionPaste();
			}
		}

		/// <summary>
		/// Follows the pattern of most container commands here: wait cursor, call on the active
		/// child when it is a container, then the default cursor.
		/// </summary>
		private void barSave_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
				container.Save();
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Saves the grid settings of each control in the active child, keyed by the form's Tag,
		/// then refreshes the child and applies the settings again, so column layouts survive the
		/// refresh. Saving after Refresh would capture the refreshed layout instead of the user's.
		/// Only the form's direct Controls collection is walked.
		/// </summary>
		private void barRefersh_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			// This is the same object as container, so it is non-null whenever the block below
			// runs.
			Form form = this.ActiveMdiChild;
			if(container!=null)
			{
				try
				{
					//--get all controls on the active Mdi child
					foreach(object outobj in form.Controls)
					{
						Control ctrl = (Control)outobj;
						// Save the grid settings
						ApplicationPersistanceUtil.SaveGridSettings(ctrl, container, form.Tag);
					}
					// The refresh sits between the save pass and the apply pass; moving it outside
					// that pair would lose the saved column state.
					container.Refresh();
					//--restore columns
					foreach(object outobj in form.Controls)
					{
						Control ctrl = (Control)outobj;
						ApplicationPersistanceUtil.ApplyGridSettings(ctrl,container,form.Tag);
					}
				}
				catch(Exception ee)
				{
					// Logs the failure at Minimal level and resets the cursor. Any steps after the
					// failing one are skipped.
					Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(PEMainWindow),"barRefersh_Click:" + ee.Message, Valnoria.Utils.MessageLogger.Logger.Level.Minimal);	
					Cursor=Cursors.Default;
				}
			}
			this.Cursor = Cursors.Default;
		}

		private void barExport_Click(object sender, System.EventArgs e)
		{
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
			{
				container.Export();
			}
		}

		/// <summary>
		/// Clears the active child's filter. Exceptions are logged and the cursor is reset, as in
		/// the refresh handler.
		/// </summary>
		private void barClearFilter_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
			{
				try
				{
					container.ClearFilter();
				}				
				catch(Exception ee)
				{
					Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(PEMainWindow),"barRefersh_Click:" + ee.Message, Valnoria.Utils.MessageLogger.Logger.Level.Minimal);	
					Cursor=Cursors.Default;
				}
			}
			this.Cursor = Cursors.Default;		
		}

		/// <summary>
		/// Arranges all MDI children. The vertical and horizontal handlers below tile them instead.
		/// </summary>
		private void barCascade_Click(object sender, System.EventArgs e)
		{
			this.LayoutMdi(MdiLayout.Cascade);
		}

		private void barVerticalAlign_Click(object sender, System.EventArgs e)
		{
			this.LayoutMdi(MdiLayout.TileVertical);
		}

		private void barHorizontelAlign_Click(object sender, System.EventArgs e)
		{
			this.LayoutMdi(MdiLayout.TileHorizontal);
		}
		
		/// <summary>
		/// The four level handlers (right, left, down, up) each call the matching level method on
		/// the active container under a wait cursor.
		/// </summary>
		private void tlbRight_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
				container.RightLevel();
			this.Cursor = Cursors.Default;
		}

		private void tlbLeft_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
				container.LeftLevel();
			this.Cursor = Cursors.Default;
		}

		private void tlbDown_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
				container.DownLevel();
			this.Cursor = Cursors.Default;
		}

		private void tlbUp_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
				container.UpLevel();
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Makes barRunControl visible. This handler only shows the bar and never hides it;
		/// barItemLevels_Click does the same for barLevels.
		/// </summary>
		private void barItem12_Click(object sender, System.EventArgs e)
		{
			this.mainFrameBarManager1.GetCommandBarManager().SetBarVisibility(barRunControl,true);
		}

		private void barItemLevels_Click(object sender, System.EventArgs e)
		{
			this.mainFrameBarManager1.GetCommandBarManager().SetBarVisibility(barLevels,true);
		}

		/// <summary>
		/// Opens the database info dialog modally, so the main window waits until it closes.
		/// </summary>
		private void barItemActiveDBs_Click(object sender, System.EventArgs e)
		{
			DBInfoForm frm = new DBInfoForm();
			frm.ShowDialog();
		}

		/// <summary>
		/// Creates a new ExecutionEngineModel window as an MDI child on each click, shown without
		/// blocking.
		/// </summary>
		private void barItem8_Click(object sender, System.EventArgs e)
		{
			ExecutionEngineModel frm = new ExecutionEngineModel();
			frm.MdiParent = this;
			frm.Show();
		}

		private void tabMDIChildControls_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Closes the main form first, then ends the message loops with Application.Exit.
		/// </summary>
		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
			Application.Exit();
		}

		/// <summary>
		/// Gets the localized reconnect text and applies control texts to the progress form (with a
		/// null second argument). It then calls Execute before ShowDialog, so the work is started
		/// before the dialog becomes modal.
		/// </summary>
		private void mnuReconnect_Click(object sender, System.EventArgs e)
		{
			string message = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RECONNECTING");
			ReconnectProgress progress = new ReconnectProgress(bellatorApp,message);
			InternationalizationUtils.GetControlText(progress, null);
			progress.Execute();
			progress.ShowDialog();
		}

		/// <summary>
		/// Opens window 270 through the wait utility, like the other numbered windows opened that
		/// way.
		/// </summary>
		private void mnuOperationalMode_Click(object sender, System.EventArgs e)
		{	
			BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", new object[]{270}, MethodExecutionMode.UI);
		}

		/// <summary>
		/// Moves to the next MDI child through the UI manager; barItem14 moves to the previous one.
		/// </summary>
		private void barItem15_Click(object sender, System.EventArgs e)
		{
			bellatorApp.LRRUIManagerObj.SelectNextChild();
		}

		private void barItem14_Click(object sender, System.EventArgs e)
		{
			bellatorApp.LRRUIManagerObj.SelectPreviousChild();
		}

		/// <summary>
		/// Builds the path to the application's executable under AppPath with a fixed argument. It
		/// closes this form and only then starts the new process.
		/// </summary>
		private void mnuLogout_Click(object sender, System.EventArgs e)
		{
			string cmd = System.IO.Path.Combine(bellatorApp.AppPath, "Valnoria.LightRidge.PEAdvisor.exe");
			Process pr = new System.Diagnostics.Process();
			pr.StartInfo.FileName = cmd;
			pr.StartInfo.Arguments = "BrownFox";			
			this.Close();
			pr.Start();
		}

		private void barItemCompositeViews_Click(object sender, System.EventArgs e)
		{
			bellatorApp.LRRUIManagerObj.ShowWindow(280);
		}

		private void barengSettings_Click(object sender, System.EventArgs e)
		{
			bellatorApp.LRRUIManagerObj.ShowWindow(290);
		}

		/// <summary>
		/// Runs an Excel macro whose workbook and method names come from the "OptWB" and
		/// "OptMethod" model configuration parameters.
		/// </summary>
		private void barSettings_Click(object sender, System.EventArgs e)
		{
			bellatorApp.SymExcelWrapperObj.ExecuteMacro(LRREEModel.ModelConfigs.GetValueForParam("OptWB"),LRREEModel.ModelConfigs.GetValueForParam("OptMethod"));
		}		

		private void tblRun_ContainmentChanged(object sender, Syncfusion.Windows.Forms.Tools.XPMenus.ContainmentChangedEventArgs args)
		{

		}

		private void barItemGroupedPlantAttribView_Click(object sender, System.EventArgs e)
		{
			bellatorApp.LRRUIManagerObj.ShowWindow(300);
		}

		/// <summary>
		/// GetStatusBar and GetToolBar give other code access to this form's status bar and toolbar
		/// controls.
		/// </summary>
		public CCLibrary.Controls.StatusBar GetStatusBar()
		{
			return statusBarPE;
		}
		public Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar GetToolBar()
		{
			return xpToolBar2;
		}

		private void barItemExpRecordedValues_Click(object sender, System.EventArgs e)
		{
			ExportRecordValues recordValues = new ExportRecordValues();
			recordValues.ShowDialog();
		}

		
		/// <summary>
		/// Stops the run controller, then hides the run status dialog. SetStopEnabled below lets
		/// other code enable or disable this button.
		/// </summary>
		private void tblStop_Click(object sender, System.EventArgs e)
		{
	
			bellatorApp.RunControllerObj.Stop();	
			bellatorApp.LRRUIManagerObj.HideRunStatusDialog();
		}
		public void SetStopEnabled (bool enabled)
		{
			tblStop.Enabled = enabled;
		}

		private void barItemModes_Click(object sender, System.EventArgs e)
		{
			bellatorApp.LRRUIManagerObj.ShowModesDialog();
		}

		private void tlbClearSort_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
				container.ClearSort();
			this.Cursor = Cursors.Default;
		}
		
		/// <summary>
		/// The cut, copy and paste items send key combinations to whichever control has focus
		/// instead of calling the container.
		/// </summary>
		private void barItem1_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.SendKeys.Send("^(X)");
		}

		private void barItem2_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.SendKeys.Send("^(C)");
		}

		private void barItem3_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.SendKeys.Send("^(V)");
		}
		
		/// <summary>
		/// Deletes through the active container under a wait cursor.
		/// </summary>
		private void tlbDelete_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
				container.Delete();
			this.Cursor = Cursors.Default;
		}

		private void barItemDataQuality_Click(object sender, System.EventArgs e)
		{
			bellatorApp.LRRUIManagerObj.ShowDataQualityWindow();
		}

		private void barItemTimeWindow_Click(object sender, System.EventArgs e)
		{
			bellatorApp.LRRUIManagerObj.ShowTimeWindow();
		}

		private void barShowExcel_Click(object sender, System.EventArgs e)
		{
			bellatorApp.SymExcelWrapperObj.ShowWindow(true);
		}

		private void berHideExcel_Click(object sender, System.EventArgs e)
		{
			bellatorApp.SymExcelWrapperObj.ShowWindow(false);
		}

		/// <summary>
		/// Calls CopyUOMTypes on the active container; there is no cursor change here.
		/// </summary>
		private void barCopyUOMTypes_Click(object sender, System.EventArgs e)
		{
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
			{
				container.CopyUOMTypes();
			}
		}

		/// <summary>
		/// The toolbar print and preview buttons call the same container methods as barItemPrint
		/// and barItemPrintPreview further down.
		/// </summary>
		private void tlbPrint_Click(object sender, System.EventArgs e)
		{
			this.Cursor =Cursors.WaitCursor;
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
			{
				container.Print();
			}
			this.Cursor = Cursors.Default;
		}

		private void tlbPrintPreview_Click(object sender, System.EventArgs e)
		{
			this.Cursor =Cursors.WaitCursor;
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
			{
				container.PrintPreview();
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Opens the overrides window through the UI manager directly, without the wait utility.
		/// </summary>
		private void barItemOverrides_Click(object sender, System.EventArgs e)
		{
			bellatorApp.LRRUIManagerObj.ShowOverridesWindow();
		}

		/// <summary>
		/// Opens window 320 through the wait utility.
		/// </summary>
		private void barItemEventViewer_Click(object sender, System.EventArgs e)
		{
			BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", new object[]{320}, MethodExecutionMode.UI);
		}

		/// <summary>
		/// Shows the active container's property list; barItemComponentList_Click shows its
		/// component list the same way.
		/// </summary>
		private void barItemPropertyList_Click(object sender, System.EventArgs e)
		{
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
			{
				container.ShowPropertyList();
			}		
		}

		private void barItemComponentList_Click(object sender, System.EventArgs e)
		{
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
			{
				container.ShowComponentList();
			}		
		}
		
		/// <summary>
		/// The Panel properties read and write the matching fields of statusBarPE directly; they
		/// hold no state of their own.
		/// </summary>
		public string PanelUserName
		{
			get{return statusBarPE.UserName;}
			set{statusBarPE.UserName = value;}
		}

		public string PanelDBName
		{
			get{return statusBarPE.DBName;}
			set{statusBarPE.DBName = value;}
		}

		public string PanelDBType
		{
			get{return statusBarPE.DBType;}
			set{statusBarPE.DBType = value;}
		}

		/// <summary>
		/// Exposes the results filter bar read-only; MainFrameBarManager below does the same for
		/// the bar manager.
		/// </summary>
		public Syncfusion.Windows.Forms.Tools.XPMenus.Bar BarResultsFilter
		{
			get{return barResultsFilter;}
		}

		public string PanelDBPath
		{
			get{return statusBarPE.DBPath;}
			set{statusBarPE.DBPath = value;}
		}

		public Syncfusion.Windows.Forms.Tools.XPMenus.MainFrameBarManager MainFrameBarManager
		{
			get{return mainFrameBarManager1;}
		}

		/// <summary>
		/// Collects the IDs of selected entries in a fixed order: search criteria, saved views,
		/// composite views, then Excel views. For example, selected criterion "A", unselected saved
		/// view "B" and selected Excel view "C" give [A, C]. When _screenListView is null, it
		/// returns an empty, non-null list.
		/// </summary>
		public PQueryList GetPQueryList()
		{
			PQueryList pQueryList = new PQueryList();
			pQueryList.arrPQueries = new ArrayList();
			if(_screenListView!=null)
			{
				//--search criterias
				for(int index=0;index<_screenListView.BELLATORSearchCriteriasObj.Count;index++)
				{
					BELLATORSearchCriteria criteria = _screenListView.BELLATORSearchCriteriasObj[index];
					if(criteria.IsSelected)
						pQueryList.arrPQueries.Add(criteria.ID);
				}
				//--saved views
				for(int index=0;index<_screenListView.BELLATORSavedViewsObj.Count;index++)
				{
					BELLATORSavedView savedView = _screenListView.BELLATORSavedViewsObj[index];
					if(savedView.IsSelected)
						pQueryList.arrPQueries.Add(savedView.ID);
				}						
				//--composite views
				for(int index=0;index<_screenListView.BELLATORCompositeViewsObj.Count;index++)
				{
					BELLATORCompositeView compositeView = _screenListView.BELLATORCompositeViewsObj[index];
					if(compositeView.IsSelected)
						pQueryList.arrPQueries.Add(compositeView.ID);
				}						
				//--excel views
				for(int index=0;index<_screenListView.BELLATORExcelViewsObj.Count;index++)
				{
					BELLATORExcelView excelView = _screenListView.BELLATORExcelViewsObj[index];
					if(excelView.IsSelected)
						pQueryList.arrPQueries.Add(excelView.ID);
				}						
			}
			return pQueryList;
		}

		/// <summary>
		/// Builds a new ScreenListView on parentBarItem18 and marks as selected every entry whose
		/// ID appears in the list. It then stores that view and populates and sorts it. A null or
		/// empty arrPQueries leaves everything unselected, but the view is still rebuilt.
		/// pQueryList itself must not be null.
		/// </summary>
		public void SetPQueryList(PQueryList pQueryList)
		{
			ScreenListView slv = new ScreenListView(parentBarItem18,mainFrameBarManager1);
			if(pQueryList.arrPQueries!=null && pQueryList.arrPQueries.Count!=0)
			{					//--search criterias
				for(int index=0;index<slv.BELLATORSearchCriteriasObj.Count;index++)
				{
					BELLATORSearchCriteria criteria = slv.BELLATORSearchCriteriasObj[index];
					// ArrayList.Contains compares with Equals, so the IDs must have the same type
					// and value as those GetPQueryList adds.
					if(pQueryList.arrPQueries.Contains(criteria.ID))
						criteria.IsSelected = true;
				}
				//--saved views
				for(int index=0;index<slv.BELLATORSavedViewsObj.Count;index++)
				{
					BELLATORSavedView savedView = slv.BELLATORSavedViewsObj[index];
					if(pQueryList.arrPQueries.Contains(savedView.ID))
						savedView.IsSelected = true;
				}						
				//--composite views
				for(int index=0;index<slv.BELLATORCompositeViewsObj.Count;index++)
				{
					BELLATORCompositeView compositeView = slv.BELLATORCompositeViewsObj[index];
					if(pQueryList.arrPQueries.Contains(compositeView.ID))
						compositeView.IsSelected = true;
				}						
				//--excel views
				for(int index=0;index<slv.BELLATORExcelViewsObj.Count;index++)
				{
					BELLATORExcelView excelView = slv.BELLATORExcelViewsObj[index];
					if(pQueryList.arrPQueries.Contains(excelView.ID))
					{
						excelView.IsSelected = true;
					}
				}						
			}			
			// Replaces the previous view, so later GetPQueryList calls read this selection. The
			// flags are set before PopulateBarItems runs.
			_screenListView = slv;
			slv.PopulateBarItems();
			// The sorter is assigned before Sort is called, because Sort orders the tree with the
			// current TreeViewNodeSorter.
			slv.trvSearchLevels.TreeViewNodeSorter = new OrgenizeViewScreenTreeSorter();
			slv.trvSearchLevels.Sort();			
		}

		/// <summary>
		/// Enables or disables the export-recorded-values menu item; SetRunSetManager does the same
		/// for the run set manager item.
		/// </summary>
		public void SetExportRecordedValues(bool state)
		{
			this.barItemExpRecordedValues.Enabled = state;
		}

		public void SetRunSetManager(bool state)
		{
			this.barRunSetManager.Enabled = state;
		}

		/// <summary>
		/// Opens the engine value extractor modally with the application object.
		/// </summary>
		private void barEngineImport_Click(object sender, System.EventArgs e)
		{
			EngineValueExtractor extractor = new EngineValueExtractor(bellatorApp);		
			extractor.ShowDialog();
		}

		private void barItemRecProps_Click(object sender, System.EventArgs e)
		{
			bellatorApp.LRRUIManagerObj.ShowRecordedPropsDialog();	
		}

		/// <summary>
		/// Opens window 200 through the wait utility; barItem18 opens 300 the same way.
		/// </summary>
		private void barItem17_Click(object sender, System.EventArgs e)
		{
			BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", new object[]{200}, MethodExecutionMode.UI);
		}

		private void barItem18_Click(object sender, System.EventArgs e)
		{
			BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", new object[]{300}, MethodExecutionMode.UI);
		}

		/// <summary>
		/// Forwards column movement to the active container; the left handler below mirrors it.
		/// </summary>
		private void barItemRightColMovement_Click(object sender, System.EventArgs e)
		{
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
			{
				container.RightColMovement();
			}		
		}

		private void barItemLeftColMovement_Click(object sender, System.EventArgs e)
		{
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
			{
				container.LeftColMovement();
			}
		}
		/// <summary>
		/// Adds one tabular-view item under parentBarItem11 only when the chart's ID resolves to an
		/// Excel view. The caption is the chart's DisplayName and the Tag is the view's ID, which
		/// RemoveMiscMenuItem matches on. Exceptions are swallowed, so a failed lookup adds
		/// nothing.
		/// </summary>
		public void AddMiscMenuItem(BELLATORChart chart)
		{
			try
			{
				BELLATORExcelView excelView = BELLATORModel.ChildModel.ExcelViews.GetExcelViewFromViewID(chart.ID);
				if(excelView!=null)
				{
					Syncfusion.Windows.Forms.Tools.XPMenus.BarItem tblSave = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem(chart.DisplayName,new System.EventHandler(onMiscMenuItemClick));
					tblSave.Tag = excelView.ID;
					parentBarItem11.Items.Add(tblSave);
					this.mainFrameBarManager1.Items.Add(tblSave);
				}
			}
			catch{}
		}
		/// <summary>
		/// Mirrors RemoveChartMenuItem for parentBarItem11: it removes the first item with a
		/// matching Tag from both the submenu and the bar manager.
		/// </summary>
		public void RemoveMiscMenuItem(string bellatorExcelViewID)
		{
			Syncfusion.Windows.Forms.Tools.XPMenus.BarItem itemFound = null;
			foreach(Syncfusion.Windows.Forms.Tools.XPMenus.BarItem item in parentBarItem11.Items)
			{
				if(item.Tag.ToString()==bellatorExcelViewID)
				{
					itemFound = item;
					break;
				}
			}
			if(itemFound!=null)
			{
				parentBarItem11.Items.Remove(itemFound);
				this.mainFrameBarManager1.Items.Remove(itemFound);
			}
		}
		/// <summary>
		/// The "TabularData" counterpart of the chart pass; charts with ID "0" are skipped here
		/// too.
		/// </summary>
		private void AddMiscMenuItems()
		{
			BELLATORCharts charts = BELLATORModel.ChildModel.ExcelCharts;
			foreach(BELLATORChart chart in charts)
			{
				if(chart.ID!="0" && chart.DataType=="TabularData")
				{
					AddMiscMenuItem(chart);
				}
			}
		}
		/// <summary>
		/// Loads the configuration rows where ParamName is 'Log'. Each row becomes an item
		/// captioned with ParamValue, whose Tag is the ID with a "Log:" prefix; for example, ID "7"
		/// gives Tag "Log:7". The prefix keeps log window keys separate from Excel view IDs.
		/// </summary>
		private void AddLogsMenuItems()
		{
			BELLATORModelConfigurations modelConfigs = new BELLATORModelConfigurations();
			bellatorApp.DBManagerObj.PopulateCollection(modelConfigs," where ParamName='Log'",false);
			foreach (BELLATORModelConfiguration modelConfig in modelConfigs)
			{
				Syncfusion.Windows.Forms.Tools.XPMenus.BarItem tblSave = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem(modelConfig.ParamValue,new System.EventHandler(onLogMenuItemClick));
				tblSave.Tag = "Log:" + modelConfig.ID;
				parentBarItem22.Items.Add(tblSave);
				this.mainFrameBarManager1.Items.Add(tblSave);
			}
		}

		/// <summary>
		/// Opens the Excel view named by the Tag, using it as both the key and the argument.
		/// </summary>
		private void onMiscMenuItemClick(object sender, System.EventArgs e)
		{	
			Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem = sender as Syncfusion.Windows.Forms.Tools.XPMenus.BarItem;
			bellatorApp.LRRUIManagerObj.ShowWindow(barItem.Tag.ToString(),typeof(ExcelView),new object[]{barItem.Tag.ToString()});
		}
		private void onLogMenuItemClick(object sender, System.EventArgs e)
		{	
			Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem = sender as Syncfusion.Windows.Forms.Tools.XPMenus.BarItem;
			// Uses the prefixed Tag as the window key but strips "Log:" for the Log constructor,
			// so Tag "Log:7" opens key "Log:7" with argument "7". Replace removes every
			// occurrence, not only the prefix.
			bellatorApp.LRRUIManagerObj.ShowWindow(barItem.Tag.ToString(),typeof(Log),new object[]{barItem.Tag.ToString().Replace("Log:","")});
		}

		private void barItemPrint_Click(object sender, System.EventArgs e)
		{
			this.Cursor =Cursors.WaitCursor;
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
			{
				container.Print();
			}
			this.Cursor = Cursors.Default;		
		}

		private void barItemPrintPreview_Click(object sender, System.EventArgs e)
		{
			this.Cursor =Cursors.WaitCursor;
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
			{
				container.PrintPreview();
			}
			this.Cursor = Cursors.Default;	
		}

		/// <summary>
		/// Opens page setup on the active container under a wait cursor, like the print handlers
		/// around it.
		/// </summary>
		private void barItemPageSetup_Click(object sender, System.EventArgs e)
		{
			this.Cursor =Cursors.WaitCursor;
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
			{
				container.PageSetup();
			}
			this.Cursor = Cursors.Default;	
		}

		/// <summary>
		/// Opens window 480 through the wait utility.
		/// </summary>
		private void barItemMultiAttributeTrend_Click(object sender, System.EventArgs e)
		{
			BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", new object[]{480}, MethodExecutionMode.UI);
		}

		/// <summary>
		/// Undoes on the active container under a wait cursor.
		/// </summary>
		private void barItem22_Click(object sender, System.EventArgs e)
		{
			this.Cursor =Cursors.WaitCursor;
			ILRRUIContainer container = this.ActiveMdiChild as ILRRUIContainer;
			if(container!=null)
			{
				container.Undo();
			}
			this.Cursor = Cursors.Default;				
		}

		/// <summary>
		/// Opens window 360 through the wait utility.
		/// </summary>
		private void barItem19_Click(object sender, System.EventArgs e)
		{
			BELLATORWaitWindowUtility.ExecuteMethodWithWait(bellatorApp.LRRUIManagerObj, "ShowWindow", new object[]{360}, MethodExecutionMode.UI);
		}

		/// <summary>
		/// Calls the static ShowAlert on the aliased alert messages class.
		/// </summary>
		private void barItemAlerts_Click(object sender, System.EventArgs e)
		{
			Alert.ShowAlert();
		}

		/// <summary>
		/// Opens window 400 through ShowWindow directly, without the wait utility.
		/// </summary>
		private void barItemDataArrays_Click(object sender, System.EventArgs e)
		{
			bellatorApp.LRRUIManagerObj.ShowWindow(400);						
		}
	}
}
