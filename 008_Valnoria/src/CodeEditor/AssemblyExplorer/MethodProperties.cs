/*
 * A WinForms control that shows reflection details for one method or constructor and lets some
 * static methods be run with typed-in arguments. SetObject stores the MethodBase in m_Metod and
 * calls Init, which fills the fixed labels and rebuilds one row of controls per parameter inside
 * panel1. cmdExecute_Click finds the row text boxes by their "txtVal" names, converts their text
 * to the parameter types and invokes the method, writing the result or exception into textBox1.
 * Init, CanRun and the click handler all read m_Metod without a null check, so SetObject must run
 * before any of them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace Valnoria.CodeEditor.AssemblyExplorer
{
    public class MethodProperties : System.Windows.Forms.UserControl, IProperties
    {
        /// <summary>
        /// The method or constructor being shown; only SetObject assigns it.
        /// </summary>
        private System.Reflection.MethodBase m_Metod;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblReturnType;
        private System.Windows.Forms.Label lblNoParams;
        private System.Windows.Forms.Label lblVisibility;
        private System.Windows.Forms.Label lblIsVirtual;
        private System.Windows.Forms.Label lblIsAbstract;
        private System.Windows.Forms.Label lblIsConstructor;
        private System.Windows.Forms.Label lblOwnerScope;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button cmdExecute;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblCustAttributes;
        private System.Windows.Forms.ListBox lbAttr;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lblReturnTypeLabel;
        private System.Windows.Forms.Label lblCallingConvention;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lblIsHideBySig;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lblIsSpecialName;
        /// <summary>
        /// Holds every control Init creates for the parameter rows, in creation order; Init empties
        /// it on each call.
        /// </summary>
        private System.Collections.ArrayList paramControls = new ArrayList();
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public MethodProperties()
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
            this.label10 = new System.Windows.Forms.Label();
            this.lblReturnType = new System.Windows.Forms.Label();
            this.lblNoParams = new System.Windows.Forms.Label();
            this.lblVisibility = new System.Windows.Forms.Label();
            this.lblIsVirtual = new System.Windows.Forms.Label();
            this.lblIsAbstract = new System.Windows.Forms.Label();
            this.lblIsHideBySig = new System.Windows.Forms.Label();
            this.lblIsConstructor = new System.Windows.Forms.Label();
            this.lblOwnerScope = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblReturnTypeLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cmdExecute = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.lblResult = new System.Windows.Forms.Label();
            this.lblCustAttributes = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lbAttr = new System.Windows.Forms.ListBox();
            this.label8 = new System.Windows.Forms.Label();
            this.lblCallingConvention = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lblIsSpecialName = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(16, 472);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 16);
            this.label10.TabIndex = 37;
            this.label10.Text = "Parameters:";
            // 
            // lblReturnType
            // 
            this.lblReturnType.Location = new System.Drawing.Point(408, 288);
            this.lblReturnType.Name = "lblReturnType";
            this.lblReturnType.Size = new System.Drawing.Size(360, 72);
            this.lblReturnType.TabIndex = 36;
            // 
            // lblNoParams
            // 
            this.lblNoParams.Location = new System.Drawing.Point(96, 472);
            this.lblNoParams.Name = "lblNoParams";
            this.lblNoParams.Size = new System.Drawing.Size(40, 16);
            this.lblNoParams.TabIndex = 35;
            this.lblNoParams.Text = "None";
            this.lblNoParams.Visible = false;
            // 
            // lblVisibility
            // 
            this.lblVisibility.Location = new System.Drawing.Point(136, 16);
            this.lblVisibility.Name = "lblVisibility";
            this.lblVisibility.Size = new System.Drawing.Size(168, 23);
            this.lblVisibility.TabIndex = 34;
            // 
            // lblIsVirtual
            // 
            this.lblIsVirtual.Location = new System.Drawing.Point(136, 256);
            this.lblIsVirtual.Name = "lblIsVirtual";
            this.lblIsVirtual.Size = new System.Drawing.Size(168, 23);
            this.lblIsVirtual.TabIndex = 33;
            // 
            // lblIsAbstract
            // 
            this.lblIsAbstract.Location = new System.Drawing.Point(136, 176);
            this.lblIsAbstract.Name = "lblIsAbstract";
            this.lblIsAbstract.Size = new System.Drawing.Size(168, 23);
            this.lblIsAbstract.TabIndex = 32;
            // 
            // lblIsHideBySig
            // 
            this.lblIsHideBySig.Location = new System.Drawing.Point(136, 216);
            this.lblIsHideBySig.Name = "lblIsHideBySig";
            this.lblIsHideBySig.Size = new System.Drawing.Size(168, 23);
            this.lblIsHideBySig.TabIndex = 31;
            // 
            // lblIsConstructor
            // 
            this.lblIsConstructor.Location = new System.Drawing.Point(136, 296);
            this.lblIsConstructor.Name = "lblIsConstructor";
            this.lblIsConstructor.Size = new System.Drawing.Size(168, 24);
            this.lblIsConstructor.TabIndex = 30;
            // 
            // lblOwnerScope
            // 
            this.lblOwnerScope.Location = new System.Drawing.Point(136, 56);
            this.lblOwnerScope.Name = "lblOwnerScope";
            this.lblOwnerScope.Size = new System.Drawing.Size(168, 23);
            this.lblOwnerScope.TabIndex = 29;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(16, 256);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 23);
            this.label7.TabIndex = 28;
            this.label7.Text = "Is Virtual";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 296);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 23);
            this.label6.TabIndex = 27;
            this.label6.Text = "Is Constructor";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 176);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 23);
            this.label5.TabIndex = 26;
            this.label5.Text = "Is Abstract";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 216);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 23);
            this.label4.TabIndex = 25;
            this.label4.Text = "Is Hide By Sig";
            // 
            // lblReturnTypeLabel
            // 
            this.lblReturnTypeLabel.Location = new System.Drawing.Point(320, 288);
            this.lblReturnTypeLabel.Name = "lblReturnTypeLabel";
            this.lblReturnTypeLabel.Size = new System.Drawing.Size(80, 23);
            this.lblReturnTypeLabel.TabIndex = 24;
            this.lblReturnTypeLabel.Text = "Return Type";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 23);
            this.label2.TabIndex = 23;
            this.label2.Text = "Owner Scope";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 23);
            this.label1.TabIndex = 22;
            this.label1.Text = "Visibility";
            // 
            // cmdExecute
            // 
            this.cmdExecute.Location = new System.Drawing.Point(16, 632);
            this.cmdExecute.Name = "cmdExecute";
            this.cmdExecute.Size = new System.Drawing.Size(88, 24);
            this.cmdExecute.TabIndex = 21;
            this.cmdExecute.Text = "Execute";
            this.cmdExecute.Click += new System.EventHandler(this.cmdExecute_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.Location = new System.Drawing.Point(104, 488);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(648, 136);
            this.panel1.TabIndex = 20;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.Location = new System.Drawing.Point(112, 808);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(640, 80);
            this.textBox1.TabIndex = 19;
            this.textBox1.Text = "";
            // 
            // lblResult
            // 
            this.lblResult.Location = new System.Drawing.Point(16, 808);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(88, 16);
            this.lblResult.TabIndex = 38;
            this.lblResult.Text = "Results:";
            // 
            // lblCustAttributes
            // 
            this.lblCustAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.lblCustAttributes.Location = new System.Drawing.Point(128, 680);
            this.lblCustAttributes.Name = "lblCustAttributes";
            this.lblCustAttributes.Size = new System.Drawing.Size(624, 112);
            this.lblCustAttributes.TabIndex = 40;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(16, 344);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(80, 23);
            this.label9.TabIndex = 39;
            this.label9.Text = "Attributes:";
            // 
            // lbAttr
            // 
            this.lbAttr.BackColor = System.Drawing.SystemColors.Control;
            this.lbAttr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbAttr.Location = new System.Drawing.Point(128, 344);
            this.lbAttr.Name = "lbAttr";
            this.lbAttr.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lbAttr.Size = new System.Drawing.Size(176, 119);
            this.lbAttr.TabIndex = 42;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(16, 688);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(104, 23);
            this.label8.TabIndex = 43;
            this.label8.Text = "Custom Attributes:";
            // 
            // lblCallingConvention
            // 
            this.lblCallingConvention.Location = new System.Drawing.Point(136, 96);
            this.lblCallingConvention.Name = "lblCallingConvention";
            this.lblCallingConvention.Size = new System.Drawing.Size(168, 23);
            this.lblCallingConvention.TabIndex = 45;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(16, 96);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(104, 23);
            this.label11.TabIndex = 44;
            this.label11.Text = "Calling Convention";
            // 
            // lblIsSpecialName
            // 
            this.lblIsSpecialName.Location = new System.Drawing.Point(136, 136);
            this.lblIsSpecialName.Name = "lblIsSpecialName";
            this.lblIsSpecialName.Size = new System.Drawing.Size(168, 23);
            this.lblIsSpecialName.TabIndex = 47;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(16, 136);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(88, 23);
            this.label12.TabIndex = 46;
            this.label12.Text = "Is Special Name";
            // 
            // MethodProperties
            // 
            this.Controls.Add(this.lblIsSpecialName);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.lblCallingConvention);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lbAttr);
            this.Controls.Add(this.lblCustAttributes);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.lblReturnType);
            this.Controls.Add(this.lblNoParams);
            this.Controls.Add(this.lblVisibility);
            this.Controls.Add(this.lblIsVirtual);
            this.Controls.Add(this.lblIsAbstract);
            this.Controls.Add(this.lblIsHideBySig);
            this.Controls.Add(this.lblIsConstructor);
            this.Controls.Add(this.lblOwnerScope);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblReturnTypeLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmdExecute);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.textBox1);
            this.Name = "MethodProperties";
            this.Size = new System.Drawing.Size(760, 896);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Fills every display field from m_Metod and rebuilds the parameter rows, so it can be
        /// called again for a different method.
        /// </summary>
        private void Init()
        {
            Label lbl = null;
            TextBox txt = null;
            this.lblOwnerScope.Text = m_Metod.IsStatic?"Static":"Instance";
            this.lblIsVirtual.Text = m_Metod.IsVirtual.ToString();
            this.lblIsAbstract.Text = m_Metod.IsAbstract.ToString();
            this.lblIsConstructor.Text = m_Metod.IsConstructor.ToString();
            this.lblIsSpecialName.Text = m_Metod.IsSpecialName.ToString();
            this.lblIsHideBySig.Text = m_Metod.IsHideBySig.ToString();

            // Constructors have no return type, so both return-type labels are hidden and the
            // constructor flag is forced to "True".
            if(m_Metod is ConstructorInfo)
            {
                lblReturnType.Visible = false;
                lblReturnTypeLabel.Visible = false;
                lblIsConstructor.Text = "True";
            }
            else
            {
                lblReturnType.Visible = true;
                lblReturnTypeLabel.Visible = true;
                // Shows the full type name, e.g. "System.Int32"; the "void" text is used only if
                // that name comes back empty.
                this.lblReturnType.Text = ((MethodInfo)m_Metod).ReturnType.ToString();
                if(lblReturnType.Text.Length == 0)
                    lblReturnType.Text = "void";
            }
            // The enum type and the flag value, cast to int, are handed to Utils.ListAttributes to
            // build the displayed text.
            this.lblCallingConvention.Text = Utils.ListAttributes(typeof(CallingConventions), (int)m_Metod.CallingConvention);

            // The checks run in this order and the first match wins; if none matches,
            // lblVisibility keeps the text of the previously shown method.
            if(m_Metod.IsPrivate)
                lblVisibility.Text = "Private";
            else
                if(m_Metod.IsPublic)
                    lblVisibility.Text = "Public";
                else
                    if(m_Metod.IsFamily)
                        lblVisibility.Text = "Protected";
                    else
                        if(m_Metod.IsFamilyOrAssembly)
                            lblVisibility.Text = "Internal Protected";
                        else
                            if(m_Metod.IsAssembly)
                                lblVisibility.Text = "Internal";

            MethodAttributes ma = m_Metod.Attributes;
            lbAttr.Items.Clear();
            // The attribute text is split on commas so each piece becomes one list entry; spaces
            // around the pieces are kept.
            lbAttr.Items.AddRange(Utils.ListAttributes(typeof(MethodAttributes), (int)ma).Split(new char[]{','}));

            // Passing true also collects attributes inherited from base declarations.
            object[] custAttrOwner = m_Metod.GetCustomAttributes(true);
            this.lblCustAttributes.Text = Utils.ListObjects(custAttrOwner);

            // Both branches call GetParameters; the cast only picks the runtime type.
            ParameterInfo[] _Params = null;
            if(m_Metod is MethodInfo)
                _Params = ((MethodInfo)m_Metod).GetParameters();
            else
                _Params = ((ConstructorInfo)m_Metod).GetParameters();

            // When CanRun is false, the Execute button, result box and result label are hidden and
            // every parameter box is created disabled.
            bool bool_CanExecute = CanRun();
            cmdExecute.Visible = bool_CanExecute;
            textBox1.Text = string.Empty;
            textBox1.Visible = bool_CanExecute;
            lblResult.Visible = bool_CanExecute;
            // Clearing both collections stops rows from the previously shown method from staying
            // in the panel.
            panel1.Controls.Clear();
            paramControls.Clear();
            if(_Params.Length == 0)
            {
                lblNoParams.Visible = true;
                panel1.Visible = false;
            }
            else
            {
                lblNoParams.Visible = false;
                panel1.Visible = true;
                // i indexes parameters and j indexes paramControls; j advances once per created
                // control. For one plain int parameter, j goes 0 to 3: name label, text box, type
                // label.
                for(int i = 0, j= 0;i < _Params.Length; i++)
                {
                    paramControls.Add(new Label());
                    lbl = (Label)paramControls[j++];
                    lbl.Name = "lblName" + i;
                    // Each row is 24 pixels below the last, so the third parameter sits at y = 48.
                    lbl.Location = new Point(8, 24 * i);
                    // A return-value parameter gets only a "Return:" label and its type, with no
                    // input box.
                    if(_Params[i].IsRetval)
                    {
                        lbl.Text = "Return:";
                    }
                    else
                    {
                        lbl.Text = _Params[i].Name;
                        paramControls.Add(new TextBox());
                        txt = (TextBox)paramControls[j++];
                        // The box is prefilled with the parameter's default value turned into a
                        // string.
                        txt.Text = Convert.ToString(_Params[i].DefaultValue);
                        // cmdExecute_Click finds the input boxes by this name, so the name must
                        // keep the parameter index as its suffix.
                        txt.Name = "txtVal" + i;
                        txt.TabIndex = i;
                        txt.Location = new Point(112, 24 * i);
                        txt.Enabled = bool_CanExecute;
                        panel1.Controls.Add(txt);
                        // The tag starts as "[" and gets "in", "out" or "in,out"; it is shown only
                        // if a flag was added, which is why the length is compared with 1.
                        string tmp = "[";
                        if(_Params[i].IsIn)
                            tmp += "in";
                        if(_Params[i].IsOut)
                        {
                            if(tmp.Length > 1)
                                tmp += ",out";
                            else
                                tmp += "out";
                        }
                        if(tmp.Length > 1)
                        {
                            paramControls.Add(new Label());
                            Label lblDirection = (Label)paramControls[j++];
                            lblDirection.Text = tmp;
                            lblDirection.Location = new Point(216, 24 * i);
                            lblDirection.Size = new Size(40, 16);
                            panel1.Controls.Add(lblDirection);
                        }
                    }
                    // The name label is added after the text box, so each row enters
                    // panel1.Controls as box, optional direction label, name label, type label.
                    panel1.Controls.Add(lbl);

                    paramControls.Add(new Label());
                    lbl = (Label)paramControls[j++];
                    lbl.Text = _Params[i].ParameterType.ToString();
                    lbl.Name = "lblType" + i;
                    lbl.Location = new Point(256, 24 * i);
                    lbl.Size = new Size(184, 16);
                    lbl.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right);
                    panel1.Controls.Add(lbl);
                }
            }
       }

        /// <summary>
        /// Converts the typed arguments and calls the method; failures are shown in red in textBox1
        /// and are not rethrown.
        /// </summary>
        private void cmdExecute_Click(object sender, System.EventArgs e)
        {
            ParameterInfo[] _Params = m_Metod.GetParameters();
            object[] _Values = new object[_Params.Length];
            try
            {
                // Walks panel1's controls in order and matches boxes named "txtVal0", "txtVal1"
                // and so on, with j counting the matches so each value lands in its parameter's
                // slot.
                for(int i = 0, j = 0; i < panel1.Controls.Count; i++)
                    if(panel1.Controls[i].Name == "txtVal" + j)
                    {
                        // By-ref parameter types are converted to their element type, e.g.
                        // "System.Int32&" becomes Int32, because ChangeType needs a plain type.
                        _Values[j] = Convert.ChangeType(panel1.Controls[i].Text, _Params[j].ParameterType.IsByRef ? _Params[j].ParameterType.GetElementType() : _Params[j].ParameterType);
                        j++;
                    }
            }
            catch
            {
                // Any conversion failure stops here, before the method is invoked.
                textBox1.ForeColor = Color.Red;
                textBox1.Text = "Unable to parse parameters for this method";
                return;
            }
            try
            {
                textBox1.ForeColor = Color.Black;
                // The null target works because the Execute button is shown only for static
                // methods.
                object _Result = m_Metod.Invoke(null, _Values);
                // A null result, as from a void method, is shown as "OK".
                textBox1.Text = _Result != null?_Result.ToString():"OK";
            }
            catch(Exception ex)
            {
                textBox1.ForeColor = Color.Red;
                textBox1.Text = ex.ToString();
            }
        }

        /// <summary>
        /// The cast throws if val is not a MethodBase; the control becomes visible only after Init
        /// succeeds.
        /// </summary>
        public void SetObject(object val)
        {
            m_Metod = (MethodBase)val;
            Init();
            this.Visible = true;
        }

        /// <summary>
        /// Only static, non-abstract methods that are not constructors can be run, since the invoke
        /// passes no target object.
        /// </summary>
        private bool CanRun()
        {
            if(!m_Metod.IsStatic)
                return false;
            if(m_Metod.IsAbstract)
                return false;
            if(m_Metod is ConstructorInfo)
                return false;
            return true;
        }
    }
}
