using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.LightRidge.DataQualityConfiguration;

namespace Valnoria.LightRidge.PEAdvisor
{
	public class DQLegend : UserControl
	{		
		private ImageList imageList1;

		private Valnoria.LightRidge.PEAdvisor.DataStore.BELLATORBindingManager _bindingManager = new BELLATORBindingManager();
		private IContainer components;


		public DQLegend()
		{
			InitializeComponent();		
		}

		private Valnoria.LightRidge.DataQualityConfiguration.LegendDetails _legendDetailsObj = new LegendDetails();
		public Valnoria.LightRidge.DataQualityConfiguration.LegendDetails LegendDetailsObj
        {
            get { return _legendDetailsObj; }
            set {_legendDetailsObj = value;}
        }

		public Panel PanelsObj
        {
            get { return pnlCotrols; }
        }

		public int StartXPos
        {
            get { return nStartXPos; }
        }

		public int StartYPos
        {
            get { return nStartYPos; }
        }

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        System.Collections.Hashtable _bindingCollection = new System.Collections.Hashtable();
        private Panel pnlCotrols;

        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Valnoria.LightRidge.PEAdvisor.DQLegend));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pnlCotrols = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // pnlCotrols
            // 
            this.pnlCotrols.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCotrols.Location = new System.Drawing.Point(0, 0);
            this.pnlCotrols.Name = "pnlCotrols";
            this.pnlCotrols.Size = new System.Drawing.Size(296, 176);
            this.pnlCotrols.TabIndex = 0;
            // 
            // DQLegend
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.pnlCotrols);
            this.Name = "DQLegend";
            this.Size = new System.Drawing.Size(296, 176);
            this.Tag = "SID_DQLEGEND";
            this.ResumeLayout(false);

		}
		#endregion

        #region Public Methods
		private int nStartXPos = 10;
		private int nStartYPos = 10;	
		public void PopulateControls()
		{
			pnlCotrols.Controls.Clear();
			nStartXPos = 10;
			nStartYPos = 10;
			foreach(LegendDetail _legendDetailObj in _legendDetailsObj)
			{
		
				Label _ImageLabel = new Label();
				_ImageLabel.Location = new Point(nStartXPos,nStartYPos);
				_ImageLabel.Height = 16;
				_ImageLabel.Width = 16;
				_ImageLabel.ImageList = imageList1;
				_ImageLabel.Tag = _legendDetailObj;				
				_ImageLabel.DataBindings.Add("Image",_legendDetailObj,"DQImage");
				pnlCotrols.Controls.Add(_ImageLabel);

				nStartYPos = nStartYPos + 20;
				TextBox _TextLabel = new TextBox();
				_TextLabel.Location = new Point(nStartXPos + 20     ,nStartYPos - 20);
				_TextLabel.Height = 16;
				_TextLabel.Width = 200;
				_TextLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
				System.Drawing.Font serifFont = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				_TextLabel.Font = serifFont;								
				_TextLabel.Tag = _legendDetailObj;								
				_TextLabel.DataBindings.Add("Text",_legendDetailObj,"Name");				
				_TextLabel.ReadOnly = true;
				pnlCotrols.Controls.Add(_TextLabel);

			}
		}		
		#endregion		
	}		
}
