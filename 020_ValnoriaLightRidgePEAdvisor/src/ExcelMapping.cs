using System;

using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.ExcelUtils;
using Syncfusion.Windows.Forms.Grid.Grouping;
using System.Data;
using System.Reflection;

using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.XMLUtils;
using Valnoria.Utils;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;


namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for ExcelMapping.
	/// </summary>
	public class ExcelMapping : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlOperation;
		private ArrayList arrTargetDataSource = new ArrayList();
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button btnMap;
		private System.Windows.Forms.Button btnBrows;
		private System.Windows.Forms.Label lblSelectItem;
		private DataTable excelTable = new DataTable();
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel pmlExcelfields;
		private System.Windows.Forms.TextBox txtFile;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridGroupingControlExcelFields;
		private System.ComponentModel.IContainer components;		
		private System.Windows.Forms.Label lblPk;
		private BELLATORImportInfos _bellatorImports = null;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Label lblSheets;
		private System.Windows.Forms.ComboBox cmbSheets;
		private System.Windows.Forms.Label lblExcelDuplicates;
		private System.Windows.Forms.Label lblPKduplicates;

		private ArrayList arrDuplicates = new ArrayList();
		private ArrayList arrExcelDuplicates = new ArrayList();
		private Hashtable htExcelDuplicates = new Hashtable();
		private Hashtable htMapping = new Hashtable();//Targeted mappings
		private string[] ckExcel = new string[]{""};//selected multiple CK of excel
		private string[] ckTarget = new string[]{""};//selected multiple CK of treebox selected objects(TextData)
		private bool isSaved = false;
		private string parentID = "";
		private string childField = null;
		private bool isTargetProperty = false;
		private System.Windows.Forms.Label lblTargetPK;
		private System.Windows.Forms.ListBox listTargetCK;
		private System.Windows.Forms.ListBox listSourceCK;
		private System.Windows.Forms.ImageList imageList1;
		private Hashtable hashSourceData;
		private Hashtable mandatoryHash;
		//For Meter Reading Import
		private Hashtable htMapTarget = new Hashtable();//Hashtable for mapped targets
		private Hashtable referencedColumns = new Hashtable();//Hashtable for referenced columns		


		public ExcelMapping()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			InternationalizationUtils.GetControlText(this, null);
		}

		/// <summary>
		/// This constructor is added for Site Meter Reading Import Excel Mapping
		/// </summary>
		/// <param name="arrDataSource"></param>
		public ExcelMapping(ArrayList arrDataSource)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			InternationalizationUtils.GetControlText(this, null);
			arrTargetDataSource = arrDataSource;
			mandatoryHash = new Hashtable();
			
		}

		/// <summary>
		/// This constructor is added for Meter Reading Import Excel Mapping is used to get the Parent record Settings
		/// and save into the config file and incase parent records are invalid then the child records details should not get shown
		/// </summary>
		/// <param name="arrDataSource"></param>
		/// <param name="parentID"></param>
		/// <param name="childField"></param>
		public ExcelMapping(ArrayList arrDataSource, string parentID, string childField)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			InternationalizationUtils.GetControlText(this, null);
			arrTargetDataSource = arrDataSource;
			mandatoryHash = new Hashtable();
			this.parentID = parentID;
			this.childField = childField;
			
		}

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ExcelMapping));
			this.pnlOperation = new System.Windows.Forms.Panel();
			this.lblPKduplicates = new System.Windows.Forms.Label();
			this.lblExcelDuplicates = new System.Windows.Forms.Label();
			this.btnSave = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.btnClose = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.txtFile = new System.Windows.Forms.TextBox();
			this.btnMap = new System.Windows.Forms.Button();
			this.btnBrows = new System.Windows.Forms.Button();
			this.lblSelectItem = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.listSourceCK = new System.Windows.Forms.ListBox();
			this.listTargetCK = new System.Windows.Forms.ListBox();
			this.lblTargetPK = new System.Windows.Forms.Label();
			this.cmbSheets = new System.Windows.Forms.ComboBox();
			this.lblSheets = new System.Windows.Forms.Label();
			this.lblPk = new System.Windows.Forms.Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pmlExcelfields = new System.Windows.Forms.Panel();
			this.gridGroupingControlExcelFields = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.pnlOperation.SuspendLayout();
			this.panel1.SuspendLayout();
			this.pmlExcelfields.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridGroupingControlExcelFields)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlOperation
			// 
			this.pnlOperation.Controls.Add(this.lblPKduplicates);
			this.pnlOperation.Controls.Add(this.lblExcelDuplicates);
			this.pnlOperation.Controls.Add(this.btnSave);
			this.pnlOperation.Controls.Add(this.btnClose);
			this.pnlOperation.Controls.Add(this.button2);
			this.pnlOperation.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlOperation.Location = new System.Drawing.Point(0, 408);
			this.pnlOperation.Name = "pnlOperation";
			this.pnlOperation.Size = new System.Drawing.Size(522, 40);
			this.pnlOperation.TabIndex = 19;
			// 
			// lblPKduplicates
			// 
			this.lblPKduplicates.Location = new System.Drawing.Point(160, 8);
			this.lblPKduplicates.Name = "lblPKduplicates";
			this.lblPKduplicates.Size = new System.Drawing.Size(112, 23);
			this.lblPKduplicates.TabIndex = 16;
			this.lblPKduplicates.Tag = "SID_PKDUPLICATES";
			// 
			// lblExcelDuplicates
			// 
			this.lblExcelDuplicates.Location = new System.Drawing.Point(16, 8);
			this.lblExcelDuplicates.Name = "lblExcelDuplicates";
			this.lblExcelDuplicates.Size = new System.Drawing.Size(128, 23);
			this.lblExcelDuplicates.TabIndex = 15;
			this.lblExcelDuplicates.Tag = "SID_EXCELDUPLICATES";
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnSave.Enabled = false;
			this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnSave.ImageIndex = 3;
			this.btnSave.ImageList = this.imageList1;
			this.btnSave.Location = new System.Drawing.Point(360, 8);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(71, 24);
			this.btnSave.TabIndex = 14;
			this.btnSave.Tag = "SID_UPLOAD";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnClose.ImageIndex = 4;
			this.btnClose.ImageList = this.imageList1;
			this.btnClose.Location = new System.Drawing.Point(440, 8);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(72, 24);
			this.btnClose.TabIndex = 13;
			this.btnClose.Tag = "SID_CLOS";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// button2
			// 
			this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.button2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.button2.ImageIndex = 2;
			this.button2.ImageList = this.imageList1;
			this.button2.Location = new System.Drawing.Point(280, 8);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(72, 24);
			this.button2.TabIndex = 12;
			this.button2.Tag = "SID_FILTER";
			this.button2.Visible = false;
			// 
			// txtFile
			// 
			this.txtFile.Location = new System.Drawing.Point(176, 8);
			this.txtFile.Name = "txtFile";
			this.txtFile.Size = new System.Drawing.Size(176, 20);
			this.txtFile.TabIndex = 16;
			this.txtFile.Text = "";
			// 
			// btnMap
			// 
			this.btnMap.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnMap.ImageIndex = 1;
			this.btnMap.ImageList = this.imageList1;
			this.btnMap.Location = new System.Drawing.Point(440, 8);
			this.btnMap.Name = "btnMap";
			this.btnMap.Size = new System.Drawing.Size(72, 24);
			this.btnMap.TabIndex = 17;
			this.btnMap.Tag =	"SID_ANALYSE";
			this.btnMap.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnMap.Click += new System.EventHandler(this.btnMap_Click);
			// 
			// btnBrows
			// 
			this.btnBrows.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnBrows.ImageIndex = 0;
			this.btnBrows.ImageList = this.imageList1;
			this.btnBrows.Location = new System.Drawing.Point(360, 8);
			this.btnBrows.Name = "btnBrows";
			this.btnBrows.Size = new System.Drawing.Size(72, 24);
			this.btnBrows.TabIndex = 16;
			this.btnBrows.Tag =	"SID_BROWSE";
			this.btnBrows.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnBrows.Click += new System.EventHandler(this.btnBrows_Click);
			// 
			// lblSelectItem
			// 
			this.lblSelectItem.ForeColor = System.Drawing.Color.Black;
			this.lblSelectItem.Location = new System.Drawing.Point(8, 10);
			this.lblSelectItem.Name = "lblSelectItem";
			this.lblSelectItem.Size = new System.Drawing.Size(168, 23);
			this.lblSelectItem.TabIndex = 15;
			this.lblSelectItem.Tag = "SID_SELECTEXCELTOIMPORT";
			this.lblSelectItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.listSourceCK);
			this.panel1.Controls.Add(this.listTargetCK);
			this.panel1.Controls.Add(this.lblTargetPK);
			this.panel1.Controls.Add(this.cmbSheets);
			this.panel1.Controls.Add(this.lblSheets);
			this.panel1.Controls.Add(this.lblSelectItem);
			this.panel1.Controls.Add(this.txtFile);
			this.panel1.Controls.Add(this.btnBrows);
			this.panel1.Controls.Add(this.btnMap);
			this.panel1.Controls.Add(this.lblPk);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(522, 112);
			this.panel1.TabIndex = 18;
			// 
			// listSourceCK
			// 
			this.listSourceCK.Location = new System.Drawing.Point(88, 48);
			this.listSourceCK.Name = "listSourceCK";
			this.listSourceCK.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.listSourceCK.Size = new System.Drawing.Size(80, 56);
			this.listSourceCK.TabIndex = 41;
			this.listSourceCK.SelectedValueChanged += new System.EventHandler(this.listSourceCK_SelectedValueChanged);
			this.listSourceCK.Click += new System.EventHandler(this.listSourceCK_Click);
			
			// 
			// listTargetCK
			// 
			this.listTargetCK.Location = new System.Drawing.Point(272, 48);
			this.listTargetCK.Name = "listTargetCK";
			this.listTargetCK.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.listTargetCK.Size = new System.Drawing.Size(80, 56);
			this.listTargetCK.TabIndex = 40;
			this.listTargetCK.SelectedValueChanged += new System.EventHandler(this.listTargetCK_SelectedValueChanged);
			this.listTargetCK.Click += new System.EventHandler(this.listTargetCK_Click);
			
			// 
			// lblTargetPK
			// 
			this.lblTargetPK.Location = new System.Drawing.Point(176, 48);
			this.lblTargetPK.Name = "lblTargetPK";
			this.lblTargetPK.Size = new System.Drawing.Size(96, 32);
			this.lblTargetPK.TabIndex = 39;
			this.lblTargetPK.Tag = "SID_TARGETCK";
			// 
			// cmbSheets
			// 
			this.cmbSheets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSheets.Location = new System.Drawing.Point(408, 48);
			this.cmbSheets.Name = "cmbSheets";
			this.cmbSheets.Size = new System.Drawing.Size(104, 21);
			this.cmbSheets.TabIndex = 38;
			this.cmbSheets.SelectedValueChanged += new System.EventHandler(this.cmbSheets_SelectedValueChanged);
			this.cmbSheets.SelectedIndexChanged += new System.EventHandler(this.cmbSheets_SelectedIndexChanged);
			// 
			// lblSheets
			// 
			this.lblSheets.Location = new System.Drawing.Point(360, 48);
			this.lblSheets.Name = "lblSheets";
			this.lblSheets.Size = new System.Drawing.Size(48, 16);
			this.lblSheets.TabIndex = 37;
			this.lblSheets.Tag = "SID_SHEETS";
			// 
			// lblPk
			// 
			this.lblPk.ForeColor = System.Drawing.Color.Black;
			this.lblPk.Location = new System.Drawing.Point(8, 48);
			this.lblPk.Name = "lblPk";
			this.lblPk.Size = new System.Drawing.Size(72, 32);
			this.lblPk.TabIndex = 35;
			this.lblPk.Tag = "SID_SELECTEXCELCK";
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(0, 112);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 296);
			this.splitter1.TabIndex = 21;
			this.splitter1.TabStop = false;
			// 
			// pmlExcelfields
			// 
			this.pmlExcelfields.Controls.Add(this.gridGroupingControlExcelFields);
			this.pmlExcelfields.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pmlExcelfields.Location = new System.Drawing.Point(3, 112);
			this.pmlExcelfields.Name = "pmlExcelfields";
			this.pmlExcelfields.Size = new System.Drawing.Size(519, 296);
			this.pmlExcelfields.TabIndex = 25;
			// 
			// gridGroupingControlExcelFields
			// 
			this.gridGroupingControlExcelFields.Appearance.AnyHeaderCell.Font.Bold = true;
			this.gridGroupingControlExcelFields.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.InactiveCaptionText);
			this.gridGroupingControlExcelFields.BackColor = System.Drawing.SystemColors.Window;
			this.gridGroupingControlExcelFields.Location = new System.Drawing.Point(0, 0);
			this.gridGroupingControlExcelFields.Name = "gridGroupingControlExcelFields";
			this.gridGroupingControlExcelFields.Size = new System.Drawing.Size(520, 296);
			this.gridGroupingControlExcelFields.TabIndex = 34;
			this.gridGroupingControlExcelFields.TableDescriptor.AllowNew = false;
			this.gridGroupingControlExcelFields.TableDescriptor.AllowRemove = false;
			this.gridGroupingControlExcelFields.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.InactiveCaptionText);
			this.gridGroupingControlExcelFields.TableDescriptor.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.ControlLight);
			this.gridGroupingControlExcelFields.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
			this.gridGroupingControlExcelFields.TableDescriptor.Appearance.GroupCaptionCell.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.PatternStyle.Solid, System.Drawing.SystemColors.WindowText, System.Drawing.Color.RoyalBlue);
			this.gridGroupingControlExcelFields.TableDescriptor.Appearance.GroupCaptionCell.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Show;
			this.gridGroupingControlExcelFields.TableDescriptor.Appearance.GroupCaptionCell.TextColor = System.Drawing.Color.White;
			this.gridGroupingControlExcelFields.TableDescriptor.Appearance.GroupCaptionCell.TextMargins.Left = 2;
			this.gridGroupingControlExcelFields.TableDescriptor.Appearance.GroupCaptionCell.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
			this.gridGroupingControlExcelFields.TableOptions.CaptionRowHeight = 20;
			this.gridGroupingControlExcelFields.TableOptions.ColumnHeaderRowHeight = 30;
			this.gridGroupingControlExcelFields.Text = "gridGroupingControl1";
			this.gridGroupingControlExcelFields.ThemesEnabled = false;
			this.gridGroupingControlExcelFields.TopLevelGroupOptions.CaptionText =	HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_EXCEL_FILE")+"{RecordCount}"+HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			this.gridGroupingControlExcelFields.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridGroupingControlExcelFields.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridGroupingControlExcelFields.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridGroupingControlExcelFields.VersionInfo = "3.301.0.0";
			this.gridGroupingControlExcelFields.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridGroupingControlExcelFields_QueryCellStyleInfo);
			// 
			// ExcelMapping
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(522, 448);
			this.Controls.Add(this.pmlExcelfields);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.pnlOperation);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "ExcelMapping";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "SID_EXCELMAPTODATAHISTORIAN";
			this.pnlOperation.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.pmlExcelfields.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridGroupingControlExcelFields)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region BrowseClick

		private void btnBrows_Click(object sender, System.EventArgs e)
		{
			// Only .xls workbooks are offered in the file picker.
			OpenFileDialog openFileDlg = new OpenFileDialog();
			openFileDlg.Filter = "Excel files | *.xls";
			if(openFileDlg.ShowDialog() == DialogResult.OK)
			{				
				if(openFileDlg.FileName != null && openFileDlg.CheckFileExists)
				{
					txtFile.Text= openFileDlg.FileName;
					// Sheet names come from the chosen workbook; a null result leaves the previous
					// sheet list and grid untouched.
					string[] sheet =  Valnoria.Utils.ExcelUtils.ExcelUtils.GetExcelSheetNames(txtFile.Text);
					if(sheet == null) return;
					cmbSheets.Items.Clear();
					cmbSheets.Items.AddRange(sheet);
					// Selecting the first sheet raises cmbSheets_SelectedIndexChanged, which loads
					// that sheet and rebuilds the grid, so no separate load call is needed here.
					if(sheet.Length>-1) cmbSheets.SelectedIndex = 0;
				}
				// A new workbook invalidates any earlier analysis, so Upload stays disabled until
				// Analyse is run again.
				btnSave.Enabled = false;
				lblPKduplicates.Text = "PK Duplicates:";
				lblExcelDuplicates.Text = "Excel Duplicates:";
			}			
		}

		#endregion

		#region BindToGrid

		///<summary>
		/// This methos is used to display Excel columns in a gridview
		/// </summary>
		/// <param name="excelTable"></param>		
		public void BindToGrid(DataTable excelTable)
		{
			// arrColumnHeads holds the display names offered as targets; arrSourceColumnHeads
			// holds the sheet's column names.
			ArrayList arrColumnHeads = new ArrayList();
			ArrayList arrSourceColumnHeads = new ArrayList();
			// These lookups are rebuilt from the item types on every bind, so columns from a
			// previously selected sheet do not carry over.
			referencedColumns.Clear();
			hashSourceData = new Hashtable();
			// If empty sheet is selected then show a message
			if(excelTable.Rows.Count==0)
			{
				BELLATORMessagBox.ShowMessage("SID_EXCELSHEET_EMPTY", "SID_LABEL",	MessageBoxButtons.OK, MessageBoxIcon.Warning);
				gridGroupingControlExcelFields.DataSource = null;
			}
			else
			{
				
				//Loop for every source set selected
				for(int sourceNumber = 0; sourceNumber < arrTargetDataSource.Count; sourceNumber++)
				{
					//Get Source's Attributes
					CustomCollection colRef = (CustomCollection)arrTargetDataSource[sourceNumber];
					// DeclaredOnly limits targets to properties declared on the item type itself;
					// inherited properties are never offered.
					PropertyInfo[] props = colRef.ItemType.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
					for(int i = 0; i < props.Length; i++)
					{
						PropertyInfo prop = props[i];
						//For Referenced Columns
						SymForeignKeyFieldAttribute[] foreignKeyAttrs = (SymForeignKeyFieldAttribute[])prop.GetCustomAttributes(typeof(SymForeignKeyFieldAttribute), false);
						if(foreignKeyAttrs.Length > 0)
						{
							SymForeignKeyFieldAttribute foreignkeyAttr = foreignKeyAttrs[0];
							// Keyed by property name, because the analysis and upload steps look
							// up foreign keys by property name, not by display name.
							if(!referencedColumns.ContainsKey(prop.Name))
								referencedColumns.Add(prop.Name, (object)foreignkeyAttr);
						}
						//Prepare Target List
						SymDataFieldAttribute[] attrs = (SymDataFieldAttribute[]) prop.GetCustomAttributes(typeof(SymDataFieldAttribute),false);//get attributes with extended propertirs
						if(attrs.Length>0)
						{
							SymDataFieldAttribute attr = attrs[0];
							if(attr.IsVisible)
							{
								// Only visible fields marked with SymDataFieldAttribute become
								// targets, and they are listed by translated display name.
								arrColumnHeads.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString(attr.DisplayName));
								if(attr.IsMandatory)
								{
									// mandatoryHash maps display name to property name; the
									// Contains check keeps a field shared by several data sources
									// from being added twice.
									if(!mandatoryHash.Contains(HeaderDispatcher.BELLATORHeaderText.GetHeaderString(attr.DisplayName)))
										mandatoryHash.Add( HeaderDispatcher.BELLATORHeaderText.GetHeaderString(attr.DisplayName), prop.Name);
								}
								if(HeaderDispatcher.BELLATORHeaderText.GetHeaderString(attr.DisplayName)!="")
								{
									// hashSourceData maps display name to property name. Every
									// later lookup goes from a chosen display name back to the
									// real property through this table, so empty display names are
									// left out.
									if(!hashSourceData.ContainsKey(HeaderDispatcher.BELLATORHeaderText.GetHeaderString(attr.DisplayName)))
										hashSourceData.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString(attr.DisplayName), prop.Name);
								}
							}
						}
					}
				}

				//Loads previous Unique column to columns mapping settings using the excel columns names and datasource field names
				LoadMapSettings();

				//Get the available Columns from the excel needed for respective mapping
				DataColumnCollection cols = excelTable.Columns;
				
				//Where the column headers of the Excel will be filled up into listTargetCK
				listTargetCK.DataSource  = arrColumnHeads;
				
				//Display the mandatory fields
				for(int i = 0; i < listTargetCK.Items.Count; i++)
				{
					string val = listTargetCK.Items[i].ToString();
					if(mandatoryHash.ContainsKey(val))
					{
						// Mandatory target fields are preselected as key columns; the click
						// handlers below keep them selected.
						listTargetCK.SetSelected(i,true);
					}
				}

				//Display all the Excel Columns into the Control
				_bellatorImports = new BELLATORImportInfos();
				for(int i = 0; i<excelTable.Columns.Count;i++)
				{
					BELLATORImportInfo bellatorImport = new BELLATORImportInfo();
					
					bellatorImport.SourceColumn = cols[i].ToString();

					bellatorImport.SourceColumnDataType = cols[i].DataType;

					// A remembered mapping pre-fills the target for this sheet column; otherwise
					// the target starts empty, which means the column is not imported.
					if(htMapTarget.Contains(bellatorImport.SourceColumn))
						bellatorImport.TargetProperty = htMapTarget[bellatorImport.SourceColumn] as string;
					else
						bellatorImport.TargetProperty = "";
					bellatorImport.IsPersistent = true;
					bellatorImport.IsDirty = false;
					bellatorImport.ObjectState = Valnoria.Globals.Enums.DBOperation.Retrieve;
					_bellatorImports.Add(bellatorImport);
					arrSourceColumnHeads.Add(cols[i].ToString());
				}
				// end Loop
				

				//Where the column headers of the Excel will be filled up into listSourceCK
				listSourceCK.DataSource  = arrSourceColumnHeads;
				for(int i = 0; i < listSourceCK.Items.Count; i++)
				{
					string val = listSourceCK.Items[i].ToString();
					if(mandatoryHash.ContainsKey(val))
					{
						// Only sheet columns whose names equal a mandatory display name are
						// preselected.
						listSourceCK.SetSelected(i,true);
					}

				}
				//End

				//Finally the Available Excel Columns and the Available Target fields are Bound into grid control
				gridGroupingControlExcelFields.DataSource  = _bellatorImports;

				#region Setting properties for grid columns
				GridTableCellStyleInfo styleInfo;
				gridGroupingControlExcelFields.TableDescriptor.Columns.Clear();
				gridGroupingControlExcelFields.TableDescriptor.Columns.Add("SourceColumn");
				gridGroupingControlExcelFields.TableDescriptor.Columns.Add("TargetProperty");
				// Each column gets half the grid width minus 10 for the borders; a 520-pixel grid
				// gives two columns of 250.
				gridGroupingControlExcelFields.TableDescriptor.Columns[0].Width = (gridGroupingControlExcelFields.Width/2) -10;
				gridGroupingControlExcelFields.TableDescriptor.Columns[1].Width = (gridGroupingControlExcelFields.Width/2) -10;

				styleInfo = gridGroupingControlExcelFields.TableDescriptor.Columns["SourceColumn"].Appearance.GetStyle(GridTableCellType.Cells);
				styleInfo.ReadOnly=true;

				styleInfo = gridGroupingControlExcelFields.TableDescriptor.Columns["TargetProperty"].Appearance.GetStyle(GridTableCellType.Cells);
				styleInfo.CellType="ComboBox";
				// The target cell is a drop-down limited to the same display names listed in
				// listTargetCK.
				styleInfo.DataSource = arrColumnHeads;
				#endregion
			}
		}

		/// <summary>
		/// This method is used for getting the column mapping settings into Hash table from the file
		/// </summary>
		private void LoadMapSettings()
		{
			ExcelMap excelMap = new ExcelMap();
			bool isFound=false;
			int matches=0;
			int iEntry = -1;
			
			// The mapping file lives under the application's config folder and holds one entry per
			// target data source.
			string path = Application.StartupPath + "\\config\\MapSettings.xml";
			if(System.IO.File.Exists(path))
			{
				//Load previous settings
				excelMap = SGTXmlSerializer.DeserializeXML(path, typeof(ExcelMap)) as ExcelMap;
				if(excelMap == null) return;
				iEntry = 0;
				for(int i = 0; i < excelMap.mapInstance.Length; i++)
				{
					//Find for the correct Entry using the first datasource header as reference
					if(!excelMap.mapInstance[i].EntryName.Equals(arrTargetDataSource[0].ToString()))
					{
						isFound = false;
					}
					else
					{
						matches = 0;
						for(int j = 0; j< excelTable.Columns.Count; j++)
						{
							for(int k = 0; k < excelMap.mapInstance[i].EntryColumns.Length; k++)
							{
								if(excelTable.Columns[j].Caption.Equals(excelMap.mapInstance[i].EntryColumns[k].Source))
								{
									matches++;
								}
							}
						}

						//A match was found including all the columns
						if(matches > 0)
						{
							isFound = true;
							break;
						}
					}
					// iEntry advances with i, and the break above comes before this step, so after
					// a match iEntry equals the matching index.
					iEntry++;
				}

				//Populate Column Mapping using the entry
				if(isFound)
				{
					for(int k = 0; k < excelMap.mapInstance[iEntry].EntryColumns.Length; k++)
					{
						if(!htMapTarget.ContainsKey(excelMap.mapInstance[iEntry].EntryColumns[k].Source))
						{
							//Replacing 'Actual Property Name' by 'Display Name'
							object obj = GetTargetValue(excelMap.mapInstance[iEntry].EntryColumns[k].Target);
							// Saved targets are property names. They are turned back into display
							// names here, and a target with no match becomes an empty string,
							// which means unmapped.
							obj = (obj==null)?"":obj.ToString();

							htMapTarget.Add(excelMap.mapInstance[iEntry].EntryColumns[k].Source,obj);
							// htMapping is seeded as well, so a later save keeps the loaded pairs
							// even for columns that were not touched.
							htMapping.Add(excelMap.mapInstance[iEntry].EntryColumns[k].Source,obj);
						}
					}
				}
			}
		}

		/// <summary>
		/// This method gets the mapped target
		/// </summary>
		/// <param name="targetVal"></param>
		/// <returns></returns>
		private string GetTargetValue(string targetVal)
		{
			// hashSourceData maps display name to property name. Whether targetVal is a display
			// name or a property name, the display name is returned, or null if it matches
			// neither.
			IDictionaryEnumerator htEnum = hashSourceData.GetEnumerator();
			while(htEnum.MoveNext())
			{
				string matchValue = (string)htEnum.Value;
				string actualValue = (string)htEnum.Key;

				if(matchValue == actualValue)
				{
					if(targetVal == matchValue)
						return targetVal;
				}
				else if(targetVal == matchValue)
				{
					return actualValue;
				}
				else if(targetVal == actualValue)
					return actualValue;
			}
			return null;
		}

		/// <summary>
		/// This method saves the column mapping settings into a file
		/// </summary>
		private void SaveMapSettings()
		{
			//If data is saved then store column mappings
			if(isSaved)
			{
				ExcelMap excelMap = new ExcelMap();
				ExcelMap excelMapNew = new ExcelMap();
				bool isFound=false;
				int iEntry = -1;
				int mappingCount = 0;
				ICollection cKeys = htMapping.Keys;
				IEnumerator ienumer = cKeys.GetEnumerator();
				bool isEmpty = true;
				while(ienumer.MoveNext())	
				{
					mappingCount++;
					isEmpty = false;
				}
				// No mapping recorded means nothing is written, so an earlier entry is not
				// replaced by an empty one.
				if(isEmpty) return;

				string path = Application.StartupPath + "\\config\\MapSettings.xml";
				if(System.IO.File.Exists(path))
				{
					//Load previous settings
					excelMap = SGTXmlSerializer.DeserializeXML(path, typeof(ExcelMap)) as ExcelMap;
					if(excelMap == null) return;

					iEntry = 0;
					for(int i = 0; i < excelMap.mapInstance.Length; i++)
					{
						//Find for the correct Entry using the first datasource header as reference
						if(!excelMap.mapInstance[i].EntryName.Equals(arrTargetDataSource[0].ToString()))
						{
							isFound = false;
						}
						else
						{
							isFound = true;
							break;
						}
						iEntry++;
					}

					//Entry Exists, already
					if(isFound)
					{
						ienumer.Reset();
						int jj = 0;
					
						Entry entry = new Entry();
						entry.EntryName = arrTargetDataSource[0].ToString();
						entry.EntryColumns = new nColumns[mappingCount];

						while(ienumer.MoveNext())	
						{
							string source = ienumer.Current as string;
							string target = htMapping[source] as string;

							nColumns column = new nColumns();
							column.Source = source;
							column.Target = target;
							entry.EntryColumns[jj] = column;
							jj++;
						}

						// The existing entry for this data source is replaced whole; its earlier
						// columns that are missing from htMapping are dropped.
						excelMap.mapInstance[iEntry] = entry;

						// The file is deleted first, so the new serialisation never mixes with old
						// content. If serialisation then fails, no mapping file is left.
						System.IO.File.Delete(path);
						SGTXmlSerializer.SerializeAsXML(path, typeof(ExcelMap), excelMap);

					}
					else
					{
						iEntry = excelMap.mapInstance.Length;
					
						ienumer.Reset();
						int jj = 0;
					
						Entry entry = new Entry();
						entry.EntryName = arrTargetDataSource[0].ToString();
						entry.EntryColumns = new nColumns[mappingCount];

						while(ienumer.MoveNext())	
						{
							string source = ienumer.Current as string;
							string target = htMapping[source] as string;

							nColumns column = new nColumns();
							column.Source = source;
							column.Target = target;
							entry.EntryColumns[jj] = column;
							jj++;
						}

						// Entries are kept in a fixed array, so adding one means copying into an
						// array one element longer.
						excelMapNew.mapInstance = new Entry[excelMap.mapInstance.Length + 1];
						excelMap.mapInstance.CopyTo(excelMapNew.mapInstance,0);

						excelMapNew.mapInstance[excelMap.mapInstance.Length] = entry;

						System.IO.File.Delete(path);
						SGTXmlSerializer.SerializeAsXML(path, typeof(ExcelMap), excelMapNew);
					
					}
				}
				else
				{
					//Create a file with data
					excelMap.mapInstance = new Entry[1];

					Entry entry = new Entry();
					entry.EntryName = arrTargetDataSource[0].ToString();
					entry.EntryColumns = new nColumns[mappingCount];
				
					ienumer.Reset();

					int ik = 0;

					while(ienumer.MoveNext())	
					{
						string source = ienumer.Current as string;
						string target = htMapping[source] as string;
						nColumns column = new nColumns();
						column.Source = source;
						column.Target = target;					
						entry.EntryColumns[ik] = column;
						ik++;
					}

					excelMap.mapInstance[0] = entry;

					System.IO.File.Delete(path);
					SGTXmlSerializer.SerializeAsXML(path, typeof(ExcelMap), excelMap);
				
				}
			}
		}

		#endregion

		#region MapClick
		private void btnMap_Click(object sender, System.EventArgs e)
		{
			//To check if listSourceCK and listTargetCK columns are having matching column counts
			if(listSourceCK.SelectedItems.Count == listTargetCK.SelectedItems.Count && listSourceCK.SelectedItems.Count > 0)
			{
				Hashtable htdupCheck = new Hashtable();//For storing unique CK values from the respective source for CK duplicates validation
				ArrayList arDupCheck = new ArrayList();//For storing unique concatenated Composite Keys(CK) from excel
				//for composite key excel concatenated CK values
				Type[] type = new Type[listSourceCK.SelectedItems.Count];
				
				ckExcel = new string[listSourceCK.SelectedItems.Count];
				ckTarget = new string[listTargetCK.SelectedItems.Count];
				
				//prepare all selected column headers individually
				for(int i = 0; i < listTargetCK.SelectedItems.Count; i++)
				{
					ckExcel[i] = listSourceCK.SelectedItems[i].ToString();
					// Target keys are stored as property names, translated from the selected
					// display names.
					ckTarget[i] = hashSourceData[listTargetCK.SelectedItems[i].ToString()].ToString();
					// Filled in with the property types during the scan of existing records and
					// then passed to SymExcelConverter, so sheet key values are converted to the
					// target types before they are compared.
					type[i] = null;
				}
			
				#region Finding PK duplicates and populating htdupCheck for selected datasource

				// Results of any earlier analysis are cleared, because Upload skips rows by these
				// lists.
				arrExcelDuplicates.Clear();
				arrDuplicates.Clear();
				htExcelDuplicates.Clear();

				//Loop for every source set selected
				for(int sourceNumber = 0; sourceNumber < arrTargetDataSource.Count; sourceNumber++)
				{
					CustomCollection collection = (CustomCollection)arrTargetDataSource[sourceNumber];
					// Sheet duplicates do not depend on the data source, so they are worked out
					// afresh for each one.
					arDupCheck.Clear();
					htExcelDuplicates.Clear();
					arrExcelDuplicates.Clear();
					PropertyInfo[] props = collection.ItemType.GetProperties();
					//Loop for every element in the source
					for(int i = 0; i < collection.Count; i++)
					{
						string destValue = "";//for single key
						for(int j = 0; j < listTargetCK.SelectedItems.Count; j++)
						{
							string destDataField = ckTarget[j];
							// Each key value is joined with a trailing "|"; for the values "A" and
							// 7 the key is "A|7|", and a null value adds just "|".
							object destData = ((BaseObject)collection[i]).GetType().GetProperty(ckTarget[j]).GetValue(collection[i],null);//to get source attribute value
							if(referencedColumns.ContainsKey(destDataField))
							{
								SymForeignKeyFieldAttribute foreignkeyAttr = (SymForeignKeyFieldAttribute)referencedColumns[destDataField];

								//Get Referenced Column
								object destCollection = BELLATORDataStore.GetDataStoreObjectCopy(foreignkeyAttr.CollectionType);

								string displayMember = foreignkeyAttr.DisplayMemeber;
								string valueMember = foreignkeyAttr.ValueMemeber;
								// A foreign-key property stores an id, but the sheet holds display
								// text, so the id is swapped for its display name before
								// comparing.
								destData = GetName(destCollection, displayMember, valueMember, destData);
							}
							if(destData != null) destValue = destValue + destData.ToString() + "|";
							else destValue +="|";
							type[j] = ((BaseObject)collection[i]).GetType().GetProperty(ckTarget[j]).PropertyType;
						}

						//Check for duplicates, takes In PK then Compares with existing PK
						object checkKey = destValue;//checkKey is key for maintaining uniqueness of PK in htdupCheck
						// Only the first existing record with a given key is kept; later records
						// with the same key are not recorded.
						if(checkKey != null && !htdupCheck.Contains(checkKey))//the element is added only if the current CK key does not exists.
						{
							//Special case but very much probable when importing to objects having ParentID and other Parent Field names
							//say for eg Region Import to a region Hierarchy instance
							//The problem here is first time only the region records should get picked for import and then after the region record
							//immediat to the RegionName the ParentID Field gets updated, as on any Region Record.
							//The updation triggers Hierarchy change.
							if(childField!=null)
							{
								object colCurrent = collection[i];
								string childValue =  colCurrent.GetType().GetProperty(childField).GetValue(colCurrent,null) == null 
									?"" : colCurrent.GetType().GetProperty(childField).GetValue(colCurrent,null).ToString();
								// When importing children, only records already under this parent
								// count as existing, so the same key under another parent is not
								// treated as a duplicate.
								if(childValue == parentID)
									htdupCheck.Add(checkKey, collection[i]);
							}
							else
							{
								htdupCheck.Add(checkKey, collection[i]);
							}
						}
					}//End For combobox excel column key for source set
					//Loop for excel records in the datasource for extraction of PK duplicates and making the CK collection for excelExcel selected columns check 
					//compare with source's PK/CK 
					for(int j = 0; j < excelTable.Rows.Count; j++)
					{
						Type[] destType = new Type[ckExcel.Length];
						string excelValue = "";
						bool isBlankKeysFound = false;
						//Preparing the Composite Key
						for(int i = 0; i < ckExcel.Length; i++)
						{
							destType[i] = excelTable.Columns[ckExcel[i]].DataType;
							// The sheet key is built with the same "|" layout as destValue, so the
							// two can be compared directly; a value that converts to null adds
							// nothing, not even the separator.
							excelValue += SymExcelConverter.Convert(destType[i], excelTable.Rows[j][ckExcel[i]],type[i] ) == null ? "" : SymExcelConverter.Convert(destType[i], excelTable.Rows[j][ckExcel[i]],type[i] ) +"|";
							object objCurExcelCol = excelTable.Rows[j][ckExcel[i]];
							// Rows with blank key cells are only logged; they still take part in
							// the checks below and can still be imported.
							if(objCurExcelCol == null || objCurExcelCol.ToString()=="")
								isBlankKeysFound = true;
						}
						//Log a message if Blank keys found
						if(isBlankKeysFound)
						{
							Logger.LogMessage(this.GetType(), "Blank key found for workbook: " + txtFile.Text + " Sheet: " + cmbSheets.SelectedText +" at Row: "+ j, Logger.Level.Debug);
						}

						bool isPKDuplicateExists = false;
						//Check for Duplicates in the source ie. PK/CK duplicates
						if(excelValue != null && htdupCheck.ContainsKey(excelValue))
						{
							arrDuplicates.Add(excelTable.Rows[j]);
							isPKDuplicateExists = true;
						}

						//Check for Excel dupicates ie. adding CKs from the coresponding CKs selected in the Excel
						//for CK checking
						string dupCheck = "";
						for(int i = 0; i < ckExcel.Length; i++)
						{
							// Sheet duplicates are found from the raw cell values, not converted
							// ones, so only identical cell content counts.
							dupCheck = dupCheck + excelTable.Rows[j][ckExcel[i]] + "|";
						}
						if(arDupCheck.Contains(dupCheck))
						{
							// htExcelDuplicates keeps the row index of the first occurrence, so
							// that row is reported together with every later repeat.
							int index = (int)htExcelDuplicates[dupCheck];
							//just adding the already existing first occurance 
							if(!arrExcelDuplicates.Contains(excelTable.Rows[index])) arrExcelDuplicates.Add(excelTable.Rows[index]);
							//add the black duplicate row
							arrExcelDuplicates.Add(excelTable.Rows[j]);
						}
						else
						{
							arDupCheck.Add(dupCheck);
							//Pushing the index 
							htExcelDuplicates.Add(dupCheck, j);
						}
					} ///end loop excel records

					//Display Number of duplicates in PopUp only if found and Displaying duplicates in the Log Window
					if(arrDuplicates.Count > 0)
					{
						string duplicates = "";
						if(ckExcel.Length == 1) 
							Logger.LogMessage("Primary Key Duplicates:-", Logger.Level.Debug);
						else 
							Logger.LogMessage("Composite Key Duplicates:-", Logger.Level.Debug);
						for(int i = 0; i < arrDuplicates.Count; i++)
						{
							duplicates = "";
							DataRow row = arrDuplicates[i] as DataRow;
							Object[] items = row.ItemArray;
							int cout = items.Length - 1;
							for(int j = 0; j <= cout; j++)
							{
								duplicates = duplicates + items[j].ToString() + "|";
							}
							Logger.LogMessage( duplicates, Logger.Level.Debug);
						}
						if(ckExcel.Length == 1) 
							BELLATORMessagBox.ShowMessage(this,"SID_PK_DUPLICATE","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Error);
						else 
							BELLATORMessagBox.ShowMessage(this,"SID_CK_DUPLICATE","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					if(arrExcelDuplicates.Count > 0)
					{
						string duplicates = "";
						Logger.LogMessage("Excel Duplicates:-", Logger.Level.Debug);
						for(int i = 0; i < arrExcelDuplicates.Count; i++)
						{
							duplicates = "";
							DataRow row = arrExcelDuplicates[i] as DataRow;
							Object[] items = row.ItemArray;
							int cout = items.Length - 1;
							for(int j = 0; j <= cout; j++)
							{
								duplicates = duplicates + items[j].ToString() + "|";
							}
							Logger.LogMessage( duplicates, Logger.Level.Debug);
						}
						BELLATORMessagBox.ShowMessage(this, "SID_EXCEL_DUPLICATE",
							"SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}

					//Show Analysis is done succesfully	
					if(arrDuplicates.Count == 0  & arrExcelDuplicates.Count == 0)
					{
						BELLATORMessagBox.ShowMessage(this, "SID__ANALYSIS_DONE",
							"SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
						Logger.LogMessage( "Analysis done successfully", Logger.Level.Debug);
					}

					//Allow Saving the records
					btnSave.Enabled = true;
					lblPKduplicates.Text = "PK Duplicates:" + arrDuplicates.Count.ToString();
					lblExcelDuplicates.Text = "Excel Duplicates:" + arrExcelDuplicates.Count.ToString();
				}//End - for extraction of PK duplicates and making the CK collection for excel

				#endregion

			}
			else
			{
				//If excel and tree panel PK selection of columns are not matched
				if(listSourceCK.Items.Count ==0 && listTargetCK.Items.Count == 0)
				{
					return;	
				}
				else if(listSourceCK.SelectedItems.Count ==0 && listTargetCK.SelectedItems.Count == 0)
					BELLATORMessagBox.ShowMessage("SID_SELECT_CK", "SID_LABEL",	MessageBoxButtons.OK, MessageBoxIcon.Error);		
				else
					BELLATORMessagBox.ShowMessage("SID_EXCELCK_TARGETCK_SELECTION", "SID_LABEL",	MessageBoxButtons.OK, MessageBoxIcon.Error);		
			}
		}
		#endregion

		#region SaveClick
		private void btnSave_Click(object sender, System.EventArgs e)
		{	
			// The grid is bound to _bellatorImports, so edits made to the mappings in the grid are read
			// here.
			BELLATORImportInfos bellatorBOs = _bellatorImports;

			//Loop for all the source instances done to make a multiple selection of objects possible in the Source Panel 
			for (int indexSource = 0; indexSource < arrTargetDataSource.Count; indexSource++)
			{
				CustomCollection colTarget = arrTargetDataSource[indexSource] as CustomCollection;					

				for(int colIndex = 0; colIndex < excelTable.Rows.Count; colIndex++)
				{
					bool logMsgSaveDatabase = false;
					int commonCount = 0;

					for(int i = 0; i < arrExcelDuplicates.Count; i++)
					{
						DataRow duprow = arrExcelDuplicates[i] as DataRow;
						commonCount = 0;
						for(int k = 0; k < ckExcel.Length; k++)
						{
							// A row is skipped when all its key cells equal those of a listed
							// duplicate. For sheet duplicates this includes the first occurrence,
							// so none of the repeated rows is imported.
							if(object.Equals(excelTable.Rows[colIndex][ckExcel[k]], duprow[ckExcel[k]]))
							{
								commonCount++;
							}
						}
						if(commonCount == ckExcel.Length)//count of CKs
						{
							logMsgSaveDatabase = true;
							break;
						}
					}
					commonCount = 0;
					for(int i = 0; i < arrDuplicates.Count; i++)
					{
						DataRow duprow = arrDuplicates[i] as DataRow;
						commonCount = 0;
						for(int k = 0; k < ckExcel.Length; k++)
						{
							if(object.Equals(excelTable.Rows[colIndex][ckExcel[k]], duprow[ckExcel[k]]))
							{
								commonCount++;
							}
						}
						if(commonCount == ckExcel.Length)//count of CKs
						{
							logMsgSaveDatabase = true;
							break;
						}
					}

					if(logMsgSaveDatabase)
					{
						continue;
					}


					// Each imported row becomes a new instance of the collection's item type, so
					// that type needs a public parameterless constructor.
					object newObject = Activator.CreateInstance(colTarget.ItemType);
					foreach(BELLATORImportInfo bellator in bellatorBOs) //From excel to target datasource
					{
						Type type = bellator.SourceColumnDataType; //From excel, data type
						
						//Check if the mandatory fields are selected
						if(mandatoryHash.Contains(bellator.SourceColumn.ToString()))
						{
							if(bellator.TargetProperty == "")
							{
								BELLATORMessagBox.ShowMessage("SID_MENDATORY_FIELDS", "SID_LABEL",MessageBoxButtons.OK, MessageBoxIcon.Error);
								// Returning here stops the import, but rows already added to the
								// collection on this click stay added.
								return;
							}
						}

						if(bellator.TargetProperty != ""  )
						{
							if(newObject.GetType().GetProperty(hashSourceData[bellator.TargetProperty].ToString())!=null)
							{
								Type column = newObject.GetType().GetProperty(hashSourceData[bellator.TargetProperty].ToString()).PropertyType;//for Example Type enum //Destination Type here
								//Cache in htMapping for saving it in map settings for the next time
								if(!htMapping.ContainsKey(bellator.SourceColumn))
									htMapping.Add(bellator.SourceColumn,bellator.TargetProperty);
								else
									htMapping[bellator.SourceColumn]=bellator.TargetProperty;

                                object excelColValue = SymExcelConverter.Convert(type, excelTable.Rows[colIndex][bellator.SourceColumn], column);// Type column is the only property need be supplied, bz we r  using DataColumnCollection cols = dataTable.Columns; so no need to get from meta data

								// DBNull cells are skipped, so the property keeps the value the
								// new object was constructed with.
								if(excelColValue!=System.DBNull.Value)
								{
									//Special case added for Meter Reading Import since ServiceRead object has MeterRead Association Object
									if(referencedColumns.ContainsKey(hashSourceData[bellator.TargetProperty].ToString()))
									{
										SymForeignKeyFieldAttribute foreignkeyAttr = (SymForeignKeyFieldAttribute)referencedColumns[hashSourceData[bellator.TargetProperty].ToString()];

										//Get Referenced Column
										object destCollection = BELLATORDataStore.GetDataStoreObjectCopy(foreignkeyAttr.CollectionType);

										string displayMember = foreignkeyAttr.DisplayMemeber;
										string valueMember = foreignkeyAttr.ValueMemeber;
										// Display text is swapped for the referenced id. When no
										// item has that text, null is assigned.
										excelColValue = GetValue(destCollection, displayMember, valueMember,excelColValue);
									}

									newObject.GetType().GetProperty(hashSourceData[bellator.TargetProperty].ToString()).SetValue(newObject,excelColValue,null); //array of objects for setting the type, excelColValue contains all excel col values in a row
								}	
								isTargetProperty = true;
							}
						}
					}//End For all the bellator Columns

					//If it IsAddingChildren, therefore Keep setting the Container ID of the Record
					if(childField != null)
						newObject.GetType().GetProperty(childField).SetValue(newObject, parentID,null);

					if(isTargetProperty)//if targetproperty exist then only save to DB
					{
						//Add the futher referenced column
						colTarget.Add(newObject);	
					}
					else
					{
						BELLATORMessagBox.ShowMessage("SID_SELECTTARGETPROPERTY", "SID_LABEL",MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}//End For all the rows in the excel
			}
			//end For each source

			//Show save complete message and disable save button
			BELLATORMessagBox.ShowMessage("SID_IMPORTCOMPLATE", "SID_LABEL",	MessageBoxButtons.OK, MessageBoxIcon.Information);

			// This flag allows the mapping to be written when the dialog closes.
			this.isSaved = true;
			btnSave.Enabled = false;
		}

		/// <summary>
		/// This method gets the Actual values based on display value
		/// </summary>
		/// <param name="collectionObj"></param>
		/// <param name="displayMember"></param>
		/// <param name="valueMember"></param>
		/// <param name="colValue"></param>
		/// <returns></returns>
		private object GetValue(object collectionObj, string displayMember, string valueMember, object colValue)
		{
			CustomCollection sourceCol = collectionObj as CustomCollection;
			
			// Lookup by display text: the first item whose display value has the same string form
			// wins, and null is returned when none does.
			IEnumerator itemsEnum = sourceCol.GetEnumerator();

			while(itemsEnum.MoveNext())
			{
				BaseObject obj = itemsEnum.Current as BaseObject;
				object sourceVal = obj.GetType().GetProperty(displayMember).GetValue(obj,null);
				if(sourceVal != null)
				{
					string sourceStrVal = sourceVal.ToString();

					if(sourceStrVal == colValue.ToString())
					{
						//Found the display name then get the Actual Value for the Lookup Text
						return obj.GetType().GetProperty(valueMember).GetValue(obj,null);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// This method gets Display name based on the actual value
		/// </summary>
		/// <param name="collectionObj"></param>
		/// <param name="displayMember"></param>
		/// <param name="valueMember"></param>
		/// <param name="colValue"></param>
		/// <returns></returns>
		private object GetName(object collectionObj, string displayMember, string valueMember, object colValue)
		{
			CustomCollection sourceCol = collectionObj as CustomCollection;
			
			// Reverse lookup by id: the first item whose id has the same string form gives its
			// display value, and null is returned when none does.
			IEnumerator itemsEnum = sourceCol.GetEnumerator();

			while(itemsEnum.MoveNext())
			{
				BaseObject obj = itemsEnum.Current as BaseObject;
				object iDVal = obj.GetType().GetProperty(valueMember).GetValue(obj,null);
				if(iDVal != null)
				{
					string id = iDVal.ToString();

					if(colValue != null && id == colValue.ToString())
					{
						//Found the actual value then get the Display Name for it
						return obj.GetType().GetProperty(displayMember).GetValue(obj,null);
					}
				}
			}
			return null;
		}
		#endregion

		#region CloseClick
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			//Store the Mapping Info in the config file
			SaveMapSettings();
			Close();
		}
		#endregion

		#region SheetChange

		private void cmbSheets_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cmbSheets.SelectedItem == null) return;
			// The sheet name is passed without the workbook path.
			excelTable = ExcelUtils.GetTable(cmbSheets.SelectedItem.ToString());
			if(excelTable!=null) 
			{
				BindToGrid(excelTable);
			}
		}
		#endregion

		/// <summary>
		/// Handles the cell style query of the mapping grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gridGroupingControlExcelFields_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{

		}

		/// <summary>
		///  If the Source selection changes this method is called
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listSourceCK_SelectedValueChanged(object sender, System.EventArgs e)
		{

			// Changing the key columns invalidates the analysis, so Upload must wait until Analyse
			// is run again.
			btnSave.Enabled = false;
		}

		/// <summary>
		/// If the Target selection changes this method is called
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listTargetCK_SelectedValueChanged(object sender, System.EventArgs e)
		{
			btnSave.Enabled = false;
		}		

		/// <summary>
		/// If the Sheet selection is changed this method is called
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbSheets_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// A different sheet needs a new analysis before Upload is allowed.
			btnSave.Enabled = false;
		}
		/// <summary>
		/// This method gets called if the excel field is not selected also even though the target field is mandatory,
		/// It automatically selects the vacant mendatory field
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listTargetCK_Click(object sender, System.EventArgs e)
		{
			ListBox lb = sender as ListBox;
			// Every mandatory item that was deselected is selected again, so mandatory fields
			// always stay key columns.
			for(int i = 0; i < lb.Items.Count; i++)
			{
				if(!lb.GetSelected(i))
				{
					if(mandatoryHash.Contains(lb.Items[i].ToString()))
					{
						listTargetCK.SetSelected(i,true);
					}
				}
			}
			
		}

		/// <summary>
		/// This method gets called if the target field is not selected also even though the excel field is mandatory,
		/// It automatically selects the vacant mendatory field
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listSourceCK_Click(object sender, System.EventArgs e)
		{
			ListBox lb = sender as ListBox;

			// Same rule for sheet columns named like a mandatory field.
			for(int i = 0; i < lb.Items.Count; i++)
			{
				if(!lb.GetSelected(i))
				{
					if(mandatoryHash.Contains(lb.Items[i].ToString()))
					{
						listSourceCK.SetSelected(i,true);
					}
				}
			}
		}	
	}
}
