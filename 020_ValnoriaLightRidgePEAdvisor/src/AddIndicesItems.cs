/*
 * Shows a dialog listing the model's site components not already in the list passed in, each with
 * a tick column, and keeps a cross-reference list for one index ID in step with the ticks. The
 * constructor sets up state in a fixed order: it builds the grid's rows, binds them, then
 * pre-ticks the components already chosen. Each tick or untick in the grid adds or removes a link
 * in _bellatorIndicesXRefs and its mirror _arrIndicesItems. OK hands _bellatorIndicesXRefs to the
 * IndicesConfiguration, and the grid's layout is restored on Load and saved on Closing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Grouping;

namespace Valnoria.LightRidge.PEAdvisor
{
    public class AddIndicesItems : System.Windows.Forms.Form
    {
         
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel panel1;
        private GridGroupingControl gridSiteItems;
        private GridUtilities.GridUnBoundColumn gridUnBoundSiteItem = new GridUtilities.GridUnBoundColumn();

        /// <summary>
        /// Rows shown in the grid: the model's site components minus those in
        /// _combositeComponentsList.
        /// </summary>
        private BELLATORSiteComponents _siteComponentsList;
        private BELLATORSiteComponents _tempsiteComponentsList;
        /// <summary>
        /// Components left out of the grid, from the constructor's lscs argument.
        /// </summary>
        private BELLATORSiteComponents _combositeComponentsList;
        /// <summary>
        /// Components whose rows are ticked when the dialog opens.
        /// </summary>
        private BELLATORSiteComponents _selectedSiteItemList;

        /// <summary>
        /// Used as the IndexID both to fetch the existing links and to stamp new ones.
        /// </summary>
        private string selectedSiteItem;
        private BELLATORIndicesXRefs _bellatorIndicesXRefs;
        /// <summary>
        /// Holds the same links as _bellatorIndicesXRefs. The change handler searches this list by
        /// index.
        /// </summary>
        private System.Collections.ArrayList _arrIndicesItems = new System.Collections.ArrayList();
        private IndicesConfiguration _indConfig = null;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// InitializeComponent must run first because the later steps use gridSiteItems.
        /// BindSiteItemsGrid must run before setSelectedRecord, which walks the bound grid's
        /// records.
        /// </summary>
        public AddIndicesItems(BELLATORSiteComponents lscs, string siteItem, BELLATORSiteComponents selectedscs, IndicesConfiguration indiceConfig)
        {
            selectedSiteItem = siteItem;
            _selectedSiteItemList = selectedscs;
            _combositeComponentsList = lscs;
            _indConfig = indiceConfig;
            InitializeComponent();
            InternationalizationUtils.GetControlText(this, null);
            InitializeDataSource();
            BindSiteItemsGrid();
            setSelectedRecord(_selectedSiteItemList);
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AddIndicesItems));
            this.gridSiteItems = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.gridSiteItems)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridSiteItems
            // 
            this.gridSiteItems.BackColor = System.Drawing.SystemColors.Window;
            this.gridSiteItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSiteItems.Location = new System.Drawing.Point(0, 0);
            this.gridSiteItems.Name = "gridSiteItems";
            this.gridSiteItems.Size = new System.Drawing.Size(600, 542);
            this.gridSiteItems.TabIndex = 0;
            this.gridSiteItems.Text = "gridGroupingControl1";
            this.gridSiteItems.VersionInfo = "3.301.0.0";
            
            this.gridSiteItems.RecordValueChanged +=new Syncfusion.Grouping.RecordValueChangedEventHandler(gridSiteItems_RecordValueChanged);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(424, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 1;
            this.btnOK.Tag = "SID_OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(512, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Tag = "SID_CANCEL";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 502);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(600, 40);
            this.panel1.TabIndex = 3;
            // 
            // AddIndicesItems
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(600, 542);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.gridSiteItems);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddIndicesItems";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SID_ADD_INDICES_ITEMS";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.AddIndicesItems_Closing);
            this.Load += new System.EventHandler(this.AddIndicesItems_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridSiteItems)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        
        /// <summary>
        /// Builds the grid rows by filtering BELLATORModel.SiteComponentsObj against the lscs list.
        /// For example, if the model holds A, B and C and lscs holds B, the grid shows A and C. It
        /// then copies the index's current links into _arrIndicesItems.
        /// </summary>
        private void InitializeDataSource()
        {
            _siteComponentsList = new BELLATORSiteComponents();
            _tempsiteComponentsList = BELLATORModel.SiteComponentsObj;
            foreach (BELLATORSiteComponent bellatorSiteComponent in _tempsiteComponentsList)
            {
                // Contains uses the collection's own equality, not a SiteComponentID match as
                // setSelectedRecord does.
                if (!_combositeComponentsList.Contains(bellatorSiteComponent))
                {
                    _siteComponentsList.Add(bellatorSiteComponent);
                }
            }
            // _bellatorIndicesXRefs is the same collection object that the OK button hands back, so
            // edits made by the grid handler reach the index setup screen through it.
            _bellatorIndicesXRefs = BELLATORModel.IndicesXRefs.GetSiteItemXRefsByIndexID(selectedSiteItem);
            foreach (BELLATORIndicesXRef bellatorIndicesXRef in _bellatorIndicesXRefs)
            {
                _arrIndicesItems.Add(bellatorIndicesXRef);
            }
        }

        /// <summary>
        /// Rebuilds the grid from scratch. It clears the data source, relations and columns before
        /// adding the columns back, so a second call would not stack duplicates.
        /// </summary>
        private void BindSiteItemsGrid()
        {
            gridSiteItems.SuspendLayout();
            GridUtilities.SyncGridUtilities.InitializeGridLookAndFeel(gridSiteItems);
            gridSiteItems.DataSource = null;
            gridSiteItems.TableDescriptor.Relations.Clear();
            Dictionary<string, Valnoria.BusinessObjects.SymForeignKeyFieldAttribute> flds;
            Dictionary<string, Valnoria.BusinessObjects.SymChildDataAttribute> childs;
            BELLATORBusinessObjectUtilities.GetObjectInfo(_siteComponentsList.ItemType, out flds, out childs);
            gridSiteItems.TableDescriptor.Columns.Clear();
            // Wires the unbound tick column before the two data columns are added.
            gridUnBoundSiteItem.WireGrid(this.gridSiteItems);
            gridSiteItems.TableDescriptor.Columns.Add("Name", "Name");
            gridSiteItems.TableDescriptor.Columns.Add("Description", "Description");
            System.Collections.Hashtable gridColwidth = new System.Collections.Hashtable();
            gridColwidth.Add("Name", 30);
            gridColwidth.Add("Description", 30);
            GridUtilities.SyncGridUtilities.InitializeGridColumnsWidth(gridSiteItems, gridColwidth);

            gridSiteItems.DataSource = _siteComponentsList;
            // Editing is allowed on the table, but both bound columns are read-only. Only the
            // column wired by gridUnBoundSiteItem can change, and AllowNew stops users from adding
            // rows.
            this.gridSiteItems.TableDescriptor.AllowEdit = true;
            this.gridSiteItems.TableDescriptor.AllowNew = false;
            gridSiteItems.TableDescriptor.Columns["Name"].ReadOnly = true;
            gridSiteItems.TableDescriptor.Columns["Description"].ReadOnly = true;
            gridSiteItems.ResumeLayout(false);
        }

        /// <summary>
        /// Ticks each grid record whose SiteComponentID equals that of any component in
        /// siteComponents. Components that were filtered out of the grid have no record, so they
        /// cannot be ticked. The cost is records times selected components.
        /// </summary>
        private void setSelectedRecord(BELLATORSiteComponents siteComponents)
        {
            foreach (Record r in this.gridSiteItems.Table.Records)
            {
                if (r != null)
                {
                    BELLATORSiteComponent fetchedSiteItem = r.GetData() as BELLATORSiteComponent;
                    foreach (BELLATORSiteComponent siteComponent in siteComponents)
                    {
                         if (siteComponent.SiteComponentID == fetchedSiteItem.SiteComponentID)
                        {
                            gridUnBoundSiteItem.SetRecord(fetchedSiteItem, true);
                         }
                    }
                }
            }
        }

        /// <summary>
        /// The button's DialogResult of OK closes the dialog after this handler runs.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            _indConfig.BindSiteItemGridWithXref(_bellatorIndicesXRefs);
        }

        /// <summary>
        /// Keeps the index's cross-reference list in step with the Select tick box: ticking adds a
        /// link for this site item unless one already exists, unticking removes it.
        /// _bellatorIndicesXRefs and _arrIndicesItems always get the same add or remove, so the two
        /// lists stay parallel.
        /// </summary>
        private void gridSiteItems_RecordValueChanged(object sender, RecordValueChangedEventArgs e)
        {
            string siteComponentID = "";
            bool isItemExists = false;
            BELLATORSiteComponent dataObj = e.Record.GetData() as BELLATORSiteComponent;
            // A null SiteComponentID becomes an empty string, so the string comparisons against
            // IndexID and SiteComponentID below still work.
            siteComponentID = dataObj.SiteComponentID==null ? "" : dataObj.SiteComponentID.ToString(Valnoria.BusinessObjects.SymConverter.Culture);
            // The value is compared as upper-cased text, so a boolean true (which prints as
            // "True") counts as ticked. Any other value takes the removal branch.
            if (((e.Record.GetValue("Select")).ToString().ToUpper() == "TRUE"))
            {
                for (int i = 0; i < _arrIndicesItems.Count; i++)
                {
                    BELLATORIndicesXRef bellatorIndicesXRef = _arrIndicesItems[i] as BELLATORIndicesXRef;
                    // A link counts as existing only when both the index ID and the component ID
                    // match, so ticking the same row twice adds one link.
                    if (bellatorIndicesXRef.IndexID == selectedSiteItem && bellatorIndicesXRef.SiteComponentID == siteComponentID)
                    {
                        isItemExists = true;
                        break;
                    }

                }
                if (!isItemExists)
                {
                    BELLATORIndicesXRef indicesXRef = new BELLATORIndicesXRef();
                    indicesXRef.IndexID = selectedSiteItem;
                    indicesXRef.SiteComponentID = siteComponentID;
                    indicesXRef.Name = dataObj.Name;
                    indicesXRef.Description = dataObj.Description;
                    // The component's MasterComponentType ID is looked up so that the link stores
                    // the master component's name.
                    BELLATORMasterComponent masterObject = BELLATORModel.Model.GetMasterComponentByID(dataObj.MasterComponentType);
                    indicesXRef.MasterComponentType = masterObject.ComponentName;
                    _bellatorIndicesXRefs.Add(indicesXRef);
                    _arrIndicesItems.Add(indicesXRef);
                }

            }
            else
            {
                // Removes every link in the list that matches this index and component.
                for (int i = 0; i < _arrIndicesItems.Count; i++)
                {
                    BELLATORIndicesXRef indicesXRef = _arrIndicesItems[i] as BELLATORIndicesXRef;
                    if (indicesXRef.IndexID == selectedSiteItem && indicesXRef.SiteComponentID == siteComponentID)
                    {
                        _bellatorIndicesXRefs.Remove(indicesXRef);
                        _arrIndicesItems.Remove(indicesXRef);
                    }
                }
            }
        }

        /// <summary>
        /// Restores the saved grid layout, keyed by the form's Tag.
        /// </summary>
        private void AddIndicesItems_Load(object sender, EventArgs e)
        {
            ApplicationPersistanceUtil.ApplyGridSettings((Control)this, (Valnoria.BusinessObjects.ILRRUIContainer)null, Tag);
        }

        /// <summary>
        /// Saves the grid layout under the same Tag key. Closing fires whether the dialog ends
        /// through OK or Cancel.
        /// </summary>
        private void AddIndicesItems_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ApplicationPersistanceUtil.SaveGridSettings((Control)this, null, Tag);
        }



    }
}
