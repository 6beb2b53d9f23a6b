/*
 * Shows a dialog that lists the plant model as a tree and, on OK, copies the binding of the chosen
 * leaf into the Cell given through CellControl. Construction loads component types from the
 * database, takes master components and property types from BELLATORModel, then builds the whole
 * tree at once. The tree runs from component types through master components and site components
 * down to each site component's properties. Only the per-mode leaf nodes under a property carry a
 * BindingInfo in Tag, and btnOk_Click ignores any other selection. The Cell must be assigned
 * before OK is pressed on such a leaf.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils;

using Valnoria.LightRidge.PEAdvisor.CommonViews;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.LightRidge.PEAdvisor.GroupProperties;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.DashBoard
{
    /// <summary>
    /// Summary description for ModelTree.
    /// </summary>
    public class ModelTree : System.Windows.Forms.Form
    {
        private BELLATORApp _bellatorApp = null;
        private BELLATORPropertyTypes _bellatorPropertyTypes = null;
        private BELLATORComponentTypes _bellatorCompTypes = null;
        /// <summary>
        /// InitDataSource replaces this with BELLATORModel.Model before InitializeTreeView reads
        /// it.
        /// </summary>
        private BELLATORMasterComponents _bellatorMasterComps = new BELLATORMasterComponents();
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel bottomPanel;		

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// The cell whose BindInfo btnOk_Click overwrites; it is set by the caller through
		/// CellControl and never created here.
		/// </summary>
		private Cell _cell = null;
		private System.Windows.Forms.TreeView trvView;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;

        public ModelTree()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Called after InitializeComponent so that the controls it is given already exist.
            InternationalizationUtils.GetControlText(this, null);

            // The constructor reads this object from the AppDomain slot "AppObject" and
            // InitDataSource dereferences it at once, so the form can only be built after that
            // slot holds an BELLATORApp.
            _bellatorApp = System.AppDomain.CurrentDomain.GetData("AppObject") as Valnoria.LightRidge.PEAdvisor.BELLATORApp;
            //populate BELLATORMasterComp
            InitDataSource();

            // This call must follow InitDataSource, since the tree walk reads the
            // _bellatorCompTypes, _bellatorMasterComps and _bellatorPropertyTypes that
            // InitDataSource fills.
            InitializeTreeView();
        }

        /// <summary>
        /// Builds the tree depth first under a single root and attaches that root to trvView only
        /// at the end, so the control receives a finished subtree in one Add. Nesting runs from
        /// component type to master component filtered by type ID, then site component filtered by
        /// master ID, then property. Below a property, the shape depends on the property's type.
        /// </summary>
        private void InitializeTreeView()
        {
            TreeNode compRootNode = new TreeNode(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_COMP"));

            IEnumerator compTypeEnu = _bellatorCompTypes.GetEnumerator();
            while (compTypeEnu.MoveNext())
            {
                BELLATORComponentType compType = compTypeEnu.Current as BELLATORComponentType;

                TreeNode compTypeNode = new TreeNode(compType.Name);
                // Type nodes are added before their masters are filtered, so a type with no
                // matching master component still shows up as an empty node.
                compRootNode.Nodes.Add(compTypeNode);
                BELLATORMasterComponents filterList = _bellatorMasterComps.FilterMasterComponentsByComponentTypeID(compType.ID);

                IEnumerator filterEnu = filterList.GetEnumerator();
                while (filterEnu.MoveNext())
                {
                    BELLATORMasterComponent masterComp = filterEnu.Current as BELLATORMasterComponent;

                    TreeNode masterNode = new TreeNode(masterComp.ComponentName);
                    compTypeNode.Nodes.Add(masterNode);

                    BELLATORSiteComponents siteCompList = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(masterComp.ID);

                    IEnumerator siteComEnu = siteCompList.GetEnumerator();
                    while (siteComEnu.MoveNext())
                    {
                        BELLATORSiteComponent siteComp = siteComEnu.Current as BELLATORSiteComponent;

                        TreeNode siteCompNode = new TreeNode(siteComp.Name);
                        masterNode.Nodes.Add(siteCompNode);

                        BELLATORSiteComponentProperties siteCompPropList = siteComp.Properties;

                        IEnumerator siteCompPropenu = siteCompPropList.GetEnumerator();
                        while (siteCompPropenu.MoveNext())
                        {
                            BELLATORSiteComponentProperty siteCompProp = siteCompPropenu.Current as BELLATORSiteComponentProperty;

                            // Type "1" is handled as a plain numeric property: its node holds one
                            // leaf per project mode, each bound directly to that mode's site
                            // component property value.
                            if (siteCompProp.Type == "1")
                            {
                                //Numeric Bind
                                TreeNode siteNumericCompNode = new TreeNode(siteCompProp.Name);
                                siteCompNode.Nodes.Add(siteNumericCompNode);

                                //Add Modes within Siteproperties
                                for (int modeCount = 1; modeCount < BELLATORModel.ProjectModes.Count; modeCount++)
                                {

                                    BELLATORMode mode = BELLATORModel.ProjectModes[modeCount];

                                    BELLATORSiteComponentPropertyValue sitePropValue = siteCompProp.GetValueObjectForPropertyMode(mode.ModeId); ;
                                    if (sitePropValue != null)
                                    {

                                       //Bind Info
                                       BindingInfo bindInfoNumeric = new BindingInfo();
                                       bindInfoNumeric.SourceObjectName = "BELLATORSiteComponentPropertyValue";
                                       bindInfoNumeric.SourceObjectID = sitePropValue.ID;
                                       bindInfoNumeric.SourceProperty = "PropertyValue";
                                       // The binding stores the display name of the mode found
                                       // through the value's own ModeID, while the node text uses
                                       // mode.ModeName. Only this branch fills SiteComponentName
                                       // and SiteComponentProperty. The other two leave them as a
                                       // fresh BindingInfo has them, and btnOk_Click copies them
                                       // onto the cell either way.
                                       bindInfoNumeric.ModeName = BELLATORModel.ProjectModes.GetModeByID(sitePropValue.ModeID).ModeDisplayName;
                                       bindInfoNumeric.SiteComponentProperty = siteCompProp.Name;
                                       bindInfoNumeric.SiteComponentName = siteComp.Name;
                                               

                                        TreeNode node = new TreeNode(mode.ModeName);
                                        node.Tag = bindInfoNumeric;
                                        siteNumericCompNode.Nodes.Add(node);
                                    }
                                }

                            }

                            // Any other non-null type is looked up as a property type, while a
                            // property whose Type is null gets no node at all. The node text joins
                            // the property name and the type name with a dash.
                            if ((siteCompProp.Type != null) && (siteCompProp.Type != "1"))
                            {
                                BELLATORPropertyType propType = _bellatorPropertyTypes.getPropertyTypeForID(siteCompProp.Type);

                                TreeNode compPropNode = new TreeNode(siteCompProp.Name + "-" + propType.PropertyType);
                                siteCompNode.Nodes.Add(compPropNode);

                                // Non-array types get an extra qualifier level, running from
                                // property type to qualifier to lookup property to mode. Data
                                // arrays skip that level.
                                if (!propType.IsDataArray)
                                {
                                    // Not a data array
                                    BELLATORLookUpQualifiers lookUpQualList = BELLATORModel.LookUpQualifiers.getLookUpQualifiersForPropType(propType.ID);

                                    IEnumerator lookUpQualEnu = lookUpQualList.GetEnumerator();
                                    while (lookUpQualEnu.MoveNext())
                                    {
                                        BELLATORLookUpQualifier lookUpQual = lookUpQualEnu.Current as BELLATORLookUpQualifier;

                                        BELLATORQualifier qual = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(lookUpQual.QualifierID);

                                        TreeNode childNode = new TreeNode(qual.Name);
                                        compPropNode.Nodes.Add(childNode);

                                        // The same lookup property list is fetched for every
                                        // qualifier, so each qualifier node gets the same child
                                        // names. What differs is the qualifier ID passed to the
                                        // value lookup below.
                                        BELLATORLookUpProperties lookUpPropList = BELLATORModel.LookUpProperties.getLookUpPropertiesForPropTypeID(propType.ID);
                                        IEnumerator lookUpPropEnu = lookUpPropList.GetEnumerator();
                                        while (lookUpPropEnu.MoveNext())
                                        {
                                            BELLATORLookUpProperty lookUpProp = lookUpPropEnu.Current as BELLATORLookUpProperty;
                                            TreeNode propNode = new TreeNode(lookUpProp.Name);
                                            childNode.Nodes.Add(propNode);

                                            //Add Modes within Qualified Property Nodes
                                            for (int modeCount = 1; modeCount < BELLATORModel.ProjectModes.Count; modeCount++)
                                            {

                                                BELLATORMode mode = BELLATORModel.ProjectModes[modeCount];
                                                // This ID depends only on the property and the
                                                // lookup property, so it is the same on every pass
                                                // of the mode loop.
                                                string siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(siteCompProp.ID, lookUpProp.LookUpPropertiesID);
                                                BELLATORSiteGroupPropertyQualifierValue sitePropQualValue =
                                                BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteGroupPropID, lookUpProp.LookUpPropertiesID, qual.QualifierID, mode.ModeId);

                                                if (sitePropQualValue != null)
                                                {
                                                    //Bind Info
                                                    BindingInfo bindInfoNonDataArray = new BindingInfo();
                                                    // The name string ends in "ID", unlike the numeric
                                                    // branch's "BELLATORSiteComponentPropertyValue". Whatever
                                                    // resolves the binding must match this exact text.
                                                    bindInfoNonDataArray.SourceObjectName = "BELLATORSiteGroupPropertyQualifierValueID";
                                                    bindInfoNonDataArray.SourceObjectID = sitePropQualValue.SiteGroupPropertyQualifierValueID;
                                                    bindInfoNonDataArray.SourceProperty = "PropertyValue";
                                                    bindInfoNonDataArray.ModeName = BELLATORModel.ProjectModes.GetModeByID(sitePropQualValue.ModeID).ModeDisplayName;

                                                   

                                                    TreeNode node = new TreeNode(mode.ModeName);
                                                    node.Tag = bindInfoNonDataArray;
                                                    propNode.Nodes.Add(node);
                                                    
                                                }
                                            }
                                            
                                        }
                                    }
                                }
                                else
                                {
                                    // DataArray 
                                    BELLATORLookUpProperties lookUpPropList = BELLATORModel.LookUpProperties.getLookUpPropertiesForPropTypeID(propType.ID);
                                    IEnumerator lookUpPropEnu = lookUpPropList.GetEnumerator();
                                    while (lookUpPropEnu.MoveNext())
                                    {
                                        BELLATORLookUpProperty lookUpProp = lookUpPropEnu.Current as BELLATORLookUpProperty;
                                        TreeNode propNode = new TreeNode(lookUpProp.Name);
                                        compPropNode.Nodes.Add(propNode);
                                        for (int modeCount = 1; modeCount < BELLATORModel.ProjectModes.Count; modeCount++)
                                        {

                                            BELLATORMode mode = BELLATORModel.ProjectModes[modeCount];
                                            string siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(siteCompProp.ID, lookUpProp.LookUpPropertiesID);
                                            // The qualifier argument is null here, where the
                                            // non-array branch passes qual.QualifierID.
                                            BELLATORSiteGroupPropertyQualifierValue sitePropQualValue =
                                            BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteGroupPropID, lookUpProp.LookUpPropertiesID, null, mode.ModeId);

                                            if (sitePropQualValue != null)
                                            {
                                                //Bind Levels
                                                BindingInfo bindInfoDataArray = new BindingInfo();
                                                bindInfoDataArray.SourceObjectName = "BELLATORSiteGroupPropertyQualifierValueID";
                                                bindInfoDataArray.SourceObjectID = sitePropQualValue.SiteGroupPropertyQualifierValueID;
                                                bindInfoDataArray.SourceProperty = "PropertyValue";
                                                bindInfoDataArray.ModeName = BELLATORModel.ProjectModes.GetModeByID(sitePropQualValue.ModeID).ModeDisplayName;

                                              

                                                TreeNode node = new TreeNode(mode.ModeName);
                                                node.Tag = bindInfoDataArray;
                                                propNode.Nodes.Add(node);
                                                
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }

            trvView.Nodes.Add(compRootNode);
        }

        /*
         * Init data source
         */
        private void InitDataSource()
        {
            // The master components and property types come from the in-memory model, whereas the
            // component types are read through the app's DB manager into a new collection.
            _bellatorMasterComps = BELLATORModel.Model;
            _bellatorPropertyTypes = BELLATORModel.ChildModel.PropertyTypes;
            _bellatorCompTypes = new BELLATORComponentTypes();
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorCompTypes);
        }

		/// <summary>
		/// Copies the chosen leaf's binding field by field into the existing _cell.BindInfo rather
		/// than replacing that object. With no selection, or a node without a BindingInfo, nothing
		/// changes, yet the button's DialogResult of OK still closes the form with OK. If _cell is
		/// null when a leaf is selected, this throws.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			TreeNode node = trvView.SelectedNode;

            if (node != null)
            {
                BindingInfo bindInfo = node.Tag as BindingInfo;

                if (bindInfo != null)
                {
                    _cell.BindInfo.SourceObjectID = bindInfo.SourceObjectID;
                    _cell.BindInfo.SourceObjectName = bindInfo.SourceObjectName;
                    _cell.BindInfo.SourceProperty = bindInfo.SourceProperty;
                    _cell.BindInfo.SiteComponentName = bindInfo.SiteComponentName;
                    _cell.BindInfo.SiteComponentProperty = bindInfo.SiteComponentProperty;
                    _cell.BindInfo.ModeName = bindInfo.ModeName;
                }
            }
        }

        /// <summary>
        /// This must be set before the dialog is confirmed on a leaf, and the form reads it only in
        /// btnOk_Click.
        /// </summary>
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

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Components in the designer container are released only on explicit disposal, not
            // from the finalizer path.
            if( disposing )
            {
                if (components != null) 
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModelTree));
            this.topPanel = new System.Windows.Forms.Panel();
            this.trvView = new System.Windows.Forms.TreeView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.topPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.trvView);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(378, 327);
            this.topPanel.TabIndex = 0;
            // 
            // trvView
            // 
            this.trvView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvView.Location = new System.Drawing.Point(0, 0);
            this.trvView.Name = "trvView";
            this.trvView.Size = new System.Drawing.Size(378, 327);
            this.trvView.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(378, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.btnCancel);
            this.bottomPanel.Controls.Add(this.btnOk);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 280);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(378, 47);
            this.bottomPanel.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(295, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Tag = "SID_CANCEL";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(214, 12);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Tag = "SID_OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ModelTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(378, 327);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.topPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModelTree";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ModelTree";
            this.topPanel.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
