/*
 * Lets the user edit two caller-owned lists of marker positions, one vertical and one horizontal,
 * within the bounds of a canvas. Load selects a marker type, and the radio handler binds the
 * chosen list to the list box. It also stores that list in the list box's Tag, which the Add,
 * Remove and text-change handlers read as the shared "current list". Selecting an item copies its
 * value into the masked text box, and edits in that box are parsed, range-checked and written back
 * into the same list. Edits act on the lists passed in, not on copies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// This class edits the vertical and horizontal markers  
    /// </summary>
    public class EditMarkersDialog : Form
    {
        /// <summary>
        /// These hold the caller's own List objects, so every add, remove or edit here changes the
        /// caller's data directly.
        /// </summary>
        private List<float> _verticalMarkers;
        private List<float> _hotizontalMarkers;
        /// <summary>
        /// Horizontal marker values are checked against the width and vertical marker values
        /// against the height.
        /// </summary>
        private float _canvasWidth;
        private float _canvasHeight;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.GroupBox grpMarkerType;
        private System.Windows.Forms.RadioButton rbHorizontalMarkers;
        private System.Windows.Forms.RadioButton rbVerticalMarkers;
        private System.Windows.Forms.SplitContainer spltMarkersGroup;
        private System.Windows.Forms.SplitContainer splitListView;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAddMarker;
        private System.Windows.Forms.ListBox listMarkers;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Label lblMarkerTypes;
        private System.Windows.Forms.Label lblListCaption;
        private System.Windows.Forms.MaskedTextBox msktxtSelectedMarker;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Constructor for the class
        /// </summary>
        public EditMarkersDialog()
        {
            // This path leaves the marker lists and canvas size unset.
            InitializeComponent();
        }
        /// <summary>
        /// A parameterised constructor is created for the class.
        /// </summary>
        /// <param name="verticalMarkers">List to hold the vertical markers</param>
        /// <param name="hotizontalMarkers">list to hold the horizontal markers</param>
        /// <param name="canvasWidth">width of teh canvas to which the markers are to be added</param>
        /// <param name="canvasHeight">height of the canvas to whcih the markers have to be added</param>
        public EditMarkersDialog(List<float> verticalMarkers, List<float> hotizontalMarkers, float canvasWidth, float canvasHeight)
        {
            _canvasWidth = canvasWidth;
            _canvasHeight = canvasHeight;
            _verticalMarkers = verticalMarkers;
            _hotizontalMarkers = hotizontalMarkers;
            InitializeComponent();
        }
        /// <summary>
        /// Handles the add marker event of the user control
        /// A new marker location value is added to the list and selected.
        /// User updates this new value with actual location.
        /// </summary>
        /// <param name="sender">screen object</param>
        /// <param name="e">event arguments</param>
        private void btnAddMarker_Click(object sender, EventArgs e)
        {
            // Tag is null until a marker type is selected, so Add does nothing before that.
            List<float> markers = listMarkers.Tag as List<float>;
            if (markers == null)
            {
                return;
            }

            markers.Add(0);
            listMarkers.Tag = markers;
            // List<float> raises no change notifications, so the DataSource is cleared and
            // reassigned to make the ListBox rebuild its items.
            listMarkers.DataSource = null;
            listMarkers.DataSource = markers;
            // Selecting the new item raises SelectedIndexChanged, which puts 0 in the text box;
            // focus then moves there for the user to type the real position.
            listMarkers.SelectedIndex = markers.Count - 1;
            msktxtSelectedMarker.Focus();
        }
        /// <summary>
        /// Event handler to remove the selected marker from the list
        /// </summary>
        /// <param name="sender">object reference</param>
        /// <param name="e">event arguments</param>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            List<float> markers = listMarkers.Tag as List<float>;
            //Get the index of the selected item in the list
            foreach (int pos in listMarkers.SelectedIndices)
            {
                markers.RemoveAt(pos);
                listMarkers.DataSource = null;
                listMarkers.DataSource = markers;
                listMarkers.Tag = markers;
                if (markers.Count != 0)
                {
                    // Selection moves to the previous item, or stays at index 0 when the first
                    // item was removed. For [10,20,30], removing index 2 selects index 1; removing
                    // index 0 leaves 20 selected at index 0. An emptied list gets no selection.
                    listMarkers.SelectedIndex = (pos - 1) == -1 ? pos : pos - 1;
                }
            }
        }
        /// <summary>
        /// Based on the user selection the list of markers are displayed
        /// </summary>
        /// <param name="sender">object reference</param>
        /// <param name="e">event argumnets</param>
        private void rbVerticalMarkers_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, so switching type fires it twice; each call
            // binds whichever button is checked.
            if (this.rbVerticalMarkers.Checked)
            {
                // Tag is set before DataSource because the DataSource assignment can raise
                // SelectedIndexChanged, which reads Tag.
                this.listMarkers.Tag = _verticalMarkers;
                this.listMarkers.DataSource = _verticalMarkers;
            }
            else if (this.rbHorizontalMarkers.Checked)
            {
                this.listMarkers.Tag = _hotizontalMarkers;
                this.listMarkers.DataSource = _hotizontalMarkers;
            }
        }
        /// <summary>
        /// Based on the number of markers in the vertical and horizontal marker positions, 
        /// The vertical or the horizontal marker type is selected
        /// </summary>
        /// <param name="sender">object reference</param>
        /// <param name="e">event arguments</param>
        private void EditMarkersDialog_Load(object sender, EventArgs e)
        {
            // Vertical is preferred when both lists hold markers. If both are empty, no type is
            // checked and the list stays unbound until the user picks one.
            if (_verticalMarkers.Count != 0)
            {
                this.rbVerticalMarkers.Checked = true;
            }
            else if (_hotizontalMarkers.Count != 0)
            {
                this.rbHorizontalMarkers.Checked = true;
            }
        }
        /// <summary>
        /// When the marker in the list View is selected, the editable text box is dislayed with the 
        /// selected marker value.
        /// </summary>
        /// <param name="sender">Reference to the object</param>
        /// <param name="e">event arguments</param>
        private void listMarkers_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Update the textbox with the selected marker from the list
            if (this.listMarkers.Tag != null)
            {
                if (this.listMarkers.SelectedIndex != -1)
                {
                    // Setting Text raises TextChanged, which writes the same value back into the
                    // list.
                    this.msktxtSelectedMarker.Text = ((List<float>)this.listMarkers.Tag)[this.listMarkers.SelectedIndex].ToString();
                }
            }
        }
        /// <summary>
        /// Updated the marker values as the text changed for marker position text box
        /// </summary>
        /// <param name="sender">object reference</param>
        /// <param name="e">event argumnets</param>
        private void maskedTextBox1_TextChanged(object sender, EventArgs e)
        {
            // The mask allows up to five digits and the check runs on every keystroke. For
            // example, with canvas width 800 and the horizontal type selected, typing "900" shows
            // the error and leaves the list unchanged. The empty-text checks keep float.Parse from
            // receiving an empty string.
            List<float> markers = listMarkers.Tag as List<float>;
            //Validate for the check for exceeding the canvas dimension for horizontal spots
            if (!string.Empty.Equals(this.msktxtSelectedMarker.Text) && this.rbHorizontalMarkers.Checked == true &&
                float.Parse(this.msktxtSelectedMarker.Text) > _canvasWidth)
            {
                MessageBox.Show("Invalid Value", "Invalid Marker", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            //Validate for the check for exceeding the canvas dimension for vertical spots
            else if (!string.Empty.Equals(this.msktxtSelectedMarker.Text) && this.rbVerticalMarkers.Checked == true &&
                     float.Parse(this.msktxtSelectedMarker.Text) > _canvasHeight)
            {
                MessageBox.Show("Invalid Value", "Invalid Marker", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (listMarkers.SelectedIndex != -1 && !string.Empty.Equals(this.msktxtSelectedMarker.Text)) //Update only when a valid text data exists
            {
                int selectedIndex = listMarkers.SelectedIndex;
                markers[selectedIndex] = float.Parse(this.msktxtSelectedMarker.Text);
                // The handler is detached during the rebind so the selection reset does not write
                // the list value back into the text box while the user is typing.
                listMarkers.SelectedIndexChanged -= listMarkers_SelectedIndexChanged;
                listMarkers.DataSource = null;
                listMarkers.DataSource = markers;
                // Clearing DataSource drops the selection, so the edited index is restored.
                listMarkers.SelectedIndex = selectedIndex;
                listMarkers.SelectedIndexChanged += listMarkers_SelectedIndexChanged;
                listMarkers.Refresh();
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the layout of the marker editor dialog
        /// </summary>
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditMarkersDialog));
            this.pnlMain = new System.Windows.Forms.Panel();
            this.grpMarkerType = new System.Windows.Forms.GroupBox();
            this.spltMarkersGroup = new System.Windows.Forms.SplitContainer();
            this.rbVerticalMarkers = new System.Windows.Forms.RadioButton();
            this.rbHorizontalMarkers = new System.Windows.Forms.RadioButton();
            this.splitListView = new System.Windows.Forms.SplitContainer();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.listMarkers = new System.Windows.Forms.ListBox();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAddMarker = new System.Windows.Forms.Button();
            this.lblListCaption = new System.Windows.Forms.Label();
            this.lblMarkerTypes = new System.Windows.Forms.Label();
            this.msktxtSelectedMarker = new System.Windows.Forms.MaskedTextBox();
            this.pnlMain.SuspendLayout();
            this.grpMarkerType.SuspendLayout();
            this.spltMarkersGroup.Panel1.SuspendLayout();
            this.spltMarkersGroup.Panel2.SuspendLayout();
            this.spltMarkersGroup.SuspendLayout();
            this.splitListView.Panel1.SuspendLayout();
            this.splitListView.Panel2.SuspendLayout();
            this.splitListView.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.grpMarkerType);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(5);
            this.pnlMain.Size = new System.Drawing.Size(294, 382);
            this.pnlMain.TabIndex = 0;
            // 
            // grpMarkerType
            // 
            this.grpMarkerType.Controls.Add(this.spltMarkersGroup);
            this.grpMarkerType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpMarkerType.Location = new System.Drawing.Point(5, 5);
            this.grpMarkerType.Name = "grpMarkerType";
            this.grpMarkerType.Padding = new System.Windows.Forms.Padding(5);
            this.grpMarkerType.Size = new System.Drawing.Size(284, 372);
            this.grpMarkerType.TabIndex = 0;
            this.grpMarkerType.TabStop = false;
            this.grpMarkerType.Text = "Markers";
            // 
            // spltMarkersGroup
            // 
            this.spltMarkersGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spltMarkersGroup.IsSplitterFixed = true;
            this.spltMarkersGroup.Location = new System.Drawing.Point(5, 18);
            this.spltMarkersGroup.Name = "spltMarkersGroup";
            this.spltMarkersGroup.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // spltMarkersGroup.Panel1
            // 
            this.spltMarkersGroup.Panel1.Controls.Add(this.lblMarkerTypes);
            this.spltMarkersGroup.Panel1.Controls.Add(this.rbVerticalMarkers);
            this.spltMarkersGroup.Panel1.Controls.Add(this.rbHorizontalMarkers);
            // 
            // spltMarkersGroup.Panel2
            // 
            this.spltMarkersGroup.Panel2.Controls.Add(this.splitListView);
            this.spltMarkersGroup.Size = new System.Drawing.Size(274, 349);
            this.spltMarkersGroup.SplitterDistance = 67;
            this.spltMarkersGroup.TabIndex = 2;
            // 
            // rbVerticalMarkers
            // 
            this.rbVerticalMarkers.AutoSize = true;
            this.rbVerticalMarkers.Location = new System.Drawing.Point(12, 22);
            this.rbVerticalMarkers.Name = "rbVerticalMarkers";
            this.rbVerticalMarkers.Size = new System.Drawing.Size(101, 17);
            this.rbVerticalMarkers.TabIndex = 0;
            this.rbVerticalMarkers.TabStop = true;
            this.rbVerticalMarkers.Text = "&Vertical Markers";
            this.rbVerticalMarkers.UseVisualStyleBackColor = true;
            this.rbVerticalMarkers.CheckedChanged += new System.EventHandler(this.rbVerticalMarkers_CheckedChanged);
            // 
            // rbHorizontalMarkers
            // 
            this.rbHorizontalMarkers.AutoSize = true;
            this.rbHorizontalMarkers.Location = new System.Drawing.Point(12, 43);
            this.rbHorizontalMarkers.Name = "rbHorizontalMarkers";
            this.rbHorizontalMarkers.Size = new System.Drawing.Size(113, 17);
            this.rbHorizontalMarkers.TabIndex = 1;
            this.rbHorizontalMarkers.TabStop = true;
            this.rbHorizontalMarkers.Text = "&Horizontal Markers";
            this.rbHorizontalMarkers.UseVisualStyleBackColor = true;
            this.rbHorizontalMarkers.CheckedChanged += new System.EventHandler(this.rbVerticalMarkers_CheckedChanged);
            // 
            // splitListView
            // 
            this.splitListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitListView.IsSplitterFixed = true;
            this.splitListView.Location = new System.Drawing.Point(0, 0);
            this.splitListView.Name = "splitListView";
            this.splitListView.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitListView.Panel1
            // 
            this.splitListView.Panel1.Controls.Add(this.msktxtSelectedMarker);
            this.splitListView.Panel1.Controls.Add(this.lblListCaption);
            this.splitListView.Panel1.Controls.Add(this.splitter1);
            this.splitListView.Panel1.Controls.Add(this.listMarkers);
            // 
            // splitListView.Panel2
            // 
            this.splitListView.Panel2.Controls.Add(this.btnRemove);
            this.splitListView.Panel2.Controls.Add(this.btnAddMarker);
            this.splitListView.Size = new System.Drawing.Size(274, 278);
            this.splitListView.SplitterDistance = 240;
            this.splitListView.TabIndex = 1;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 25);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(274, 29);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // listMarkers
            // 
            this.listMarkers.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.listMarkers.FormattingEnabled = true;
            this.listMarkers.Location = new System.Drawing.Point(0, 54);
            this.listMarkers.Name = "listMarkers";
            this.listMarkers.Size = new System.Drawing.Size(274, 186);
            this.listMarkers.TabIndex = 3;
            this.listMarkers.SelectedIndexChanged += new System.EventHandler(this.listMarkers_SelectedIndexChanged);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(152, 7);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 5;
            this.btnRemove.Text = "&Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAddMarker
            // 
            this.btnAddMarker.Location = new System.Drawing.Point(58, 7);
            this.btnAddMarker.Name = "btnAddMarker";
            this.btnAddMarker.Size = new System.Drawing.Size(75, 23);
            this.btnAddMarker.TabIndex = 4;
            this.btnAddMarker.Text = "&Add";
            this.btnAddMarker.UseVisualStyleBackColor = true;
            this.btnAddMarker.Click += new System.EventHandler(this.btnAddMarker_Click);
            // 
            // lblListCaption
            // 
            this.lblListCaption.AutoSize = true;
            this.lblListCaption.Location = new System.Drawing.Point(9, 32);
            this.lblListCaption.Name = "lblListCaption";
            this.lblListCaption.Size = new System.Drawing.Size(191, 13);
            this.lblListCaption.TabIndex = 3;
            this.lblListCaption.Text = "&List of marker location for selected type";
            // 
            // lblMarkerTypes
            // 
            this.lblMarkerTypes.AutoSize = true;
            this.lblMarkerTypes.Location = new System.Drawing.Point(9, 6);
            this.lblMarkerTypes.Name = "lblMarkerTypes";
            this.lblMarkerTypes.Size = new System.Drawing.Size(72, 13);
            this.lblMarkerTypes.TabIndex = 4;
            this.lblMarkerTypes.Text = "Marker Types";
            // 
            // msktxtSelectedMarker
            // 
            this.msktxtSelectedMarker.Dock = System.Windows.Forms.DockStyle.Fill;
            this.msktxtSelectedMarker.Location = new System.Drawing.Point(0, 0);
            this.msktxtSelectedMarker.Mask = "00000";
            this.msktxtSelectedMarker.Name = "msktxtSelectedMarker";
            this.msktxtSelectedMarker.Size = new System.Drawing.Size(274, 20);
            this.msktxtSelectedMarker.TabIndex = 4;
            this.msktxtSelectedMarker.ValidatingType = typeof(int);
            this.msktxtSelectedMarker.TextChanged += new System.EventHandler(this.maskedTextBox1_TextChanged);
            // 
            // EditMarkersDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 382);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditMarkersDialog";
            this.ShowInTaskbar = false;
            this.Text = "Edit Markers";
            this.Load += new System.EventHandler(this.EditMarkersDialog_Load);
            this.pnlMain.ResumeLayout(false);
            this.grpMarkerType.ResumeLayout(false);
            this.spltMarkersGroup.Panel1.ResumeLayout(false);
            this.spltMarkersGroup.Panel1.PerformLayout();
            this.spltMarkersGroup.Panel2.ResumeLayout(false);
            this.spltMarkersGroup.ResumeLayout(false);
            this.splitListView.Panel1.ResumeLayout(false);
            this.splitListView.Panel1.PerformLayout();
            this.splitListView.Panel2.ResumeLayout(false);
            this.splitListView.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
