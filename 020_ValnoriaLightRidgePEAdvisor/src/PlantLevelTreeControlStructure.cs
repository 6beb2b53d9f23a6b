using System;
using System.Drawing;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// The drop-down dialog of a plant level cell: the level tree with OK and Cancel. The cell
	/// renderer fills treeView1, places the dialog under the cell and, on OK, writes
	/// GetValuesToString (the chosen level's name) into the cell.
	/// </summary>
	public class PlantLevelTreeControlStructure : System.Windows.Forms.Form
	{
		public System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.Panel bottomPanel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>The cell's value when the dialog opened.</summary>
		private string _value;

		public PlantLevelTreeControlStructure()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.bottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeView1
			// 
			this.treeView1.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView1.HideSelection = false;
			this.treeView1.Name = "treeView1";
			this.treeView1.Sorted = true;
			this.treeView1.TabIndex = 0;
			this.treeView1.DoubleClick += new System.EventHandler(this.treeView1_DoubleClick);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(40, 6);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(70, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(116, 6);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(70, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// bottomPanel
			// 
			this.bottomPanel.Controls.Add(this.btnOk);
			this.bottomPanel.Controls.Add(this.btnCancel);
			this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomPanel.Height = 35;
			this.bottomPanel.Name = "bottomPanel";
			// 
			// PlantLevelTreeControlStructure
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(200, 300);
			this.Controls.Add(this.treeView1);
			this.Controls.Add(this.bottomPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "PlantLevelTreeControlStructure";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.bottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Double-clicking a level chooses it, as OK does.
		/// </summary>
		private void treeView1_DoubleClick(object sender, System.EventArgs e)
		{
			if (treeView1.SelectedNode != null)
			{
				this.DialogResult = DialogResult.OK;
			}
		}

		public void SetValuesFromString(string val)
		{
			_value = val;
		}

		/// <summary>
		/// The name of the selected level; the value the dialog opened with when no level is
		/// selected.
		/// </summary>
		public String GetValuesToString()
		{
			if (treeView1.SelectedNode == null) return _value;

			BELLATORLevel level = treeView1.SelectedNode.Tag as BELLATORLevel;
			return level != null ? level.Name : treeView1.SelectedNode.Text;
		}
	}
}
