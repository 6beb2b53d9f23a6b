/*
 * Lays out one row per entry of a LegendDetails collection, given to the constructor, inside a
 * panel that fills the control. Each row has a 16x16 label bound to the entry's DQImage or Value,
 * and a read-only borderless text box bound to its Name. UseImage and WidthOfControls are read
 * only while PopulateControls builds the rows, so set them before calling it. Each call clears and
 * rebuilds the rows, so repeated calls do not stack duplicates.
 */
using System.Windows.Forms;
using Valnoria.LightRidge.DataQualityConfiguration;
using System.Drawing;
namespace Valnoria.CCLibrary.Controls
{
    public class StatusBarDetailsPanel : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Panel pnlCotrols;
        private bool _bImage = false;
        private int nStartXPos = 10;
        private int nStartYPos = 10;
        /// <summary>
        /// This default instance is replaced by the one passed to the constructor.
        /// </summary>
        private LegendDetails _legendDetailsObj = new LegendDetails();
        private int _nWidthOfControls = 50;
        #region Constructor
        public StatusBarDetailsPanel(LegendDetails LegendDetailsObj)
        {
            InitializeComponent();
            _legendDetailsObj = LegendDetailsObj;
        }
        #endregion
        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                this.pnlCotrols = null;
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Properties
        public bool UseImage
        {
            get
            {
                return _bImage;
            }
            set
            {
                _bImage = value;
            }
        }
        public int WidthOfControls
        {
            get
            {
                return _nWidthOfControls;
            }
            set
            {
                _nWidthOfControls = value;
            }
        }
        #endregion
        #region InitializeComponent
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlCotrols = new System.Windows.Forms.Panel();
            this.SuspendLayout();

            this.pnlCotrols.BackColor = System.Drawing.SystemColors.Window;
            this.pnlCotrols.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCotrols.Location = new System.Drawing.Point(0, 0);
            this.pnlCotrols.Name = "pnlCotrols";
            this.pnlCotrols.Size = new System.Drawing.Size(200, 112);
            this.pnlCotrols.TabIndex = 0;

            this.AutoScroll = true;
            this.Controls.Add(this.pnlCotrols);
            this.Name = "StatusBarDetailsPanel";
            this.Size = new System.Drawing.Size(200, 112);
            this.ResumeLayout(false);
        }
        #endregion
        #region Methods
        public void PopulateControls()
        {
            // Removing the old rows first lets PopulateControls be called again after the
            // collection or settings change.
            pnlCotrols.Controls.Clear();
            // The start position is reset on every call, so the first row always sits at (10,10).
            nStartXPos = 10;
            nStartYPos = 10;
            // Rows stack 20 px apart: for the third entry the label sits at (10,50) and the text
            // box at (30,50).
            foreach (LegendDetail LegendDetailObj in _legendDetailsObj)
            {
                Label label = new Label();
                label.Location = new Point(nStartXPos, nStartYPos);
                label.Height = 16;
                label.Width = 16;
                label.Tag = LegendDetailObj;
                // The choice is made per entry at build time, so changing UseImage afterwards has
                // no effect until PopulateControls runs again.
                if (UseImage)
                {
                    label.DataBindings.Add("Image", LegendDetailObj, "DQImage");
                }
                else
                {
                    label.DataBindings.Add("Text", LegendDetailObj, "Value");
                }
                pnlCotrols.Controls.Add(label);

                // Y moves on before the text box is placed, which is why the text box subtracts 20
                // to stay on the label's row.
                nStartYPos = nStartYPos + 20;
                TextBox textBox = new TextBox();
                // The text box is 20 px right of the label, so the 16 px label leaves a 4 px gap.
                textBox.Location = new Point(nStartXPos + 20, nStartYPos - 20);
                textBox.Height = 16;
                // Defaults to 50 px unless WidthOfControls is set before PopulateControls.
                textBox.Width = WidthOfControls;
                textBox.BorderStyle = BorderStyle.None;
                textBox.Font = new Font("Arial Narrow", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                textBox.Tag = LegendDetailObj;
                textBox.DataBindings.Add("Text", LegendDetailObj, "Name");
                textBox.ReadOnly = true;
                textBox.BackColor = SystemColors.Window;
                pnlCotrols.Controls.Add(textBox);
            }
        }
        #endregion
    }
}
