/*
 * Shows a dashboard control's property table in a PropertyGrid and reports the control's size when
 * the form closes. A caller must set IDashBoardCtrl and CellControl and then call BindControl.
 * BindControl asks the control to rebuild its table and places that table in the grid. The closing
 * handler is hooked up in InitializeComponent. On close it reads the control's current width and
 * height and raises ControlPropertiesChanged with them, so the owner can resize the cell.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.LightRidge.DashBoardControlsLibrary.Controls;
using System.ComponentModel.Design;


namespace Valnoria.LightRidge.PEAdvisor.DashBoard
{
	/// <summary>
	/// Summary description for ControlPropertyForm.
	/// </summary>
    public class ControlPropertyForm : System.Windows.Forms.Form
    {

        /// <summary>
        /// Signature of ControlPropertiesChanged: the form as sender and arguments that carry a
        /// ControlProperties.
        /// </summary>
        public delegate void ControlPropertiesDel(object sender, ControlPropertiesEventArgs e);
        private System.Windows.Forms.Panel topPanel;
        private PropertyGrid propertyGrid;
        /// <summary>
        /// Both fields are null until set; BindControl and the closing handler dereference them
        /// without checks.
        /// </summary>
        private Cell _cell;
        private IDashBoardControl _iDashBoardCtrl;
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlPropertyForm));
            this.topPanel = new System.Windows.Forms.Panel();
            this.propertyGrid = new PropertyGrid();
            this.topPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.propertyGrid);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(292, 272);
            this.topPanel.TabIndex = 0;
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = DockStyle.Fill;
            this.propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(292, 272);
            this.propertyGrid.TabIndex = 0;
            // 
            // ControlPropertyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 272);
            this.Controls.Add(this.topPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ControlPropertyForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Control Property Form";
            this.FormClosing += new FormClosingEventHandler(ControlPropertyForm_FormClosing);
            this.topPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        private System.ComponentModel.IContainer components = null;
        public ControlPropertyForm()
        {
            InitializeComponent();

            // Runs after InitializeComponent so that the controls it receives through the form
            // already exist.
            Valnoria.LightRidge.PEAdvisor.InternationalizationUtils.GetControlText(this, null);
        }
        public Cell CellControl
        {
            get
            {
                return _cell;
            }
            set
            {
                _cell = value;
            }
        }
        public IDashBoardControl IDashBoardCtrl
        {
            get
            {
                return _iDashBoardCtrl;
            }
            set
            {
                _iDashBoardCtrl = value;
            }
        }
        /// <summary>
        /// Binds the control.
        /// </summary>
        public void BindControl()
        {
            // Copies the cell's limits, size and binding names into a new ControlProperties; this
            // reads _cell.BindInfo, so the cell must have a binding object.
            ControlProperties ctrlProp = new ControlProperties();
            ctrlProp.MaxValue = _cell.MaxLimit;
            ctrlProp.MinValue = _cell.MinLimit;
            ctrlProp.Height = _cell.Height;
            ctrlProp.Width = _cell.Width;
            ctrlProp.Mode = _cell.BindInfo.ModeName;
            ctrlProp.SourceItem = _cell.BindInfo.SiteComponentName;
            ctrlProp.AttributeName = _cell.BindInfo.SiteComponentProperty;
           
            // Rebuilds the control's property table before it is read, so the grid shows current
            // values rather than an older PT.
            _iDashBoardCtrl.SetPropertyTable();
            propertyGrid.SelectedObject = _iDashBoardCtrl.PT;
        }
        /// <summary>
        /// Ok button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
        }

        public event ControlPropertiesDel ControlPropertiesChanged;
        private void ControlPropertyForm_FormClosing(object sender, FormClosingEventArgs e)
        {

            // Only width and height are filled in; every other ControlProperties member keeps its
            // default in the event sent to subscribers.
            ControlProperties ctrlPropert = new ControlProperties();
            ctrlPropert.Width = _iDashBoardCtrl.GetControlWidth();
            ctrlPropert.Height = _iDashBoardCtrl.GetControlHeight();
            ControlPropertiesEventArgs ctrlPropListArgs = new ControlPropertiesEventArgs();
            ctrlPropListArgs.CtrlProperties = ctrlPropert;
            // Skipping the call when nothing is subscribed avoids a NullReferenceException; the
            // form still closes either way.
            if (ControlPropertiesChanged != null)
                ControlPropertiesChanged(this, ctrlPropListArgs);


        }
	}
}
