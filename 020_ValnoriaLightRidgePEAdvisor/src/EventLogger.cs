/*
 * Shows event-log records in a read-only, filterable grid, with a list of archived log files
 * beside it. The constructor loads the current log, binds it, fills the list and only then hooks
 * list selection. Picking the first list entry rebinds the current log, while any other entry
 * loads that file from the Archive folder under the startup path into a local object. On closing,
 * the current log is written as XML under the startup path. As an ILRRUIContainer the form acts on
 * refresh, print, export, filter, sort and page-setup commands, and leaves most other commands
 * empty.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization; 
using Microsoft.Win32;
using Syncfusion.Grouping; 
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Chart;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Tools;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities; 
 
using Valnoria.LightRidge.ExecutionEngine;
using Valnoria.Utils.EventLogger;
using Valnoria.Utils;
using Valnoria.Utils.HeaderDispatcher;
namespace Valnoria.LightRidge.PEAdvisor
{
	public class EventLogger : System.Windows.Forms.Form , ILRRUIContainer 
	{
		
		  
		private System.Windows.Forms.Panel panelEventLogger;
		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components;
        	private Valnoria.Utils.EventLogger.EventLogs evtlogs;
		private System.Windows.Forms.GroupBox grpBoxArchivedFiles;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridEventLogs1;
		private System.Windows.Forms.Panel panelTop; 
	private System.Windows.Forms.ComboBox cmbArchiveList;
	private System.Windows.Forms.Panel pnlArchivedList;private System.Windows.Forms.Splitter splitterVertical;    
		private System.Windows.Forms.Splitter splitterHorz;  
		private System.Windows.Forms.Panel panelShowCurrent;
		private TabControl _parentTabControl;
		private TabPage _parentTabPage;
		public EventLogger()
		{
            evtlogs = new EventLogs();
            
			InitializeComponent();
			SyncGridUtilities.InitializeGridLookAndFeel(gridEventLogs1);

			// Loading the form starts the timer, and closing it saves the log; both handlers are
			// hooked here rather than in the designer code.
			Load += new EventHandler(EventLogger_Load);			
			Closing += new System.ComponentModel.CancelEventHandler(EventLogger_Closing);
			
			// LoadFile returns the log object that is kept, so the instance created at the top
			// only serves to make this call.
			evtlogs =evtlogs.LoadFile(); 
			
			 
					this.gridEventLogs1.SourceListSet.Add("Parent",evtlogs.listEventLog) ; 
				
				// The DataSource is set before the filter loop below, so the table descriptor
				// already holds the log's columns when AllowFilter is switched on.
				this.gridEventLogs1.DataSource  =  evtlogs.listEventLog ;
				this.WireArchiveList(); 
				// This handler is hooked after WireArchiveList fills the list, so filling the list
				// does not trigger a rebind while the form is still being built.
				this.cmbArchiveList.SelectedIndexChanged +=new EventHandler(cmbArchiveList_SelectedIndexChanged);
				// Filtering is allowed on every column, which works together with the filter bar
				// turned on in the designer code.
				for(int index=0;index<this.gridEventLogs1.TableDescriptor.Columns.Count;index++)
				{
					this.gridEventLogs1.TableDescriptor.Columns[index].AllowFilter=true;
				}
				this.gridEventLogs1.TableControlCellClick+=new GridTableControlCellClickEventHandler(gridEventLogs1_TableControlCellClick);			
		}

		   
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container ();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager ( typeof ( EventLogger ) );
			this.panelEventLogger = new System.Windows.Forms.Panel ();
			this.pnlArchivedList = new System.Windows.Forms.Panel ();
			this.gridEventLogs1 = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl ();
			this.splitterVertical = new System.Windows.Forms.Splitter ();
			this.panelTop = new System.Windows.Forms.Panel ();
			this.panelShowCurrent = new System.Windows.Forms.Panel ();
			this.grpBoxArchivedFiles = new System.Windows.Forms.GroupBox ();
			this.cmbArchiveList = new System.Windows.Forms.ComboBox ();
			this.splitterHorz = new System.Windows.Forms.Splitter ();
			this.timer1 = new System.Windows.Forms.Timer ( this.components );
			this.panelEventLogger.SuspendLayout ();
			this.pnlArchivedList.SuspendLayout ();
			((System.ComponentModel.ISupportInitialize)(this.gridEventLogs1)).BeginInit ();
			this.panelTop.SuspendLayout ();
			this.panelShowCurrent.SuspendLayout ();
			this.grpBoxArchivedFiles.SuspendLayout ();
			this.SuspendLayout ();
			// 
			// panelEventLogger
			// 
			this.panelEventLogger.Controls.Add ( this.pnlArchivedList );
			this.panelEventLogger.Controls.Add ( this.splitterVertical );
			this.panelEventLogger.Controls.Add ( this.panelTop );
			this.panelEventLogger.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEventLogger.Location = new System.Drawing.Point(0, 0);
			this.panelEventLogger.Name = "panelEventLogger";
			this.panelEventLogger.Size = new System.Drawing.Size(672, 366);
			this.panelEventLogger.TabIndex = 0;
			// 
			// pnlArchivedList
			// 
			this.pnlArchivedList.Controls.Add ( this.gridEventLogs1 );
			this.pnlArchivedList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlArchivedList.Location = new System.Drawing.Point(314, 0);
			this.pnlArchivedList.Name = "pnlArchivedList";
			this.pnlArchivedList.Size = new System.Drawing.Size(358, 366);
			this.pnlArchivedList.TabIndex = 4;
			// 
			// gridEventLogs1
			// 
			this.gridEventLogs1.AllowDrop = true;
			this.gridEventLogs1.Appearance.AnyRecordFieldCell.ReadOnly = true;
			this.gridEventLogs1.Appearance.AnyRecordFieldCell.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Hide;
			this.gridEventLogs1.BackColor = System.Drawing.SystemColors.Window;
			this.gridEventLogs1.Dock = System.Windows.Forms.DockStyle.Right;
			this.gridEventLogs1.Location = new System.Drawing.Point(-314, 0);
			this.gridEventLogs1.Name = "gridEventLogs1";
			this.gridEventLogs1.Size = new System.Drawing.Size(672, 366);
			this.gridEventLogs1.TabIndex = 0;
			this.gridEventLogs1.TableDescriptor.AllowEdit = false;
			this.gridEventLogs1.TableDescriptor.AllowNew = false;
			this.gridEventLogs1.TableDescriptor.AllowRemove = false;
			this.gridEventLogs1.Text = "Event Viewer";
			this.gridEventLogs1.TopLevelGroupOptions.CaptionText = "Event Viewer: {RecordCount}\tItems";
			this.gridEventLogs1.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridEventLogs1.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridEventLogs1.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridEventLogs1.TopLevelGroupOptions.ShowFilterBar = true;
			this.gridEventLogs1.VersionInfo = "3.301.0.0";
			// 
			// splitterVertical
			// 
			this.splitterVertical.Location = new System.Drawing.Point(312, 0);
			this.splitterVertical.Name = "splitterVertical";
			this.splitterVertical.Size = new System.Drawing.Size(2, 366);
			this.splitterVertical.TabIndex = 3;
			this.splitterVertical.TabStop = false;
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add ( this.panelShowCurrent );
			this.panelTop.Controls.Add ( this.splitterHorz );
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(312, 366);
			this.panelTop.TabIndex = 2;
			// 
			// panelShowCurrent
			// 
			this.panelShowCurrent.Controls.Add ( this.grpBoxArchivedFiles );
			this.panelShowCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelShowCurrent.Location = new System.Drawing.Point(0, 2);
			this.panelShowCurrent.Name = "panelShowCurrent";
			this.panelShowCurrent.Size = new System.Drawing.Size(312, 364);
			this.panelShowCurrent.TabIndex = 5;
			// 
			// grpBoxArchivedFiles
			// 
			this.grpBoxArchivedFiles.Controls.Add ( this.cmbArchiveList );
			this.grpBoxArchivedFiles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpBoxArchivedFiles.Location = new System.Drawing.Point(0, 0);
			this.grpBoxArchivedFiles.Name = "grpBoxArchivedFiles";
			this.grpBoxArchivedFiles.Size = new System.Drawing.Size(312, 364);
			this.grpBoxArchivedFiles.TabIndex = 2;
			this.grpBoxArchivedFiles.TabStop = false;
			this.grpBoxArchivedFiles.Tag = "SID_EVENTLOGS";
			// 
			// cmbArchiveList
			// 
			this.cmbArchiveList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cmbArchiveList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			this.cmbArchiveList.Location = new System.Drawing.Point(3, 16);
			this.cmbArchiveList.Name = "cmbArchiveList";
			this.cmbArchiveList.Size = new System.Drawing.Size(306, 345);
			this.cmbArchiveList.TabIndex = 3;
			// 
			// splitterHorz
			// 
			this.splitterHorz.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterHorz.Enabled = false;
			this.splitterHorz.Location = new System.Drawing.Point(0, 0);
			this.splitterHorz.Name = "splitterHorz";
			this.splitterHorz.Size = new System.Drawing.Size(312, 2);
			this.splitterHorz.TabIndex = 4;
			this.splitterHorz.TabStop = false;
			// 
			// EventLogger
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(672, 366);
			this.Controls.Add ( this.panelEventLogger );
			this.Icon = ((System.Drawing.Icon)( resources.GetObject ( "$this.Icon" ) ));
			this.Name = "EventLogger";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Event Viewer";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.panelEventLogger.ResumeLayout ( false );
			this.pnlArchivedList.ResumeLayout ( false );
			((System.ComponentModel.ISupportInitialize)(this.gridEventLogs1)).EndInit ();
			this.panelTop.ResumeLayout ( false );
			this.panelShowCurrent.ResumeLayout ( false );
			this.grpBoxArchivedFiles.ResumeLayout ( false );
			this.ResumeLayout ( false );
		}
		#endregion

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			BELLATOREventLog newLog = new BELLATOREventLog();
			newLog.Description="AAAA";
			newLog.Source="BBBB";	
			evtlogs.AddItem(newLog);

		}

		private void EventLogger_Load(object sender, System.EventArgs e)
		{
			// The interval is in milliseconds, so 500 means two ticks a second once the timer is
			// running.
			timer1.Interval=500; 
			timer1.Start();  
		}

		private void EventLogger_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{ 
			try
			{
			// XmlSerializer writes the evtlogs field, which always holds the current log because
			// ViewArchive loads archives into a local variable. If writing fails, the error is
			// logged and the form still closes, since e.Cancel is never set.
			XmlSerializer formatter = new XmlSerializer(typeof(EventLogs)); 
			TextWriter tw = new StreamWriter(Application.StartupPath+"\\test.xml"); 
			formatter.Serialize(tw,evtlogs);
			tw.Close();  
			}
			catch(Exception exp)
			{
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(Valnoria.LightRidge.PEAdvisor.EventLogger), exp.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
			}
		}

		private void cmbArchiveList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 is the current-log entry that WireArchiveList puts first. Any other index,
			// including -1 for no selection, goes to ViewArchive, which returns early when nothing
			// is selected.
			if (this.cmbArchiveList.SelectedIndex != 0)
			{
				this.ViewArchive();
			}
			else
			{
				this.ShowCurrentEventLog();
			}
		}

		private void btnShowCurrent_Click(object sender, System.EventArgs e)
		{
			this.cmbArchiveList.SelectedIndex = 0;
		}

		private void ShowCurrentEventLog()
		{
			// The DataSource is cleared first so the grid rebinds even when it is handed the same
			// list again. The caption text keeps the {RecordCount} placeholder, which the grid
			// fills in.
			this.gridEventLogs1.DataSource = null;
			this.gridEventLogs1.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("18")+"{RecordCount}" +BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			this.gridEventLogs1.DataSource =  evtlogs.listEventLog;
		}

		private void ViewArchive()
		{
			if (this.cmbArchiveList.SelectedItem != null)
			{
				string archivedFile = Application.StartupPath + "\\Archive\\"+ this.cmbArchiveList.SelectedItem.ToString();
				if (File.Exists(archivedFile))
				{
					// This local variable hides the evtlogs field, so viewing an archive never
					// replaces the current log that the closing handler saves. If the file is
					// gone, the grid keeps what it showed before.
					EventLogs evtlogs = new EventLogs();
					evtlogs = evtlogs.LoadFile(archivedFile);
					
					this.gridEventLogs1.DataSource = null;
					this.gridEventLogs1.DataSource = evtlogs.listEventLog;
					this.gridEventLogs1.Refresh();
				}
			}
		}

		private void WireArchiveList()
		{
			string archiveDirectory=Application.StartupPath+"\\Archive";

			// The folder is created when missing so that GetFiles below does not throw on a first
			// run.
			if(!Directory.Exists(archiveDirectory))
			{
				Directory.CreateDirectory(archiveDirectory); 
			}
			string[] archivedFileList = Directory.GetFiles(archiveDirectory);
			// There is one slot more than there are files, for the current-log entry. For example,
			// files a.xml and b.xml give the list current, a.xml, b.xml. Only file names are
			// stored, and ViewArchive adds the folder path back.
			string[] cmbItems=new string[archivedFileList.Length+1];				
			cmbItems[0]=BELLATORHeaderText.GetHeaderString("SID_CURRENT");
			for (int i=0;i<archivedFileList.Length;i++)
			{   
				cmbItems[i+1]=Path.GetFileName(archivedFileList[i]);
			}   
			this.cmbArchiveList.DataSource = cmbItems;
		}

		#region ILRRUIContainer Members

		public void Refresh()
		{
			// Update paints any pending invalid areas, and Refresh then repaints the whole grid
			// and list.
			this.gridEventLogs1.Update();
			this.gridEventLogs1.Refresh();
			this.cmbArchiveList.Update();
			this.cmbArchiveList.Refresh();

		}

		public void Save()
		{
		}

		public void CopyMasterProperties()
		{
		}

		public void Paste()
		{
		}

		public void Copy()
		{
		}

		public void Print()
		{

			// Printing happens only when the grid's current cell is active; otherwise the call
			// does nothing. The second argument is false here to print and true in PrintPreview to
			// show a preview.
			if(gridEventLogs1.TableControl.CurrentCell.IsActive)
			{
			 GridGroupingPrint gridGroupingPrint = new GridGroupingPrint();
			  gridGroupingPrint.PrintData(gridEventLogs1,false);
			}
			else 
			{
				return;
			}
                  

		}

		public void PrintPreview()
		{
			if(gridEventLogs1.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint gridGroupingPrint = new GridGroupingPrint();
				gridGroupingPrint.PrintData(gridEventLogs1,true);
			}
			else 
			{
				return;
			}
	
		}

		public void Delete()
		{
		}

		public void ArrangeColumns()
		{
		}

		public void ClearFilter()
		{
			SyncGridUtilities.ClearFilter(gridEventLogs1);
		}

		public void InsertNewRows()
		{
		}

		public void ImportToExcel()
		{

		}

		public void Export()
		{

			// The export dialog opens only when the grid's current cell is active; otherwise a
			// message tells the user that the export cannot run.
			if(gridEventLogs1.TableControl.CurrentCell.IsActive)
			{
				ExportToExcel objExportToExcel=new ExportToExcel(gridEventLogs1);
				objExportToExcel.ShowDialog(this);
			}
			else 
			{
				MessageBox.Show (this, BELLATORHeaderText.GetHeaderString("SID_EXPORT_ERROR"));
				return;
			}
		}

		public void SelectionPaste()
		{  
 
		} 

		public void RightLevel()
		{
		
		}

		public void LeftLevel()
		{
		
		}

		public void UpLevel()
		{
		
		}

		public void DownLevel()
		{
		
		}

		public void ClearSort()
		{
			SyncGridUtilities.ClearSort(gridEventLogs1);
		}

		public void CopyUOMTypes()
		{
		}

		/// <summary>
		/// Each Supports method returns a constant. Those returning true (refresh, print, export,
		/// clear filter, clear sort and page setup) match the command methods here that have
		/// bodies.
		/// </summary>
		public bool SupportsMasterPropertiesCopy()
		{
			return false;
		}

		public bool SupportsCopy()
		{
			return false;
		}

		public bool SupportsPaste()
		{
			return false;
		}

		public bool SupportsExport()
		{
			return true;
		}

		public bool SupportsSave()
		{
			return false;
		}

		public bool SupportsRefresh()
		{
			return true;
		}

		public bool SupportsDelete()
		{
			return false;
		}

		public bool SupportsPrint()
		{
			return true;
		}

		public bool SupportsArrangeColumns()
		{
			return false;
		}

		public bool SupportsClearFilter()
		{
			return true;
		}

		public bool SupportsInsertNewRows()
		{
			return false;
		}

		public bool SupportsImportToExcel()
		{
			return false;
		}

		public bool SupportsSelectionPaste()
		{
			return false;
		}

		public bool SupportsLevel()
		{
			return false;
		}

		public bool SupportsClearSort()
		{
			return true;
		}

		public bool SupportsCopyUOMTypes()
		{
			return false;
		} 
 

		public TabControl ParentTabControl
		{
			get
			{
				return _parentTabControl; 
			}
			set
			{
					_parentTabControl=value;	
			}
		}

		public TabPage ParentTabPage
		{
			get
			{
				return _parentTabPage; 
			}
			set
			{
				_parentTabPage=value;
			}
		}

		#endregion

		#region New Requirement

		public  void ShowPropertyList()
		{
		}
 
		
		public void ShowComponentList()
		{
		}

		public bool SupportsResultsFilter()
		{
			return false;
		}

		#endregion     

		private void gridEventLogs1_TableControlCellClick(object sender, GridTableControlCellClickEventArgs e)
		{
			// Ctrl+click cancels the grid's normal click handling and builds a multi-column sort
			// instead. Ctrl-clicking column A and then B sorts by A, then by B. Ctrl-clicking A
			// again flips A to descending and leaves B unchanged.
			if( (ModifierKeys & Keys.Control) != 0)
			{
				e.Inner.Cancel=true;
				GridColumnDescriptor descriptor = e.TableControl.Table.GetColumnDescriptorAt(e.Inner.RowIndex,e.Inner.ColIndex);
				// A click outside any column, such as on a caption row, gives no descriptor and is
				// ignored.
				if(descriptor == null)
				{
					return;
				}

				string columnName = descriptor.Name;

				if(gridEventLogs1.TableDescriptor.SortedColumns.Contains(columnName))
				{
					if(gridEventLogs1.TableDescriptor.SortedColumns[columnName].SortDirection==System.ComponentModel.ListSortDirection.Ascending)
					{
						gridEventLogs1.TableDescriptor.SortedColumns[columnName].SortDirection=System.ComponentModel.ListSortDirection.Descending;
					}
					else
					{
						gridEventLogs1.TableDescriptor.SortedColumns[columnName].SortDirection=System.ComponentModel.ListSortDirection.Ascending;
					}
				}
				else
				{
					gridEventLogs1.TableDescriptor.SortedColumns.Add(columnName,System.ComponentModel.ListSortDirection.Ascending);					
				}
			}
		}

		public void LeftColMovement()
		{
		}

		public void RightColMovement()
		{
		}

		public void PageSetup()
		{
			GridGroupingPrint GridGroupingPrint  =new GridGroupingPrint();
			GridGroupingPrint.PageSetUp();
		}

		public void Undo()
		{
		}

		public bool SupportsPageSetup()
		{
			return true;
		}

		public bool SupportsUndo()
		{
			return false;
		}

		public void OpenCompositeView()
		{
		}

		public void TransposeView()
		{
		}

		public void OpenQuery()
		{
		}

		public void OpenView()
		{
		}

		public bool SupportsOpenCompositeView()
		{
			return false;
		}

		public bool SupportsTransposeView()
		{
			return false;
		}

		public bool SupportsOpenQuery()
		{
			return false;
		}

		public bool SupportsOpenView()
		{
			return false;
		}

		public bool SupportsCompositeView()
		{
			return false;
		}

		public bool PerformDirtyChk
		{
			get
			{
				// Always reports true, whatever the form's state.
				return true;
			}
		}

	}
}
