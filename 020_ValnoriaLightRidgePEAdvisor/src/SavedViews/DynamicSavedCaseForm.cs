/*
 * Shows the dynamic saved cases loaded from the database in a read-only grid and opens the one the
 * user picks. The constructor runs InitializeComponent, localizes the form, reads the application
 * object from AppDomain data, fills _bellatorSavedCases with InitDataSource and binds it in
 * BindGrid. A cell click stores the row under the grid's CurrencyManager in SelectedCase. OK then
 * copies every BELLATORDynamicModel record tagged with that case's ID into the matching
 * BELLATORModel collections. Deleting a grid row runs through TableDescriptor_RecordDeleting,
 * which checks ownership, checks whether the case is open and asks for confirmation before
 * committing the delete.
 */
#region NameSpaces

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.TimerUtils;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.Utils;
#endregion

namespace Valnoria.LightRidge.PEAdvisor.SavedViews
{
    /// <summary>
    /// Summary description for DynamicSavedCaseForm.
    /// </summary>
    public class DynamicSavedCaseForm : System.Windows.Forms.Form 
    {
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridSavedCase;
        private System.Windows.Forms.Panel pnlGrid;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Splitter splitter1;
        /// <summary>
        /// Application object read from AppDomain data in the constructor. It supplies DBManagerObj
        /// for loading and deleting cases, the current user's ID, and DynamicCaseID, which records
        /// the case that is currently open.
        /// </summary>
        private BELLATORApp _bellatorApp;
        /// <summary>
        /// Collection created and filled by InitDataSource and used as the grid's DataSource. Rows
        /// the grid deletes are removed from it.
        /// </summary>
        private BELLATORDynamicSavedCases _bellatorSavedCases;
        /// <summary>
        /// Case chosen by the last cell click. It is null until a row is clicked and again after
        /// that case is deleted; OK treats null as "nothing chosen" and cancels.
        /// </summary>
        private BELLATORDynamicSavedCase _selectedCase;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region Constructors

        public DynamicSavedCaseForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Called after InitializeComponent because the controls it receives are created there.
            // The form and both buttons carry SID_ keys in Tag and have no Text set in the
            // designer code.
            InternationalizationUtils.GetControlText(this, null);
            // The form reads the application object from AppDomain data, so "AppObject" must be
            // set before this form is built. Otherwise InitDataSource throws as soon as it reaches
            // _bellatorApp.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            // InitDataSource must come before BindGrid, because BindGrid reads
            // _bellatorSavedCases.ItemType to build the columns and binds that collection as the
            // grid's source.
            InitDataSource();
            BindGrid();
        }

        #endregion // Constructors

