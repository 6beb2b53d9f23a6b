/*
 * Lets the user create, edit and delete named chart style schemes, kept in one static Hashtable
 * that every instance of the control shares. Each scheme maps a name to a pipe-joined string:
 * series type name, symbol shape name, symbol colour ARGB and series colour ARGB. Load fills the
 * two combo boxes from Syncfusion enum names and lists the stored names. Selecting a name loads
 * its fields and switches the add button into update mode by changing its caption, and the add
 * handler reads that caption to decide whether to add or update. Delete asks the application's UI
 * manager whether the scheme is in use before removing it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Chart;
using Valnoria.BusinessObjects;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	public class UserControlTrendOptions : System.Windows.Forms.UserControl,ILRRUIContainer
	{
		/// <summary>
		/// Static, so schemes outlive a single control and reappear when a new instance runs its
		/// Load handler; keys are scheme names and values have the form
		/// "type|shape|symbolArgb|seriesArgb".
		/// </summary>
		private static Hashtable htSchemes=new Hashtable();
		private System.Windows.Forms.ListBox listBoxStyles;
		private System.Windows.Forms.TextBox textBoxNewStyle;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.ComboBox comboBoxSeriesStyle;
		private System.Windows.Forms.Label labelNewStyleScheme;
		private System.Windows.Forms.Label labelStyles;
		private System.Windows.Forms.Label labelSeriesType;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Label labelSymbolShape;
		private System.Windows.Forms.ComboBox comboBoxSymbolShape;
		private System.Windows.Forms.Label labelSymbolColor;
		private System.Windows.Forms.Label labelSeriesInteriorColor;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Set once in the constructor from the AppDomain slot and read only by the delete handler.
        /// </summary>
        private BELLATORApp _bellatorApp = null;
		public static Hashtable HtSchemes
		{
			get
			{
				return htSchemes;
			}
		}

		//UOM Class and UOM Types should not be copied from the PEA, so having empty method defs
		public void CopyUOMTypes()
		{}
		#region ILRRUIContainer Members

		public void ArrangeColumns()
		{
		}

		public void ClearFilter()
		{
		}

		public void ClearSort()
		{
		}

		public void Copy()
		{
		}

		public void CopyMasterProperties()
		{
		}

		public void Delete()
		{
		}

		public void DownLevel()
		{
		}

		public void Export()
		{
		}

		public void ImportToExcel()
		{
		}

		public void InsertNewRows()
		{
		}

		public void LeftColMovement()
		{
		}

		public void LeftLevel()
		{
		}

		public void OpenCompositeView()
		{
		}

		public void OpenQuery()
		{
		}

		public void OpenView()
		{
		}

		public void PageSetup()
		{
		}
		private System.Windows.Forms.Panel panel1;

		/// <summary>
		/// The getter returns null and the setter discards the value; the same holds for
		/// ParentTabPage below.
		/// </summary>
		public System.Windows.Forms.TabControl ParentTabControl
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public System.Windows.Forms.TabPage ParentTabPage
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public void Paste()
		{
		}

		/// <summary>
		/// Reports true even though Save below does nothing.
		/// </summary>
		public bool PerformDirtyChk
		{
			get
			{
				return true;
			}
		}

		public void Print()
		{
		}

		public void PrintPreview()
		{
		}

		public void RightColMovement()
		{
		}

		public void RightLevel()
		{
		}

		public void Save()
		{
		}

		public void SelectionPaste()
		{
		}

		public void ShowComponentList()
		{
		}

		public void ShowPropertyList()
		{
		}

		/// <summary>
		/// Each Supports query in this region returns false.
		/// </summary>
		public bool SupportsArrangeColumns()
		{
			return false;
		}

		public bool SupportsClearFilter()
		{
			return false;
		}

		public bool SupportsClearSort()
		{
			return false;
		}

		public bool SupportsCompositeView()
		{
			return false;
		}

		public bool SupportsCopy()
		{
			return false;
		}

		public bool SupportsCopyUOMTypes()
		{
			return false;
		}

		public bool SupportsDelete()
		{
			return false;
		}

		public bool SupportsExport()
		{
			return false;
		}

		public bool SupportsImportToExcel()
		{
			return false;
		}

		public bool SupportsInsertNewRows()
		{
			return false;
		}

		public bool SupportsLevel()
		{
			return false;
		}

		public bool SupportsMasterPropertiesCopy()
		{
			return false;
		}

		public bool SupportsPageSetup()
		{
			return false;
		}

		public bool SupportsPaste()
		{
			return false;
		}

		public bool SupportsPrint()
		{
			return false;
		}

		public bool SupportsRefresh()
		{
			return false;
		}

		public bool SupportsResultsFilter()
		{
			return false;
		}

		public bool SupportsSave()
		{
			return false;
		}

		public bool SupportsSelectionPaste()
		{
			return false;
		}

		public bool SupportsUndo()
		{
			return false;
		}

		public void TransposeView()
		{
		}

		public void Undo()
		{
		}

		public void UpLevel()
		{
		}
		
		#endregion
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.Button buttonChangeSeriesColor;
		private System.Windows.Forms.Label labelSeriesColor;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.Label labelSymbolIntColor;
		private System.Windows.Forms.Button buttonSymbolColor;



		public UserControlTrendOptions()
		{
			// This call is required by the Windows.Forms Designe
			InitializeComponent();

            // The "as" cast gives null when "AppObject" is not an BELLATORApp, and buttonDelete_Click
            // dereferences _bellatorApp.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			// The designer stores header keys as captions; each is replaced by its looked-up text,
			// and label captions get a trailing colon.
			labelStyles.Text=HeaderDispatcher.BELLATORHeaderText.GetHeaderString(labelStyles.Text)+":";
			labelSeriesType.Text=HeaderDispatcher.BELLATORHeaderText.GetHeaderString(labelSeriesType.Text)+":";
			buttonAdd.Text=HeaderDispatcher.BELLATORHeaderText.GetHeaderString(buttonAdd.Text);
			buttonDelete.Text=HeaderDispatcher.BELLATORHeaderText.GetHeaderString(buttonDelete.Text);
			labelNewStyleScheme.Text=HeaderDispatcher.BELLATORHeaderText.GetHeaderString(labelNewStyleScheme.Text)+":";
			labelSymbolShape.Text=HeaderDispatcher.BELLATORHeaderText.GetHeaderString(labelSymbolShape.Text)+":";
			labelSymbolColor.Text=HeaderDispatcher.BELLATORHeaderText.GetHeaderString(labelSymbolColor.Text)+":";
            // The placeholder must sit at index 0, because the selection handler treats index 0 as
            // create mode and every scheme name is appended after it.
            listBoxStyles.Items.Add("<"+HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_NEW_SCHEME")+">");
			labelSeriesInteriorColor.Text=HeaderDispatcher.BELLATORHeaderText.GetHeaderString(labelSeriesInteriorColor.Text)+":";
			// The selection handler is already attached, so this runs its index-0 branch and
			// starts the control in create mode with Delete disabled.
			listBoxStyles.SelectedIndex=0;	
            buttonSymbolColor.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString(buttonSymbolColor.Text);
            buttonChangeSeriesColor.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString(buttonChangeSeriesColor.Text);
		}

        //UserControl overrides dispose to clean up the component list.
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
            this.listBoxStyles = new System.Windows.Forms.ListBox();
            this.textBoxNewStyle = new System.Windows.Forms.TextBox();
            this.labelNewStyleScheme = new System.Windows.Forms.Label();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.comboBoxSeriesStyle = new System.Windows.Forms.ComboBox();
            this.labelStyles = new System.Windows.Forms.Label();
            this.labelSeriesType = new System.Windows.Forms.Label();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.labelSymbolShape = new System.Windows.Forms.Label();
            this.comboBoxSymbolShape = new System.Windows.Forms.ComboBox();
            this.labelSymbolColor = new System.Windows.Forms.Label();
            this.labelSeriesInteriorColor = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.labelSeriesColor = new System.Windows.Forms.Label();
            this.buttonChangeSeriesColor = new System.Windows.Forms.Button();
            this.buttonSymbolColor = new System.Windows.Forms.Button();
            this.labelSymbolIntColor = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBoxStyles
            // 
            this.listBoxStyles.Location = new System.Drawing.Point(160, 14);
            this.listBoxStyles.Name = "listBoxStyles";
            this.listBoxStyles.Size = new System.Drawing.Size(120, 95);
            this.listBoxStyles.TabIndex = 0;
            this.listBoxStyles.SelectedIndexChanged += new System.EventHandler(this.listBoxStyles_SelectedIndexChanged);
            // 
            // textBoxNewStyle
            // 
            this.textBoxNewStyle.Location = new System.Drawing.Point(157, 22);
            this.textBoxNewStyle.Name = "textBoxNewStyle";
            this.textBoxNewStyle.Size = new System.Drawing.Size(100, 20);
            this.textBoxNewStyle.TabIndex = 1;
            this.textBoxNewStyle.TextChanged += new System.EventHandler(this.textBoxNewStyle_TextChanged);
            // 
            // labelNewStyleScheme
            // 
            this.labelNewStyleScheme.Location = new System.Drawing.Point(6, 25);
            this.labelNewStyleScheme.Name = "labelNewStyleScheme";
            this.labelNewStyleScheme.Size = new System.Drawing.Size(145, 23);
            this.labelNewStyleScheme.TabIndex = 2;
            this.labelNewStyleScheme.Text = "SID_NEW_STYLE_SCHEME";
            // 
            // buttonAdd
            // 
            this.buttonAdd.Enabled = false;
            this.buttonAdd.Location = new System.Drawing.Point(453, 120);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(114, 23);
            this.buttonAdd.TabIndex = 3;
            this.buttonAdd.Text = "SID_ADD";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // comboBoxSeriesStyle
            // 
            this.comboBoxSeriesStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSeriesStyle.Location = new System.Drawing.Point(157, 61);
            this.comboBoxSeriesStyle.Name = "comboBoxSeriesStyle";
            this.comboBoxSeriesStyle.Size = new System.Drawing.Size(121, 21);
            this.comboBoxSeriesStyle.TabIndex = 5;
            // 
            // labelStyles
            // 
            this.labelStyles.Location = new System.Drawing.Point(6, 14);
            this.labelStyles.Name = "labelStyles";
            this.labelStyles.Size = new System.Drawing.Size(147, 27);
            this.labelStyles.TabIndex = 6;
            this.labelStyles.Text = "SID_STYLE_SCHEMES";
            // 
            // labelSeriesType
            // 
            this.labelSeriesType.Location = new System.Drawing.Point(6, 61);
            this.labelSeriesType.Name = "labelSeriesType";
            this.labelSeriesType.Size = new System.Drawing.Size(145, 23);
            this.labelSeriesType.TabIndex = 7;
            this.labelSeriesType.Text = "SID_SERIES_TYPE";
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(303, 86);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(88, 23);
            this.buttonDelete.TabIndex = 8;
            this.buttonDelete.Text = "SID_DELETE";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // labelSymbolShape
            // 
            this.labelSymbolShape.Location = new System.Drawing.Point(335, 25);
            this.labelSymbolShape.Name = "labelSymbolShape";
            this.labelSymbolShape.Size = new System.Drawing.Size(112, 23);
            this.labelSymbolShape.TabIndex = 9;
            this.labelSymbolShape.Text = "SID_CHART_SERIES_SYMBOL_SHAPE";
            // 
            // comboBoxSymbolShape
            // 
            this.comboBoxSymbolShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSymbolShape.Location = new System.Drawing.Point(453, 22);
            this.comboBoxSymbolShape.Name = "comboBoxSymbolShape";
            this.comboBoxSymbolShape.Size = new System.Drawing.Size(121, 21);
            this.comboBoxSymbolShape.TabIndex = 10;
            // 
            // labelSymbolColor
            // 
            this.labelSymbolColor.Location = new System.Drawing.Point(335, 62);
            this.labelSymbolColor.Name = "labelSymbolColor";
            this.labelSymbolColor.Size = new System.Drawing.Size(112, 23);
            this.labelSymbolColor.TabIndex = 11;
            this.labelSymbolColor.Text = "SID_CHART_SERIES_SYMBOL_COLOR";
            // 
            // labelSeriesInteriorColor
            // 
            this.labelSeriesInteriorColor.Location = new System.Drawing.Point(6, 99);
            this.labelSeriesInteriorColor.Name = "labelSeriesInteriorColor";
            this.labelSeriesInteriorColor.Size = new System.Drawing.Size(145, 24);
            this.labelSeriesInteriorColor.TabIndex = 13;
            this.labelSeriesInteriorColor.Text = "SID_SERIES_INT_COLOR";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelSymbolIntColor);
            this.groupBox1.Controls.Add(this.buttonSymbolColor);
            this.groupBox1.Controls.Add(this.buttonChangeSeriesColor);
            this.groupBox1.Controls.Add(this.labelSeriesColor);
            this.groupBox1.Controls.Add(this.labelNewStyleScheme);
            this.groupBox1.Controls.Add(this.textBoxNewStyle);
            this.groupBox1.Controls.Add(this.labelSeriesInteriorColor);
            this.groupBox1.Controls.Add(this.buttonAdd);
            this.groupBox1.Controls.Add(this.labelSeriesType);
            this.groupBox1.Controls.Add(this.comboBoxSeriesStyle);
            this.groupBox1.Controls.Add(this.labelSymbolColor);
            this.groupBox1.Controls.Add(this.labelSymbolShape);
            this.groupBox1.Controls.Add(this.comboBoxSymbolShape);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(10, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(5);
            this.groupBox1.Size = new System.Drawing.Size(1054, 165);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Create Style Scheme";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.listBoxStyles);
            this.panel1.Controls.Add(this.labelStyles);
            this.panel1.Controls.Add(this.buttonDelete);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(10);
            this.panel1.Size = new System.Drawing.Size(1076, 150);
            this.panel1.TabIndex = 16;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(10);
            this.panel2.Size = new System.Drawing.Size(1076, 383);
            this.panel2.TabIndex = 17;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.splitContainer1);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(1076, 537);
            this.pnlMain.TabIndex = 18;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel1MinSize = 100;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Size = new System.Drawing.Size(1076, 537);
            this.splitContainer1.SplitterDistance = 150;
            this.splitContainer1.TabIndex = 19;
            // 
            // colorDialog1
            // 
            this.colorDialog1.Color = System.Drawing.Color.Green;
            // 
            // labelSeriesColor
            // 
            this.labelSeriesColor.AutoSize = true;
            this.labelSeriesColor.BackColor = System.Drawing.Color.Green;
            this.labelSeriesColor.Location = new System.Drawing.Point(168, 99);
            this.labelSeriesColor.Name = "labelSeriesColor";
            this.labelSeriesColor.Size = new System.Drawing.Size(19, 13);
            this.labelSeriesColor.TabIndex = 15;
            this.labelSeriesColor.Text = "    ";
            // 
            // buttonChangeSeriesColor
            // 
            this.buttonChangeSeriesColor.Location = new System.Drawing.Point(193, 94);
            this.buttonChangeSeriesColor.Name = "buttonChangeSeriesColor";
            this.buttonChangeSeriesColor.Size = new System.Drawing.Size(75, 23);
            this.buttonChangeSeriesColor.TabIndex = 16;
            this.buttonChangeSeriesColor.Text = "SID_CHANGE";
            this.buttonChangeSeriesColor.UseVisualStyleBackColor = true;
            this.buttonChangeSeriesColor.Click += new System.EventHandler(this.buttonChangeSeriesColor_Click);
            // 
            // buttonSymbolColor
            // 
            this.buttonSymbolColor.Location = new System.Drawing.Point(486, 56);
            this.buttonSymbolColor.Name = "buttonSymbolColor";
            this.buttonSymbolColor.Size = new System.Drawing.Size(75, 23);
            this.buttonSymbolColor.TabIndex = 17;
            this.buttonSymbolColor.Text = "SID_CHANGE";
            this.buttonSymbolColor.UseVisualStyleBackColor = true;
            this.buttonSymbolColor.Click += new System.EventHandler(this.buttonSymbolColor_Click);
            // 
            // labelSymbolIntColor
            // 
            this.labelSymbolIntColor.AutoSize = true;
            this.labelSymbolIntColor.BackColor = System.Drawing.Color.Green;
            this.labelSymbolIntColor.Location = new System.Drawing.Point(461, 61);
            this.labelSymbolIntColor.Name = "labelSymbolIntColor";
            this.labelSymbolIntColor.Size = new System.Drawing.Size(19, 13);
            this.labelSymbolIntColor.TabIndex = 18;
            this.labelSymbolIntColor.Text = "    ";
            // 
            // UserControlTrendOptions
            // 
            this.Controls.Add(this.pnlMain);
            this.Name = "UserControlTrendOptions";
            this.Size = new System.Drawing.Size(1076, 537);
            this.Load += new System.EventHandler(this.UserControlTrendOptions_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion


		private void UserControlTrendOptions_Load(object sender, System.EventArgs e)
		{
			// Series type names come straight from the Syncfusion enum, so a stored scheme holds
			// the enum member name as text.
			String[] seriesTypes=Enum.GetNames(typeof(ChartSeriesType));
			ArrayList seriesTypes1=new ArrayList();
			// The loop stops one short, so the last name GetNames returns is never offered.
			for(int i=0;i<seriesTypes.Length-1;i++)
			{
				seriesTypes1.Add(seriesTypes[i]);
			}
			//Remove unsupported types
			seriesTypes1.Remove("Spline");
			seriesTypes1.Remove("RotatedSpline");
			seriesTypes1.Remove("Bar");
			seriesTypes1.Remove("SplineArea");
			// The list holds plain strings, so SelectedItem.ToString() later gives the enum name
			// and a stored name can be assigned back to SelectedItem.
			comboBoxSeriesStyle.DataSource=seriesTypes1;
			String[] symbolShapes=Enum.GetNames(typeof(ChartSymbolShape));
			// Copies every shape name except the first one returned; with n names the array holds
			// n-1, taken from index 1 onward.
			String[] symbolShapes1=new String[symbolShapes.Length-1];
			for(int i=1;i<symbolShapes.Length;i++)
			{
				symbolShapes1[i-1]=symbolShapes[i];
			}
			comboBoxSymbolShape.DataSource=symbolShapes1;
			if(listBoxStyles.Items.Count<10)
			{
				textBoxNewStyle.Enabled=true;
			}
			else
			{
				buttonAdd.Enabled=false;
				textBoxNewStyle.Enabled=false;
			}
            //Show existing trend options styles
            foreach (string key in htSchemes.Keys)
            {
                // The Contains check keeps each scheme name once in the list.
                if (!listBoxStyles.Items.Contains(key))
                    listBoxStyles.Items.Add(key);
            }
		}



		private void buttonAdd_Click(object sender, System.EventArgs e)
		{	
			// The mode comes from the caption: the selection handler sets it to the translated
			// "SID_UPD" in edit mode and back to "SID_ADD" for the placeholder.
			if(buttonAdd.Text==HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ADD"))
			{
				// The Contains check on the list runs first because Hashtable.Add throws on a
				// duplicate key.
				if(!listBoxStyles.Items.Contains(textBoxNewStyle.Text))
				{
					listBoxStyles.Items.Add(textBoxNewStyle.Text);

                    // With a Line series, Circle symbols and both colours left at Green, the
                    // stored value is "Line|Circle|-16744448|-16744448".
                    htSchemes.Add(
                        textBoxNewStyle.Text,
                        comboBoxSeriesStyle.SelectedItem.ToString()
                        + "|"
                        + comboBoxSymbolShape.SelectedItem.ToString()
                        + "|"
						+ labelSymbolIntColor.BackColor.ToArgb()
						+ "|"
						+ labelSeriesColor.BackColor.ToArgb()
						);
				}
				else
				{
                    MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SCHEME_EXISTS", "SID_LABLE", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				// Clearing the text raises TextChanged, which disables the add button until a new
				// name is typed.
				textBoxNewStyle.Text="";
				// The count includes the placeholder, so ten items mean nine schemes; after that,
				// the text box and add button are disabled.
				if(listBoxStyles.Items.Count<10)
				{
					textBoxNewStyle.Enabled=true;
				}
				else
				{
					buttonAdd.Enabled=false;
					textBoxNewStyle.Enabled=false;
				}
            }
			else
			{
				// Update branch: it needs a selected scheme and overwrites its whole value string
				// in place, keeping the key.
				if(listBoxStyles.SelectedItem==null)
				{
					MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SEL_SCHEME", "SID_LABLE", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					htSchemes[listBoxStyles.SelectedItem]=
						comboBoxSeriesStyle.SelectedItem.ToString()
						+"|"
						+comboBoxSymbolShape.SelectedItem.ToString()
						+"|"
						+labelSymbolIntColor.BackColor.ToArgb()
						+"|"
						+labelSeriesColor.BackColor.ToArgb();

				}
			}

		}
		/// <summary>
		/// Keeps Add disabled while the name is empty, so a scheme can't be added under an empty
		/// name.
		/// </summary>
		private void textBoxNewStyle_TextChanged(object sender, System.EventArgs e)
		{
			if(textBoxNewStyle.Text=="")
				buttonAdd.Enabled=false;
			else
				buttonAdd.Enabled=true;
		}


		private void listBoxStyles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(listBoxStyles.SelectedItem!=null)
			{
			
				// Index 0 is the placeholder, which has no entry in the table.
				if(listBoxStyles.SelectedIndex!=0)
				{
					textBoxNewStyle.Text=listBoxStyles.SelectedItem.ToString();
					// Fields 0 and 1 of the stored string select the series type and symbol shape
					// by name.
					comboBoxSeriesStyle.SelectedItem=((String)htSchemes[listBoxStyles.SelectedItem]).Split("|".ToCharArray())[0];
					comboBoxSymbolShape.SelectedItem=((String)htSchemes[listBoxStyles.SelectedItem]).Split("|".ToCharArray())[1];
					// Field 2 is read first as an ARGB integer, for example "-16744448" gives
					// Green; if that parse fails it is tried as a KnownColor name, and if both
					// fail the label keeps its previous colour.
					try{labelSymbolIntColor.BackColor=System.Drawing.Color.FromArgb(Int32.Parse(((String)htSchemes[listBoxStyles.SelectedItem]).Split("|".ToCharArray())[2]));}
					catch
					{
						//Ignore
						try{labelSymbolIntColor.BackColor=System.Drawing.Color.FromKnownColor((System.Drawing.KnownColor)Enum.Parse(typeof(System.Drawing.KnownColor),((String)htSchemes[listBoxStyles.SelectedItem]).Split("|".ToCharArray())[2]));}
						catch
						{
							//Ignore
						}
					}
                    // Same two-step parse for field 3, the series colour.
                    try { labelSeriesColor.BackColor = System.Drawing.Color.FromArgb(Int32.Parse(((String)htSchemes[listBoxStyles.SelectedItem]).Split("|".ToCharArray())[3])); }
                    catch
                    {
                        //Ignore
                        try { labelSeriesColor.BackColor = System.Drawing.Color.FromKnownColor((System.Drawing.KnownColor)Enum.Parse(typeof(System.Drawing.KnownColor), ((String)htSchemes[listBoxStyles.SelectedItem]).Split("|".ToCharArray())[3])); }
                        catch
                        {
                            //Ignore
                        }
                    }
					// This caption change puts the add handler into its update branch.
					buttonAdd.Text=HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UPD");
					groupBox1.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_EDIT_STYLE_SCHEME");
					// The name field is locked while editing, so an update can't change the key.
					textBoxNewStyle.Enabled=false;
					buttonDelete.Enabled=true;
				}
				else
				{
					// Back to create mode: the name is cleared, which also disables Add through
					// TextChanged.
					textBoxNewStyle.Text="";
					buttonAdd.Text=HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ADD");
					groupBox1.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CREATE_STYLE_SCHEME");
					textBoxNewStyle.Enabled=true;
					buttonDelete.Enabled=false;

				}
			}
		}

        //If trend options in use then do not allow delete
		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			if(listBoxStyles.SelectedItem!=null)
			{
                // Only schemes the UI manager reports as unused are removed; otherwise an error
                // message is shown and nothing changes.
                if (!_bellatorApp.LRRUIManagerObj.IsSchemeInUse((String)listBoxStyles.SelectedItem))
				{
					// The table entry is removed before the list item because removing the item
					// changes SelectedItem.
					htSchemes.Remove(listBoxStyles.SelectedItem);
					listBoxStyles.Items.Remove(listBoxStyles.SelectedItem);
					textBoxNewStyle.Enabled=true;
					// Selecting the placeholder runs the selection handler, which resets the
					// caption, group title and Delete button to create mode.
					listBoxStyles.SelectedIndex=0;
				}
				else
                    MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_TREND_SCHEME_IN_USE", "SID_LABLE", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void buttonChangeSeriesColor_Click(object sender, System.EventArgs e)
		{
			// Both colour buttons share one dialog, so it opens on the last colour picked; the
			// initial colour is Green, matching the two swatch labels.
			if(colorDialog1.ShowDialog()==DialogResult.OK)
			{
				// The label's BackColor is the only place the chosen colour is kept until the add
				// handler stores it.
				labelSeriesColor.BackColor=colorDialog1.Color;
			}
		}

		private void buttonSymbolColor_Click(object sender, System.EventArgs e)
		{
			if(colorDialog1.ShowDialog()==DialogResult.OK)
			{
				// The symbol colour swatch is read by the add handler as field 2 of the scheme
				// string.
				labelSymbolIntColor.BackColor=colorDialog1.Color;
			}
		}


	}
}
