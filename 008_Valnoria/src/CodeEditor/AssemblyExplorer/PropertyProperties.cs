/*
 * Shows the reflected details of one property: its type, special-name flag, readability and
 * writability with the matching accessors, attribute flags and custom attributes. SetObject stores
 * the PropertyInfo and Init fills the labels from it; only then is the control made visible. The
 * attribute text comes from Utils.
 */
namespace Valnoria.CodeEditor.AssemblyExplorer
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class PropertyProperties : System.Windows.Forms.UserControl, IProperties
	{
		//Member vars
		private System.Reflection.PropertyInfo m_Property;
		private System.Windows.Forms.Label lblCanRead;
		private System.Windows.Forms.Label lblIsSpecialName;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;

		#region Initialization Code
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ListBox lbAttr;
		private System.Windows.Forms.Label lblCustAttributes;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label lblCanWrite;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblGetMethod;
		private System.Windows.Forms.Label lblSetMethod;
		private System.Windows.Forms.Label lblSet;
		private System.Windows.Forms.Label lblGet;
		private System.Windows.Forms.Label lblType;
		private System.Windows.Forms.Label lblReturnTypeLabel;
		private System.ComponentModel.Container components = null;

		public PropertyProperties()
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
			this.lblCanRead = new System.Windows.Forms.Label();
			this.lblIsSpecialName = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.lbAttr = new System.Windows.Forms.ListBox();
			this.lblCustAttributes = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.lblCanWrite = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lblGetMethod = new System.Windows.Forms.Label();
			this.lblSetMethod = new System.Windows.Forms.Label();
			this.lblSet = new System.Windows.Forms.Label();
			this.lblGet = new System.Windows.Forms.Label();
			this.lblType = new System.Windows.Forms.Label();
			this.lblReturnTypeLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblCanRead
			// 
			this.lblCanRead.Location = new System.Drawing.Point(104, 104);
			this.lblCanRead.Name = "lblCanRead";
			this.lblCanRead.Size = new System.Drawing.Size(64, 23);
			this.lblCanRead.TabIndex = 59;
			// 
			// lblIsSpecialName
			// 
			this.lblIsSpecialName.Location = new System.Drawing.Point(104, 56);
			this.lblIsSpecialName.Name = "lblIsSpecialName";
			this.lblIsSpecialName.Size = new System.Drawing.Size(64, 23);
			this.lblIsSpecialName.TabIndex = 58;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 104);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 23);
			this.label5.TabIndex = 57;
			this.label5.Text = "Can Read";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 56);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 23);
			this.label4.TabIndex = 56;
			this.label4.Text = "Is Special Name";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 400);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(104, 23);
			this.label8.TabIndex = 55;
			this.label8.Text = "Custom Attributes:";
			// 
			// lbAttr
			// 
			this.lbAttr.BackColor = System.Drawing.SystemColors.Control;
			this.lbAttr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbAttr.Location = new System.Drawing.Point(112, 256);
			this.lbAttr.Name = "lbAttr";
			this.lbAttr.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.lbAttr.Size = new System.Drawing.Size(128, 119);
			this.lbAttr.TabIndex = 54;
			// 
			// lblCustAttributes
			// 
			this.lblCustAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblCustAttributes.Location = new System.Drawing.Point(120, 392);
			this.lblCustAttributes.Name = "lblCustAttributes";
			this.lblCustAttributes.Size = new System.Drawing.Size(424, 104);
			this.lblCustAttributes.TabIndex = 53;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(24, 256);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(80, 23);
			this.label9.TabIndex = 52;
			this.label9.Text = "Attributes:";
			// 
			// lblCanWrite
			// 
			this.lblCanWrite.Location = new System.Drawing.Point(96, 192);
			this.lblCanWrite.Name = "lblCanWrite";
			this.lblCanWrite.Size = new System.Drawing.Size(64, 23);
			this.lblCanWrite.TabIndex = 61;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 192);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 60;
			this.label2.Text = "Can Write";
			// 
			// lblGetMethod
			// 
			this.lblGetMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblGetMethod.Location = new System.Drawing.Point(248, 104);
			this.lblGetMethod.Name = "lblGetMethod";
			this.lblGetMethod.Size = new System.Drawing.Size(304, 64);
			this.lblGetMethod.TabIndex = 62;
			// 
			// lblSetMethod
			// 
			this.lblSetMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblSetMethod.Location = new System.Drawing.Point(240, 184);
			this.lblSetMethod.Name = "lblSetMethod";
			this.lblSetMethod.Size = new System.Drawing.Size(304, 64);
			this.lblSetMethod.TabIndex = 63;
			// 
			// lblSet
			// 
			this.lblSet.Location = new System.Drawing.Point(168, 184);
			this.lblSet.Name = "lblSet";
			this.lblSet.Size = new System.Drawing.Size(64, 23);
			this.lblSet.TabIndex = 65;
			this.lblSet.Text = "Set Method";
			// 
			// lblGet
			// 
			this.lblGet.Location = new System.Drawing.Point(176, 104);
			this.lblGet.Name = "lblGet";
			this.lblGet.Size = new System.Drawing.Size(64, 23);
			this.lblGet.TabIndex = 64;
			this.lblGet.Text = "Get Method";
			// 
			// lblType
			// 
			this.lblType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblType.Location = new System.Drawing.Point(104, 24);
			this.lblType.Name = "lblType";
			this.lblType.Size = new System.Drawing.Size(448, 24);
			this.lblType.TabIndex = 67;
			// 
			// lblReturnTypeLabel
			// 
			this.lblReturnTypeLabel.Location = new System.Drawing.Point(16, 24);
			this.lblReturnTypeLabel.Name = "lblReturnTypeLabel";
			this.lblReturnTypeLabel.Size = new System.Drawing.Size(80, 24);
			this.lblReturnTypeLabel.TabIndex = 66;
			this.lblReturnTypeLabel.Text = "Type";
			// 
			// PropertyProperties
			// 
			this.Controls.Add(this.lblType);
			this.Controls.Add(this.lblReturnTypeLabel);
			this.Controls.Add(this.lblSet);
			this.Controls.Add(this.lblGet);
			this.Controls.Add(this.lblSetMethod);
			this.Controls.Add(this.lblGetMethod);
			this.Controls.Add(this.lblCanWrite);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblCanRead);
			this.Controls.Add(this.lblIsSpecialName);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.lbAttr);
			this.Controls.Add(this.lblCustAttributes);
			this.Controls.Add(this.label9);
			this.Name = "PropertyProperties";
			this.Size = new System.Drawing.Size(552, 496);
			this.ResumeLayout(false);

		}
		#endregion


		#region Init Code
		private void Init()
		{
			lblIsSpecialName.Text = m_Property.IsSpecialName.ToString();
			lblType.Text = m_Property.PropertyType.ToString();

			bool bCanRead = m_Property.CanRead;
			// The "Get Method" caption is hidden when there is no getter, and the accessor label
			// is emptied so that text from a previously shown property does not remain.
			lblGet.Visible = bCanRead;
			lblCanRead.Text = bCanRead.ToString();
			// GetGetMethod(true) also returns a non-public getter, and it is only called when
			// CanRead is true, so there is an accessor to format.
			lblGetMethod.Text = bCanRead ? m_Property.GetGetMethod(true).ToString() : string.Empty;

			bool bCanWrite = m_Property.CanWrite;
			lblSet.Visible = bCanWrite;
			lblCanWrite.Text = bCanWrite.ToString();
			lblSetMethod.Text = bCanWrite ? m_Property.GetSetMethod(true).ToString() : string.Empty;

			//Attributes
			System.Reflection.PropertyAttributes retVal = m_Property.Attributes;
			lbAttr.Items.Clear();
			// ListAttributes joins the set flag names with commas, so splitting gives one list row
			// per name. The list is cleared first so rows from an earlier property do not pile up.
			lbAttr.Items.AddRange(Utils.ListAttributes(typeof(System.Reflection.PropertyAttributes),(int)retVal).Split(','));

			//Custom Attributes
			Object[] oCustAttributes = m_Property.GetCustomAttributes(true);
			lblCustAttributes.Text = Utils.ListObjects(oCustAttributes);
		}
		#endregion
		// **** IProperties members ****
		#region IProperties Members
		public void SetObject(Object val)
		{
			// Init reads this field, so it must be assigned first; a value that is not a
			// PropertyInfo fails the cast.
			m_Property = (System.Reflection.PropertyInfo)val;
			Init();
			this.Visible = true;
		}
		#endregion
		// **** IProperties members ****

	}
}