        #region Diposing
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components are disposed only on an explicit Dispose. The base form is
            // disposed in both cases.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DynamicSavedCaseForm));
            this.gridSavedCase = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.pnlGrid = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridSavedCase)).BeginInit();
            this.pnlGrid.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridSavedCase
            // 
            this.gridSavedCase.BackColor = System.Drawing.SystemColors.Window;
            this.gridSavedCase.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridSavedCase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSavedCase.Location = new System.Drawing.Point(0, 0);
            this.gridSavedCase.Name = "gridSavedCase";
            this.gridSavedCase.Size = new System.Drawing.Size(468, 114);
            this.gridSavedCase.TabIndex = 0;
            this.gridSavedCase.TableDescriptor.AllowEdit = false;
            this.gridSavedCase.TableDescriptor.AllowNew = false;
            this.gridSavedCase.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row;
            this.gridSavedCase.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
            this.gridSavedCase.Text = "gridGroupingControl1";
            this.gridSavedCase.VersionInfo = "3.301.0.0";
            this.gridSavedCase.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridSavedCase_TableControlCellClick);
            // 
            // pnlGrid
            // 
            this.pnlGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlGrid.Controls.Add(this.splitter1);
            this.pnlGrid.Controls.Add(this.gridSavedCase);
            this.pnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGrid.Location = new System.Drawing.Point(0, 0);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Size = new System.Drawing.Size(470, 116);
            this.pnlGrid.TabIndex = 1;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Enabled = false;
            this.splitter1.Location = new System.Drawing.Point(0, 111);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(468, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Controls.Add(this.btnOk);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 116);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(470, 48);
            this.pnlBottom.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(390, 16);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Tag = "SID_CANCEL";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(302, 16);
            this.btnOk.Name = "btnOk";
            this.btnOk.TabIndex = 0;
            this.btnOk.Tag = "SID_OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // DynamicSavedCaseForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(470, 164);
            this.Controls.Add(this.pnlGrid);
            this.Controls.Add(this.pnlBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DynamicSavedCaseForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SID_OPEN_CASE";
            ((System.ComponentModel.ISupportInitialize)(this.gridSavedCase)).EndInit();
            this.pnlGrid.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Instance Methods

            #region Sync Adapter Related
                /// <summary>
                /// Replaces the saved-case collection with a new one and lets the database manager
                /// fill it. It needs _bellatorApp to be set first, and it runs only from the
                /// constructor.
                /// </summary>
                private void InitDataSource() 
                {
                    _bellatorSavedCases = new BELLATORDynamicSavedCases();
                    _bellatorApp.DBManagerObj.PopulateCollection(_bellatorSavedCases);
                }
                /// <summary>
                /// Sets up columns, colours and caption, then binds _bellatorSavedCases. The
                /// RecordDeleting handler is attached last, after the data source is set.
                /// </summary>
                private void BindGrid() 
                {
                    // Layout stays suspended while columns and appearance change and is resumed
                    // with a forced layout once binding is done.
                    gridSavedCase.SuspendLayout();

                    SyncGridUtilities.InitializeGridLookAndFeel(gridSavedCase);	
                    // Columns are generated from the collection's item type, so they follow the
                    // properties of the saved-case objects, not a fixed list.
                    SyncGridUtilities.InitializeGridColumns(gridSavedCase,_bellatorSavedCases.ItemType , null,true,null);
            
                    gridSavedCase.Appearance.AnyHeaderCell.Font.Bold = true;
                    gridSavedCase.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.InactiveCaptionText);

                    gridSavedCase.BackColor = System.Drawing.SystemColors.Window;

                    // Alternate record rows get a different interior so neighbouring cases are
                    // easier to tell apart.
                    gridSavedCase.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.InactiveCaptionText);
                    gridSavedCase.TableDescriptor.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.ControlLight);
                    gridSavedCase.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold =  true;
                    gridSavedCase.TableDescriptor.Appearance.GroupCaptionCell.Interior = new BrushInfo(PatternStyle.None, System.Drawing.SystemColors.WindowText, System.Drawing.Color.RoyalBlue); 
                    // {RecordCount} is filled in by the grouping grid. With three saved cases the
                    // caption reads the SID_SAVED_CASES text, then 3, then the SID_ITEMS text.
                    gridSavedCase.TableDescriptor.TopLevelGroupOptions.CaptionText = Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SAVED_CASES") + " {RecordCount} " + Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS") ;
                    gridSavedCase.TableDescriptor.Appearance.GroupCaptionCell.TextColor = System.Drawing.Color.White;
                
                
                    gridSavedCase.TableDescriptor.AllowNew =false;
                    gridSavedCase.TableDescriptor.AllowEdit =false;
                    // Allowing removal is what lets a user delete a row, and each delete raises
                    // RecordDeleting, handled below.
                    gridSavedCase.TableDescriptor.AllowRemove = true;

                    
            
                    gridSavedCase.SourceListSet.Add("Parent", _bellatorSavedCases);
                    // Clearing relations keeps the grid to a flat list of saved cases with no
                    // nested child tables.
                    gridSavedCase.TableDescriptor.Relations.Clear();
                    gridSavedCase.DataSource = null;
                    gridSavedCase.DataSource = _bellatorSavedCases ;

                    gridSavedCase.ResumeLayout(true);
                    // Attached after binding, so no deletes happen while the grid is being set up.
                    gridSavedCase.TableDescriptor.RecordDeleting += new RecordEventHandler(TableDescriptor_RecordDeleting);

                }                
                
                /// <summary>
                /// Copies the selected case into the live model. Each of the six loops walks one
                /// BELLATORDynamicModel collection and skips entries whose DynamicCaseID differs
                /// from the case's ID. If the case ID is "C7", a component tagged "C7" is copied
                /// and one tagged "C8" is not. Every copied object is marked IsDynamic and given
                /// ObjectState Add. SelectedCase must be non-null, which btnOk_Click checks before
                /// calling this.
                /// </summary>
                private void UpdateModel()
                {
                    BELLATORDynamicSavedCase savedCase = SelectedCase;
                    string dynamicCaseID = savedCase.ID;
                    // Dynamic site components become BELLATORSiteComponent objects in
                    // SiteComponentsObj, and the component's own Properties are copied into it.
                    foreach (BELLATORDynamicSiteComponent dynSiteComp in BELLATORDynamicModel.DynamicSiteComponents)
                    {
                        if (dynSiteComp.DynamicCaseID != dynamicCaseID)
                            continue;
                        BELLATORSiteComponent siteComponent = new BELLATORSiteComponent();
                        siteComponent.SiteComponentID = dynSiteComp.SiteComponentID;
                        siteComponent.Name = dynSiteComp.Name;
                        siteComponent.MasterComponentType = dynSiteComp.MasterComponentType;
                        siteComponent.PlantUnit = dynSiteComp.PlantUnit;
                        siteComponent.Description = dynSiteComp.Description;
                        siteComponent.EquipmentTag = dynSiteComp.EquipmentTag;
                        siteComponent.EffectivePlantTime = dynSiteComp.EffectivePlantTime;

                        // The component goes into the model before its properties are filled. Its
                        // IsDynamic and ObjectState flags are set after the property loop.
                        BELLATORModel.SiteComponentsObj.Add(siteComponent);
                        foreach (BELLATORDynamicSiteComponentProperty dynProperty in dynSiteComp.Properties)
                        {
                            BELLATORSiteComponentProperty siteComponentProperty = new BELLATORSiteComponentProperty();

                            siteComponentProperty.ID = dynProperty.ID;
                            siteComponentProperty.Name = dynProperty.Name;
                            siteComponentProperty.Description = dynProperty.Description;
                            siteComponentProperty.UOMTypeID = dynProperty.UOMTypeID;
                            siteComponentProperty.UOM = dynProperty.UOM;
                            siteComponentProperty.ModeID = dynProperty.ModeID;
                            siteComponentProperty.ComponentID = dynProperty.ComponentID;
                            siteComponentProperty.Type = dynProperty.Type;
                            siteComponentProperty.PropertyID = dynProperty.PropertyID;
                            siteComponentProperty.IsTracked = dynProperty.IsTracked;
                            siteComponentProperty.IsTrended = dynProperty.IsTrended;
                            // Nested properties copy EffectivePlantTime, as standalone
                            // properties do.
                            siteComponentProperty.EffectivePlantTime = dynProperty.EffectivePlantTime;
                            // Properties nested under a component get the same dynamic Add flags
                            // as the component itself.
                            siteComponentProperty.IsDynamic = true;
                            siteComponentProperty.ObjectState = DBOperation.Add;

                            siteComponent.Properties.Add(siteComponentProperty);
                        }
                        siteComponent.IsDynamic = true;
                        siteComponent.ObjectState = DBOperation.Add;
                    }

                    // Standalone dynamic properties, those not reached through a component, go
                    // into SiteComponentPropertiesObj.
                    foreach (BELLATORDynamicSiteComponentProperty dynProperty in BELLATORDynamicModel.DynamicSiteComponentProperties)
                    {
                        if (dynProperty.DynamicCaseID != dynamicCaseID)
                            continue;
                        BELLATORSiteComponentProperty siteComponentProperty = new BELLATORSiteComponentProperty();

                        siteComponentProperty.ID = dynProperty.ID;
                        siteComponentProperty.Name = dynProperty.Name;
                        siteComponentProperty.Description = dynProperty.Description;
                        siteComponentProperty.UOMTypeID = dynProperty.UOMTypeID;
                        siteComponentProperty.UOM = dynProperty.UOM;
                        siteComponentProperty.ModeID = dynProperty.ModeID;
                        siteComponentProperty.ComponentID = dynProperty.ComponentID;
                        siteComponentProperty.Type = dynProperty.Type;
                        siteComponentProperty.PropertyID = dynProperty.PropertyID;
                        siteComponentProperty.IsTracked = dynProperty.IsTracked;
                        siteComponentProperty.IsTrended = dynProperty.IsTrended;
                        siteComponentProperty.EffectivePlantTime = dynProperty.EffectivePlantTime;
                        BELLATORModel.SiteComponentPropertiesObj.Add(siteComponentProperty);

                        // Values attached to a standalone property are nested into that property's
                        // Values. They are not added to PropertyValuesObj.
                        foreach (BELLATORDynamicSiteComponentPropertyValue dynPropertyVal in dynProperty.Values)
                        {
                            BELLATORSiteComponentPropertyValue siteComponentPropertyVal = new BELLATORSiteComponentPropertyValue();
                        
                            siteComponentPropertyVal.ID = dynPropertyVal.ID;
                            siteComponentPropertyVal.SiteComponentPropertyID = dynPropertyVal.SiteComponentPropertyID;
                            siteComponentPropertyVal.PropertyValue = dynPropertyVal.PropertyValue;
                            siteComponentPropertyVal.ModelUOM = dynPropertyVal.ModelUOM;
                            siteComponentPropertyVal.Derivation = dynPropertyVal.Derivation;
                            siteComponentPropertyVal.ModeID = dynPropertyVal.ModeID;
                            siteComponentPropertyVal.EffectivePlantTime = dynPropertyVal.EffectivePlantTime;
                            siteComponentPropertyVal.Direction = dynPropertyVal.Direction;
                            siteComponentPropertyVal.IsDynamic = true;
                            siteComponentPropertyVal.ObjectState = DBOperation.Add;

                            siteComponentProperty.Values.Add(siteComponentPropertyVal);
                        }

                        // Flags are set after the values loop; each nested value was already
                        // flagged as it was built.
                        siteComponentProperty.IsDynamic = true;
                        siteComponentProperty.ObjectState = DBOperation.Add;
                    }

                    // Standalone dynamic property values go straight into PropertyValuesObj.
                    foreach (BELLATORDynamicSiteComponentPropertyValue dynSiteCompPropVal in  BELLATORDynamicModel.DynamicSiteComponentPropertyValues)
                    {
                        if (dynSiteCompPropVal.DynamicCaseID != dynamicCaseID)
                            continue;
                        BELLATORSiteComponentPropertyValue siteComponentPropertyVal = new BELLATORSiteComponentPropertyValue();
                        
                        siteComponentPropertyVal.ID = dynSiteCompPropVal.ID;
                        siteComponentPropertyVal.SiteComponentPropertyID = dynSiteCompPropVal.SiteComponentPropertyID;
                        siteComponentPropertyVal.PropertyValue = dynSiteCompPropVal.PropertyValue;
                        siteComponentPropertyVal.ModelUOM = dynSiteCompPropVal.ModelUOM;
                        siteComponentPropertyVal.Derivation = dynSiteCompPropVal.Derivation;
                        siteComponentPropertyVal.ModeID = dynSiteCompPropVal.ModeID;
                        siteComponentPropertyVal.EffectivePlantTime = dynSiteCompPropVal.EffectivePlantTime;
                        siteComponentPropertyVal.Direction = dynSiteCompPropVal.Direction;
                        siteComponentPropertyVal.IsDynamic = true;
                        siteComponentPropertyVal.ObjectState = DBOperation.Add;
                        BELLATORModel.PropertyValuesObj.Add(siteComponentPropertyVal);
                    }


                    // Group properties tagged with this case are copied field by field into
                    // SiteComponentGroupPropertiesObj.
                    foreach (BELLATORDynamicSiteComponentGroupProperty dynSiteCompGrpProp in BELLATORDynamicModel.DynamicSiteCompGrpProps)
                    {
                        if (dynSiteCompGrpProp.DynamicCaseID != dynamicCaseID)
                            continue;
                        BELLATORSiteComponentGroupProperty siteComponentGrpProp = new BELLATORSiteComponentGroupProperty();
                        
                        siteComponentGrpProp.GroupPropertyID  = dynSiteCompGrpProp.GroupPropertyID;
                        siteComponentGrpProp.AttributeName  = dynSiteCompGrpProp.AttributeName;
                        siteComponentGrpProp.AttributeDescription  = dynSiteCompGrpProp.AttributeDescription;
                        siteComponentGrpProp.SiteComponentPropID   = dynSiteCompGrpProp.SiteComponentPropID;
                        siteComponentGrpProp.UOM = dynSiteCompGrpProp.UOM;
                        siteComponentGrpProp.UOMTypeID  = dynSiteCompGrpProp.UOMTypeID;
                        siteComponentGrpProp.ModeID  = dynSiteCompGrpProp.ModeID;
                        siteComponentGrpProp.LookUpPropertiesID  = dynSiteCompGrpProp.LookUpPropertiesID;
                        siteComponentGrpProp.PropertyID   = dynSiteCompGrpProp.PropertyID;
                        siteComponentGrpProp.MasterPropID = dynSiteCompGrpProp.MasterPropID;
                        siteComponentGrpProp.IsDynamic = true;
                        siteComponentGrpProp.ObjectState = DBOperation.Add;
                        BELLATORModel.SiteComponentGroupPropertiesObj.Add(siteComponentGrpProp);
                    }

                    // Group property qualifier values tagged with this case go into
                    // SiteGroupPropertyQualifierValuesObj, with both PropertyValue and
                    // ActualPropertyValue copied.
                    foreach (BELLATORDynamicSiteGroupPropertyQualifierValue dynSiteGrpQualVal in BELLATORDynamicModel.DynamicSiteGrpQualValues)
                    {
                        if (dynSiteGrpQualVal.DynamicCaseID != dynamicCaseID)
                            continue;
                        BELLATORSiteGroupPropertyQualifierValue siteGrpQualVal = new BELLATORSiteGroupPropertyQualifierValue();
                        
                        siteGrpQualVal.SiteGroupPropertyQualifierValueID = dynSiteGrpQualVal.SiteGroupPropertyQualifierValueID;
                        siteGrpQualVal.GroupPropertyID  = dynSiteGrpQualVal.GroupPropertyID;
                        siteGrpQualVal.LookUpQualifierID   = dynSiteGrpQualVal.LookUpQualifierID;
                        siteGrpQualVal.LookUpPropertiesID = dynSiteGrpQualVal.LookUpPropertiesID;
                        siteGrpQualVal.PropertyID = dynSiteGrpQualVal.PropertyID;
                        siteGrpQualVal.QualifierID = dynSiteGrpQualVal.QualifierID;
                        siteGrpQualVal.PropertyValue = dynSiteGrpQualVal.PropertyValue;
                        siteGrpQualVal.ActualPropertyValue = dynSiteGrpQualVal.ActualPropertyValue;
                        siteGrpQualVal.ModeID  = dynSiteGrpQualVal.ModeID;
                        siteGrpQualVal.Direction = dynSiteGrpQualVal.Direction;
                        siteGrpQualVal.Derivation = dynSiteGrpQualVal.Derivation;
                        siteGrpQualVal.MasterPropID = dynSiteGrpQualVal.MasterPropID;
                        siteGrpQualVal.SiteComponentPropID = dynSiteGrpQualVal.SiteComponentPropID;
                        siteGrpQualVal.EffectivePlantTime = dynSiteGrpQualVal.EffectivePlantTime;
                        siteGrpQualVal.IsDynamic = true;
                        siteGrpQualVal.ObjectState = DBOperation.Add;
                        BELLATORModel.SiteGroupPropertyQualifierValuesObj.Add(siteGrpQualVal);
                    }

                    // Historian-to-component property mappings go into HistPropMaps. btnOk_Click
                    // then calls SetPropertyHistorianBinding, which runs after this copy.
                    foreach (BELLATORDynamicHistPropCompPropMapping dynHistMap in BELLATORDynamicModel.DynamicHistPropCompPropMappings)
                    {
                        if (dynHistMap.DynamicCaseID != dynamicCaseID)
                            continue;
                        BELLATORHistPropCompPropMapping histMap = new BELLATORHistPropCompPropMapping();

                        histMap.MappingId  = dynHistMap.MappingId;
                        histMap.HistPropID   = dynHistMap.HistPropID;
                        histMap.GroupPropertyID  = dynHistMap.GroupPropertyID;
                        histMap.GroupPropertyValID   = dynHistMap.GroupPropertyValID;
                        histMap.SiteComponentPropID    = dynHistMap.SiteComponentPropID;
                        histMap.SiteComponentPropValID   = dynHistMap.SiteComponentPropValID;
                        histMap.HistTag = dynHistMap.HistTag;
                        histMap.ComponentPropertyName   = dynHistMap.ComponentPropertyName;
                        histMap.EffectivePlantTime  = dynHistMap.EffectivePlantTime;
                        histMap.ComponentID   = dynHistMap.ComponentID;
                        histMap.LookupQualifierID   = dynHistMap.LookupQualifierID;
                        histMap.LookUpPropertiesID    = dynHistMap.LookUpPropertiesID;
                        histMap.ObjectState = DBOperation.Add;
                        histMap.IsDynamic = true;
                        BELLATORModel.HistPropMaps.Add(histMap);
                    }
                }
            #endregion // Sync Adapter Related

        #endregion // Instance Methods

        #region Properties

        /// <summary>
        /// Plain wrapper over _selectedCase. The cell click sets it, a completed delete clears it,
        /// and UpdateModel reads it.
        /// </summary>
        private BELLATORDynamicSavedCase SelectedCase
        {
            get 
            {
                return _selectedCase; 
            }

            set
            {
                _selectedCase = value;
            }
        }

        #endregion // Properties

        #region Events Handler

        //OK Button
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // btnOk's DialogResult is OK, so the dialog closes with OK after this handler unless
            // it changes the result. With no case chosen, the result is switched to Cancel and the
            // model is left alone, so the caller sees Cancel.
            if (SelectedCase == null)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }
            
            // The wait cursor is set before the copy, because UpdateModel walks every dynamic
            // collection and can take noticeable time.
            Cursor.Current  = Cursors.WaitCursor;
            Cursor.Show();

            // The timer measures the whole open, from setting the case ID through the historian
            // binding. Start, end and duration are logged at TRACE level, with times formatted in
            // SymConverter.Culture.
            HiPerfTimer timer = new HiPerfTimer();
            timer.Start();
            Valnoria.Utils.MessageLogger.Logger.LogMessage("Open Case Start Time:" + DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss",SymConverter.Culture) , Logger.Level.TRACE);
            // The case ID is stored on the application before the copy. The delete handler
            // compares against this value to refuse deleting the case that is open.
            _bellatorApp.DynamicCaseID = SelectedCase.ID;
            UpdateModel();
            // This runs after UpdateModel, so the historian mappings copied into
            // BELLATORModel.HistPropMaps are already there when the binding is set.
            _bellatorApp.SetPropertyHistorianBinding();
            Valnoria.Utils.MessageLogger.Logger.LogMessage("Open Case End Time:" + DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss",SymConverter.Culture) , Logger.Level.TRACE);
            timer.Stop();
            Valnoria.Utils.MessageLogger.Logger.LogMessage("Open Case Difference:" + timer.Duration.ToString(SymConverter.Culture) , Logger.Level.TRACE);
            Cursor.Hide();
        }

        /// <summary>
        /// Reads the current item from the grid's CurrencyManager instead of from the clicked cell.
        /// If that item is not a BELLATORDynamicSavedCase, SelectedCase becomes null.
        /// </summary>
        private void gridSavedCase_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
        {
            CurrencyManager manager = (CurrencyManager) this.gridSavedCase.BindingContext[this.gridSavedCase.DataSource];

            SelectedCase = manager.Current as BELLATORDynamicSavedCase;
        } 

        //TableDescriptor Record Deleting
        private void TableDescriptor_RecordDeleting(object sender, RecordEventArgs e)
        {
            //Get the current save case object from the grid.
            CurrencyManager manager = (CurrencyManager) this.gridSavedCase.BindingContext[this.gridSavedCase.DataSource];
            // The record being deleted is taken from the CurrencyManager's current item, not from
            // e. If it is not a saved case, nothing below runs and e.Cancel keeps the value it
            // arrived with.
            BELLATORDynamicSavedCase bellatorSaveCase = manager.Current as BELLATORDynamicSavedCase;
			if (bellatorSaveCase!=null) 
			{
				//Check if the current user is the creator of the save-case.
				if(bellatorSaveCase.UserID == _bellatorApp.DBManagerObj.AccessControlModel.UserID)
				{
					//Check if the savecase was opened by user.
					if(_bellatorApp.DynamicCaseID == bellatorSaveCase.ID)
					{
						//Show info saying the save case cannot be deleted.Cannot Delete the case.
						System.Windows.Forms.MessageBox.Show(this, "Case has been opened. Cannot Delete the case." ,"",System.Windows.Forms.MessageBoxButtons.OK , System.Windows.Forms.MessageBoxIcon.Asterisk);
						// Cancelling keeps the row in the grid and the collection. The case that
						// is open cannot be removed while the model holds its copied data.
						e.Cancel = true;
					}
					else
					{
						//Create message string referring to language utility.
						DialogResult Result=                        
							Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                            
						// Only an explicit Yes deletes the case. No, or closing the prompt,
						// cancels the grid delete, so the row stays.
						if (Result == DialogResult.Yes)
						{
							// The delete is committed to the database first and then removed from
							// the model's saved-case list. Because e.Cancel stays false, the grid
							// also removes the row from _bellatorSavedCases.
							bellatorSaveCase.ObjectState = Globals.Enums.DBOperation.Delete;
							_bellatorApp.DBManagerObj.CommitObject(bellatorSaveCase);
							// Clears the selection so a later OK cannot open the case that was
							// just deleted.
							BELLATORModel.ChildModel.SavedCases.Remove(bellatorSaveCase);
							SelectedCase = null;
						}
						else
						{
							// Declining the confirmation cancels the grid's removal, so the row
							// and the database record both stay.
							e.Cancel = true;
						}
					}
				}
				else
				{
					//Show info saying the save case cannot be deleted.Permission Denied.
					System.Windows.Forms.MessageBox.Show(this, "Case cannot be deleted by the user.Permission Denied." ,"",System.Windows.Forms.MessageBoxButtons.OK , System.Windows.Forms.MessageBoxIcon.Asterisk);
					// A user may delete only cases whose UserID matches the access-control model's
					// UserID. Any other case is kept and this message is shown.
					e.Cancel = true;
				}
			}
        }

        #endregion // Events Handlers

    }
}
