/*
 * Shows the reflected details of one type: base type, full name, a stereotype word, visibility,
 * several true/false flags, attribute flags and custom attributes. SetObject casts the incoming
 * object to Type, Init derives each label's text from it, and then the control is made visible.
 * Utils produces the flag names and custom attribute lists as comma-separated text.
 */
namespace Valnoria.CodeEditor.AssemblyExplorer
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class TypeProperties : System.Windows.Forms.UserControl, IProperties
	{
		//Member vars
		private System.Type m_Type;

        #region Initialization Code
		private System.Windows.Forms.Label lblBaseType;
		private System.Windows.Forms.Label lblReturnTypeLabel;
		private System.Windows.Forms.Label lblFullName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ListBox lbAttr;
		private System.Windows.Forms.Label lblCustAttributes;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblStereotype;
		private System.Windows.Forms.Label lblIsSpecialName;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lblVisibitity;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lblIsNested;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label lblIsAbstract;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label lblIsSealed;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label lblIsContextful;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label lblIsMarshalByRef;
		private System.Windows.Forms.Label label13;
		private System.ComponentModel.Container components = null;

		public TypeProperties()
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
			this.lblBaseType = new System.Windows.Forms.Label();
			this.lblReturnTypeLabel = new System.Windows.Forms.Label();
			this.lblFullName = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.lbAttr = new System.Windows.Forms.ListBox();
			this.lblCustAttributes = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.lblStereotype = new System.Windows.Forms.Label();
			this.lblIsSpecialName = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lblVisibitity = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.lblIsNested = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.lblIsAbstract = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.lblIsSealed = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.lblIsContextful = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.lblIsMarshalByRef = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblBaseType
			// 
			this.lblBaseType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblBaseType.Location = new System.Drawing.Point(120, 24);
			this.lblBaseType.Name = "lblBaseType";
			this.lblBaseType.Size = new System.Drawing.Size(536, 24);
			this.lblBaseType.TabIndex = 69;
			// 
			// lblReturnTypeLabel
			// 
			this.lblReturnTypeLabel.Location = new System.Drawing.Point(16, 24);
			this.lblReturnTypeLabel.Name = "lblReturnTypeLabel";
			this.lblReturnTypeLabel.Size = new System.Drawing.Size(80, 24);
			this.lblReturnTypeLabel.TabIndex = 68;
			this.lblReturnTypeLabel.Text = "Base Type";
			// 
			// lblFullName
			// 
			this.lblFullName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblFullName.Location = new System.Drawing.Point(120, 64);
			this.lblFullName.Name = "lblFullName";
			this.lblFullName.Size = new System.Drawing.Size(536, 24);
			this.lblFullName.TabIndex = 71;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 24);
			this.label2.TabIndex = 70;
			this.label2.Text = "Full Name";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 568);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(72, 40);
			this.label8.TabIndex = 75;
			this.label8.Text = "Custom Attributes:";
			// 
			// lbAttr
			// 
			this.lbAttr.BackColor = System.Drawing.SystemColors.Control;
			this.lbAttr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbAttr.Location = new System.Drawing.Point(112, 432);
			this.lbAttr.Name = "lbAttr";
			this.lbAttr.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.lbAttr.Size = new System.Drawing.Size(128, 119);
			this.lbAttr.TabIndex = 74;
			// 
			// lblCustAttributes
			// 
			this.lblCustAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblCustAttributes.Location = new System.Drawing.Point(112, 568);
			this.lblCustAttributes.Name = "lblCustAttributes";
			this.lblCustAttributes.Size = new System.Drawing.Size(528, 120);
			this.lblCustAttributes.TabIndex = 73;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(16, 432);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(80, 23);
			this.label9.TabIndex = 72;
			this.label9.Text = "Attributes:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 104);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 24);
			this.label1.TabIndex = 76;
			this.label1.Text = "Stereotype";
			// 
			// lblStereotype
			// 
			this.lblStereotype.Location = new System.Drawing.Point(120, 104);
			this.lblStereotype.Name = "lblStereotype";
			this.lblStereotype.Size = new System.Drawing.Size(112, 24);
			this.lblStereotype.TabIndex = 77;
			// 
			// lblIsSpecialName
			// 
			this.lblIsSpecialName.Location = new System.Drawing.Point(120, 304);
			this.lblIsSpecialName.Name = "lblIsSpecialName";
			this.lblIsSpecialName.Size = new System.Drawing.Size(112, 23);
			this.lblIsSpecialName.TabIndex = 79;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 304);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 32);
			this.label4.TabIndex = 78;
			this.label4.Text = "Is Special Name";
			// 
			// lblVisibitity
			// 
			this.lblVisibitity.Location = new System.Drawing.Point(120, 144);
			this.lblVisibitity.Name = "lblVisibitity";
			this.lblVisibitity.Size = new System.Drawing.Size(112, 24);
			this.lblVisibitity.TabIndex = 81;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 144);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 24);
			this.label5.TabIndex = 80;
			this.label5.Text = "Visibility";
			// 
			// lblIsNested
			// 
			this.lblIsNested.Location = new System.Drawing.Point(120, 184);
			this.lblIsNested.Name = "lblIsNested";
			this.lblIsNested.Size = new System.Drawing.Size(112, 24);
			this.lblIsNested.TabIndex = 83;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 184);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 24);
			this.label6.TabIndex = 82;
			this.label6.Text = "Is Nested";
			// 
			// lblIsAbstract
			// 
			this.lblIsAbstract.Location = new System.Drawing.Point(120, 224);
			this.lblIsAbstract.Name = "lblIsAbstract";
			this.lblIsAbstract.Size = new System.Drawing.Size(112, 24);
			this.lblIsAbstract.TabIndex = 85;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 224);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 24);
			this.label7.TabIndex = 84;
			this.label7.Text = "Is Abstract";
			// 
			// lblIsSealed
			// 
			this.lblIsSealed.Location = new System.Drawing.Point(120, 264);
			this.lblIsSealed.Name = "lblIsSealed";
			this.lblIsSealed.Size = new System.Drawing.Size(112, 24);
			this.lblIsSealed.TabIndex = 87;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(16, 264);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(80, 24);
			this.label10.TabIndex = 86;
			this.label10.Text = "Is Sealed";
			// 
			// lblIsContextful
			// 
			this.lblIsContextful.Location = new System.Drawing.Point(120, 352);
			this.lblIsContextful.Name = "lblIsContextful";
			this.lblIsContextful.Size = new System.Drawing.Size(112, 24);
			this.lblIsContextful.TabIndex = 89;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(16, 352);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(80, 24);
			this.label11.TabIndex = 88;
			this.label11.Text = "Is Contextful";
			// 
			// lblIsMarshalByRef
			// 
			this.lblIsMarshalByRef.Location = new System.Drawing.Point(120, 392);
			this.lblIsMarshalByRef.Name = "lblIsMarshalByRef";
			this.lblIsMarshalByRef.Size = new System.Drawing.Size(112, 24);
			this.lblIsMarshalByRef.TabIndex = 91;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(16, 392);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(88, 24);
			this.label13.TabIndex = 90;
			this.label13.Text = "Is MarshalByRef";
			// 
			// TypeProperties
			// 
			this.Controls.Add(this.lblIsMarshalByRef);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.lblIsContextful);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.lblIsSealed);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.lblIsAbstract);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.lblIsNested);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.lblVisibitity);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.lblIsSpecialName);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.lblStereotype);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.lbAttr);
			this.Controls.Add(this.lblCustAttributes);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.lblFullName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblBaseType);
			this.Controls.Add(this.lblReturnTypeLabel);
			this.Name = "TypeProperties";
			this.Size = new System.Drawing.Size(640, 688);
			this.ResumeLayout(false);

		}
        #endregion Initialization Code


		#region Init Code
		private void Init()
		{
			// Interfaces always get an empty base type, as does any type whose BaseType is null,
			// such as Object.
			if(!this.m_Type.IsInterface)
				lblBaseType.Text = this.m_Type.BaseType != null ? 
					this.m_Type.BaseType.ToString() : 
					string.Empty;
			else
				lblBaseType.Text = string.Empty;

			lblFullName.Text = this.m_Type.FullName.ToString();

			// The checks run in order and the first match wins. Any type that matches none of
			// them, such as a delegate, is shown as Class.
			if(m_Type.IsInterface)
				lblStereotype.Text = "Interface";
			else if(m_Type.IsValueType)
				lblStereotype.Text = "Value Type";
			else if(m_Type.IsEnum)
				lblStereotype.Text = "Enum";
			else
				lblStereotype.Text = "Class";

			lblIsSpecialName.Text = m_Type.IsSpecialName.ToString();

			// Every visibility, nested or top-level, is matched by one of these checks, so the
			// label always shows the current type's visibility.
			if(m_Type.IsNestedPrivate)
				lblVisibitity.Text = "Private";
			else if(m_Type.IsPublic || m_Type.IsNestedPublic)
				lblVisibitity.Text = "Public";
			else if(m_Type.IsNestedFamORAssem)
				lblVisibitity.Text = "Internal Protected";
			else if(m_Type.IsNestedFamily)
				lblVisibitity.Text = "Protected";
			else if(m_Type.IsNestedAssembly)
				lblVisibitity.Text = "Internal";
			else if(m_Type.IsNestedFamANDAssem)
				lblVisibitity.Text = "Protected And Internal";
			else
				lblVisibitity.Text = "Internal";

			// A type counts as nested when any of the six nested-visibility checks holds. Each
			// nested type has exactly one of them, so a nested private type gives True and a
			// top-level type gives False. The non-short-circuit | evaluates all six.
			lblIsNested.Text = 
				(
				m_Type.IsNestedAssembly |
				m_Type.IsNestedFamANDAssem |
				m_Type.IsNestedFamily |
				m_Type.IsNestedFamORAssem |
				m_Type.IsNestedPrivate |
				m_Type.IsNestedPublic
				).ToString();

			lblIsAbstract.Text = m_Type.IsAbstract.ToString();
			lblIsSealed.Text = m_Type.IsSealed.ToString();
			lblIsContextful.Text = m_Type.IsContextful.ToString();
			lblIsMarshalByRef.Text = m_Type.IsMarshalByRef.ToString();

			//Attributes
			System.Reflection.TypeAttributes retVal = m_Type.Attributes;
			// The list is cleared before refilling because SetObject can be called again on the
			// same control for another type.
			lbAttr.Items.Clear();
			// Each flag name returned by ListAttributes becomes its own row, so a result such as
			// "Public,Sealed" gives two rows.
			lbAttr.Items.AddRange(Utils.ListAttributes(typeof(System.Reflection.TypeAttributes),(int)retVal).Split(','));

			//Custom Attributes
			Object[] oCustAttributes = m_Type.GetCustomAttributes(true);
			// Passing true includes custom attributes inherited from base types. ListObjects joins
			// their ToString texts with commas, and a type with no custom attributes leaves the
			// label empty.
			lblCustAttributes.Text = Utils.ListObjects(oCustAttributes);


		}
		#endregion

		#region IProperties Members
		public void SetObject(Object val)
		{
			// Init reads only this field, so it must be assigned first; passing null makes Init
			// fail on its first access.
			m_Type = (System.Type)val;
			Init();
			this.Visible = true;
		}
		#endregion
	}
}
