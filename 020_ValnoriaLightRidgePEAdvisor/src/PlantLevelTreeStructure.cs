using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for PlantLevelTreeStructure.
	/// </summary>
	public class PlantLevelTreeStructure : System.Windows.Forms.UserControl
	{
		public System.EventHandler save;
		public System.EventHandler cancel;
		public System.Windows.Forms.TreeView treeView1;
		private bool changed = false;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		public PlantLevelTreeStructure()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.SuspendLayout();
			// 
			// treeView1
			// 
			this.treeView1.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView1.ImageIndex = -1;
			this.treeView1.Location = new System.Drawing.Point(0, 0);
			this.treeView1.Name = "treeView1";
			this.treeView1.SelectedImageIndex = -1;
			this.treeView1.Size = new System.Drawing.Size(144, 264);
			this.treeView1.Sorted = true;
			this.treeView1.TabIndex = 2;
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			// 
			// PlantLevelTreeStructure
			// 
			this.Controls.Add(this.treeView1);
			this.Name = "PlantLevelTreeStructure";
			this.Size = new System.Drawing.Size(144, 264);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Raises save on every selection and then clears the selection. Handlers must call
		/// GetValuesToString inside save, because SelectedNode is null after this returns.
		/// </summary>
		private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(treeView1.SelectedNode != null)
			{
				changed = true;
			}
			if(save != null)
				save(this,EventArgs.Empty);

			treeView1.SelectedNode = null;
		}

		public void SetValuesFromString( string val)
		{
			string levelID = val;
			changed = false;
		}

		/// <summary>
		/// Requires a selected node whose Tag is an BELLATORLevel, otherwise this throws.
		/// </summary>
		public String GetValuesToString()
		{
			String levelID="";
			
			BELLATORLevel level = treeView1.SelectedNode.Tag as BELLATORLevel;
			levelID = level.LevelID;
			return levelID;
		}
	}
}
