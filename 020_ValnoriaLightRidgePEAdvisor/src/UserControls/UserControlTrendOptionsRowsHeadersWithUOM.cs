/*
 * Shows one header row of localized captions for trend series options (series type, symbol shape
 * and color, interior color, split scale and unit of measure) and spaces them evenly whenever the
 * control is resized. Its ILRRUIContainer members perform no action, every Supports check returns
 * false, and both parent properties return null.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;


namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// Summary description for UserControlTrendOptionsRowsHeadersWithUOM.
	/// </summary>
	public class UserControlTrendOptionsRowsHeadersWithUOM : System.Windows.Forms.UserControl,ILRRUIContainer
    {
		private System.Windows.Forms.Label labelSeriesType;
		private System.Windows.Forms.Label labelSymbolShape;
		private System.Windows.Forms.Label labelSymbolColor;
		private System.Windows.Forms.Label labelSeriesInteriorColor;
		private System.Windows.Forms.Label labelLog;
		private System.Windows.Forms.Label labelUOM;
		private System.ComponentModel.Container components = null;

		public UserControlTrendOptionsRowsHeadersWithUOM()
		{
			InitializeComponent();

			// The designer text holds header keys, so these lookups must follow
			// InitializeComponent; each key is replaced by its looked-up string plus a colon.
			labelSeriesType.Text=BELLATORHeaderText.GetHeaderString(labelSeriesType.Text)+":";
			labelSymbolShape.Text=BELLATORHeaderText.GetHeaderString(labelSymbolShape.Text)+":";
			labelSymbolColor.Text=BELLATORHeaderText.GetHeaderString(labelSymbolColor.Text)+":";
			labelSeriesInteriorColor.Text=BELLATORHeaderText.GetHeaderString(labelSeriesInteriorColor.Text)+":";
			labelLog.Text=BELLATORHeaderText.GetHeaderString(labelLog.Text)+":";
			labelUOM.Text=BELLATORHeaderText.GetHeaderString(labelUOM.Text)+":";
			
			// The handler is attached after InitializeComponent, so the designer positions hold
			// until the first resize.
			this.Resize+=new EventHandler(UserControl1TrendOptionsRowsHeaders_Resize);

		}	

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.labelSeriesType = new System.Windows.Forms.Label();
			this.labelSymbolShape = new System.Windows.Forms.Label();
			this.labelSymbolColor = new System.Windows.Forms.Label();
			this.labelSeriesInteriorColor = new System.Windows.Forms.Label();
			this.labelLog = new System.Windows.Forms.Label();
			this.labelUOM = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelSeriesType
			// 
			this.labelSeriesType.AutoSize = true;
			this.labelSeriesType.Location = new System.Drawing.Point(32, 8);
			this.labelSeriesType.Name = "labelSeriesType";
			this.labelSeriesType.Size = new System.Drawing.Size(104, 13);
			this.labelSeriesType.TabIndex = 9;
			this.labelSeriesType.Text = "SID_SERIES_TYPE";
			// 
			// labelSymbolShape
			// 
			this.labelSymbolShape.AutoSize = true;
			this.labelSymbolShape.Location = new System.Drawing.Point(184, 8);
			this.labelSymbolShape.Name = "labelSymbolShape";
			this.labelSymbolShape.Size = new System.Drawing.Size(205, 13);
			this.labelSymbolShape.TabIndex = 11;
			this.labelSymbolShape.Text = "SID_CHART_SERIES_SYMBOL_SHAPE";
			// 
			// labelSymbolColor
			// 
			this.labelSymbolColor.AutoSize = true;
			this.labelSymbolColor.Location = new System.Drawing.Point(384, 8);
			this.labelSymbolColor.Name = "labelSymbolColor";
			this.labelSymbolColor.Size = new System.Drawing.Size(206, 13);
			this.labelSymbolColor.TabIndex = 13;
			this.labelSymbolColor.Text = "SID_CHART_SERIES_SYMBOL_COLOR";
			// 
			// labelSeriesInteriorColor
			// 
			this.labelSeriesInteriorColor.AutoSize = true;
			this.labelSeriesInteriorColor.Location = new System.Drawing.Point(576, 8);
			this.labelSeriesInteriorColor.Name = "labelSeriesInteriorColor";
			this.labelSeriesInteriorColor.Size = new System.Drawing.Size(171, 13);
			this.labelSeriesInteriorColor.TabIndex = 16;
			this.labelSeriesInteriorColor.Text = "SID_SERIES_INTERIOR_COLOR";
			// 
			// labelLog
			// 
			this.labelLog.AutoSize = true;
			this.labelLog.Location = new System.Drawing.Point(728, 8);
			this.labelLog.Name = "labelLog";
			this.labelLog.Size = new System.Drawing.Size(101, 13);
			this.labelLog.TabIndex = 17;
			this.labelLog.Text = "SID_SPLIT_SCALE";
			// 
			// labelUOM
			// 
			this.labelUOM.AutoSize = true;
			this.labelUOM.Location = new System.Drawing.Point(850, 8);
			this.labelUOM.Name = "labelUOM";
			this.labelUOM.Size = new System.Drawing.Size(56, 13);
			this.labelUOM.TabIndex = 18;
			this.labelUOM.Text = "SID_UOM";
			// 
			// UserControlTrendOptionsRowsHeadersWithUOM
			// 
			this.Controls.Add(this.labelLog);
			this.Controls.Add(this.labelSeriesType);
			this.Controls.Add(this.labelSymbolShape);
			this.Controls.Add(this.labelSymbolColor);
			this.Controls.Add(this.labelSeriesInteriorColor);
			this.Controls.Add(this.labelUOM);
			this.Name = "UserControlTrendOptionsRowsHeadersWithUOM";
			this.Size = new System.Drawing.Size(1014, 40);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void UserControl1TrendOptionsRowsHeaders_Resize(object sender, System.EventArgs e)
		{
			// One extra slot splits the width into Count+1 columns, and control i-1 goes at x =
			// i*width, keeping its Y. With six labels and Width 1014, width is 144 and the labels
			// land at 144, 288 and so on through 864.
			int noOfControls=this.Controls.Count+1;
			int width=this.Width/noOfControls;
			for(int i=1;i<noOfControls;i++)
			{
				// Placement follows the Controls collection order, which starts with labelLog, not
				// the designer's left-to-right order, so after a resize the split scale caption
				// comes first.
				this.Controls[i-1].Location=new Point(i*width,this.Controls[i-1].Location.Y);
			}
		}

		#region ILRRUIContainer Members

		/// <summary>
		/// The command members in this region have empty bodies, so calling any of them leaves the
		/// control unchanged.
		/// </summary>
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
		/// Both parent properties return null and discard any value assigned to them.
		/// </summary>
		public TabControl ParentTabControl
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public TabPage ParentTabPage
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
		/// Reports true, unlike the Supports checks below, which all return false.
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
