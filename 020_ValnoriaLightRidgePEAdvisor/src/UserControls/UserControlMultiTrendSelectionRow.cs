using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// Row control with an Add button, a row-number label and a details label. Its fixed layout
	/// spans 576 by 32 pixels, so rows can be stacked by a parent at 32-pixel steps.
	/// </summary>
	public class UserControlMultiTrendSelectionRow : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// These controls are public so the owning control can set the label text and hook the Add
		/// click without wrapper members.
		/// </summary>
		public System.Windows.Forms.Button buttonAdd;
		public System.Windows.Forms.Label labelRowNo;
		public System.Windows.Forms.Label labelRowDetails;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// This class is the UI representation of each row included in
		/// the UserControlMultiTrendSelection control.  This class provides
		/// Add, Row and Details by default .
		/// </summary>
		public UserControlMultiTrendSelectionRow()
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
			this.buttonAdd = new System.Windows.Forms.Button();
			this.labelRowNo = new System.Windows.Forms.Label();
			this.labelRowDetails = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonAdd
			// 
			this.buttonAdd.Location = new System.Drawing.Point(16, 4);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.TabIndex = 0;
			this.buttonAdd.Text = "Add";
			// 
			// labelRowNo
			// 
			this.labelRowNo.Location = new System.Drawing.Point(96, 8);
			this.labelRowNo.Name = "labelRowNo";
			this.labelRowNo.Size = new System.Drawing.Size(40, 23);
			this.labelRowNo.TabIndex = 1;
			this.labelRowNo.Text = "Row 1:";
			// 
			// labelRowDetails
			// 
			this.labelRowDetails.Location = new System.Drawing.Point(144, 8);
			this.labelRowDetails.Name = "labelRowDetails";
			this.labelRowDetails.Size = new System.Drawing.Size(424, 23);
			this.labelRowDetails.TabIndex = 2;
			// 
			// UserControlMultiTrendSelectionRow
			// 
			this.Controls.Add(this.labelRowDetails);
			this.Controls.Add(this.labelRowNo);
			this.Controls.Add(this.buttonAdd);
			this.Name = "UserControlMultiTrendSelectionRow";
			this.Size = new System.Drawing.Size(576, 32);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
