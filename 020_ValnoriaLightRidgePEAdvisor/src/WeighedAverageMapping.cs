/*
 * A dialog that lets the user give one master property a weighting factor, chosen either as a
 * sibling property from a tree or as a named constant typed into two text boxes. The constructor
 * fills the tree with eligible siblings and binds the grid to the mappings already held for the
 * edited property's PropID. The tree's AfterSelect handler records the chosen property. The Map
 * button then either adds a new mapping or, after a Yes/No prompt, overwrites the existing one,
 * and rebinds the grid. Save commits pending changes through the application object, refreshes the
 * collection and closes the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Valnoria.Utils;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid.Grouping;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;


namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Maps one master property to a single weighting factor: either another sibling property or a
	/// named constant. Changes stay in the shared BELLATORModel collection until Save commits them.
	/// </summary>
	public class WeighedAverageMapping : System.Windows.Forms.Form
	{
		#region Class Level variables
		/// <summary>
		/// Read from the AppDomain "AppObject" slot in the constructor; only btnSAVE_Click uses it,
		/// to commit changes.
		/// </summary>
		private BELLATORApp _app;
		/// <summary>
		/// Candidate properties listed in the tree; InitializeTree filters them against
		/// masterProperty.
		/// </summary>
		private BELLATORMasterProperties masterProperties;
		/// <summary>
		/// The property being mapped; its PropID keys every lookup and grid binding in this form.
		/// </summary>
		private BELLATORMasterProperty masterProperty;
		/// <summary>
		/// Tag of the last selected tree node; stays null until a node is picked, and becomes null
		/// again when the root (which has no Tag) is selected.
		/// </summary>
		private BELLATORMasterProperty selectedMasterProperty;
		private TreeNode selectedNode = null;
		/// <summary>
		/// Starts at -1 so the first node hovered never matches and always gets a tip built.
		/// </summary>
		private int oldNodeIndex = -1;
		private System.Windows.Forms.TreeView trvModel;
		private System.Windows.Forms.Panel panelTree;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblConstantName;
		private System.Windows.Forms.TextBox txtConstantName;
		private System.Windows.Forms.Button btnSAVE;
		private ToolTip toolTip1 = new ToolTip();
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.CheckBox checkBox1;
		/// <summary>
		/// Assigned in the constructor from BELLATORModel.WeightedFacterMappings; the Map button
		/// adds to it and Save commits its changes.
		/// </summary>
		private BELLATORWeightedFacterMappings weightedFacterMappings=null;
		private BELLATORWeightedFacterMapping weightedFacterMapping=null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Button btnMapObj;
        private System.Windows.Forms.Panel panel1;
        private GridGroupingControl gridWeightedParamMapping;
        private TextBox txtConstantValue;
        private Label lblConstantValue;

		#endregion
	
		#region Constructors and Destructors

		/// <summary>
		/// The order matters: controls must exist before localization and tree filling, and
		/// weightedFacterMappings must be set before BindGrid reads its ItemType.
		/// </summary>
		public WeighedAverageMapping(BELLATORMasterProperties masterProps,BELLATORMasterProperty masterProp)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.masterProperties = masterProps;
			this.masterProperty = masterProp;
            // Runs after InitializeComponent so that the controls it walks already exist.
            InternationalizationUtils.GetControlText(this, null);
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			this.InitializeTree();
			this.weightedFacterMappings=BELLATORModel.WeightedFacterMappings;
			this.BindGrid();
		}

		#endregion

		#region Tree,Combo and Grid Related methods

		/// <summary>
		/// Called from the constructor. Columns are built from the collection's item type, and the
		/// grid then shows only the rows for masterProperty.PropID.
		/// </summary>
		private void BindGrid()
		{
            // Relations and DataSource are cleared before the columns are initialized again, so no
            // earlier binding remains.
            gridWeightedParamMapping.TableDescriptor.Relations.Clear();
            gridWeightedParamMapping.DataSource = null;
            SyncGridUtilities.InitializeGridColumns(this.gridWeightedParamMapping, gridWeightedParamMapping.TableDescriptor, this.weightedFacterMappings.ItemType, null);
            SyncGridUtilities.InitializeGridLookAndFeel(this.gridWeightedParamMapping);

            // The whole collection is registered under "ParentTable", while the grid's data source
            // is only the filtered subset.
            gridWeightedParamMapping.Engine.SourceListSet.Add("ParentTable", this.weightedFacterMappings);
            gridWeightedParamMapping.DataSource = this.weightedFacterMappings.GetWeightedFacterMappingsFromPropID(masterProperty.PropID);
            // {RecordCount} is left in the caption for the grid to fill in with the number of rows
            // shown.
            this.gridWeightedParamMapping.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MASTER_PLANT_ITEMS") + " {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
		}

		private void LoadCombo()
		{
		}

		/// <summary>
		/// Lists each sibling that has a different PropID and the same ModeID. If the edited
		/// property's type IsDefault, a sibling needs Type "1"; otherwise the sibling's own type
		/// must be IsDataArray. Example: editing P1 (mode M1, default type), P2 (M1, type "1") is
		/// listed, P3 (M2) is skipped and P4 (M1, type "2") is skipped.
		/// </summary>
		private void InitializeTree()
		{
			BELLATORMasterComponent selectedComp = BELLATORModel.Model.GetMasterComponentByID(masterProperties[0].ComponentID);
			TreeNode rootNode = null;
			trvModel.SuspendLayout();
			trvModel.Nodes.Clear();
			
			
			// The root gets no Tag, which AfterSelect and MouseMove rely on to tell it apart from
			// property nodes.
			rootNode = new TreeNode("MasterProperties");
			rootNode.Expand();

			// The edited property's type chooses which of the two filters below applies to every
			// sibling.
			BELLATORPropertyType propType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(masterProperty.Type);
			
			foreach(BELLATORMasterProperty selMasProp in masterProperties)
			{
				if(selMasProp.PropID == masterProperty.PropID)
				{
					continue;
				}
				else if (selMasProp.ModeID != masterProperty.ModeID)
				{
					continue;
				}
				else if (propType.IsDefault)
				{
					if (!selMasProp.Type.Equals("1"))
					{
						continue;
					}

					TreeNode node = new TreeNode(selMasProp.Name);
					node.Tag = selMasProp;
					rootNode.Nodes.Add(node);

				}
				else
				{
					string id = selMasProp.Type;
					BELLATORPropertyType selPropType = 
						BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(id);
					if (!selPropType.IsDataArray)
					{
						continue;
					}
					
					TreeNode node = new TreeNode(selMasProp.Name);
					node.Tag = selMasProp;
					rootNode.Nodes.Add(node);
				}

			}
			trvModel.Nodes.Add(rootNode);
		}

		#endregion

		/// <summary>
		/// Makes the two inputs mutually exclusive: the tree when unchecked, the constant fields
		/// when checked. btnMapObj_Click reads the same Checked state to choose between
		/// ConstantMapping and PropertyMapping.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
            if (checkBox1.Checked)
            {
                trvModel.Enabled = false;
                txtConstantName.Enabled = true;
                lblConstantName.Enabled = true;
                txtConstantValue.Enabled = true;
                lblConstantValue.Enabled = true;
            }
            else
            {
                trvModel.Enabled = true;
                txtConstantName.Enabled = false;
                lblConstantName.Enabled = false;
                txtConstantValue.Enabled = false;
                lblConstantValue.Enabled = false;
            }
		}

		private void GenerateNormalWFA()
		{
		
		}
		private void cmbMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		
		#region Dispose Method/ Component Declaration

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion


		#region Initialize Component

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WeighedAverageMapping));
            this.trvModel = new System.Windows.Forms.TreeView();
            this.panelTree = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnMapObj = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnSAVE = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.txtConstantName = new System.Windows.Forms.TextBox();
            this.lblConstantName = new System.Windows.Forms.Label();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gridWeightedParamMapping = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.txtConstantValue = new System.Windows.Forms.TextBox();
            this.lblConstantValue = new System.Windows.Forms.Label();
            this.panelTree.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridWeightedParamMapping)).BeginInit();
            this.SuspendLayout();
            // 
            // trvModel
            // 
            this.trvModel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvModel.Location = new System.Drawing.Point(0, 0);
            this.trvModel.Name = "trvModel";
            this.trvModel.Size = new System.Drawing.Size(227, 311);
            this.trvModel.TabIndex = 0;
            this.trvModel.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvModel_AfterSelect);
            this.trvModel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.trvModel_MouseMove);
            // 
            // panelTree
            // 
            this.panelTree.Controls.Add(this.trvModel);
            this.panelTree.Controls.Add(this.panel4);
            this.panelTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelTree.Location = new System.Drawing.Point(0, 0);
            this.panelTree.Name = "panelTree";
            this.panelTree.Size = new System.Drawing.Size(227, 311);
            this.panelTree.TabIndex = 1;
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(227, 311);
            this.panel4.TabIndex = 4;
            // 
            // btnMapObj
            // 
            this.btnMapObj.Location = new System.Drawing.Point(255, 35);
            this.btnMapObj.Name = "btnMapObj";
            this.btnMapObj.Size = new System.Drawing.Size(69, 23);
            this.btnMapObj.TabIndex = 1;
            this.btnMapObj.Tag = "SID_MAPPPTY";
            this.btnMapObj.UseVisualStyleBackColor = true;
            this.btnMapObj.Click += new System.EventHandler(this.btnMapObj_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnMapObj);
            this.panel2.Controls.Add(this.btnSAVE);
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(227, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(419, 66);
            this.panel2.TabIndex = 0;
            // 
            // btnSAVE
            // 
            this.btnSAVE.Location = new System.Drawing.Point(339, 35);
            this.btnSAVE.Name = "btnSAVE";
            this.btnSAVE.Size = new System.Drawing.Size(69, 23);
            this.btnSAVE.TabIndex = 3;
            this.btnSAVE.Tag = "SID_SAVE";
            this.btnSAVE.UseVisualStyleBackColor = true;
            this.btnSAVE.Click += new System.EventHandler(this.btnSAVE_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtConstantValue);
            this.groupBox1.Controls.Add(this.lblConstantValue);
            this.groupBox1.Controls.Add(this.checkBox1);
            this.groupBox1.Controls.Add(this.txtConstantName);
            this.groupBox1.Controls.Add(this.lblConstantName);
            this.groupBox1.Location = new System.Drawing.Point(11, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(238, 60);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(15, 0);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(15, 14);
            this.checkBox1.TabIndex = 2;
            this.checkBox1.Tag = "SID_USE_CONSTANT";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // txtConstantName
            // 
            this.txtConstantName.Enabled = false;
            this.txtConstantName.Location = new System.Drawing.Point(125, 11);
            this.txtConstantName.Name = "txtConstantName";
            this.txtConstantName.Size = new System.Drawing.Size(100, 20);
            this.txtConstantName.TabIndex = 1;
            // 
            // lblConstantName
            // 
            this.lblConstantName.AutoSize = true;
            this.lblConstantName.Enabled = false;
            this.lblConstantName.Location = new System.Drawing.Point(28, 15);
            this.lblConstantName.Name = "lblConstantName";
            this.lblConstantName.Size = new System.Drawing.Size(0, 13);
            this.lblConstantName.TabIndex = 0;
            this.lblConstantName.Tag = "SID_CONSTANT_NAME";
            // 
            // splitter2
            // 
            this.splitter2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(227, 66);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(419, 3);
            this.splitter2.TabIndex = 4;
            this.splitter2.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridWeightedParamMapping);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(227, 69);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(419, 242);
            this.panel1.TabIndex = 5;
            // 
            // gridWeightedParamMapping
            // 
            this.gridWeightedParamMapping.BackColor = System.Drawing.SystemColors.Window;
            this.gridWeightedParamMapping.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridWeightedParamMapping.Location = new System.Drawing.Point(0, 0);
            this.gridWeightedParamMapping.Name = "gridWeightedParamMapping";
            this.gridWeightedParamMapping.Size = new System.Drawing.Size(419, 242);
            this.gridWeightedParamMapping.TabIndex = 0;
            this.gridWeightedParamMapping.Text = "gridGroupingControl1";
            this.gridWeightedParamMapping.VersionInfo = "3.302.0.0";
            // 
            // txtConstantValue
            // 
            this.txtConstantValue.Enabled = false;
            this.txtConstantValue.Location = new System.Drawing.Point(125, 35);
            this.txtConstantValue.Name = "txtConstantValue";
            this.txtConstantValue.Size = new System.Drawing.Size(100, 20);
            this.txtConstantValue.TabIndex = 4;
            // 
            // lblConstantValue
            // 
            this.lblConstantValue.AutoSize = true;
            this.lblConstantValue.Enabled = false;
            this.lblConstantValue.Location = new System.Drawing.Point(28, 39);
            this.lblConstantValue.Name = "lblConstantValue";
            this.lblConstantValue.Size = new System.Drawing.Size(0, 13);
            this.lblConstantValue.TabIndex = 3;
            this.lblConstantValue.Tag = "SID_CONSTANT_VAL";
            // 
            // WeighedAverageMapping
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(646, 311);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panelTree);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WeighedAverageMapping";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SID_WEIGHTED_AVERAGE";
            this.panelTree.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridWeightedParamMapping)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		private void trvModel_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (e.Node != null)
			{
				selectedNode = e.Node;
				// The as-cast yields null for the root, so selecting the root clears the choice
				// and PropertyMapping then does nothing.
				selectedMasterProperty=e.Node.Tag as BELLATORMasterProperty;
			}
		}

		private void trvModel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//tooltip for treeview node
			TreeNode trNode;
			// GetNodeAt returns null over empty tree space, so no tip is changed there.
			trNode = this.trvModel.GetNodeAt(e.X,e.Y);

			if(trNode != null)
			{
				string tip = "";
				int newNodeIndex = trNode.Index;

				// Tip text is built only when the pointer moves onto a node with a different
				// Index; on the same node the current tooltip is left as it is.
				// Index is relative to the parent, so the root and the first child share index 0.
				if (newNodeIndex != oldNodeIndex)
				{
					oldNodeIndex = newNodeIndex;
					Object obj = trNode.Tag;
					if (obj == null)
						return;

					// Any node that has a Tag holds an BELLATORMasterProperty, set by InitializeTree;
					// the root has no Tag and returns above.
					BELLATORMasterProperty mp = obj as BELLATORMasterProperty;
					string desc = mp.Description;

					string uom = "";
					// The UOM name is looked up only when the ID is non-empty; otherwise the tip
					// shows a blank UOM.
					string uomid = mp.UIUomID;
					if (uomid!="" && uomid != null)
					{
						LRRUOM uomobj=BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(uomid);
						uom=uomobj.Name;
					}
					
					tip = "Desc:" + desc + "\nUOM:" +uom;
				}
				else
					return;
                // The tooltip is switched off before its text is replaced and switched back on
                // afterwards.
                if (this.toolTip1 != null && toolTip1.Active)
                    this.toolTip1.Active = false;
                this.toolTip1.SetToolTip(this.trvModel, tip);
                this.toolTip1.Active = true;
			}
		}

		/// <summary>
		/// Keeps at most one mapping per PropID. With no existing mapping it adds one that points
		/// to the selected sibling. With an existing one it asks first: Yes rewrites the existing
		/// mapping to the sibling and clears its constant fields, No leaves it as it was.
		/// </summary>
		private void PropertyMapping()
		{
			if (this.selectedMasterProperty == null)
				return;
			BELLATORWeightedFacterMapping weightedFacterMap=this.weightedFacterMappings.GetWeightedFacterFromPropID(masterProperty.PropID);
			if(weightedFacterMap== null)
			{
				BELLATORWeightedFacterMapping wfm=new BELLATORWeightedFacterMapping();
				wfm.ComponentID=masterProperty.ComponentID;
				wfm.PropertyID=masterProperty.PropID;
				wfm.PropertyName=masterProperty.Name; 
				wfm.WeightedPropertyID=this.selectedMasterProperty.PropID;
				wfm.WeightedPropertyName=this.selectedMasterProperty.Name;
				wfm.ConstantName="";
				wfm.ConstantValue="";
				wfm.IsConstant=false;
				this.weightedFacterMappings.Add(wfm);
			}
			else
			{
				
				DialogResult result=Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DUPLICATE_HISTMAPPING", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
	
				if(result==DialogResult.Yes)
				{
					weightedFacterMap.WeightedPropertyID=this.selectedMasterProperty.PropID;
					weightedFacterMap.WeightedPropertyName=this.selectedMasterProperty.Name;
					weightedFacterMap.ConstantName="";
					weightedFacterMap.ConstantValue="";
					weightedFacterMap.IsConstant=false;
				}
			}
		}
		/// <summary>
		/// Mirrors PropertyMapping for constants. The name and value are stored as typed, without
		/// parsing, and any weighted-property link is blanked, so a mapping is always either a
		/// property or a constant.
		/// </summary>
		private void ConstantMapping()
		{
            BELLATORWeightedFacterMapping weightedFacterMap = this.weightedFacterMappings.GetWeightedFacterFromPropID(masterProperty.PropID);
            if (weightedFacterMap == null)
            {
                BELLATORWeightedFacterMapping wfm = new BELLATORWeightedFacterMapping();
                wfm.ComponentID = masterProperty.ComponentID;
                wfm.PropertyID = masterProperty.PropID;
                wfm.PropertyName = masterProperty.Name;
                wfm.WeightedPropertyID = "";
                wfm.WeightedPropertyName = "";
                wfm.ConstantName = txtConstantName.Text;
                wfm.ConstantValue = txtConstantValue.Text;
                wfm.IsConstant = true;
                this.weightedFacterMappings.Add(wfm);
            }
            else
            {
                DialogResult result = Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DUPLICATE_HISTMAPPING", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    weightedFacterMap.WeightedPropertyName = "";
                    weightedFacterMap.WeightedPropertyID = "";
                    weightedFacterMap.ConstantName = txtConstantName.Text;
                    weightedFacterMap.ConstantValue = txtConstantValue.Text;
                    weightedFacterMap.IsConstant = true;
                }
            }
		}

		/// <summary>
		/// Both branches rebind the grid to the PropID subset after the change, so an added or
		/// overwritten row appears at once.
		/// </summary>
		private void btnMapObj_Click(object sender, System.EventArgs e)
		{
			if(checkBox1.Checked==true)
			{
				this.ConstantMapping();
				gridWeightedParamMapping.TableDescriptor.Relations.Clear();
                gridWeightedParamMapping.DataSource = null;
                gridWeightedParamMapping.DataSource = this.weightedFacterMappings.GetWeightedFacterMappingsFromPropID(masterProperty.PropID);
				
			}
			else
			{
				this.PropertyMapping();	
				gridWeightedParamMapping.TableDescriptor.Relations.Clear();
                gridWeightedParamMapping.DataSource = null;
				gridWeightedParamMapping.DataSource=this.weightedFacterMappings.GetWeightedFacterMappingsFromPropID(masterProperty.PropID);
			}
		}

		/// <summary>
		/// Commits only when the collection reports changes. RefreshCollection, the confirmation
		/// message and Close run on every click, so the dialog always ends here.
		/// </summary>
		private void btnSAVE_Click(object sender, System.EventArgs e)
		{
			if(weightedFacterMappings.GetChanges().Count>0)
			{
				_app.DBManagerObj.CommitCollection(weightedFacterMappings.GetChanges());
		
			}
			weightedFacterMappings.RefreshCollection();
			Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", "SID_LABLE", MessageBoxButtons.OK);
			this.Close();
		}
	}
}
