/*
 * A dialog that chooses which plant item properties a diagram symbol maps to labels, and which of
 * those labels are visible. The constructor gets the site item's properties from the
 * ISymbolPropertiesMapping and binds them to a grouping grid with an unbound selection column. It
 * also fills a checked list: first the equipment row, then a name row and a "UOM" row for each
 * selected property. Each row's check state matches the application's label visibility list by
 * position. Moving the grid's current cell sends the row to the mapping and rebuilds the list. OK
 * rejects more than four selections, and when nothing stays mapped it removes the bindings from
 * the symbol. The public properties expose the selection, the reset-labels box and the
 * equipment-name choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Valnoria.Lightridge.LRRUI;
using Valnoria.BusinessObjects;
using Syncfusion.Windows.Forms.Diagram;
using Valnoria.Utils;

using Valnoria.LightRidge.BusinessObjects;
using System.Collections;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
using PropertySpec = Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag.PropertySpec;

namespace Valnoria.LightRidge.PEAdvisor
{
	public class PropertiesMap : System.Windows.Forms.Form
	{
        private ArrayList arrProp = new ArrayList();
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnOk;
        private Valnoria.Lightridge.LRRUI.PropertyTable myPT;
        private Syncfusion.Windows.Forms.Diagram.Group mySymbol;
        /// <summary>
        /// Taken from the symbol's "ArryIndexedProps" container, or built with four "Null" slots
        /// when that is missing; the mapping reads and updates it, and OK resets every slot to
        /// "Null" when nothing is mapped.
        /// </summary>
        private ArrayList arryPropIndex;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridSiteCompProps;

        private ArrayList alst = new ArrayList();
        /// <summary>
        /// Tracks which grid records are checked; it is seeded with the current selection in the
        /// constructor and read back on OK and when the current record reaches the last record.
        /// </summary>
        private GridUnBoundColumn unboundGc = new GridUnBoundColumn();
        private ISymbolPropertiesMapping myISymbolMapping;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private BELLATORApp _app;
        /// <summary>
        /// Visibility flags taken from the application options and matched to list items by
        /// position: index 0 is the equipment row, followed by two per selected property (name,
        /// then UOM).
        /// </summary>
        private List<bool> _visibilityList;
        private System.Windows.Forms.SplitContainer splitContainerLblvisiblty;
        private System.Windows.Forms.Label lblLabelVisibilityHdr;
        private System.Windows.Forms.CheckBox chkResetAlignment;
        private System.Windows.Forms.CheckBox chbEquipmentName;
        /// <summary>
        /// True when the first list item shows the full plant item text rather than its tag part.
        /// </summary>
        private bool _setEquipmentName;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public PropertiesMap()
        {
            InitializeComponent();
            InternationalizationUtils.GetControlText(this, null);
        }


        public PropertiesMap(ISymbolPropertiesMapping iSymbolMapping, PropertyTable pt, Group smbl)
        {
            // The application object is read from AppDomain data stored under "AppObject"; its
            // options supply the label visibility flags.
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            


            
            myISymbolMapping = iSymbolMapping;
            arryPropIndex = (ArrayList)smbl.GetPropertyContainerByName("ArryIndexedProps");
            string strSiteItemId = GraphicsUtilities.GetSiteItemIdForSymbol(smbl);
            bool isSymbolMappingFist = false; // this flag to identify the first side kick attempt
            // With no stored index list, the symbol is treated as unmapped: four "Null" slots are
            // created and filled later from the current selection.
            if (arryPropIndex == null)
            {
                isSymbolMappingFist = true;
                
                arryPropIndex = new ArrayList();
                for (int i = 0; i < 4; i++)
                {
                    arryPropIndex.Add("Null");
                }
            }


            myPT = pt;
            mySymbol = smbl;
            // InitializeComponent creates the grid, list and checkboxes, so it must run before any
            // of the setup below touches them.
            InitializeComponent();
            InternationalizationUtils.GetControlText(this, null);
            CustomCollection alstSCProps = (CustomCollection)iSymbolMapping.GetDataSource(strSiteItemId);


            gridSiteCompProps.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            gridSiteCompProps.TableDescriptor.Relations.Clear();
            gridSiteCompProps.DataSource = null;
            
            gridSiteCompProps.DataSource = alstSCProps;
            gridSiteCompProps.TableDescriptor.Columns.Clear();


            _visibilityList = _app.GetOptions().GraphicsLblsVisibility;

            if (_visibilityList == null)
            {
                _visibilityList = new List<bool>();
            }

            // On first use ten true flags are appended to the options list; an equipment row plus
            // four properties needs 1 + 4 × 2 = 9 of them.
            if (_visibilityList.Count == 0)
            {
                for (int i = 0; i < 10; i++)
                {
                    _app.GetOptions().GraphicsLblsVisibility.Add(true);
                }
            }
            
            // The plant item text is split on square brackets. For "P1[a]b[T7]" the parts are
            // "P1", "a", "b", "T7" and "", so the name is the first part and the tag, when
            // present, is the fourth.
            string equipmentTag = smbl.GetPropertyContainerByName("PlantItem").ToString();
            // The full text is kept in Tag so chbEquipmentTag_CheckedChanged can split it again
            // later; a null Tag makes that handler force the name box back on.
            checkedListBox1.Tag = equipmentTag;
            string[] lbls = equipmentTag.Split(new char[2] { '[', ']' });
            string lblEquipmentTag = lbls[0];

            // The name is shown when the symbol's first label already holds it, or when the text
            // has no brackets and so no tag part.
            if (smbl.Labels[0].Name == lblEquipmentTag || lbls.Length == 1)
                SetEquipmentName = true;



            // Aggregate mappings always show the name, and clearing Tag keeps the checkbox handler
            // from switching the row to a tag.
            if (iSymbolMapping.GetType().Name == "AggregatesMapping")
            {
                
                 SetEquipmentName = true;
                 checkedListBox1.Tag = null;
                    
               
            }
   
            if (SetEquipmentName)
            {
                checkedListBox1.Items.Add(equipmentTag);
                checkedListBox1.SetItemChecked(0, _visibilityList[0]);
                // Changing the box from unchecked to checked fires chbEquipmentTag_CheckedChanged,
                // which writes the same text into item 0; the else branch leaves the box
                // unchecked, so no event fires there.
                chbEquipmentName.Checked = true;
            }
            else
            {
                // When there are three or fewer parts, the equipment row shows a placeholder so
                // that every later index lines up with _visibilityList.
                if (lbls.Length > 3)
                {
                    string tag = lbls[3];
                    if (string.IsNullOrEmpty(tag)) tag = "Equipment tag not set";
                    checkedListBox1.Items.Add(tag);
                    checkedListBox1.SetItemChecked(0, _visibilityList[0]);
                    chbEquipmentName.Checked = false;
                }
                else
                {
                    checkedListBox1.Items.Add("Equipment tag not set");
                    checkedListBox1.SetItemChecked(0, _visibilityList[0]);
                    chbEquipmentName.Checked = false;
                }
                
            }

            // Only the count of the returned table is used, to size the array of records handed to
            // the grid column.
            Hashtable htSelProps = iSymbolMapping.GetSelectedProperties(myPT, alstSCProps);
            object[] gridRetValues = new object[htSelProps.Count];

            int pos = 0;

            iSymbolMapping.AddSelection(alstSCProps ,arryPropIndex );
            // "NullValue" placeholders are skipped. Each real property fills the next record slot,
            // stores its ID when the symbol had no stored indexes, and adds a name row and a UOM
            // row. With two properties A and B the list becomes: equipment, A, A UOM, B, B UOM.
            foreach (BELLATORPlantItemProperty spObj in SelectedProperties)
            {
                if (spObj.Name == "NullValue")
                {
                }
                else
                {
                    gridRetValues[pos] = spObj;
                    if (isSymbolMappingFist)//places where the prop index is not stored, it was only non indexed preoperties which were mapped
                    {
                        arryPropIndex[pos] = spObj.ID;
                    }
                    pos++;
                    checkedListBox1.Items.Add(spObj.Name);
                    checkedListBox1.Items.Add(spObj.Name + " UOM");
                }
            }

            // The collected records become the grid's initial checked rows before the column is
            // attached to the grid.
            unboundGc.SetSelectedRecords(gridRetValues);
            unboundGc.WireGrid(gridSiteCompProps);

            gridSiteCompProps.TableDescriptor.Columns.Add("Name");
            gridSiteCompProps.TableDescriptor.Columns["Name"].Appearance.AnyRecordFieldCell.ReadOnly = true;
            gridSiteCompProps.TableDescriptor.Columns["Name"].HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_NAME");

            gridSiteCompProps.TableDescriptor.Columns.Add("Description");
            gridSiteCompProps.TableDescriptor.Columns["Description"].HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION");

            gridSiteCompProps.TableControlCurrentCellChanged += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlEventHandler(gridSiteCompProps_TableControlCurrentCellChanged);
            gridSiteCompProps.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(gridSiteCompProps_CurrentRecordContextChange);
            
           
            // Reapplies every stored flag by position, so item i always matches
            // _visibilityList[i].
            for (int i = 0; i < checkedListBox1.Items.Count; i++)
            {
                checkedListBox1.SetItemChecked(i, _visibilityList[i]);

            }
            // ItemCheck is attached last, so the SetItemChecked calls above do not write back into
            // the visibility list.
            checkedListBox1.ItemCheck+=new ItemCheckEventHandler(checkedListBox1_ItemCheck);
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesMap));
            this.panel1 = new System.Windows.Forms.Panel();
            this.chbEquipmentName = new System.Windows.Forms.CheckBox();
            this.chkResetAlignment = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.gridSiteCompProps = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainerLblvisiblty = new System.Windows.Forms.SplitContainer();
            this.lblLabelVisibilityHdr = new System.Windows.Forms.Label();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSiteCompProps)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainerLblvisiblty.Panel1.SuspendLayout();
            this.splitContainerLblvisiblty.Panel2.SuspendLayout();
            this.splitContainerLblvisiblty.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chbEquipmentName);
            this.panel1.Controls.Add(this.chkResetAlignment);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(460, 40);
            this.panel1.TabIndex = 1;
            // 
            // chbEquipmentName
            // 
            this.chbEquipmentName.AutoSize = true;
            this.chbEquipmentName.Location = new System.Drawing.Point(147, 11);
            this.chbEquipmentName.Name = "chbEquipmentName";
            this.chbEquipmentName.Size = new System.Drawing.Size(107, 17);
            this.chbEquipmentName.TabIndex = 2;
            this.chbEquipmentName.Text = "Equipment Name";
            this.chbEquipmentName.UseVisualStyleBackColor = true;
            this.chbEquipmentName.CheckedChanged += new System.EventHandler(this.chbEquipmentTag_CheckedChanged);
            // 
            // chkResetAlignment
            // 
            this.chkResetAlignment.AutoSize = true;
            this.chkResetAlignment.Location = new System.Drawing.Point(262, 11);
            this.chkResetAlignment.Name = "chkResetAlignment";
            this.chkResetAlignment.Size = new System.Drawing.Size(88, 17);
            this.chkResetAlignment.TabIndex = 1;
            this.chkResetAlignment.Text = "Reset Labels";
            this.chkResetAlignment.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(372, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Tag = "SID_OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // gridSiteCompProps
            // 
            this.gridSiteCompProps.BackColor = System.Drawing.SystemColors.Window;
            this.gridSiteCompProps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSiteCompProps.Location = new System.Drawing.Point(0, 0);
            this.gridSiteCompProps.Name = "gridSiteCompProps";
            this.gridSiteCompProps.Size = new System.Drawing.Size(460, 250);
            this.gridSiteCompProps.TabIndex = 2;
            this.gridSiteCompProps.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row;
            this.gridSiteCompProps.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
            this.gridSiteCompProps.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
            this.gridSiteCompProps.Text = "gridSiteCompProps";
            this.gridSiteCompProps.TopLevelGroupOptions.CaptionText = "Attributes: {RecordCount} Items";
            this.gridSiteCompProps.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridSiteCompProps.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridSiteCompProps.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridSiteCompProps.VersionInfo = "3.301.0.0";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gridSiteCompProps);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Panel2MinSize = 40;
            this.splitContainer1.Size = new System.Drawing.Size(460, 294);
            this.splitContainer1.SplitterDistance = 250;
            this.splitContainer1.TabIndex = 5;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer1);
            this.splitContainer2.Panel1MinSize = 460;
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainerLblvisiblty);
            this.splitContainer2.Size = new System.Drawing.Size(639, 294);
            this.splitContainer2.SplitterDistance = 460;
            this.splitContainer2.TabIndex = 6;
            // 
            // splitContainerLblvisiblty
            // 
            this.splitContainerLblvisiblty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerLblvisiblty.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerLblvisiblty.IsSplitterFixed = true;
            this.splitContainerLblvisiblty.Location = new System.Drawing.Point(0, 0);
            this.splitContainerLblvisiblty.Name = "splitContainerLblvisiblty";
            this.splitContainerLblvisiblty.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerLblvisiblty.Panel1
            // 
            this.splitContainerLblvisiblty.Panel1.Controls.Add(this.lblLabelVisibilityHdr);
            // 
            // splitContainerLblvisiblty.Panel2
            // 
            this.splitContainerLblvisiblty.Panel2.Controls.Add(this.checkedListBox1);
            this.splitContainerLblvisiblty.Size = new System.Drawing.Size(175, 294);
            this.splitContainerLblvisiblty.SplitterDistance = 52;
            this.splitContainerLblvisiblty.TabIndex = 11;
            // 
            // lblLabelVisibilityHdr
            // 
            this.lblLabelVisibilityHdr.BackColor = System.Drawing.SystemColors.Desktop;
            this.lblLabelVisibilityHdr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLabelVisibilityHdr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLabelVisibilityHdr.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblLabelVisibilityHdr.Location = new System.Drawing.Point(0, 0);
            this.lblLabelVisibilityHdr.Name = "lblLabelVisibilityHdr";
            this.lblLabelVisibilityHdr.Size = new System.Drawing.Size(175, 52);
            this.lblLabelVisibilityHdr.TabIndex = 0;
            this.lblLabelVisibilityHdr.Text = "Set Symbol\'s Labels visibility on Canvas";
            this.lblLabelVisibilityHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Location = new System.Drawing.Point(0, 0);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(175, 229);
            this.checkedListBox1.TabIndex = 10;
            // 
            // PropertiesMap
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(639, 294);
            this.Controls.Add(this.splitContainer2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(647, 318);
            this.Name = "PropertiesMap";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "SID_PROP_MAPPING";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSiteCompProps)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainerLblvisiblty.Panel1.ResumeLayout(false);
            this.splitContainerLblvisiblty.Panel2.ResumeLayout(false);
            this.splitContainerLblvisiblty.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            object[] gridRetValues = unboundGc.GetSelectedRecords();

            // With more than four checked records the error is shown, the form stays open and the
            // last record is unchecked.
            if (gridRetValues.Length > 4)
            {
                MessageDispatcher.BELLATORMessagBox.ShowMessage(this, "SID_PROPERTIESSELECTION_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The designer gives btnOk a DialogResult of OK, so without resetting it here the
                // form would close with the rejected selection.
                DialogResult = DialogResult.None;
                unboundGc.SetRecord(unboundGc.LastRecord, false);
            }
            else
            {
                // Any real mapped property ends the handler; the clearing below runs only when
                // every entry is "NullValue", or when there are no entries at all.
                for (int i = 0; i < myISymbolMapping.SelectedProperties.Count; i++)
                {
                    if (myISymbolMapping.GetSelectedPropertyNameByIndex(i) != "NullValue")
                        return;
                }
                //The symbol has no properties mapped to it so reseting the properties stored as symbol
                //property pair

                //1. remove all the properties from the symbol - iterate thro the prop grid and look for
                //properties in the "Bound Propertoes" category
                int x;
                // Counting down from the end keeps the remaining indexes valid while items are
                // removed.
                for (x = myPT.Properties.Count; x > 0; x--)
                {
                    PropertySpec ps = myPT.Properties[x - 1];
                    if (ps.Category == "Bound Properties")
                    {
                        myPT.Properties.Remove(ps);
                    }
                }
                //remove the bindings in the labels.parentid and labels.text
                for (x = mySymbol.Labels.Count; x > 0; x--)
                {
                    // The text is cleared on every label, but ParentID is only cleared on BELLATORLabel
                    // instances; any other label type gives null here.
                    Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel lbl = mySymbol.Labels[x - 1] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
                    {
                        mySymbol.Labels[x - 1].Text = "";
                        if (lbl != null)
                            lbl.ParentID = "";
                    }
                }
                // Every stored slot goes back to "Null", the same value used for a symbol that was
                // never mapped.
                for (int i = 0; i < arryPropIndex.Count; i++)
                {
                    arryPropIndex[i] = "Null";
                }

            }
        }

        public CustomCollection SelectedProperties
        {
            get
            {
                // Reads straight through to the mapping, so it reflects each UpdateSelection made
                // as the grid's current cell moves.
                return myISymbolMapping.SelectedProperties;
            }
        }

        public bool ResetAlignment
        {
            get
            {
                return chkResetAlignment.Checked;
            }
        }

        public bool SetEquipmentName
        {
            get
            {
                return _setEquipmentName;
            }
            set
            {
                _setEquipmentName = value;
            }
        }

        private void gridSiteCompProps_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
        {
            // Repeats the more-than-four check only when the current record moves to the last
            // record, and unchecks that record if the check fails.
            if (e.Action == Syncfusion.Grouping.CurrentRecordAction.LastRecord)
            {
                object[] gridRetValues = unboundGc.GetSelectedRecords();

                if (gridRetValues.Length > 4)
                {
                    MessageDispatcher.BELLATORMessagBox.ShowMessage(this, "SID_PROPERTIESSELECTION_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    DialogResult = DialogResult.None;
                    unboundGc.SetRecord(unboundGc.LastRecord, false);

                }
                else
                {

                }
            }
        }


        void gridSiteCompProps_TableControlCurrentCellChanged(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlEventArgs e)
        {
            // The edited cell is committed first, so UpdateSelection receives the current row with
            // the new edit applied.
            e.TableControl.CurrentCell.ConfirmChanges();
            myISymbolMapping.UpdateSelection(gridSiteCompProps.CurrencyManager.Current, arryPropIndex);

            BELLATORPlantItemProperty spObj = gridSiteCompProps.CurrencyManager.Current as BELLATORPlantItemProperty;
            // The whole list is rebuilt; clearing also removes item 0, so the checkbox handler is
            // called directly to add the equipment row back.
            checkedListBox1.Items.Clear();

            chbEquipmentTag_CheckedChanged(null,null);
            // The handler adds nothing only when Tag is null, and in that case the raw plant item
            // text becomes item 0.
            if (checkedListBox1.Items.Count == 0)
                checkedListBox1.Items.Add(mySymbol.GetPropertyContainerByName("PlantItem").ToString());
            foreach (BELLATORPlantItemProperty sp in SelectedProperties)
            {
                if (sp.Name == "NullValue")
                {
                }
                else
                {
                  // Add returns the new item's index, which is also its flag's position; ItemCheck
                  // is wired by now, so any event raised here writes the same value back.
                  int  propname=checkedListBox1.Items.Add(sp.Name);
                  int propuom = checkedListBox1.Items.Add(sp.Name + " UOM");
                  checkedListBox1.SetItemChecked(propname, _visibilityList[propname]);
                  checkedListBox1.SetItemChecked(propuom, _visibilityList[propuom]);

                }
            }
        }

        void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the box's own state changes, so NewValue is read. Any state
            // other than Checked, including Indeterminate, stores false.
            if (e.NewValue == CheckState.Checked)
            {
                _visibilityList[e.Index] = true;
            }
            else
            {
                _visibilityList[e.Index] = false;
            }
            
        }

        /// <summary>
        /// Rewrites only item 0 to match the name box, adding it when the list is empty. Checked
        /// shows the full plant item text; unchecked shows the fourth bracket part, or the
        /// placeholder when that part is missing or empty. The sender and args are never read, so
        /// it is also called directly with nulls.
        /// </summary>
        private void chbEquipmentTag_CheckedChanged(object sender, EventArgs e)
        {
            if (checkedListBox1.Tag != null)
            {
                string equipmentTag = checkedListBox1.Tag.ToString();
                string[] lbls = equipmentTag.Split(new char[2] { '[', ']' });
                if (chbEquipmentName.Checked)
                {
                    SetEquipmentName = true;
                    if (checkedListBox1.Items.Count > 0)
                    {
                        checkedListBox1.Items[0] = equipmentTag;
                    }
                    else
                    {
                        checkedListBox1.Items.Add(equipmentTag);
                    }
                }
                else
                {
                    string tag = "";
                    if (lbls.Length > 3)
                    {
                        tag = lbls[3];

                    }
                    if (string.IsNullOrEmpty(tag)) tag = "Equipment tag not set";
                    SetEquipmentName = false;
                    if (checkedListBox1.Items.Count > 0)
                    {
                        checkedListBox1.Items[0] = tag;
                    }
                    else
                    {
                        checkedListBox1.Items.Add(tag);
                    }
                    

                }
            }
            else
            {
                // If the box was unchecked, this refires the handler; Tag is still null, so it
                // sets the same value and no further event follows.
                chbEquipmentName.Checked = true;
            }
        }

        
    }
}
