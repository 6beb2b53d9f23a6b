/*
 * Header strip of five labels for trend series options. Each label's designer text is a SID key
 * that the constructor passes to GetHeaderString before appending a colon. On every resize the
 * labels are spread evenly across the width. The ILRRUIContainer members are all empty: each
 * action does nothing, each Supports method returns false, the parent tab properties return null
 * and ignore sets, and PerformDirtyChk returns true.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.Utils;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	public class UserControlTrendOptionsRowsHeaders : System.Windows.Forms.UserControl, ILRRUIContainer
	{
		private System.Windows.Forms.Label labelSeriesType;
		private System.Windows.Forms.Label labelSymbolShape;
		private System.Windows.Forms.Label labelSymbolColor;
		private System.Windows.Forms.Label labelSeriesInteriorColor;
		private System.Windows.Forms.Label labelLog;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public UserControlTrendOptionsRowsHeaders()
		{
			InitializeComponent();				
			// Must run after InitializeComponent, which sets the SID keys read here.
			this.labelSeriesType.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString(this.labelSeriesType.Text) + ":";
			this.labelSymbolShape.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString(this.labelSymbolShape.Text) + ":";
			this.labelSymbolColor.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString(this.labelSymbolColor.Text) + ":";
			this.labelSeriesInteriorColor.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString(this.labelSeriesInteriorColor.Text) + ":";
			this.labelLog.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString(this.labelLog.Text) + ":";
			// The handler is not called here, so the designer positions stand until a Resize event
			// fires.
			this.Resize += new System.EventHandler(this.UserControl1TrendOptionsRowsHeaders_Resize);				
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
			this.labelSeriesType = new System.Windows.Forms.Label();
			this.labelSymbolShape = new System.Windows.Forms.Label();
			this.labelSymbolColor = new System.Windows.Forms.Label();
			this.labelSeriesInteriorColor = new System.Windows.Forms.Label();
			this.labelLog = new System.Windows.Forms.Label();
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
			// UserControlTrendOptionsRowsHeaders
			// 
			this.Controls.Add(this.labelLog);
			this.Controls.Add(this.labelSeriesType);
			this.Controls.Add(this.labelSymbolShape);
			this.Controls.Add(this.labelSymbolColor);
			this.Controls.Add(this.labelSeriesInteriorColor);
			this.Name = "UserControlTrendOptionsRowsHeaders";
			this.Size = new System.Drawing.Size(872, 40);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void UserControl1TrendOptionsRowsHeaders_Resize(object sender, System.EventArgs e)
		{
			// Splits the width into Controls.Count + 1 equal slots and puts control k in slot k+1,
			// leaving the first slot empty. With a width of 872 and five labels, colSpace is 145
			// and the x positions are 145, 290, 435, 580 and 725, with Y kept. Controls are
			// indexed in the order they were added, so labelLog, added first, moves to the
			// leftmost slot.
			int controlCount = this.Controls.Count + 1;	
			int colSpace = this.Width / controlCount;
			for(int index = 1; index < controlCount; index++)
			{
				this.Controls[index - 1].Location = new Point(index * colSpace, this.Controls[index - 1].Location.Y);
			}		
		}

		#region ILRRUIContainer Members

		/// <summary>
		/// These actions do nothing, and the matching Supports methods below return false.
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
		/// Always returns null; the setter discards the value.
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
		/// Constant true; no state backs it.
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
		/// Every capability query in this region returns false.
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
	}
}
