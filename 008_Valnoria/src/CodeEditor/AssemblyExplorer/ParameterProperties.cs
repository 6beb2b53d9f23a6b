/*
 * Shows the reflected details of one method parameter in labels and a list box. A caller passes a
 * ParameterInfo to SetObject, which stores it, fills each value label through Init, and then makes
 * the control visible. Utils turns the parameter's attribute flags and custom attributes into
 * comma-separated text.
 */
namespace Valnoria.CodeEditor.AssemblyExplorer
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class ParameterProperties : System.Windows.Forms.UserControl, IProperties
	{
		//Member vars
		private System.Reflection.ParameterInfo m_Parameter;

        #region Initialization Code
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ListBox lbAttr;
		private System.Windows.Forms.Label lblCustAttributes;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label lblType;
		private System.Windows.Forms.Label lblReturnTypeLabel;
		private System.Windows.Forms.Label lblDefaultValue;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lblDirection;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblOptional;
		private System.Windows.Forms.Label label3;
		private System.ComponentModel.Container components = null;

		public ParameterProperties()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.label8 = new System.Windows.Forms.Label();
			this.lbAttr = new System.Windows.Forms.ListBox();
			this.lblCustAttributes = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.lblType = new System.Windows.Forms.Label();
			this.lblReturnTypeLabel = new System.Windows.Forms.Label();
			this.lblDefaultValue = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.lblDirection = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.lblOptional = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 280);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(104, 23);
			this.label8.TabIndex = 59;
			this.label8.Text = "Custom Attributes:";
			// 
			// lbAttr
			// 
			this.lbAttr.BackColor = System.Drawing.SystemColors.Control;
			this.lbAttr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbAttr.Location = new System.Drawing.Point(120, 136);
			this.lbAttr.Name = "lbAttr";
			this.lbAttr.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.lbAttr.Size = new System.Drawing.Size(168, 119);
			this.lbAttr.TabIndex = 58;
			// 
			// lblCustAttributes
			// 
			this.lblCustAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblCustAttributes.Location = new System.Drawing.Point(120, 272);
			this.lblCustAttributes.Name = "lblCustAttributes";
			this.lblCustAttributes.Size = new System.Drawing.Size(320, 96);
			this.lblCustAttributes.TabIndex = 57;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(16, 136);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(80, 23);
			this.label9.TabIndex = 56;
			this.label9.Text = "Attributes:";
			// 
			// lblType
			// 
			this.lblType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblType.Location = new System.Drawing.Point(128, 8);
			this.lblType.Name = "lblType";
			this.lblType.Size = new System.Drawing.Size(376, 24);
			this.lblType.TabIndex = 69;
			// 
			// lblReturnTypeLabel
			// 
			this.lblReturnTypeLabel.Location = new System.Drawing.Point(16, 8);
			this.lblReturnTypeLabel.Name = "lblReturnTypeLabel";
			this.lblReturnTypeLabel.Size = new System.Drawing.Size(80, 24);
			this.lblReturnTypeLabel.TabIndex = 68;
			this.lblReturnTypeLabel.Text = "Type";
			// 
			// lblDefaultValue
			// 
			this.lblDefaultValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblDefaultValue.Location = new System.Drawing.Point(128, 72);
			this.lblDefaultValue.Name = "lblDefaultValue";
			this.lblDefaultValue.Size = new System.Drawing.Size(376, 24);
			this.lblDefaultValue.TabIndex = 85;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 72);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 24);
			this.label5.TabIndex = 84;
			this.label5.Text = "Default Value";
			// 
			// lblDirection
			// 
			this.lblDirection.Location = new System.Drawing.Point(128, 40);
			this.lblDirection.Name = "lblDirection";
			this.lblDirection.Size = new System.Drawing.Size(152, 24);
			this.lblDirection.TabIndex = 83;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 24);
			this.label1.TabIndex = 82;
			this.label1.Text = "Direction";
			// 
			// lblOptional
			// 
			this.lblOptional.Location = new System.Drawing.Point(128, 104);
			this.lblOptional.Name = "lblOptional";
			this.lblOptional.Size = new System.Drawing.Size(152, 24);
			this.lblOptional.TabIndex = 87;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 24);
			this.label3.TabIndex = 86;
			this.label3.Text = "Is Optional";
			// 
			// ParameterProperties
			// 
			this.Controls.Add(this.lblOptional);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lblDefaultValue);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.lblDirection);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblType);
			this.Controls.Add(this.lblReturnTypeLabel);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.lbAttr);
			this.Controls.Add(this.lblCustAttributes);
			this.Controls.Add(this.label9);
			this.Name = "ParameterProperties";
			this.Size = new System.Drawing.Size(440, 376);
			this.ResumeLayout(false);

		}
        #endregion Initialization Code

		#region Init Code
		private void Init()
		{
			lblType.Text = this.m_Parameter.ParameterType.ToString();
			// Convert.ToString gives an empty string for a null default instead of throwing.
			lblDefaultValue.Text = Convert.ToString(this.m_Parameter.DefaultValue);

			// Collects the direction flags with a trailing comma, which is then trimmed: an in and
			// out parameter gives "in,out," and then "in,out". With no flags the string stays
			// empty and the trim is skipped, since Substring with a length of -1 would throw.
			string dir = string.Empty;

			if (m_Parameter.IsIn)
				dir += "in,";
			if (m_Parameter.IsOut)
				dir += "out,";
			if (m_Parameter.IsRetval)
				dir += "retval,";

			if (dir.Length > 0)
				dir = dir.Substring(0, dir.Length - 1);

			lblDirection.Text = dir;

			lblOptional.Text = m_Parameter.IsOptional.ToString();

			//Attributes
			System.Reflection.ParameterAttributes retVal = m_Parameter.Attributes;
			// The list is cleared first because SetObject may be called again on the same control
			// for another parameter, and AddRange alone would keep the earlier rows.
			lbAttr.Items.Clear();
			lbAttr.Items.AddRange(Utils.ListAttributes(typeof(System.Reflection.ParameterAttributes),(int)retVal).Split(','));

			//Custom Attributes
			Object[] oCustAttributes = m_Parameter.GetCustomAttributes(true);
			lblCustAttributes.Text = Utils.ListObjects(oCustAttributes);
		}
		#endregion

        // **** IProperties members ****
		#region IProperties Members
		public void SetObject(Object val)
		{
			// The field must be set before Init, which reads it; a value that is not a
			// ParameterInfo fails this cast.
			m_Parameter = (System.Reflection.ParameterInfo)val;
			Init();
			this.Visible = true;
		}
		#endregion
		// **** IProperties members ****

	}
}
