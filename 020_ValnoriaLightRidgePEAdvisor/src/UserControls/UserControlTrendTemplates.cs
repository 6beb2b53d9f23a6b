using System;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Valnoria.Utils.HeaderDispatcher;
using System.Windows.Forms;
using System.Drawing;
using System.Text;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// User control for creating, editing and deleting trend templates.
	/// </summary>
	public class UserControlTrendTemplates : System.Windows.Forms.UserControl
		, ILRRUIContainer
	{
		private System.Windows.Forms.Label labelCreatedTemplateName;
		private System.Windows.Forms.ComboBox comboBoxCreatedTemplates;
		private System.Windows.Forms.Label labelTemplateName;
		private System.Windows.Forms.TextBox textBoxTemplateName;
		private System.Windows.Forms.Label labelNoOfRows;
		private System.Windows.Forms.ComboBox comboBoxNoOfRows;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.CheckBox checkBoxSameGraph;
		private System.Windows.Forms.CheckBox checkBoxXY;
		private System.Windows.Forms.Button buttonDelete;
		private BELLATORApp _bellatorApp;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Collections.Hashtable _htTemplatesRows = new System.Collections.Hashtable();
		private bool _toSave = false;		
		private bool _isIndexChanged = false;

		public UserControlTrendTemplates()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// The host application object is read from AppDomain data; every database call in this
			// control goes through it, so it must be set before the control is created.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			//event handlers
			comboBoxCreatedTemplates.SelectedIndexChanged +=new EventHandler(comboBoxCreatedTemplates_SelectedIndexChanged);
			textBoxTemplateName.TextChanged +=new EventHandler(textBoxTemplateName_TextChanged);

			//setting delete button values
			buttonDelete.Text = BELLATORHeaderText.GetHeaderString(buttonDelete.Text);
			// Resolves label and check box text from their Tag keys, such as TEMPLATE_NAME,
			// through the localization helper.
			InternationalizationUtils.GetControlText(this, null);
		}

		private void textBoxTemplateName_TextChanged(object sender, EventArgs e)
		{
			_toSave = true;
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelCreatedTemplateName = new System.Windows.Forms.Label();
			this.comboBoxCreatedTemplates = new System.Windows.Forms.ComboBox();
			this.labelTemplateName = new System.Windows.Forms.Label();
			this.textBoxTemplateName = new System.Windows.Forms.TextBox();
			this.labelNoOfRows = new System.Windows.Forms.Label();
			this.comboBoxNoOfRows = new System.Windows.Forms.ComboBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel2 = new System.Windows.Forms.Panel();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.checkBoxXY = new System.Windows.Forms.CheckBox();
			this.checkBoxSameGraph = new System.Windows.Forms.CheckBox();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelCreatedTemplateName
			// 
			this.labelCreatedTemplateName.AutoSize = true;
			this.labelCreatedTemplateName.Location = new System.Drawing.Point(16, 16);
			this.labelCreatedTemplateName.Name = "labelCreatedTemplateName";
			this.labelCreatedTemplateName.Size = new System.Drawing.Size(0, 13);
			this.labelCreatedTemplateName.TabIndex = 0;
			this.labelCreatedTemplateName.Tag = "CREATED_TEMPLATES";
			// 
			// comboBoxCreatedTemplates
			// 
			this.comboBoxCreatedTemplates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCreatedTemplates.Location = new System.Drawing.Point(19, 32);
			this.comboBoxCreatedTemplates.Name = "comboBoxCreatedTemplates";
			this.comboBoxCreatedTemplates.Size = new System.Drawing.Size(256, 21);
			this.comboBoxCreatedTemplates.TabIndex = 1;
			// 
			// labelTemplateName
			// 
			this.labelTemplateName.AutoSize = true;
			this.labelTemplateName.Location = new System.Drawing.Point(16, 64);
			this.labelTemplateName.Name = "labelTemplateName";
			this.labelTemplateName.Size = new System.Drawing.Size(0, 13);
			this.labelTemplateName.TabIndex = 2;
			this.labelTemplateName.Tag = "TEMPLATE_NAME";
			// 
			// textBoxTemplateName
			// 
			this.textBoxTemplateName.Location = new System.Drawing.Point(19, 86);
			this.textBoxTemplateName.Name = "textBoxTemplateName";
			this.textBoxTemplateName.Size = new System.Drawing.Size(256, 20);
			this.textBoxTemplateName.TabIndex = 3;
			// 
			// labelNoOfRows
			// 
			this.labelNoOfRows.AutoSize = true;
			this.labelNoOfRows.Location = new System.Drawing.Point(16, 112);
			this.labelNoOfRows.Name = "labelNoOfRows";
			this.labelNoOfRows.Size = new System.Drawing.Size(0, 13);
			this.labelNoOfRows.TabIndex = 4;
			this.labelNoOfRows.Tag = "NO_OF_ROWS";
			// 
			// comboBoxNoOfRows
			// 
			this.comboBoxNoOfRows.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxNoOfRows.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
			this.comboBoxNoOfRows.Location = new System.Drawing.Point(19, 138);
			this.comboBoxNoOfRows.Name = "comboBoxNoOfRows";
			this.comboBoxNoOfRows.Size = new System.Drawing.Size(40, 21);
			this.comboBoxNoOfRows.TabIndex = 5;
			this.comboBoxNoOfRows.SelectionChangeCommitted += new System.EventHandler(this.comboBoxNoOfRows_SelectionChangeCommitted);
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.Controls.Add(this.splitter1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 184);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(616, 424);
			this.panel1.TabIndex = 6;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(616, 3);
			this.splitter1.TabIndex = 0;
			this.splitter1.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.buttonDelete);
			this.panel2.Controls.Add(this.checkBoxXY);
			this.panel2.Controls.Add(this.checkBoxSameGraph);
			this.panel2.Controls.Add(this.comboBoxCreatedTemplates);
			this.panel2.Controls.Add(this.labelNoOfRows);
			this.panel2.Controls.Add(this.comboBoxNoOfRows);
			this.panel2.Controls.Add(this.labelCreatedTemplateName);
			this.panel2.Controls.Add(this.labelTemplateName);
			this.panel2.Controls.Add(this.textBoxTemplateName);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(616, 184);
			this.panel2.TabIndex = 7;
			// 
			// buttonDelete
			// 
			this.buttonDelete.AutoSize = true;
			this.buttonDelete.Location = new System.Drawing.Point(300, 30);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(83, 23);
			this.buttonDelete.TabIndex = 8;
			this.buttonDelete.Text = "SID_DELETE";
			this.buttonDelete.UseVisualStyleBackColor = true;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// checkBoxXY
			// 
			this.checkBoxXY.AutoSize = true;
			this.checkBoxXY.Location = new System.Drawing.Point(92, 161);
			this.checkBoxXY.Name = "checkBoxXY";
			this.checkBoxXY.Size = new System.Drawing.Size(15, 14);
			this.checkBoxXY.TabIndex = 7;
			this.checkBoxXY.Tag = "XY_GRAPH";
			this.checkBoxXY.UseVisualStyleBackColor = true;
			this.checkBoxXY.CheckedChanged += new System.EventHandler(this.checkBoxXY_CheckedChanged);
			// 
			// checkBoxSameGraph
			// 
			this.checkBoxSameGraph.AutoSize = true;
			this.checkBoxSameGraph.Location = new System.Drawing.Point(92, 140);
			this.checkBoxSameGraph.Name = "checkBoxSameGraph";
			this.checkBoxSameGraph.Size = new System.Drawing.Size(15, 14);
			this.checkBoxSameGraph.TabIndex = 6;
			this.checkBoxSameGraph.Tag = "SHOW_IN_SAME_GRAPH";
			this.checkBoxSameGraph.UseVisualStyleBackColor = true;
			this.checkBoxSameGraph.CheckedChanged += new System.EventHandler(this.checkBoxSameGraph_CheckedChanged);
			// 
			// UserControlTrendTemplates
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Name = "UserControlTrendTemplates";
			this.Size = new System.Drawing.Size(616, 608);
			this.Load += new System.EventHandler(this.UserControlTrendTemplates_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void UserControlTrendTemplates_Load(object sender, System.EventArgs e)
		{
			// The designer already adds "1" to "4"; they are cleared and re-added so SelectedIndex
			// + 1 always equals the row count.
			comboBoxNoOfRows.Items.Clear();
			for(int rowCount = 1; rowCount <= 4; rowCount++)
			{
				comboBoxNoOfRows.Items.Add(rowCount.ToString());
			}
			comboBoxNoOfRows.SelectedIndex = 0;
			//by Default we have one row added
			//adding 1st row
			UserControlTrendTemplateRows row = new UserControlTrendTemplateRows();
			// Key 1 matches the 1-based keys used by Save and the rebuild paths.
			_htTemplatesRows.Add(1, row);
			row.checkBoxLog.CheckedChanged +=new System.EventHandler(checkBoxLog_CheckedChanged);
			row.labelSeriesColor.BackColorChanged+=new EventHandler(this.labelSeriesColor_BackColorChanged);
			row.labelSymbolColor.BackColorChanged+=new EventHandler(this.labelSeriesColor_BackColorChanged);
			
			row.Dock = DockStyle.Top;
			row.labelID.Text = BELLATORHeaderText.GetHeaderString("SID_ROW") + " 1:"; 
			panel1.Controls.Add(row);

			//header for options
			UserControlTrendOptionsRowsHeaders headers = new UserControlTrendOptionsRowsHeaders();
			headers.Dock = DockStyle.Top;
			panel1.Controls.Add(headers);

			//fill the combobox with existing templates
			BELLATORTrendTemplates trendTemplates = new BELLATORTrendTemplates();
			// Only template names are kept in the combo; each selection re-reads the full record
			// from the database by name.
			_bellatorApp.DBManagerObj.PopulateCollection(trendTemplates);
			foreach(BELLATORTrendTemplate trendTemplate in trendTemplates)
			{
				comboBoxCreatedTemplates.Items.Add(trendTemplate.Name);
			}
		}

		private void comboBoxNoOfRows_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// Row-count changes mark the template dirty only after a template has been picked at
			// least once; before that, a bare count change alone does not enable Save.
			if(_isIndexChanged)
				_toSave = true;

			int selectedRows = comboBoxNoOfRows.SelectedIndex + 1;
			// Every change rebuilds all rows from defaults, so settings already entered in
			// existing rows are discarded, not carried over.
			_htTemplatesRows.Clear();
			//add the no of requierd rows;
			for(int rowCount = 1; rowCount <= selectedRows; rowCount++)
			{
				UserControlTrendTemplateRows row = new UserControlTrendTemplateRows();
				_htTemplatesRows.Add(rowCount, row);
                row.checkBoxLog.CheckedChanged += new System.EventHandler(checkBoxLog_CheckedChanged);
			    row.labelSeriesColor.BackColorChanged+=new EventHandler(this.labelSeriesColor_BackColorChanged);
				row.labelSymbolColor.BackColorChanged+=new EventHandler(this.labelSeriesColor_BackColorChanged);

			    row.Dock = DockStyle.Top;
				row.labelID.Text = BELLATORHeaderText.GetHeaderString("SID_ROW") + " " + rowCount + ":"; 
			}
			// Clearing the panel also removes splitter1, which is not added back.
			panel1.Controls.Clear();
			//add the rows to the panel
			for(int rowCount = selectedRows; rowCount >= 1; rowCount--)
			{
				// Added in reverse so Top docking shows row 1 nearest the header, as in the
				// loaded-template path.
				panel1.Controls.Add(_htTemplatesRows[rowCount] as System.Windows.Forms.Control);
			}
			//header for options
			UserControlTrendOptionsRowsHeaders headers = new UserControlTrendOptionsRowsHeaders();
			headers.Dock = DockStyle.Top;
			panel1.Controls.Add(headers);
		}

		#region PopupListing
		/// <summary>
		/// Moving cursor one col position to left
		/// </summary>
		public void LeftColMovement()
		{
		}
		
		/// <summary>
		/// Clear all sorting done on Grid
		/// </summary>
		public void ClearSort()
		{
		}
		
		/// <summary>
		/// Moving to a relationship level to right.For Drill-down reports only
		/// </summary>				
		public void RightLevel()
		{
		}
		
		/// <summary>
		/// Moving to relationship level to above.For Drill-down reports only
		/// </summary>				
		public void UpLevel()
		{
		}
		
		///<summary>
		/// To specify whether ILRRUIContainer client supports import to excel 
		/// </summary>
		/// <returns></returns>				
		public bool SupportsImportToExcel()
		{
			return false;
		}

		///<summary>
		/// To specify whether ILRRUIContainer client supports Level 
		/// </summary>
		/// <returns></returns>				
		public bool SupportsLevel()
		{
			return false;
		}

		///<summary>
		/// To specify whether ILRRUIContainer client performs Dirty Check before Refresh 
		/// </summary>
		/// <returns></returns>				
		public bool PerformDirtyChk
		{
			get{return false;}
		}

		///<summary>
		/// To specify whether ILRRUIContainer client supports Refresh 
		/// </summary>
		/// <returns></returns>		
		public bool SupportsRefresh()
		{
			return false;
		}
		
		/// <summary>
		/// This method is invoked on Client on the Click of Undo.
        /// <para>This method is invoked on the BELLATOR Application on the Click of Undo in the Client Application.</para>
		/// </summary>
		public void Undo()
		{
		}
		
		/// <summary>
		/// To specify whether ILRRUIContainer client supports Copy
		/// </summary>
		/// <returns></returns>				
		public bool SupportsCopy()
		{
			return false;
		}
		
		/// <summary>
		/// This method is invoked on Client on the Click of Selection Paste.
        /// <para>This method is invoked on the BELLATOR Application on the Click of Selection Paste in the Client Application.</para>
		/// </summary>
		public void SelectionPaste()
		{
		}
		/// <summary>
		/// This property is used to get or set the TabPage being used by the client window.
        /// <para>This property is very useful for Client Windows that allow the hosting of multiple Client Windows in a Common TabControl or TabPage.</para>
		/// </summary>
		/// <remarks>This property could be null if the client window is not hosted in a TabPage.</remarks>
		public System.Windows.Forms.TabPage ParentTabPage
		{
			get{return null;}
			set{}
		}
		/// <summary>
		/// This method is invoked on the Click of Page Setup
        /// <para>This method is invoked on the BELLATOR Application on the Click of Page Setup in the Client Application.</para>
		/// </summary>
		public void PageSetup()
		{
		}
		/// <summary>
		/// This method is invoked on the click of Open Query Button on the Client Application.
        /// <para>This method is invoked on the BELLATOR Application on the Click of Open Query in the Client Application.</para>
		/// </summary>
		public void OpenQuery()
		{
		}
		/// <summary>
		/// This method is invoked on the Click of Copy
        /// <para>This method is invoked on the BELLATOR Application on the Click of Copy in the Client Application.</para>
		/// </summary>
		public void Copy()
		{
		}
		/// <summary>
		/// This method allows a client winfow to add rows.
		/// </summary>
		/// <returns>Client Windows that allow the adding of rows should implement this method to return true</returns>
		public bool SupportsInsertNewRows()
		{
			return false;
		}

		/// <summary>
		/// To specify whether ILRRUIContainer client supports Page Setup
		/// </summary>
		/// <returns></returns>
		public bool SupportsPageSetup()
		{
			return false;
		}

		/// <summary>
		/// This method is invoked on the Click of Show Property List
		/// </summary>
		public void ShowPropertyList()
		{
		}

		/// <summary>
		/// To specify whether ILRRUIContainer client supports Composite View
		/// </summary>
		/// <returns></returns>
		public bool SupportsCompositeView()
		{
			return false;
		}

		/// <summary>
		/// To specify whether ILRRUIContainer client supports Clear Sort
		/// </summary>
		/// <returns></returns>
		public bool SupportsClearSort()
		{
			return false;
		}

		/// <summary>
		/// Moving cursor one col position to right
		/// </summary>
		public void RightColMovement()
		{
		}

		/// <summary>
		/// Moving to a relationship level to left.For Drill-down reports only
		/// </summary>
		public void LeftLevel()
		{
		}

		/// <summary>
		/// To specify whether ILRRUIContainer client supports Clear Filter
		/// </summary>
		/// <returns></returns>
		public bool SupportsClearFilter()
		{
			return false;
		}

		/// <summary>
		/// To specify whether ILRRUIContainer client supports Delete
		/// </summary>
		/// <returns></returns>
		public bool SupportsDelete()
		{
			return false;
		}

		/// <summary>
		/// This method is invoked on the Click of Print Preview
		/// </summary>
		public void PrintPreview()
		{
		}

		/// <summary>
		/// To specify whether ILRRUIContainer client supports Results Filter
		/// </summary>
		/// <returns></returns>
		public bool SupportsResultsFilter()
		{
			return false;
		}

		/// <summary>
		/// To specify whether ILRRUIContainer client supports Paste
		/// </summary>
		/// <returns></returns>
		public bool SupportsPaste()
		{
			return false;
		}

		/// <summary>
		/// This method is invoked on the Click of Print
		/// </summary>
		public void Print()
		{
		}

		/// <summary>
		/// To specify whether ILRRUIContainer client supports Arrange Columns
		/// </summary>
		/// <returns></returns>
		public bool SupportsArrangeColumns()
		{
			return false;
		}

		/// <summary>
		/// To specify whether ILRRUIContainer client supports Print
		/// </summary>
		/// <returns></returns>
		public bool SupportsPrint()
		{
			return false;
		}

		/// <summary>
		/// This method is invoked on the Click of Open View
		/// </summary>
		public void OpenView()
		{
		}

		/// <summary>
		/// This method is invoked on the Click of Transpose View
		/// </summary>
		public void TransposeView()
		{
		}

		/// <summary>
		/// This method is invoked on the Click of Arrange Columns
		/// </summary>
		public void ArrangeColumns()
		{
		}

		/// <summary>
		/// This method is invoked on the Click of Export
		/// </summary>
		public void Export()
		{
		}

		/// <summary>
		/// To specify whether ILRRUIContainer client supports Master Properties Copy
		/// </summary>
		/// <returns></returns>
		public bool SupportsMasterPropertiesCopy()
		{
			return false;
		}

		/// <summary>
		/// This method is invoked on the Click of Show Component List
		/// </summary>
		public void ShowComponentList()
		{
		}

		/// <summary>
		/// Clear all filtering done on Grid
		/// </summary>
		public void ClearFilter()
		{
		}

		/// <summary>
		/// This method is invoked on the Click of Open Composite View
		/// </summary>
		public void OpenCompositeView()
		{
		}

		/// <summary>
		/// This method is invoked on the Click of Delete
		/// </summary>
		public void Delete()
		{
		}

		/// <summary>
		/// To specify whether ILRRUIContainer client supports Undo
		/// </summary>
		/// <returns></returns>
		public bool SupportsUndo()
		{
			return false;
		}

		/// <summary>
		/// To specify whether ILRRUIContainer client supports Export
		/// </summary>
		/// <returns></returns>
		public bool SupportsExport()
		{
			return false;
		}

		/// <summary>
		/// This method is invoked on the Click of Copy UOM Types
		/// </summary>
		public void CopyUOMTypes()
		{
		}

		/// <summary>
		/// This method is invoked on the Click of Import To Excel
		/// </summary>
		public void ImportToExcel()
		{
		}

		/// <summary>
		/// This method is invoked on the Click of Refresh
		/// </summary>
		public new void Refresh()
		{
		}

		/// <summary>
		/// To specify whether ILRRUIContainer client supports Selection Paste
		/// </summary>
		/// <returns></returns>
		public bool SupportsSelectionPaste()
		{
			return false;
		}

		/// <summary>
		/// Moving to relationship level to below.For Drill-down reports only
		/// </summary>
		public void DownLevel()
		{
		}

		/// <summary>
		/// This method is invoked on the Click of Paste
		/// </summary>
		public void Paste()
		{
		}

		/// <summary>
		/// To specify whether ILRRUIContainer client supports Save
		/// </summary>
		/// <returns></returns>
		public bool SupportsSave()
		{
			return true;
		}
		
		/// <summary>
		/// This method is invoked on the Click of Insert New Rows
		/// </summary>
		public void InsertNewRows()
		{
		}

		/// <summary>
		/// This method is invoked on the Click of Copy Master Properties
		/// </summary>
		public void CopyMasterProperties()
		{
		}
		
		/// <summary>
		/// This method is invoked on the Click of Save
        /// <para>This method is invoked on the BELLATOR Application on the Click of Save in the Client Application.</para>
		/// </summary>
		public void Save()
		{
            // Nothing is written unless a tracked edit has set _toSave; loading a template clears
            // it, so re-saving an unchanged template is a no-op.
            if(_toSave)
            {
                try
                {
                    if (textBoxTemplateName.Text == "")
                    {
                        MessageBox.Show(this, BELLATORHeaderText.GetHeaderString("TEMPLATE_NAME_BLANK_ERROR"));
                        return;
                    }
                    bool templateExists = false;
                    BELLATORTrendTemplate template = new BELLATORTrendTemplate();
                    DialogResult dlgResult = DialogResult.Yes;
                    // Name matching is against the combo items loaded at start-up plus names saved
                    // in this session, so it is exact and case-sensitive as the list holds them.
                    if (comboBoxCreatedTemplates.Items.Contains(textBoxTemplateName.Text))
                    {
                        dlgResult = MessageBox.Show(this, BELLATORHeaderText.GetHeaderString("TEMPLATE_EXISTS_ERROR"), "Warning", MessageBoxButtons.YesNo);
                        templateExists = true;
                    }
                    if (dlgResult == DialogResult.Yes)
                    {
                        // The flag is cleared before the database work and set again by the catch
                        // below on failure; the No answer keeps it
                        // set so a later Save asks again.
                        _toSave = false;
                        if (templateExists)
                        {
                            // An existing template is read back first so the delete below targets
                            // the stored record; single quotes are doubled so a name such as
                            // O'Neil stays inside the SQL literal.
                            _bellatorApp.DBManagerObj.PopulateObject(template, typeof(BELLATORTrendTemplate), " where Name='" + textBoxTemplateName.Text.Replace("'", "''") + "'");
                        }
                        int totalRows = comboBoxNoOfRows.SelectedIndex + 1;
                        TemplateRows templateRows = new TemplateRows();
                        templateRows.TrendSettings = new TrendSetting[totalRows];
                        templateRows.SingleGraph = checkBoxSameGraph.Checked;
                        templateRows.IsXYGraph = checkBoxXY.Checked;
                        for (int rowCount = 0; rowCount < totalRows; rowCount++)
                        {
                            // SchemeName is the 1-based row number as text, so rows are stored as
                            // "1", "2", "3" in display order.
                            TrendSetting trendSetting = templateRows.TrendSettings[rowCount] = new TrendSetting();
                            trendSetting.SchemeName = (rowCount + 1).ToString();
                            // The hashtable is keyed 1..N, so index rowCount + 1 maps the 0-based
                            // array slot to its row; every key up to totalRows must exist or row
                            // is null here.
                            UserControlTrendTemplateRows row = _htTemplatesRows[rowCount + 1] as UserControlTrendTemplateRows;
                            // Colours are stored as the signed decimal text of ToArgb, e.g. opaque
                            // red 0xFFFF0000 becomes "-65536"; loading reverses this with
                            // int.Parse and Color.FromArgb.
                            trendSetting.SeriesInteriorColor = row.labelSeriesColor.BackColor.ToArgb().ToString();
                            // SelectedItem is dereferenced directly, so a row with no series style
                            // or symbol shape chosen throws and the save is abandoned and reported
                            // by the catch.
                            trendSetting.SeriesType = row.comboBoxSeriesStyle.SelectedItem.ToString();
                            trendSetting.SymbolColor = row.labelSymbolColor.BackColor.ToArgb().ToString();
                            trendSetting.SymbolShape = row.comboBoxSymbolShape.SelectedItem.ToString();
                            trendSetting.IsXLog = row.checkBoxLog.Checked;
                        }

                        template.Name = textBoxTemplateName.Text;
                        template.NoOfRows = totalRows;
                        MemoryStream rowsInfostream = new MemoryStream();
                        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(TemplateRows));
                        XmlTextWriter xWriter = new XmlTextWriter(rowsInfostream, Encoding.UTF8);
                        serializer.Serialize(xWriter, templateRows);

                        // BaseStream is the same MemoryStream passed to the writer; the writer is
                        // not flushed or closed here, so the bytes taken come from what the
                        // serializer has already pushed to the stream.
                        rowsInfostream = (MemoryStream)xWriter.BaseStream;
                        byte[] data = rowsInfostream.ToArray();
                        template.RowsInfo = data;
                        if (templateExists)
                        {
                            // Overwrite is done as delete then insert of the same object,
                            // resetting ObjectState to None between the two commits so the second
                            // commit is not another delete.
                            template.ObjectState = Globals.Enums.DBOperation.Delete;
                            _bellatorApp.DBManagerObj.CommitObject(template);
                            template.ObjectState = Globals.Enums.DBOperation.None;
                        }
                        _bellatorApp.DBManagerObj.CommitObject(template);
                        if (!templateExists)
                            comboBoxCreatedTemplates.Items.Add(textBoxTemplateName.Text);

                        // Sets a shared flag on OptionsUserControl to report that a save happened.
                        OptionsUserControl.saved = true;
                    }
                }
                catch (Exception ex)
                {
                    _toSave = true;
                    MessageBox.Show(this, ex.Message);
                }
            }
		}

		private void labelSeriesColor_BackColorChanged(object sender, EventArgs e)
		{
			_toSave = true;
		}
		/// <summary>
		/// This property is used to get or set the TabControl that hosts the Client Window.
        /// <para>This property is very useful for Client Windows that require the TabControl to be toggled dynamically.</para>
		/// </summary>
		/// <remarks>This property could be null if the client window is not hosted in a TabControlal.</remarks>
		public System.Windows.Forms.TabControl ParentTabControl
		{
			get{return null;}
			set{}
		}

		/// <summary>
		/// To specify whether ILRRUIContainer client supports CopyUOMTypes
		/// </summary>
		/// <returns></returns>				
		public bool SupportsCopyUOMTypes()
		{
			return false;
		}
		#endregion

		#region private methods
		private void comboBoxCreatedTemplates_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(!_isIndexChanged)
				_isIndexChanged = true;
			if(comboBoxCreatedTemplates.SelectedItem == null)
				return;
			string templateName = comboBoxCreatedTemplates.SelectedItem.ToString();
			BELLATORTrendTemplate template = new BELLATORTrendTemplate();
			
			_bellatorApp.DBManagerObj.PopulateObject(template,typeof(BELLATORTrendTemplate)," where Name='" + templateName.Replace("'", "''") + "'");
			// PopulateObject fills the instance passed in, so template is never null here; a name
			// not found is detected instead by NoOfRows staying 0.
			if(template!=null)
			{
				if(template.NoOfRows != 0)
				{
					//put the name
					textBoxTemplateName.Text = templateName;
					//put the no of rows
					comboBoxNoOfRows.SelectedIndex = template.NoOfRows - 1;
					MemoryStream mstream = new MemoryStream(template.RowsInfo);
					XmlSerializer deserializer = new XmlSerializer(typeof(TemplateRows));
					// TrendSettings must hold at least NoOfRows entries or the loop below throws;
					// nothing here catches that.
					TemplateRows templateRows = deserializer.Deserialize(mstream) as TemplateRows;
					mstream.Close();

					checkBoxSameGraph.Checked = templateRows.SingleGraph;
					checkBoxXY.Checked = templateRows.IsXYGraph;
                    
					_htTemplatesRows.Clear();
					for(int rowCount = 0;rowCount < template.NoOfRows; rowCount++)
					{
						TrendSetting trendSetting = templateRows.TrendSettings[rowCount];
						//add the required row in the hashtable
						UserControlTrendTemplateRows row = new UserControlTrendTemplateRows();
						// Unlike the other builders this label is the literal "Row " rather than
						// the localized SID_ROW text.
						row.labelID.Text = "Row " + (rowCount + 1).ToString() + ":"; 
                        row.checkBoxLog.Checked = trendSetting.IsXLog;
						// A colour string that does not parse leaves the row's default colour in
						// place.
						try
						{
							row.labelSeriesColor.BackColor = Color.FromArgb(int.Parse(trendSetting.SeriesInteriorColor));
						}
						catch
						{
							//do nothing
						}
						// SelectItem sets index -1 when the stored text is not in the list,
						// leaving the combo empty, which makes a later Save fail on SelectedItem.
						SelectItem(row.comboBoxSeriesStyle, trendSetting.SeriesType.ToString());
						try
						{
							row.labelSymbolColor.BackColor = Color.FromArgb(int.Parse(trendSetting.SymbolColor));
						}
						catch
						{
						}
						SelectItem(row.comboBoxSymbolShape, trendSetting.SymbolShape.ToString());

                        // Handlers are attached only after the stored values are applied, so
                        // filling the row does not mark the template dirty.
                        row.checkBoxLog.CheckedChanged += new System.EventHandler(checkBoxLog_CheckedChanged);
						row.labelSeriesColor.BackColorChanged+=new EventHandler(this.labelSeriesColor_BackColorChanged);
						row.labelSymbolColor.BackColorChanged+=new EventHandler(this.labelSeriesColor_BackColorChanged);
						// Only rows built from a loaded template raise the dirty flag on style and
						// shape changes; rows from the row-count combo or Load do not hook these
						// events.
						row.comboBoxSeriesStyle.SelectedIndexChanged+=new EventHandler(comboBoxSeriesStyle_SelectedIndexChanged);
						row.comboBoxSymbolShape.SelectedIndexChanged+=new EventHandler(comboBoxSeriesStyle_SelectedIndexChanged);
						row.Dock = DockStyle.Top;
						_htTemplatesRows.Add(rowCount + 1,row);
                    }
					// Controls docked Top stack in reverse order of adding, so rows are added last
					// to first and the header last, giving header, row 1, row 2 from the top.
					panel1.Controls.Clear();
					//add the rows to the panel
					for(int rowCount = template.NoOfRows;rowCount >= 1; rowCount --)
					{
						panel1.Controls.Add(_htTemplatesRows[rowCount] as System.Windows.Forms.Control);
					}
					//header for options
					UserControlTrendOptionsRowsHeaders headers = new UserControlTrendOptionsRowsHeaders();
					headers.Dock = DockStyle.Top;
					panel1.Controls.Add(headers);
				}
			}
			// A freshly loaded template counts as unchanged; this also undoes the TextChanged and
			// CheckedChanged flags raised while filling the controls.
			_toSave = false;
		}

		private void comboBoxSeriesStyle_SelectedIndexChanged(object sender, EventArgs e)
		{
			_toSave = true;
		}

		private void checkBoxLog_CheckedChanged(object sender, System.EventArgs e)
		{
			_toSave = true;
		}

		public static void SelectItem(ComboBox combo, string item)
		{
			// IndexOf returns -1 when the item is absent, which clears the selection rather than
			// throwing.
			combo.SelectedIndex = combo.Items.IndexOf(item);
		}

		#endregion

		private void checkBoxXY_CheckedChanged(object sender, System.EventArgs e)
		{
			// X-Y and same-graph exclude each other by disabling the other box, not by unchecking
			// it, so a loaded template with both set keeps both ticked.
			if(checkBoxXY.Checked)
			{
				checkBoxSameGraph.Enabled = false;
				// X-Y mode forces one row; setting SelectedIndex from code raises no
				// SelectionChangeCommitted, so the handler is called directly with null arguments,
				// which it does not use.
				comboBoxNoOfRows.SelectedIndex = 0;
				comboBoxNoOfRows_SelectionChangeCommitted(null,null);
				comboBoxNoOfRows.Enabled = false; 
			}
			else
			{
				checkBoxSameGraph.Enabled = true;
				comboBoxNoOfRows.Enabled = true; 
			}
		}

		private void checkBoxSameGraph_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBoxSameGraph.Checked)
			{
				checkBoxXY.Enabled = false;
			}
			else
			{
				checkBoxXY.Enabled = true;
			}
		}

		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(textBoxTemplateName.Text != "")
				{
					if(comboBoxCreatedTemplates.Items.Contains(textBoxTemplateName.Text))
					{
						BELLATORTrendTemplate template = new BELLATORTrendTemplate();
						// The combo holding the name is taken as proof the record exists; quotes
						// are doubled as in Save.
						_bellatorApp.DBManagerObj.PopulateObject(template,typeof(BELLATORTrendTemplate)," where Name='" + textBoxTemplateName.Text.Replace("'", "''") + "'");
						template.ObjectState = Globals.Enums.DBOperation.Delete;
						_bellatorApp.DBManagerObj.CommitObject(template);
						comboBoxCreatedTemplates.Items.Remove(textBoxTemplateName.Text);
						// Clearing the name fires TextChanged, which marks the control dirty
						// although nothing is left to save.
						textBoxTemplateName.Text = "";
					}
				}
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// XML-serialized shape of a template's rows, stored as UTF-8 bytes in RowsInfo; it keeps a
	/// public parameterless constructor and public read-write properties because XmlSerializer
	/// needs them to round-trip.
	/// </summary>
	public class TemplateRows
	{
		/// <summary>
		/// Holds one entry per displayed row, in row order; it is null until set, and Save always
		/// sizes it to the row count.
		/// </summary>
		private TrendSetting[] _trendSettings;		
		private bool _isXYGraph = false;
		private bool _singleGraph = false;

		public TrendSetting[] TrendSettings
		{
			get{return _trendSettings;}
			set{_trendSettings = value;}
		}

		public bool SingleGraph
		{
			get{return _singleGraph;}
			set{_singleGraph = value;}
		}

		public bool IsXYGraph
		{
			get{return _isXYGraph;}
			set{_isXYGraph = value;}
		}
		public TemplateRows()
		{
		}
	}

}
