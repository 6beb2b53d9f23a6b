/*
 * A user control that shows reflection details of one event: whether it is multicast, whether it
 * has a special name, its EventAttributes flags as a list, and its custom attributes as text. A
 * caller passes an EventInfo to SetObject, which stores it in m_Event, fills every display control
 * through Init and then shows the control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;


namespace Valnoria.CodeEditor.AssemblyExplorer
{
	/// <summary>
	/// Summary description for EventProperties.
	/// </summary>
	public class EventProperties : System.Windows.Forms.UserControl, IProperties
	{
		#region Components
		//	declaration of components
		private EventInfo m_Event;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ListBox lbAttr;
		private System.Windows.Forms.Label lblCustAttributes;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label lblIsMulticast;
		private System.Windows.Forms.Label lblIsSpecialName;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.ComponentModel.Container components = null;
		#endregion
		#region Constructor
		public EventProperties()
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
            this.lblIsMulticast = new System.Windows.Forms.Label();
            this.lblIsSpecialName = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(16, 224);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(104, 23);
            this.label8.TabIndex = 47;
            this.label8.Text = "Custom Attributes:";
            // 
            // lbAttr
            // 
            this.lbAttr.BackColor = System.Drawing.SystemColors.Control;
            this.lbAttr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbAttr.Location = new System.Drawing.Point(120, 80);
            this.lbAttr.Name = "lbAttr";
            this.lbAttr.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lbAttr.Size = new System.Drawing.Size(128, 119);
            this.lbAttr.TabIndex = 46;
            // 
            // lblCustAttributes
            // 
            this.lblCustAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCustAttributes.Location = new System.Drawing.Point(120, 216);
            this.lblCustAttributes.Name = "lblCustAttributes";
            this.lblCustAttributes.Size = new System.Drawing.Size(312, 136);
            this.lblCustAttributes.TabIndex = 45;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(16, 80);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(80, 23);
            this.label9.TabIndex = 44;
            this.label9.Text = "Attributes:";
            // 
            // lblIsMulticast
            // 
            this.lblIsMulticast.Location = new System.Drawing.Point(120, 16);
            this.lblIsMulticast.Name = "lblIsMulticast";
            this.lblIsMulticast.Size = new System.Drawing.Size(168, 23);
            this.lblIsMulticast.TabIndex = 51;
            // 
            // lblIsSpecialName
            // 
            this.lblIsSpecialName.Location = new System.Drawing.Point(120, 48);
            this.lblIsSpecialName.Name = "lblIsSpecialName";
            this.lblIsSpecialName.Size = new System.Drawing.Size(168, 23);
            this.lblIsSpecialName.TabIndex = 50;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 23);
            this.label5.TabIndex = 49;
            this.label5.Text = "Is Multicast";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 23);
            this.label4.TabIndex = 48;
            this.label4.Text = "Is Special Name";
            // 
            // EventProperties
            // 
            this.Controls.Add(this.lblIsMulticast);
            this.Controls.Add(this.lblIsSpecialName);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lbAttr);
            this.Controls.Add(this.lblCustAttributes);
            this.Controls.Add(this.label9);
            this.Name = "EventProperties";
            this.Size = new System.Drawing.Size(440, 352);
            this.ResumeLayout(false);

		}
		#endregion
		#region Method[Overriden]
		/// <summary>
		/// Reads m_Event, so it must run only after SetObject has stored a non-null EventInfo.
		/// </summary>
		private void Init()
		{
			lblIsMulticast.Text		= m_Event.IsMulticast.ToString();
			lblIsSpecialName.Text	= m_Event.IsSpecialName.ToString();
			// Listing Attributes
			EventAttributes attr = m_Event.Attributes;
			// Clearing first keeps items from a previously shown event out of the list when
			// SetObject is called again.
			lbAttr.Items.Clear();
			// The comma-separated text from Utils.ListAttributes is split so that each part
			// becomes its own list item.
			lbAttr.Items.AddRange(Utils.ListAttributes(typeof(EventAttributes),(int)attr).Split(','));
			// Listing CustomerAttributes
			object[] CustomerAtributes;
			CustomerAtributes = m_Event.GetCustomAttributes(true);
			lblCustAttributes.Text = Utils.ListObjects(CustomerAtributes);

		}
		#endregion
		#region Method[IProperties Implementation]
		public void SetObject(object val)
		{
			// The cast throws InvalidCastException for anything other than an EventInfo, and a
			// null value makes Init throw.
			m_Event = (EventInfo)val;
			Init();
			this.Visible = true;

		}
		#endregion
	}
}
