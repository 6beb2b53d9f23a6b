/*
 * Shows one row of chart-series display settings: a log-scale check box, a series style, a symbol
 * shape, and a series colour and a symbol colour. The constructor fills both drop-down lists from
 * Syncfusion chart enum names and translates the two button captions. A resize handler spreads the
 * child controls evenly across the row's width. Each picked colour is kept only as the BackColor
 * of its swatch label. The container interface members do nothing and report no support.
 */
namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;

	using Valnoria;
	using Valnoria.BusinessObjects;
	using Valnoria.LightRidge.PEAdvisor;

	public class UserControlTrendTemplateRows : System.Windows.Forms.UserControl, Valnoria.BusinessObjects.ILRRUIContainer
	{
		public System.Windows.Forms.Label labelID;
		public System.Windows.Forms.ComboBox comboBoxSeriesStyle;
		public System.Windows.Forms.ComboBox comboBoxSymbolShape;
		public System.Windows.Forms.CheckBox checkBoxLog;
		private System.Windows.Forms.Panel panelSeriesColor;
		private System.Windows.Forms.Button buttonSeriesColor;
		public System.Windows.Forms.Label labelSeriesColor;
		private System.Windows.Forms.Panel panelSymbolColor;
		private System.Windows.Forms.Button buttonSymbolColor;
		public System.Windows.Forms.Label labelSymbolColor;
		/// <summary>
		/// A single dialog serves both colour buttons, so each opening starts from whichever colour
		/// was last accepted, beginning with Green.
		/// </summary>
		private System.Windows.Forms.ColorDialog colorDialog1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public UserControlTrendTemplateRows()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The loop stops before the last enum name, so that name is never offered;
			// ArrayList.Remove then drops four more names and quietly ignores any name that is
			// absent.
			string[] str = System.Enum.GetNames(typeof(Syncfusion.Windows.Forms.Chart.ChartSeriesType));
			ArrayList arrlist = new ArrayList();
			for(int i=0;i < str.Length-1 ;i++)
			{
				arrlist.Add(str[i]);
			}
			arrlist.Remove("Spline");
			arrlist.Remove("RotatedSpline");			
			arrlist.Remove("Bar");			
			arrlist.Remove("SplineArea");
			this.comboBoxSeriesStyle.DataSource = arrlist;
			
			// The symbol list skips the enum's first name (index 0) and keeps all the rest in
			// their order, so the array is one shorter than the name list.
			string[] shapeNames = System.Enum.GetNames(typeof(Syncfusion.Windows.Forms.Chart.ChartSymbolShape));
			string[] SymbolStrings = new string[shapeNames.Length-1];
			for(int i=1;i < shapeNames.Length;i++)
			{
				SymbolStrings[i-1] = shapeNames[i];
			}
			this.comboBoxSymbolShape.DataSource = SymbolStrings;

			// The designer caption is the lookup key, so these lines must run after
			// InitializeComponent has set the text.
			this.buttonSeriesColor.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString(this.buttonSeriesColor.Text);
			this.buttonSymbolColor.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString(this.buttonSymbolColor.Text);
			// The handler is attached only after the designer has added the children, so it never
			// runs against an empty Controls collection.
			this.Resize +=new EventHandler(UserControlTrendTemplateRows_Resize);
			//Globalization Changes
			InternationalizationUtils.GetControlText(this, null);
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
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.labelID = new System.Windows.Forms.Label();
			this.comboBoxSeriesStyle = new System.Windows.Forms.ComboBox();
			this.comboBoxSymbolShape = new System.Windows.Forms.ComboBox();
			this.checkBoxLog = new System.Windows.Forms.CheckBox();
			this.panelSeriesColor = new System.Windows.Forms.Panel();
			this.buttonSeriesColor = new System.Windows.Forms.Button();
			this.labelSeriesColor = new System.Windows.Forms.Label();
			this.panelSymbolColor = new System.Windows.Forms.Panel();
			this.buttonSymbolColor = new System.Windows.Forms.Button();
			this.labelSymbolColor = new System.Windows.Forms.Label();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.panelSeriesColor.SuspendLayout();
			this.panelSymbolColor.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelID
			// 
			this.labelID.AutoSize = true;
			this.labelID.Location = new System.Drawing.Point(16, 8);
			this.labelID.Name = "labelID";
			this.labelID.Size = new System.Drawing.Size(0, 13);
			this.labelID.TabIndex = 17;
			// 
			// comboBoxSeriesStyle
			// 
			this.comboBoxSeriesStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSeriesStyle.Location = new System.Drawing.Point(120, 8);
			this.comboBoxSeriesStyle.Name = "comboBoxSeriesStyle";
			this.comboBoxSeriesStyle.Size = new System.Drawing.Size(121, 21);
			this.comboBoxSeriesStyle.TabIndex = 18;
			// 
			// comboBoxSymbolShape
			// 
			this.comboBoxSymbolShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSymbolShape.Location = new System.Drawing.Point(264, 8);
			this.comboBoxSymbolShape.Name = "comboBoxSymbolShape";
			this.comboBoxSymbolShape.Size = new System.Drawing.Size(121, 21);
			this.comboBoxSymbolShape.TabIndex = 19;
			// 
			// checkBoxLog
			// 
			this.checkBoxLog.Location = new System.Drawing.Point(80, 8);
			this.checkBoxLog.Name = "checkBoxLog";
			this.checkBoxLog.Size = new System.Drawing.Size(16, 24);
			this.checkBoxLog.TabIndex = 22;
			// 
			// panelSeriesColor
			// 
			this.panelSeriesColor.Controls.Add(this.buttonSeriesColor);
			this.panelSeriesColor.Controls.Add(this.labelSeriesColor);
			this.panelSeriesColor.Location = new System.Drawing.Point(567, 8);
			this.panelSeriesColor.Name = "panelSeriesColor";
			this.panelSeriesColor.Size = new System.Drawing.Size(116, 25);
			this.panelSeriesColor.TabIndex = 23;
			// 
			// buttonSeriesColor
			// 
			this.buttonSeriesColor.AutoSize = true;
			this.buttonSeriesColor.Location = new System.Drawing.Point(28, -1);
			this.buttonSeriesColor.Name = "buttonSeriesColor";
			this.buttonSeriesColor.Size = new System.Drawing.Size(86, 23);
			this.buttonSeriesColor.TabIndex = 1;
			this.buttonSeriesColor.Text = "SID_CHANGE";
			this.buttonSeriesColor.UseVisualStyleBackColor = true;
			this.buttonSeriesColor.Click += new System.EventHandler(this.buttonSeriesColor_Click);
			// 
			// labelSeriesColor
			// 
			this.labelSeriesColor.AutoSize = true;
			this.labelSeriesColor.BackColor = System.Drawing.Color.Green;
			this.labelSeriesColor.Location = new System.Drawing.Point(3, 3);
			this.labelSeriesColor.Name = "labelSeriesColor";
			this.labelSeriesColor.Size = new System.Drawing.Size(19, 13);
			this.labelSeriesColor.TabIndex = 0;
			this.labelSeriesColor.Text = "    ";
			// 
			// panelSymbolColor
			// 
			this.panelSymbolColor.Controls.Add(this.buttonSymbolColor);
			this.panelSymbolColor.Controls.Add(this.labelSymbolColor);
			this.panelSymbolColor.Location = new System.Drawing.Point(432, 8);
			this.panelSymbolColor.Name = "panelSymbolColor";
			this.panelSymbolColor.Size = new System.Drawing.Size(116, 25);
			this.panelSymbolColor.TabIndex = 24;
			// 
			// buttonSymbolColor
			// 
			this.buttonSymbolColor.AutoSize = true;
			this.buttonSymbolColor.Location = new System.Drawing.Point(28, -1);
			this.buttonSymbolColor.Name = "buttonSymbolColor";
			this.buttonSymbolColor.Size = new System.Drawing.Size(86, 23);
			this.buttonSymbolColor.TabIndex = 1;
			this.buttonSymbolColor.Text = "SID_CHANGE";
			this.buttonSymbolColor.UseVisualStyleBackColor = true;
			this.buttonSymbolColor.Click += new System.EventHandler(this.buttonSymbolColor_Click);
			// 
			// labelSymbolColor
			// 
			this.labelSymbolColor.AutoSize = true;
			this.labelSymbolColor.BackColor = System.Drawing.Color.Green;
			this.labelSymbolColor.Location = new System.Drawing.Point(3, 5);
			this.labelSymbolColor.Name = "labelSymbolColor";
			this.labelSymbolColor.Size = new System.Drawing.Size(19, 13);
			this.labelSymbolColor.TabIndex = 0;
			this.labelSymbolColor.Text = "    ";
			// 
			// colorDialog1
			// 
			this.colorDialog1.Color = System.Drawing.Color.Green;
			// 
			// UserControlTrendTemplateRows
			// 
			this.Controls.Add(this.panelSeriesColor);
			this.Controls.Add(this.panelSymbolColor);
			this.Controls.Add(this.comboBoxSymbolShape);
			this.Controls.Add(this.comboBoxSeriesStyle);
			this.Controls.Add(this.checkBoxLog);
			this.Controls.Add(this.labelID);
			this.Name = "UserControlTrendTemplateRows";
			this.Size = new System.Drawing.Size(1024, 42);
			this.Load += new System.EventHandler(this.UserControlTrendTemplateRows_Load);
			this.panelSeriesColor.ResumeLayout(false);
			this.panelSeriesColor.PerformLayout();
			this.panelSymbolColor.ResumeLayout(false);
			this.panelSymbolColor.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#region Events

		private void UserControlTrendTemplateRows_Load(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// Walks the Controls collection from its last child to its first, so the most recently
		/// added child, labelID, takes the leftmost slot. Each child keeps its Y position. For
		/// example, at width 1024 with six children, the slot is 170: labelID moves to x 85, the
		/// check box to 170, the series style to 340, the symbol shape to 510, the symbol colour
		/// panel to 680 and the series colour panel to 850.
		/// </summary>
		private void UserControlTrendTemplateRows_Resize(object sender, System.EventArgs e)
		{
			int count1 = this.Controls.Count;
			int div1 = this.Width/count1;
			for(int i = 0; i<count1 ; i++)
			{
				if(i==0)
				{
					// The first slot uses half a slot width, while every other child starts at its
					// slot index times the slot width.
					this.Controls[count1-i-1].Location = new System.Drawing.Point(div1/2,this.Controls[count1-i-1].Location.Y);
				}
				else
				{
					this.Controls[count1-i-1].Location = new System.Drawing.Point(i*div1,this.Controls[count1-i-1].Location.Y);
				}
			}
		}

		#endregion
		#region Private Variables
		#endregion

		private void buttonSymbolColor_Click(object sender, System.EventArgs e)
		{
			// On Cancel the swatch keeps its old colour.
			if(colorDialog1.ShowDialog() == DialogResult.OK)
				labelSymbolColor.BackColor = colorDialog1.Color;
		}

		private void buttonSeriesColor_Click(object sender, System.EventArgs e)
		{
			if(colorDialog1.ShowDialog() == DialogResult.OK)
				labelSeriesColor.BackColor = colorDialog1.Color;
		}
	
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

		public void CopyUOMTypes()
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

		/// <summary>
		/// This always reports no parent tab control, and the setter discards its value.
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
		/// This is the one container flag that reports true.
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
	}
}
