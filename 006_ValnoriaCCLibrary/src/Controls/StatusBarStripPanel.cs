/*
 * Hosts a StatusBarNtwrkStrip in a 3D-bordered panel and links it to a DataSrcConnectionInfo and a
 * StatusBar. The four-argument constructor builds the strip, copies the provider name once and
 * binds both connection states to the info object. Bound changes therefore run through the strip's
 * setters and reach the status bar's NetworkConnectionUpdate. The parameterless constructor
 * creates no strip, so both getters then report DOWN.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Valnoria.CCLibrary.Common;

namespace Valnoria.CCLibrary.Controls
{
    [ ToolboxBitmap(typeof(System.Drawing.Bitmap),"Valnoria.CCLibrary.Controls.StatusBarStripPanel.bmp")]
    public class StatusBarStripPanel : UserControl
    {
        private System.Windows.Forms.Panel ntwkConnectionPanel;
        private StatusBarNtwrkStrip sbns;
        private System.ComponentModel.Container components = null;
        #region Constructor
        public StatusBarStripPanel()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }
        public StatusBarStripPanel(Font textFont, int offset, DataSrcConnectionInfo ConnectionInfo, StatusBar statusBar)
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            
            // The strip fills the panel, which keeps 2 px of right padding.
            sbns = new StatusBarNtwrkStrip(textFont, offset, statusBar);
            sbns.Dock = System.Windows.Forms.DockStyle.Fill;
            // The handler is attached before the bindings, so events raised once bound values are
            // pushed already reach the status bar.
            sbns.ConnectionStateChanged +=new System.EventHandler(statusBar.NetworkConnectionUpdate);
            // The name is copied once, not bound, so later changes to ConnectionInfo.ProviderName
            // are not shown.
            sbns.ProviderName = ConnectionInfo.ProviderName;
            // The binding strings must match property names on both the strip and ConnectionInfo.
            sbns.DataBindings.Add("LNKConnectionState", ConnectionInfo, "LNKConnectionState");
            sbns.DataBindings.Add("ACTConnectionState", ConnectionInfo, "ACTConnectionState");
            ntwkConnectionPanel.Controls.Add(sbns);
            ntwkConnectionPanel.Invalidate();
        }
        #endregion
        #region Dispose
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
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ntwkConnectionPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // ntwkConnectionPanel
            // 
            this.ntwkConnectionPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ntwkConnectionPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ntwkConnectionPanel.DockPadding.Right = 2;
            this.ntwkConnectionPanel.Location = new System.Drawing.Point(0, 0);
            this.ntwkConnectionPanel.Name = "panel1";
            this.ntwkConnectionPanel.Size = new System.Drawing.Size(96, 25);
            this.ntwkConnectionPanel.TabIndex = 0;
            // 
            // StatusBarStrip
            // 
            this.Controls.Add(this.ntwkConnectionPanel);
            this.Name = "StatusBarStrip";
            this.Size = new System.Drawing.Size(96, 25);
            this.ResumeLayout(false);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
        }
        #endregion Component Designer generated code
        #region Methods
        /// <summary>
        /// DOWN is the fallback when the strip was never created.
        /// </summary>
        public ProviderConnectionState	GetLNKState()
        {
            if (sbns != null)
            {
                return sbns.LNKConnectionState;
            }
            else
            {
                return ProviderConnectionState.DOWN;
            }
        }
        public ProviderConnectionState GetACTState()
        {
            if (sbns != null)
            {
                return sbns.ACTConnectionState;
            }
            else
            {
                return ProviderConnectionState.DOWN;
            }
        }
        #endregion
    }
}
