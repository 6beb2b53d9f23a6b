/*
 * Shows and edits the database connection entries held in the application's options object, using
 * a grouping grid bound directly to that collection. The constructor loads the options from the
 * application object, binds the grid and builds its columns. The file-path column is read-only on
 * existing rows, and the database-type column becomes a combo box filled from the configured DB
 * types. A style callback turns the path cell of "ACCESS" rows into an ellipsis cell, and that
 * cell's button opens a file dialog that writes the chosen path back into the cell. Save writes
 * the options file only when the collection reports changes, encrypting passwords just for the
 * write and then restoring them. Most other ILRRUIContainer members are empty or return a fixed
 * capability flag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Collections.Specialized;

using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;

using Valnoria.Utils.XMLUtils;
using XMLUtils = Valnoria.Utils.XMLUtils;
using Valnoria.Utils.Cryptography;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.Options;
using Valnoria.LightRidge.Options.DBOptions;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// Summary description for UserControlDataBase.
	/// </summary>
	public class UserControlDataBase : System.Windows.Forms.UserControl, ILRRUIContainer
	{
		
		#region Private Data

		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridBELLATORDatabase;
		private System.ComponentModel.Container components = null;

		private BELLATORApp _app ;

		private BELLATOROptions _bellatorOptionsObj = null ;
		
		private GridExcelFormatter _gridExcelFormatter = new GridExcelFormatter();

		private TabControl _parentTabControl = null ;
		private TabPage _parentTabPage = null ;

		#endregion

		#region Constructor

		public UserControlDataBase()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			// The AppDomain slot "AppObject" must already hold a BELLATORApp when this control is
			// built; both the options object and the file that Save writes come from it.
			_app = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			_gridExcelFormatter.WireGrid(gridBELLATORDatabase) ;

			_bellatorOptionsObj = _app.GetOptions() ;
			// The connection collection is refreshed before it becomes the grid's data source, and
			// Save refreshes it again after writing.
			_bellatorOptionsObj.DataBaseConnectionInfosObj.RefreshCollection();

			SyncGridUtilities.InitializeGridLookAndFeel(gridBELLATORDatabase);

			// Registers the "EllipsisText" cell type under the name that
			// TableDescriptor_QueryCellStyleInfo assigns and that the button-click handler tests
			// for. It has to exist before any cell asks for it.
			gridBELLATORDatabase.TableModel.Model.CellModels.Add("EllipsisText", new EllipsisCellModel(gridBELLATORDatabase.TableModel.Model));
			gridBELLATORDatabase.DataSource = _bellatorOptionsObj.DataBaseConnectionInfosObj;

			// Clearing the generated columns leaves only the columns added below, in this order.
			gridBELLATORDatabase.TableDescriptor.Columns.Clear();
			
			// The localized header text is also used as the column's name. The IndexOf lookups
			// further down depend on the same header string resolving to the same text.
			gridBELLATORDatabase.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DBENAME"), "DatabaseName");

			GridColumnDescriptor colDescr ;
			colDescr = new GridColumnDescriptor();
			colDescr.HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DBTYPE");
			colDescr.MappingName = "DatabaseTypeStr";

			// The combo's choices are the ToString values of DBTypes, so a chosen value is the
			// string stored in DatabaseTypeStr and compared in the style callback.
			GridTableCellStyleInfo comboBoxStyle = colDescr.Appearance.GetStyle(GridTableCellType.ComboBox);
			comboBoxStyle.CellType = "ComboBox";
			StringCollection scoll1 = new StringCollection();
			for (int i=0; i < _bellatorOptionsObj.DBTypes.Count; i++)
				scoll1.Add(_bellatorOptionsObj.DBTypes[i].ToString());
			comboBoxStyle.ChoiceList = scoll1;

			gridBELLATORDatabase.TableDescriptor.Columns.Add(colDescr);
			
			gridBELLATORDatabase.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DBEPATH"), "DatabaseFilePath");
			gridBELLATORDatabase.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PORTNO"), "PortNumber");
			gridBELLATORDatabase.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SERVERNAME"), "ServerName");
			gridBELLATORDatabase.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_USERNAME"), "DatabaseUser");
			gridBELLATORDatabase.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PASSWARD"), "DatabasePWD");

			// In the add-new row the path cell is a plain text box where a path can be typed,
			// while every existing record's path cell is read-only.
			gridBELLATORDatabase.TableDescriptor.Columns[gridBELLATORDatabase.TableDescriptor.Columns.IndexOf(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DBEPATH"))].Appearance.AddNewRecordFieldCell.CellType = "TextBox";
			gridBELLATORDatabase.TableDescriptor.Columns[gridBELLATORDatabase.TableDescriptor.Columns.IndexOf(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DBEPATH"))].Appearance.AnyRecordFieldCell.ReadOnly = true;


			gridBELLATORDatabase.TableDescriptor.QueryCellStyleInfo += new GridTableCellStyleInfoEventHandler(TableDescriptor_QueryCellStyleInfo); 
		}

		#endregion

		#region Overriden Public Functions

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gridBELLATORDatabase = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			((System.ComponentModel.ISupportInitialize)(this.gridBELLATORDatabase)).BeginInit();
			this.SuspendLayout();
			// 
			// gridBELLATORDatabase
			// 
			this.gridBELLATORDatabase.BackColor = System.Drawing.SystemColors.Window;
			this.gridBELLATORDatabase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridBELLATORDatabase.Location = new System.Drawing.Point(0, 0);
			this.gridBELLATORDatabase.Name = "gridBELLATORDatabase";
			gridBELLATORDatabase.Size = new System.Drawing.Size(880, 368);
			gridBELLATORDatabase.TabIndex = 1;
			this.gridBELLATORDatabase.TableOptions.AllowDragColumns = false;
			this.gridBELLATORDatabase.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)((((((((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column)
						| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table)
						| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell)
						| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple)
						| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift)
						| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard)
						| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend)
						| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType));
			this.gridBELLATORDatabase.TableOptions.AllowSortColumns = true;
			this.gridBELLATORDatabase.TableOptions.ListBoxSelectionColorOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionColorOptions.None;
			this.gridBELLATORDatabase.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
			this.gridBELLATORDatabase.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.None;
			this.gridBELLATORDatabase.Text = "gridGroupingControl1";
			this.gridBELLATORDatabase.TopLevelGroupOptions.CaptionText = "BELLATOR Database Information: {RecordCount} Items";
			this.gridBELLATORDatabase.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridBELLATORDatabase.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridBELLATORDatabase.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridBELLATORDatabase.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridBELLATORDatabase.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridBELLATORDatabase.VersionInfo = "3.301.0.0";
			this.gridBELLATORDatabase.TableControlCellButtonClicked += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellButtonClickedEventHandler(this.gridBELLATORDatabase_TableControlCellButtonClicked);
			// 
			// UserControlDataBase
			// 
			this.Controls.Add(this.gridBELLATORDatabase);
			this.Name = "UserControlDataBase";
			this.Size = new System.Drawing.Size(880, 368);
			this.Tag = "SID_USDB";
			((System.ComponentModel.ISupportInitialize)(this.gridBELLATORDatabase)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Grid Event Handlers

		void TableDescriptor_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
		{
			// Called for each cell being drawn; only path cells of real record rows are changed.
			// Example: a row whose DatabaseTypeStr is "ACCESS" gets the ellipsis cell, while any
			// other type keeps the read-only text cell. The comparison is case-sensitive, so
			// "access" does not match.
			if (e.TableCellIdentity.Column != null && e.TableCellIdentity.Column.MappingName == "DatabaseFilePath")
			{
				if(e.TableCellIdentity.DisplayElement is GridRecordRow )
				{
					DBInfo dbObj = e.TableCellIdentity.DisplayElement.ParentRecord.GetData() as DBInfo;
					if( dbObj != null && dbObj.DatabaseTypeStr.Equals("ACCESS") )
					{
						e.Style.CellType = "EllipsisText";
						e.Handled = true;
					}
				}
			}
		}

		#endregion

		#region ILRRUIContainer Members

		public void Refresh()
		{

		}

		public void Save()
		{
			// When IsChanged is false, nothing is written and the saved flag is left as it is.
			if ( _bellatorOptionsObj.DataBaseConnectionInfosObj.IsChanged )
			{
				// Passwords are encrypted in place only for serialization, so the file holds
				// encrypted values while the grid keeps plain text. If serialization throws, the
				// decrypt step still runs and the in-memory passwords are restored.
				EnCryptyPassword(_bellatorOptionsObj);
				try
				{
					XMLUtils.SGTXmlSerializer.SerializeAsXML(_app.OptionsFile,typeof(BELLATOROptions),_bellatorOptionsObj);
				}
				finally
				{
					DecryptyPassword(_bellatorOptionsObj);
				}
				// saved is a static flag on OptionsUserControl, set after a write that did not
				// throw.
				OptionsUserControl.saved = true;
				_bellatorOptionsObj.DataBaseConnectionInfosObj.RefreshCollection() ;
			}
		}

		/// <summary>
		/// Walks every connection entry and replaces each non-empty password in place with its
		/// encrypted form; null and empty passwords are left as they are. Each call encrypts the
		/// current value again, so a second call before DecryptyPassword would encrypt values that
		/// are already encrypted.
		/// </summary>
		public void EnCryptyPassword(BELLATOROptions bellatorOptionsObj)
		{
			int i=0;
			int j=0;
			DBConnectionInfos dbConnectinosInfoObj;
			dbConnectinosInfoObj = bellatorOptionsObj.DataBaseConnectionInfosObj;

			j = dbConnectinosInfoObj.Count;
			for(i=0;i<j;i++)
			{
				string DBPwd = (dbConnectinosInfoObj[i].DatabasePWD == null) ? "" : dbConnectinosInfoObj[i].DatabasePWD; 
				if(DBPwd != "" )
				{
					DBPwd = CryptographyUtils.EncryptedPassword(DBPwd);
					dbConnectinosInfoObj[i].DatabasePWD = DBPwd;				
				}
			}
		}
		
		/// <summary>
		/// The reverse of EnCryptyPassword, with the same skipping of null and empty passwords; it
		/// is meant to run once after each encryption pass.
		/// </summary>
		private void DecryptyPassword(BELLATOROptions bellatorOptionsObj)
		{
			int i=0;
			int j=0;
			DBConnectionInfos dbConnectinosInfoObj;
			dbConnectinosInfoObj = bellatorOptionsObj.DataBaseConnectionInfosObj;

			j = dbConnectinosInfoObj.Count;
			for(i=0;i<j;i++)
			{
				string DBPwd = (dbConnectinosInfoObj[i].DatabasePWD == null) ? "" : dbConnectinosInfoObj[i].DatabasePWD; 
				if(DBPwd != "" )
				{
					DBPwd = CryptographyUtils.DecryptPassword(DBPwd);
					dbConnectinosInfoObj[i].DatabasePWD = DBPwd;				
				}
			}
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
			
			// Printing happens only while the grid has an active current cell; otherwise the call
			// does nothing.
			if(gridBELLATORDatabase.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint _gridGroupingPrint = new GridGroupingPrint();
				_gridGroupingPrint.PrintData(gridBELLATORDatabase, false);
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
		}

		public void ImportToExcel()
		{
		}

		/// <summary>
		/// The Supports members return constants and never look at the grid's state or the current
		/// selection.
		/// </summary>
		public bool SupportsSelectionPaste()
		{
			return true;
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

		public bool SupportsCopy()
		{
			return false;
		}

		public bool SupportsPaste()
		{
           return true ;
		}

		public bool SupportsExport()
		{
			return true;
		}

		public bool SupportsSave()
		{
            return true;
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

		public bool SupportsMasterPropertiesCopy()
		{
			return false;
		}

		public bool SupportsInsertNewRows()
		{
			return true;
		}

		public bool SupportsImportToExcel()
		{
			return true;
		}

		public bool SupportsLevel()
		{
			return false;
		}

		public void InsertNewRows()
		{
		}

		public void Export()
		{
		}

		#endregion

		#region Grid Events and Event Handlers

		private void gridBELLATORDatabase_TableControlCellButtonClicked(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellButtonClickedEventArgs e)
		{
			// Reacts only to cells whose type is "EllipsisText", which the style callback assigns
			// to path cells of ACCESS rows.
			if(e.TableControl.Table.TableModel.Model[e.Inner.RowIndex, e.Inner.ColIndex].CellType == "EllipsisText")
			{
				// The clicked cell is activated first, so the text applied below goes into that
				// cell.
				gridBELLATORDatabase.TableControl.GetCellRenderer(e.Inner.RowIndex,e.Inner.ColIndex).CurrentCell.Activate(e.Inner.RowIndex,e.Inner.ColIndex);
				
				OpenFileDialog openFileDialog = new OpenFileDialog();
				openFileDialog.Filter = "*.mdb |";
				if(openFileDialog.ShowDialog() == DialogResult.OK)
				{
					// The chosen file name is converted to an absolute path before it is stored.
					string fileName = Path.GetFullPath(openFileDialog.FileName) ;
					GridTableCellStyleInfo colInfo = gridBELLATORDatabase.TableControl.Model[e.Inner.RowIndex,e.Inner.ColIndex];
					colInfo.ApplyText(fileName);
				}
			}
		}

		#endregion

		/// <summary>
		/// The parent tab control and tab page are only stored here; no code in this class reads
		/// them.
		/// </summary>
		public TabControl ParentTabControl
		{
			get
			{
				return _parentTabControl ;
			}
			set
			{
				_parentTabControl = value ;
			}
		}

		public TabPage ParentTabPage
		{
			get
			{
				return _parentTabPage ;
			}
			set
			{
				_parentTabPage = value ;
			}
		}

		#region ILRRUIContainer Members


		public void ClearSort()
		{
			SyncGridUtilities.ClearSort(gridBELLATORDatabase);
		}

		public bool SupportsClearSort()
		{
			return true;
		}

		public void CopyUOMTypes()
		{
		}

		public bool SupportsCopyUOMTypes()
		{
			return false ;
		}


		public void PrintPreview()
		{
			// Same as Print, except it passes true to PrintData.
			if(gridBELLATORDatabase.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint _gridGroupingPrint = new GridGroupingPrint();
				_gridGroupingPrint.PrintData(gridBELLATORDatabase, true);
			}
		}

		public void ShowPropertyList()
		{
		}

		public void ShowComponentList()
		{
		}

		#endregion

		#region ILRRUIContainer Members


		public bool SupportsResultsFilter()
		{
			return false;
		}

		#endregion

		#region ILRRUIContainer Members


		public void LeftColMovement()
		{
		}

		public void RightColMovement()
		{
		}
		

		#endregion

		#region ILRRUIContainer Members


		public void PageSetup()
		{
			// Unlike Print and PrintPreview, page setup does not require an active current cell.
			GridGroupingPrint _gridGroupingPrint = new GridGroupingPrint();
			_gridGroupingPrint.PageSetUp();
		}


		public void Undo()
		{
		}
		public bool SupportsPageSetup()
		{
			return true;
		}
		#endregion

		#region ILRRUIContainer Members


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

		public bool SupportsOpenCompositeView()
		{
			return false ;
		}

		public bool SupportsTransposeView()
		{
			return false;
		}

		public bool SupportsOpenQuery()
		{
			return false;
		}

		#endregion

		#region ILRRUIContainer Members


		public void OpenView()
		{
		}

		public bool SupportsOpenView()
		{
			return false;
		}
		public bool SupportsCompositeView()
		{
			return false;
		}

		#endregion


		#region ILRRUIContainer Members
		/// <summary>
		/// Always reports true, whether or not the collection has changed.
		/// </summary>
		public bool PerformDirtyChk
		{
			get
			{
				return true;
			}
		}
		#endregion
	}
}
