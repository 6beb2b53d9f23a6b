using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Lets the user pick a display unit for one property and closes as soon as a unit is picked.
	/// </summary>
	public class UOMChangeDialog : System.Windows.Forms.Form
	{
		#region Private Data
		private System.Windows.Forms.ComboBox cmbUOM;
		private System.Windows.Forms.GroupBox grpSelectUOM;
		private string _id; // Property for return type
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor
		public UOMChangeDialog(string uomTypeId, string selectedUOMID, string propertyName)
		{
			InitializeComponent();
			InternationalizationUtils.GetControlText(this,null);
			
			// set the heading for combobox with the property name
			grpSelectUOM.Text = grpSelectUOM.Text + " " + propertyName;

			//get the UOMs associated reated with the UOM type id and set to combo box

			LRRUOMs uoms = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomTypeId);
			// Sorted before binding so the list shows units in alphabetical order.
			uoms.SortColumn = "Name";
			uoms.Sort();
			this.cmbUOM.DataSource = uoms;
			this.cmbUOM.DisplayMember = "Name";
			// SelectedValue below and in the handler is matched against and read from the ID
			// member.
			this.cmbUOM.ValueMember = "ID";

			// set the selected value for combo box
			if(cmbUOM.Items.Count != 0)
				this.cmbUOM.SelectedValue = selectedUOMID;
		}
		#endregion

		#region Dispose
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmbUOM = new System.Windows.Forms.ComboBox();
			this.grpSelectUOM = new System.Windows.Forms.GroupBox();
			this.grpSelectUOM.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmbUOM
			// 
			this.cmbUOM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbUOM.Location = new System.Drawing.Point(45, 32);
			this.cmbUOM.Name = "cmbUOM";
			this.cmbUOM.Size = new System.Drawing.Size(144, 21);
			this.cmbUOM.TabIndex = 0;
			this.cmbUOM.SelectedIndexChanged += new System.EventHandler(this.cmbUOM_SelectedIndexChanged);
			// 
			// grpSelectUOM
			// 
			this.grpSelectUOM.Controls.Add(this.cmbUOM);
			this.grpSelectUOM.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpSelectUOM.Location = new System.Drawing.Point(0, 0);
			this.grpSelectUOM.Name = "grpSelectUOM";
			this.grpSelectUOM.Size = new System.Drawing.Size(234, 72);
			this.grpSelectUOM.TabIndex = 1;
			this.grpSelectUOM.TabStop = false;
			this.grpSelectUOM.Tag = "SID_SELECT_IOM_FOR";
			// 
			// UOMChangeDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(234, 72);
			this.Controls.Add(this.grpSelectUOM);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MinimizeBox = false;
			this.Name = "UOMChangeDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "SID_CHANG_DISP_UOM";
			this.grpSelectUOM.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void cmbUOM_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Close the dialog as a user has selected the value and return back to calling object
			// for changing the UOM.
			
			try
			{
				// If nothing is selected, SelectedValue is null and the exception is swallowed, so
				// _id stays unchanged and the dialog stays open.
				_id = cmbUOM.SelectedValue.ToString();
				// Setting DialogResult on a modal form closes it.
				DialogResult = DialogResult.OK;
			}
			catch
			{}			
		}

		#region Properties
		public string SelectedUOMID
		{
			get
			{
				// Null until a unit has been picked.
				return _id;
			}
		}
		#endregion
	}
}
