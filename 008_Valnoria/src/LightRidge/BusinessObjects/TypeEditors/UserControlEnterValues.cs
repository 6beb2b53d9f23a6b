using System.Windows.Forms;

namespace Valnoria.LightRidge.BusinessObjects.TypeEditors
{
	/// <summary>
	/// One parameter row of the built-in formula panel: a combo box to pick the parameter, a
	/// text box showing its value and a label giving its unit and name. The host fills and reads
	/// the three public controls.
	/// </summary>
	public class UserControlEnterValues : System.Windows.Forms.UserControl
	{
		public System.Windows.Forms.ComboBox comboBox1;
		public System.Windows.Forms.TextBox textBox1;
		public System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components = null;

		public UserControlEnterValues()
		{
			InitializeComponent();
		}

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

		private void InitializeComponent()
		{
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(4, 4);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(100, 21);
			this.comboBox1.TabIndex = 0;
			this.comboBox1.Text = "PARAMS";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(108, 4);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(80, 20);
			this.textBox1.TabIndex = 1;
			this.textBox1.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(192, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(180, 16);
			this.label1.TabIndex = 2;
			// 
			// UserControlEnterValues
			// 
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label1);
			this.Name = "UserControlEnterValues";
			this.Size = new System.Drawing.Size(376, 28);
			this.ResumeLayout(false);
		}
	}
}
