/*
 * A user control that shows reflection details of one field. It shows the declared type, whether
 * the field is static or instance, its visibility, and the literal, init-only, not-serialized,
 * P/Invoke and special-name flags. It also lists the FieldAttributes flags and shows the custom
 * attributes as text. A caller passes a FieldInfo to SetObject, which stores it in m_Field, fills
 * the controls through Init and then makes the control visible. Showing another field replaces all
 * the values shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;


namespace Valnoria.CodeEditor.AssemblyExplorer
{
	/// <summary>
	/// Summary description for fieldproperties.
	/// </summary>
	public class FieldProperties : System.Windows.Forms.UserControl, IProperties
	{
		#region Components
		//	declaration of components
		private FieldInfo m_Field;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ListBox lbAttr;
		private System.Windows.Forms.Label lblCustAttributes;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label lblVisibility;
		private System.Windows.Forms.Label lblOwnerScope;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblIsSpecialName;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lblType;
		private System.Windows.Forms.Label lblReturnTypeLabel;
		private System.Windows.Forms.Label lblIsInitOnly;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lblIsNotSerialized;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label lblIsLiteral;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label lblIsPinvokeImpl;
		private System.Windows.Forms.Label label15;
		private System.ComponentModel.Container components = null;
		#endregion
		#region Constructor
		public FieldProperties()
		{
			InitializeComponent();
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
		#region Designer generated code
		private void InitializeComponent()
		{
			this.label8 = new System.Windows.Forms.Label();
			this.lbAttr = new System.Windows.Forms.ListBox();
			this.lblCustAttributes = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.lblVisibility = new System.Windows.Forms.Label();
			this.lblOwnerScope = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.lblIsSpecialName = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lblType = new System.Windows.Forms.Label();
			this.lblReturnTypeLabel = new System.Windows.Forms.Label();
			this.lblIsInitOnly = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.lblIsNotSerialized = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.lblIsLiteral = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.lblIsPinvokeImpl = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 440);
			this.label8.Name = "label8";
			this.label8.TabIndex = 51;
			this.label8.Text = "Custom Attributes:";
			this.label8.Size = new System.Drawing.Size(104, 23);
			// 
			// lbAttr
			// 
			this.lbAttr.BackColor = System.Drawing.SystemColors.Control;
			this.lbAttr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbAttr.Location = new System.Drawing.Point(112, 304);
			this.lbAttr.Name = "lbAttr";
			this.lbAttr.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.lbAttr.TabIndex = 50;
			this.lbAttr.Size = new System.Drawing.Size(128, 119);
			// 
			// lblCustAttributes
			// 
			this.lblCustAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblCustAttributes.Location = new System.Drawing.Point(112, 440);
			this.lblCustAttributes.Name = "lblCustAttributes";
			this.lblCustAttributes.TabIndex = 49;
			this.lblCustAttributes.Size = new System.Drawing.Size(472, 104);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(16, 304);
			this.label9.Name = "label9";
			this.label9.TabIndex = 48;
			this.label9.Text = "Attributes:";
			this.label9.Size = new System.Drawing.Size(80, 23);
			// 
			// lblVisibility
			// 
			this.lblVisibility.Location = new System.Drawing.Point(120, 104);
			this.lblVisibility.Name = "lblVisibility";
			this.lblVisibility.TabIndex = 47;
			this.lblVisibility.Size = new System.Drawing.Size(96, 23);
			// 
			// lblOwnerScope
			// 
			this.lblOwnerScope.Location = new System.Drawing.Point(120, 192);
			this.lblOwnerScope.Name = "lblOwnerScope";
			this.lblOwnerScope.TabIndex = 46;
			this.lblOwnerScope.Size = new System.Drawing.Size(96, 23);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 192);
			this.label2.Name = "label2";
			this.label2.TabIndex = 45;
			this.label2.Text = "Owner Scope";
			this.label2.Size = new System.Drawing.Size(80, 23);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 104);
			this.label1.Name = "label1";
			this.label1.TabIndex = 44;
			this.label1.Text = "Visibility";
			this.label1.Size = new System.Drawing.Size(80, 23);
			// 
			// lblIsSpecialName
			// 
			this.lblIsSpecialName.Location = new System.Drawing.Point(120, 232);
			this.lblIsSpecialName.Name = "lblIsSpecialName";
			this.lblIsSpecialName.TabIndex = 60;
			this.lblIsSpecialName.Size = new System.Drawing.Size(56, 23);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 232);
			this.label4.Name = "label4";
			this.label4.TabIndex = 59;
			this.label4.Text = "Is Special Name";
			this.label4.Size = new System.Drawing.Size(88, 23);
			// 
			// lblType
			// 
			this.lblType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblType.Location = new System.Drawing.Point(120, 8);
			this.lblType.Name = "lblType";
			this.lblType.TabIndex = 69;
			this.lblType.Size = new System.Drawing.Size(464, 24);
			// 
			// lblReturnTypeLabel
			// 
			this.lblReturnTypeLabel.Location = new System.Drawing.Point(16, 8);
			this.lblReturnTypeLabel.Name = "lblReturnTypeLabel";
			this.lblReturnTypeLabel.TabIndex = 68;
			this.lblReturnTypeLabel.Text = "Type";
			this.lblReturnTypeLabel.Size = new System.Drawing.Size(80, 24);
			// 
			// lblIsInitOnly
			// 
			this.lblIsInitOnly.Location = new System.Drawing.Point(120, 264);
			this.lblIsInitOnly.Name = "lblIsInitOnly";
			this.lblIsInitOnly.TabIndex = 71;
			this.lblIsInitOnly.Size = new System.Drawing.Size(56, 23);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 264);
			this.label5.Name = "label5";
			this.label5.TabIndex = 70;
			this.label5.Text = "Is Init Only";
			this.label5.Size = new System.Drawing.Size(88, 23);
			// 
			// lblIsNotSerialized
			// 
			this.lblIsNotSerialized.Location = new System.Drawing.Point(120, 72);
			this.lblIsNotSerialized.Name = "lblIsNotSerialized";
			this.lblIsNotSerialized.TabIndex = 75;
			this.lblIsNotSerialized.Size = new System.Drawing.Size(56, 23);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 72);
			this.label7.Name = "label7";
			this.label7.TabIndex = 74;
			this.label7.Text = "Is Not Serialized";
			this.label7.Size = new System.Drawing.Size(88, 23);
			// 
			// lblIsLiteral
			// 
			this.lblIsLiteral.Location = new System.Drawing.Point(120, 40);
			this.lblIsLiteral.Name = "lblIsLiteral";
			this.lblIsLiteral.TabIndex = 73;
			this.lblIsLiteral.Size = new System.Drawing.Size(56, 23);
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(16, 40);
			this.label11.Name = "label11";
			this.label11.TabIndex = 72;
			this.label11.Text = "Is Literal";
			this.label11.Size = new System.Drawing.Size(88, 23);
			// 
			// lblIsPinvokeImpl
			// 
			this.lblIsPinvokeImpl.Location = new System.Drawing.Point(120, 144);
			this.lblIsPinvokeImpl.Name = "lblIsPinvokeImpl";
			this.lblIsPinvokeImpl.TabIndex = 77;
			this.lblIsPinvokeImpl.Size = new System.Drawing.Size(56, 23);
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(16, 144);
			this.label15.Name = "label15";
			this.label15.TabIndex = 76;
			this.label15.Text = "Is Pinvoke Impl";
			this.label15.Size = new System.Drawing.Size(88, 23);
			// 
			// FieldProperties
			// 
			this.Controls.Add(this.lblIsPinvokeImpl);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.lblIsNotSerialized);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.lblIsLiteral);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.lblIsInitOnly);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.lblType);
			this.Controls.Add(this.lblReturnTypeLabel);
			this.Controls.Add(this.lblIsSpecialName);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.lbAttr);
			this.Controls.Add(this.lblCustAttributes);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.lblVisibility);
			this.Controls.Add(this.lblOwnerScope);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "FieldProperties";
			this.Size = new System.Drawing.Size(584, 552);
			this.ResumeLayout(false);

		}
		#endregion
		#region Method[Overriden]
		/// <summary>
		/// Fills each label from m_Field. SetObject must have stored a non-null FieldInfo first.
		/// </summary>
		private void Init()
		{
			lblIsSpecialName.Text	= m_Field.IsSpecialName.ToString();
			// The field's IsStatic flag picks the text, so a static field shows "Static" and any
			// other field shows "Instance".
			lblOwnerScope.Text		= m_Field.IsStatic ? "Static" : "Instance";
			lblType.Text			= m_Field.FieldType.ToString();
			lblIsInitOnly.Text		= m_Field.IsInitOnly.ToString();
			lblIsLiteral.Text		= m_Field.IsLiteral.ToString();
			lblIsPinvokeImpl.Text	= m_Field.IsPinvokeImpl.ToString();
			lblIsNotSerialized.Text	= m_Field.IsNotSerialized.ToString();
			// The checks run in order and the first true flag sets the text. For example, a public
			// field skips "Private" and shows "Public".
			if(m_Field.IsPrivate) lblVisibility.Text = "Private";
			else if(m_Field.IsPublic) lblVisibility.Text = "Public";
			else if(m_Field.IsFamily) lblVisibility.Text = "Protected";
			else if(m_Field.IsFamilyOrAssembly) lblVisibility.Text = "Internal Protected";
			else if(m_Field.IsAssembly) lblVisibility.Text = "Internal";
			// Listing Attributes
			FieldAttributes attr = m_Field.Attributes;
			// Clearing first keeps items from the previously shown field out of the list.
			lbAttr.Items.Clear();
			// The comma-separated text from Utils.ListAttributes is split so that each flag name
			// becomes one list item.
			lbAttr.Items.AddRange(Utils.ListAttributes(typeof(FieldAttributes),(int)attr).Split(','));
			// Listing CustomerAttributes
			object[] CustomerAtributes;
			CustomerAtributes = m_Field.GetCustomAttributes(true);	
			lblCustAttributes.Text = Utils.ListObjects(CustomerAtributes);
		}
		#endregion
		#region Method[IProperties Implementation]
		public void SetObject(object val)
		{
			// The cast throws InvalidCastException if val is not a FieldInfo.
			m_Field = (FieldInfo)val;
			Init();
			this.Visible = true;

		}
		#endregion
	}
}
