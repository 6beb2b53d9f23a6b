/*
 * Lets a user pick a trend template, fill each of its rows (or its X and Y axes) with a property
 * value picked from a component tree, name the result, and store it as a multi-attribute trend
 * record. The constructor loads model data, builds and sorts the tree, and fills the template
 * combo; each template change rebuilds the row controls in panel2 from the template's XML row
 * data. Selecting a tree node that carries a value stores it in _propVal, and a row's add button
 * copies that value's ID and a readable label into the row. Save deserializes the template, writes
 * each row's ID into its trend settings, serializes it into the trend record and commits it,
 * keeping rows and record in _templateRows and _trendInfo. The execute button needs both before it
 * opens or refreshes a trend window keyed by the trend name.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using Valnoria.LightRidge.PEAdvisor.CommonViews;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.PEAdvisor.UserControls;
using Valnoria.Utils;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

#endregion

namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// Form for building and saving a multi attribute trend from a template.
    /// </summary>
    public class MultiTrendForm : Form, ILRRUIContainer
    {
        #region " Private Variables "

        private TreeView trvMasterProps;
        private Button btnExec;
        private Panel pnlGrid;
        private Panel pnlTreeControl;
        private Panel pnlButton;
        private Panel pnlLeft;
        private Splitter splBottom;
        private Label labelTemplate;
        private ComboBox comboBoxTemplates;
        /// <summary>
        /// Read from the AppDomain data slot in the constructor; supplies the DB manager used to
        /// load and commit records and the window manager used by the execute button.
        /// </summary>
        private BELLATORApp _bellatorApp;

        /// <summary>
        /// Property types from the child model; InitializeTree walks them in order to group master
        /// properties by type.
        /// </summary>
        private BELLATORPropertyTypes _bellatorPropertyTypes;
        /// <summary>
        /// Component types loaded from the database in InitDataSource; each becomes a second-level
        /// node under the tree root.
        /// </summary>
        private BELLATORComponentTypes _bellatorCompTypes;

        private TabControl _parentTabControl;
        private TabPage _parentTabPage;

        /// <summary>
        /// Print and PrintPreview act only when this holds a view; while it is null they do
        /// nothing.
        /// </summary>
        private CommonViews.GridSavedViewController _gridView;
        private Panel panel3;
        private Panel panel1;
        private Panel panel4;
        private Splitter splitter2;
        private Splitter splVertical;
        private Panel panel2;
        private TextBox textBoxMultiTrendName;
        private Label labelMultiTrendName;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;

        /// <summary>
        /// Starts as an empty collection and is replaced by the shared model in InitDataSource
        /// before the tree is built.
        /// </summary>
        private BELLATORMasterComponents _bellatorMasterComps = new BELLATORMasterComponents();
        private ArrayList _arrCollection = new ArrayList();
        /// <summary>
        /// Maps a template name to its template object. The combo holds only names, so
        /// SelectedIndexChanged and Save both go through this table to reach the template's row
        /// data.
        /// </summary>
        private Hashtable _htTemplates = new Hashtable();

        /// <summary>
        /// Set only by a Save that succeeds; while it is null the execute button does nothing.
        /// </summary>
        private TemplateRows _templateRows = null;
        /// <summary>
        /// Set together with _templateRows by a successful Save; its Name forms the key of the
        /// trend window the execute button opens.
        /// </summary>
        private BELLATORMultiAttributeTrendInfo _trendInfo = null;
        /// <summary>
        /// The property value held by the most recently selected tree node, or null when that node
        /// carries none; read by each row's add button.
        /// </summary>
        private IPropertyValue _propVal = null;

        #endregion

        #region " Constructor / Destructor "

        /// <summary>
        /// The order matters: controls must exist before the tree and combo are filled, and the
        /// application object must be fetched before InitDataSource, which uses its DB manager.
        /// </summary>
        public MultiTrendForm()
        {
            InitializeComponent();
            // The as-cast gives null if the slot holds no object of this type, and the calls that
            // follow would then fail.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            InitDataSource();
            InitializeTree();
            // The sorter is attached after the tree is full; the resulting order comes from
            // TreeNodeSorter.
            trvMasterProps.TreeViewNodeSorter = new TreeNodeSorter();
            trvMasterProps.Sort();

            // Runs last because choosing the first template raises SelectedIndexChanged, which
            // builds the row controls in panel2.
            PopulateComboTemplates();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the controls it does not hold are left
            // to the base form.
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

        #region " Component Designer generated code "

        /// <summary>
        /// Initializes all the form controls.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.Resources.ResourceManager(typeof (MultiTrendForm));
            trvMasterProps = new TreeView();
            btnExec = new Button();
            pnlTreeControl = new Panel();
            pnlGrid = new Panel();
            panel3 = new Panel();
            textBoxMultiTrendName = new TextBox();
            labelMultiTrendName = new Label();
            labelTemplate = new Label();
            comboBoxTemplates = new ComboBox();
            pnlButton = new Panel();
            pnlLeft = new Panel();
            panel4 = new Panel();
            panel2 = new Panel();
            splitter2 = new Splitter();
            splVertical = new Splitter();
            panel1 = new Panel();
            splBottom = new Splitter();
            pnlTreeControl.SuspendLayout();
            panel3.SuspendLayout();
            pnlButton.SuspendLayout();
            pnlLeft.SuspendLayout();
            panel4.SuspendLayout();
            panel1.SuspendLayout();
            //@formatter:off : Begin Locked code, modify with caution.
            SuspendLayout();
            // 
            // trvMasterProps
            // 
            trvMasterProps.Dock = DockStyle.Fill;
            trvMasterProps.ImageIndex = -1;
            trvMasterProps.Location = new Point(0, 0);
            trvMasterProps.Name = "trvMasterProps";
            trvMasterProps.SelectedImageIndex = -1;
            trvMasterProps.Size = new Size(232, 412);
            trvMasterProps.TabIndex = 0;
            trvMasterProps.AfterSelect += trvMasterProps_AfterSelect;
            // 
            // btnExec
            // 
            btnExec.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            btnExec.Location = new Point(144, 16);
            btnExec.Name = "btnExec";
            btnExec.TabIndex = 1;
            btnExec.Tag = "SID_EXECUTE";
            btnExec.Text = "SID_EXECUTE";
            btnExec.Click += btnExec_Click;
            // 
            // pnlTreeControl
            // 
            pnlTreeControl.Controls.Add(trvMasterProps);
            pnlTreeControl.Dock = DockStyle.Fill;
            pnlTreeControl.Location = new Point(0, 0);
            pnlTreeControl.Name = "pnlTreeControl";
            pnlTreeControl.Size = new Size(232, 412);
            pnlTreeControl.TabIndex = 2;
            // 
            // pnlGrid
            // 
            pnlGrid.Location = new Point(608, 0);
            pnlGrid.Name = "pnlGrid";
            pnlGrid.Size = new Size(304, 462);
            pnlGrid.TabIndex = 3;
            // 
            // panel3
            // 
            panel3.Controls.Add(textBoxMultiTrendName);
            panel3.Controls.Add(labelMultiTrendName);
            panel3.Controls.Add(labelTemplate);
            panel3.Controls.Add(comboBoxTemplates);
            panel3.Dock = DockStyle.Top;
            panel3.Location = new Point(0, 0);
            panel3.Name = "panel3";
            panel3.Size = new Size(677, 56);
            panel3.TabIndex = 3;
            // 
            // textBoxMultiTrendName
            // 
            textBoxMultiTrendName.Location = new Point(488, 16);
            textBoxMultiTrendName.Name = "textBoxMultiTrendName";
            textBoxMultiTrendName.Size = new Size(168, 20);
            textBoxMultiTrendName.TabIndex = 3;
            textBoxMultiTrendName.Text = "";
            // 
            // labelMultiTrendName
            // 
            labelMultiTrendName.Location = new Point(416, 16);
            labelMultiTrendName.Name = "labelMultiTrendName";
            labelMultiTrendName.Size = new Size(72, 23);
            labelMultiTrendName.TabIndex = 2;
            labelMultiTrendName.Text = "Trend Name:";
            // 
            // labelTemplate
            // 
            labelTemplate.Location = new Point(48, 16);
            labelTemplate.Name = "labelTemplate";
            labelTemplate.Size = new Size(96, 23);
            labelTemplate.TabIndex = 1;
            labelTemplate.Text = "Select Template:";
            // 
            // comboBoxTemplates
            // 
            comboBoxTemplates.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxTemplates.Location = new Point(168, 16);
            comboBoxTemplates.Name = "comboBoxTemplates";
            comboBoxTemplates.Size = new Size(184, 21);
            comboBoxTemplates.TabIndex = 0;
            comboBoxTemplates.SelectedIndexChanged += comboBoxTemplates_SelectedIndexChanged;
            // 
            // pnlButton
            // 
            pnlButton.Controls.Add(btnExec);
            pnlButton.Dock = DockStyle.Bottom;
            pnlButton.Location = new Point(0, 412);
            pnlButton.Name = "pnlButton";
            pnlButton.Size = new Size(232, 48);
            pnlButton.TabIndex = 4;
            // 
            // pnlLeft
            // 
            pnlLeft.Controls.Add(panel4);
            pnlLeft.Controls.Add(splVertical);
            pnlLeft.Controls.Add(panel1);
            pnlLeft.Controls.Add(splBottom);
            pnlLeft.Dock = DockStyle.Fill;
            pnlLeft.Location = new Point(0, 0);
            pnlLeft.Name = "pnlLeft";
            pnlLeft.Size = new Size(912, 462);
            pnlLeft.TabIndex = 6;
            // 
            // panel4
            // 
            panel4.Controls.Add(panel2);
            panel4.Controls.Add(splitter2);
            panel4.Controls.Add(panel3);
            panel4.Dock = DockStyle.Fill;
            panel4.Location = new Point(235, 0);
            panel4.Name = "panel4";
            panel4.Size = new Size(677, 460);
            panel4.TabIndex = 8;
            // 
            // panel2
            // 
            panel2.BorderStyle = BorderStyle.FixedSingle;
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(0, 59);
            panel2.Name = "panel2";
            panel2.Size = new Size(677, 401);
            panel2.TabIndex = 6;
            // 
            // splitter2
            // 
            splitter2.BorderStyle = BorderStyle.FixedSingle;
            splitter2.Dock = DockStyle.Top;
            splitter2.Location = new Point(0, 56);
            splitter2.Name = "splitter2";
            splitter2.Size = new Size(677, 3);
            splitter2.TabIndex = 5;
            splitter2.TabStop = false;
            // 
            // splVertical
            // 
            splVertical.BorderStyle = BorderStyle.FixedSingle;
            splVertical.Location = new Point(232, 0);
            splVertical.Name = "splVertical";
            splVertical.Size = new Size(3, 460);
            splVertical.TabIndex = 7;
            splVertical.TabStop = false;
            // 
            // panel1
            // 
            panel1.Controls.Add(pnlTreeControl);
            panel1.Controls.Add(pnlButton);
            panel1.Dock = DockStyle.Left;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(232, 460);
            panel1.TabIndex = 6;
            // 
            // splBottom
            // 
            splBottom.Dock = DockStyle.Bottom;
            splBottom.Enabled = false;
            splBottom.Location = new Point(0, 460);
            splBottom.Name = "splBottom";
            splBottom.Size = new Size(912, 2);
            splBottom.TabIndex = 5;
            splBottom.TabStop = false;
            // 
            // MultiTrendForm
            // 
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(912, 462);
            Controls.Add(pnlLeft);
            Controls.Add(pnlGrid);
            Icon = ((Icon) (resources.GetObject("$this.Icon")));
            Name = "MultiTrendForm";
            Tag = "SID_MULTI_TREND";
            Text = "";
            WindowState = FormWindowState.Maximized;
            pnlTreeControl.ResumeLayout(false);
            panel3.ResumeLayout(false);
            pnlButton.ResumeLayout(false);
            pnlLeft.ResumeLayout(false);
            panel4.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
            //@formatter:on : End of locked code, modify with caution.
        }

        #endregion

        #region " Private Methods "

        /// <summary>
        /// Reloads every template from the database, rebuilds the combo and the name table, and
        /// tries to keep the template that was selected before. Example: with "A" selected and the
        /// new list [B, A], "A" is selected again at index 1; if "A" is gone, index 0 ("B") is
        /// chosen.
        /// </summary>
        private void PopulateComboTemplates()
        {
            string selectItem = null;
            var templates = new BELLATORTrendTemplates();
            _bellatorApp.DBManagerObj.PopulateCollection(templates);

            // The name is captured before the combo is cleared, because clearing the items drops
            // the current selection.
            if (comboBoxTemplates.SelectedItem != null)
            {
                selectItem = comboBoxTemplates.SelectedItem.ToString();
            }

            comboBoxTemplates.Items.Clear();
            _htTemplates.Clear();
            foreach (BELLATORTrendTemplate var in templates)
            {
                comboBoxTemplates.Items.Add(var.Name);
                // Hashtable.Add throws on a key that is already present, so two templates sharing
                // a name would stop the rebuild at the second one.
                _htTemplates.Add(var.Name, var);
            }

            if (selectItem != null)
            {
                // Any failure while restoring the old name is swallowed; the index check below
                // then decides the selection.
                try
                {
                    comboBoxTemplates.SelectedItem = selectItem;
                }
                catch
                {
                }
            }

            // Falls back to the first template when nothing ended up selected; an empty list
            // leaves the index at -1, which Save reports as a blank template.
            if (comboBoxTemplates.SelectedIndex == -1)
            {
                if (comboBoxTemplates.Items.Count > 0)
                {
                    // A change of selected index raises SelectedIndexChanged, whose handler
                    // rebuilds the row controls.
                    comboBoxTemplates.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Gets the initial datasource from the business objects layer.
        /// </summary>
        private void InitDataSource()
        {
            // The shared model replaces the empty collection the field started with;
            // InitializeTree filters it by component type.
            _bellatorMasterComps = BELLATORModel.Model;

            //get the master properties from the model
            _bellatorPropertyTypes = BELLATORModel.ChildModel.PropertyTypes;

            // Component types are read fresh from the database, while master components and
            // property types come from the in-memory model.
            _bellatorCompTypes = new BELLATORComponentTypes();
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorCompTypes);
        }

        /// <summary>
        /// Initializes the tree with the appropriate data source.
        /// </summary>
        private void InitializeTree()
        {
            //Populate component type
            //populate master component under the component type
            //populate site components under the master comp
            //populate master properties under the site comp

            var rootComponent = new TreeNode("Components");

            // Builds the hierarchy Components, component type, master component, "SiteComponents",
            // site component, "Master Properties", property, then optional qualifier and lookup
            // property levels, and finally one node per project mode. Only mode nodes can carry a
            // value in Tag.
            foreach (BELLATORComponentType comp in _bellatorCompTypes)
            {
                var compNode = new TreeNode(comp.Name);
                rootComponent.Nodes.Add(compNode);

                // Each component type lists only the master components whose type ID matches it.
                BELLATORMasterComponents masterComps = _bellatorMasterComps.FilterMasterComponentsByComponentTypeID(comp.ID);

                foreach (BELLATORMasterComponent masterComp in masterComps)
                {
                    var masterCompNode = new TreeNode(masterComp.ComponentName);
                    compNode.Nodes.Add(masterCompNode);

                    BELLATORSiteComponents siteComps =
                        BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(masterComp.ID);

                    TreeNode siteCompNode = null;
                    // The "SiteComponents" group is added only when there are site components, so
                    // a master component without any stays a leaf.
                    if (siteComps.Count > 0)
                    {
                        siteCompNode = new TreeNode("SiteComponents");
                        masterCompNode.Nodes.Add(siteCompNode);
                    }
                    foreach (BELLATORSiteComponent siteComp in siteComps)
                    {
                        var siteCompName = new TreeNode(siteComp.Name);
                        siteCompNode.Nodes.Add(siteCompName);

                        // Fetched for each site component but keyed on the master component ID, so
                        // every site component of one master gets the same list of master
                        // properties.
                        BELLATORMasterProperties masterProps =
                            BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertiesByType(masterComp.ID);

                        TreeNode masterPropNode = null;
                        // The "Master Properties" group is created only for a non-empty list; when
                        // the list is empty the loops below find nothing to add.
                        if (masterProps.Count > 0)
                        {
                            masterPropNode = new TreeNode("Master Properties");
                            siteCompName.Nodes.Add(masterPropNode);
                        }

                        // Looping over all property types and filtering by each one groups the
                        // master properties by type, in the order of _bellatorPropertyTypes.
                        foreach (BELLATORPropertyType propType in _bellatorPropertyTypes)
                        {
                            BELLATORMasterProperties masterProps1 = masterProps.GetMasterPropertiesByPropType(propType.ID);
                            foreach (
                                BELLATORMasterProperty masterProperty in masterProps1)
                            {
                                BELLATORSiteComponentProperty specCompProperty =
                                    BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(
                                        siteComp.GetID(), masterProperty.PropID);

                                // A master property with no matching property record on this site
                                // component gets no node at all.
                                if (specCompProperty == null)
                                {
                                    continue;
                                }

                                // A Type of "1" gets one value per mode from the site property
                                // values; every other Type goes to the qualifier-value branch
                                // below and is named with its property type appended.
                                if (masterProperty.Type == "1")
                                {
                                    var spslCompPropNode = new TreeNode(masterProperty.Name);
                                    masterPropNode.Nodes.Add(spslCompPropNode);

                                    // One mode node is added for each project mode even when no
                                    // value matches; its Tag then stays null, and selecting it
                                    // clears _propVal.
                                    foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
                                    {
                                        // The Add sits inside the try, so any exception while
                                        // looking up or casting values drops only this mode's
                                        // node.
                                        try
                                        {
                                            var modeNode = new TreeNode(mode.ModeName);

                                            var values =
                                                BELLATORModel.PropertyValuesObj.GetPropValuesByPropID(specCompProperty.ID);
                                            if (values != null)
                                            {
                                                foreach (var propValue in values)
                                                {
                                                    var propertyValue =
                                                        (BELLATORSiteComponentPropertyValue) propValue;

                                                    // The first value whose mode matches wins. Example:
                                                    // values for modes M1, M2, M1 give the M1 node the
                                                    // first of them, and the loop stops there.
                                                    if (propertyValue.ModeID == mode.ModeId)
                                                    {
                                                        modeNode.Tag = propertyValue;
                                                        break;
                                                    }
                                                }
                                            }
                                            spslCompPropNode.Nodes.Add(modeNode);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }

                                if (masterProperty.Type != "1")
                                {
                                    // Example: property "Flow" of type "Rate" is shown as
                                    // "Flow-Rate".
                                    var spslCompPropNode = new TreeNode(masterProperty.Name + "-" + propType.PropertyType);

                                    masterPropNode.Nodes.Add(spslCompPropNode);

                                    // A property type that is not a data array puts a qualifier
                                    // level between the property and its lookup properties; a data
                                    // array lists the lookup properties directly and queries
                                    // values with no qualifier.
                                    if (propType.IsDataArray == false)
                                    {
                                        BELLATORLookUpQualifiers lkupQuals =
                                            BELLATORModel.LookUpQualifiers.getLookUpQualifiersForPropType(
                                                propType.ID);

                                        foreach (BELLATORLookUpQualifier lkupQual in lkupQuals)
                                        {
                                            BELLATORQualifier qual =
                                                BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(
                                                    lkupQual.QualifierID);

                                            var lkupQualNode = new TreeNode(qual.Name);
                                            spslCompPropNode.Nodes.Add(lkupQualNode);

                                            // The lookup property list depends only on the
                                            // property type, so each qualifier node gets the same
                                            // set of children.
                                            BELLATORLookUpProperties properties =
                                                BELLATORModel.LookUpProperties.getLookUpPropertiesForPropTypeID(
                                                    propType.ID);

                                            foreach (
                                                BELLATORLookUpProperty property in properties)
                                            {
                                                var lkupPropNode = new TreeNode(property.Name);
                                                lkupQualNode.Nodes.Add(lkupPropNode);

                                                foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
                                                {
                                                    try
                                                    {
                                                        // The site group property ID ties this site
                                                        // component property to one lookup property; values
                                                        // are then fetched for that ID and this qualifier.
                                                        string SgPropID =
                                                            BELLATORModel.SiteComponentGroupPropertiesObj.
                                                                GetSiteGroupPropID(specCompProperty.GetID(),
                                                                                   property.LookUpPropertiesID);

                                                        var modeNode = new TreeNode(mode.ModeName);

                                                        List<IPropertyValue> values =
                                                            BELLATORModel.SiteGroupPropertyQualifierValuesObj.
                                                                GetQualifierValuesFromGrpPropIdAndLkupQualId(SgPropID,
                                                                                                             lkupQual.
                                                                                                                 LookUpQualifierID);
                                                        if (values != null)
                                                        {
                                                            foreach (var propValue in values)
                                                            {
                                                                var propertyValue =
                                                                    (BELLATORSiteGroupPropertyQualifierValue)
                                                                    propValue;
                                                                // As above, the first value for the mode is kept in
                                                                // Tag and later ones are ignored.
                                                                if (propertyValue.ModeID == mode.ModeId)
                                                                {
                                                                    modeNode.Tag = propertyValue;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        lkupPropNode.Nodes.Add(modeNode);
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        BELLATORLookUpProperties properties =
                                            BELLATORModel.LookUpProperties.getLookUpPropertiesForPropTypeID(
                                                propType.ID);
                                        foreach (BELLATORLookUpProperty property in properties)
                                        {
                                            var lkupPropNode = new TreeNode(property.Name);

                                            spslCompPropNode.Nodes.Add(lkupPropNode);

                                            foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
                                            {
                                                try
                                                {
                                                    // Same lookup as the qualifier branch, but the
                                                    // values are queried with a null qualifier ID.
                                                    string SgPropID =
                                                        BELLATORModel.SiteComponentGroupPropertiesObj.
                                                            GetSiteGroupPropID(specCompProperty.GetID(),
                                                                               property.LookUpPropertiesID);


                                                    var modeNode = new TreeNode(mode.ModeName);

                                                    List<IPropertyValue> values =
                                                        BELLATORModel.SiteGroupPropertyQualifierValuesObj.
                                                            GetQualifierValuesFromGrpPropIdAndLkupQualId(SgPropID, null);


                                                    if (values != null)
                                                    {
                                                        foreach (var propValue in values)
                                                        {
                                                            var propertyValue =
                                                                (BELLATORSiteGroupPropertyQualifierValue) propValue;
                                                            if (propertyValue.ModeID == mode.ModeId)
                                                            {
                                                                modeNode.Tag = propertyValue;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    lkupPropNode.Nodes.Add(modeNode);
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // After the master properties, each property returned by
                        // FilterPropertiesByPropertyID(null) is added directly under the site
                        // component node, with the same per-mode value nodes.
                        BELLATORSiteComponentProperties spslCompProps = siteComp.Properties.FilterPropertiesByPropertyID(null);
                        foreach (BELLATORSiteComponentProperty spslCompProp in spslCompProps)
                        {
                            var spslCompPropNode = new TreeNode(spslCompProp.Name);

                            siteCompName.Nodes.Add(spslCompPropNode);

                            foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
                            {
                                try
                                {
                                    var modeNode = new TreeNode(mode.ModeName);

                                    List<IPropertyValue> values =
                                        BELLATORModel.PropertyValuesObj.GetPropValuesByPropID(spslCompProp.ID);

                                    if (values != null)
                                    {
                                        for (int j = 0; j < values.Count; j++)
                                        {
                                            // Unlike the casts above, this uses as; the ModeID
                                            // access that follows still runs inside the try, so a
                                            // failure drops only this mode node.
                                            var propValues = values[j] as BELLATORSiteComponentPropertyValue;
                                            if (propValues.ModeID == mode.ModeId)
                                            {
                                                modeNode.Tag = propValues;
                                                break;
                                            }
                                        }
                                    }
                                    spslCompPropNode.Nodes.Add(modeNode);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }

            // The root is attached once at the end, so the whole tree is built before it reaches
            // the TreeView.
            trvMasterProps.Nodes.Add(rootComponent);
        }

        /// <summary>
        /// Executes the multi trend view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExec_Click(object sender, EventArgs e)
        {
            // Does nothing until a Save in this form has succeeded and set both the rows and the
            // trend record.
            if (_templateRows != null)
            {
                // The window key comes from the saved trend's name, e.g. "Pump A" gives
                // "MultiTrend:Pump A", so one window exists per trend name.
                string strKey = "MultiTrend:" + _trendInfo.Name;
                if (_bellatorApp.LRRUIManagerObj._windowStore.ContainsKey(strKey))
                {
                    // An open window for the same name is refreshed and brought forward; it is
                    // handed none of the rows saved here, so it shows whatever its own Refresh
                    // loads.
                    var ctrl = _bellatorApp.LRRUIManagerObj._windowStore[strKey] as ILRRUIContainer;
                    ctrl.Refresh();

                    var f = ctrl as Form;
                    f.Activate();
                }
                else
                {
                    // A new MultiTrend window receives the deserialized rows first and the trend
                    // record second.
                    var args = new object[2];
                    args[0] = _templateRows;
                    args[1] = _trendInfo;
                    _bellatorApp.LRRUIManagerObj.ShowWindow(strKey, typeof (MultiTrend), args);
                }
            }
        }

        /// <summary>
        /// Toggles the left panel: hiding it lets the grid panel fill the form with the vertical
        /// splitter on the left, and showing it docks both the grid and the splitter to the right.
        /// </summary>
        private void splitter2_DoubleClick(object sender, EventArgs e)
        {
            if (pnlLeft.Visible)
            {
                pnlLeft.Visible = false;
                pnlGrid.Dock = DockStyle.Fill;
                splVertical.Dock = DockStyle.Left;
            }

            else if (!pnlLeft.Visible)
            {
                pnlLeft.Visible = true;
                pnlGrid.Dock = DockStyle.Right;
                splVertical.Dock = DockStyle.Right;
            }
        }

        #endregion

        #region " ILRRUIContainer implementation "

        /// <summary>
        /// Only the template list is reloaded; the component tree stays as it was built in the
        /// constructor.
        /// </summary>
        public void Refresh()
        {
            PopulateComboTemplates();
        }

        /// <summary>
        /// Checks for a selected template, then for a trend name, then saves under that name,
        /// asking before it overwrites a trend that already has it.
        /// </summary>
        public void Save()
        {
            if (comboBoxTemplates.SelectedIndex == -1)
            {
                MessageBox.Show(this, HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TEMPLATE_BLANK_ERROR"));
            }
            else if (textBoxMultiTrendName.Text == "")
            {
                MessageBox.Show(this, HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TREND_NAME_BLANK_ERROR"));
            }
            else
            {
                // Every stored trend is loaded and searched for an exact, case-sensitive name
                // match; the new object is used when none matches.
                var multiAttributeTrendInfos = new BELLATORMultiAttributeTrendInfos();
                var multiAttributeTrendInfoEdit = new BELLATORMultiAttributeTrendInfo();
                _bellatorApp.DBManagerObj.PopulateCollection(multiAttributeTrendInfos);
                bool found = false;
                foreach (BELLATORMultiAttributeTrendInfo multiAttributeTrendInfo in multiAttributeTrendInfos)
                {
                    if (multiAttributeTrendInfo.Name == textBoxMultiTrendName.Text)
                    {
                        multiAttributeTrendInfoEdit = multiAttributeTrendInfo;
                        found = true;
                        break;
                    }
                }

                //if trend name found then prompt whether to override
                DialogResult result = DialogResult.Yes;
                if (found)
                {
                    result = MessageBox.Show(this,
                                             HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TREND_EXISTS_ERROR"),
                                             HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_WARNING"),
                                             MessageBoxButtons.YesNo);
                }

                if (result == DialogResult.Yes)
                {
                    BELLATORTrendTemplate trendTemplate = null;
                    try
                    {
                        // The name table lookup returns null for a missing key, and the check
                        // below then skips the save without a message.
                        trendTemplate =
                            _htTemplates[comboBoxTemplates.SelectedItem.ToString()] as BELLATORTrendTemplate;
                    }
                    catch { }

                    if (trendTemplate != null)
                    {
                        // The template's row data is deserialized into a fresh object, which is
                        // filled and saved as the trend's own copy.
                        var ms = new MemoryStream(trendTemplate.RowsInfo);
                        var ser = new XmlSerializer(typeof (TemplateRows));
                        var templRows = ser.Deserialize(ms) as TemplateRows;
                        ms.Close();

                        bool error = false;
                        // The first setting's scheme is cleared before the rows are written, so
                        // TrendSettings must hold at least one entry.
                        templRows.TrendSettings[0].SchemeName = "";

                        //Handle XY Graph
                        if (templRows.IsXYGraph)
                        {
                            bool isFirst = true;
                            // panel2 holds the Y row first and the X row second, as added in
                            // SelectedIndexChanged. Trace: the Y row, while isFirst is true, gives
                            // "" + "|Y"; the X row then prepends its ID, giving "X|Y".
                            foreach (UserControlMultiTrendSelectionRow rowSel in panel2.Controls)
                            {
                                if (rowSel.labelRowNo.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_X_AXIS") + ":" 
                                    || rowSel.labelRowNo.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_Y_AXIS") + ":")
                                {
                                    // A row with no assigned value sets the error flag, and
                                    // nothing is saved.
                                    if (rowSel.labelRowDetails.Tag != null)
                                    {
                                        if (isFirst)
                                        {
                                            if (rowSel.labelRowNo.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_X_AXIS") + ":")
                                                templRows.TrendSettings[0].SchemeName = rowSel.labelRowDetails.Tag.ToString();
                                            else
                                                templRows.TrendSettings[0].SchemeName += "|" + rowSel.labelRowDetails.Tag.ToString();
                                        }
                                        else
                                        {
                                            if (rowSel.labelRowNo.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_X_AXIS") + ":")
                                                templRows.TrendSettings[0].SchemeName = rowSel.labelRowDetails.Tag.ToString() + templRows.TrendSettings[0].SchemeName;
                                            else
                                                templRows.TrendSettings[0].SchemeName = "|" + rowSel.labelRowDetails.Tag.ToString();
                                        }
                                    }
                                    else
                                    {
                                        error = true;
                                    }
                                }
                                // isFirst is cleared after the first control whatever its label,
                                // so only the first row in panel2 takes the isFirst branch.
                                isFirst = false;
                            }
                        }
                        else
                        {

                            // Each setting index n is matched to the row labelled "Row n+1:", so
                            // this text must stay identical to the label built in
                            // SelectedIndexChanged. Example: with three rows and Row 2 empty, Row
                            // 1 is written, the loop stops at Row 2, and the error is shown.
                            for (int row = 0; row < trendTemplate.NoOfRows; row++)
                            {
                                foreach (UserControlMultiTrendSelectionRow rowSel in panel2.Controls)
                                {
                                    if (rowSel.labelRowNo.Text == "Row " + (row + 1).ToString() + ":")
                                    {
                                        if (rowSel.labelRowDetails.Tag != null)
                                        {
                                            templRows.TrendSettings[row].SchemeName =
                                                rowSel.labelRowDetails.Tag.ToString();
                                        }
                                        else
                                        {
                                            error = true;
                                        }
                                        // Once the matching row is found the inner search ends,
                                        // whether or not it had a value.
                                        break;
                                    }
                                }
                                if (error)
                                {
                                    break;
                                }
                            }
                        }


                        // On an error nothing is committed, and _templateRows and _trendInfo keep
                        // their earlier values.
                        if (error)
                        {
                            MessageBox.Show(this,
                                            HeaderDispatcher.BELLATORHeaderText.GetHeaderString(
                                                "TREND_ROW_UNASSIGNED_ERROR"),
                                            HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ERROR"));
                        }
                        else
                        {
                            // On an overwrite these fields replace those of the loaded record; for
                            // a new name they fill the fresh object.
                            multiAttributeTrendInfoEdit.TemplateID = trendTemplate.ID;
                            multiAttributeTrendInfoEdit.Name = textBoxMultiTrendName.Text;

                            ms = new MemoryStream();
                            ser = new XmlSerializer(typeof (TemplateRows));
                            // The rows are written as UTF-8 XML into a memory stream, and the
                            // bytes become the record's TrendInfo.
                            var writer = new XmlTextWriter(ms, Encoding.UTF8);
                            ser.Serialize(writer, templRows);
                            // BaseStream is the stream passed to the writer above, so this keeps
                            // the same buffer.
                            ms = (MemoryStream) writer.BaseStream;
                            byte[] arr = ms.ToArray();
                            multiAttributeTrendInfoEdit.TrendInfo = arr;

                            // Kept so the execute button can open this trend without reading it
                            // back from the database.
                            _templateRows = templRows;
                            _trendInfo = multiAttributeTrendInfoEdit;

                            // When the name already exists, the record is committed as a Modify.
                            // Its state is then set to New. A new name is committed only once, by
                            // the else branch.
                            if (found)
                            {
                                multiAttributeTrendInfoEdit.ObjectState = Valnoria.Globals.Enums.DBOperation.Modify;
                                _bellatorApp.DBManagerObj.CommitObject(multiAttributeTrendInfoEdit);
                                multiAttributeTrendInfoEdit.ObjectState = Valnoria.Globals.Enums.DBOperation.New;
                            }
                            else
                            {
                                _bellatorApp.DBManagerObj.CommitObject(multiAttributeTrendInfoEdit);
                            }
                            // Shown after either commit path.
                            MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
                        }
                    }
                }
            }
        }

        public void CopyMasterProperties()
        {
        }

        public void Paste()
        {
        }

        public void Copy()
        {
        }

        /// <summary>
        /// Printing acts only when a grid view is set.
        /// </summary>
        public void Print()
        {
            if (_gridView != null)
            {
                _gridView.Print();
            }
        }

        public void PrintPreview()
        {
            if (_gridView != null)
            {
                _gridView.PrintPreview();
            }
        }

        public void PageSetup()
        {
            // A new print helper is created for each call; the page setup does not depend on this
            // form's state.
            var gdp = new GridControlPrint();
            gdp.PageSetUp();
        }

        public void Undo()
        {
        }

        public void Delete()
        {
        }

        public void ArrangeColumns()
        {
        }

        public void ClearFilter()
        {
        }

        public void InsertNewRows()
        {
        }

        public void ImportToExcel()
        {
        }

        public void Export()
        {
        }

        public void SelectionPaste()
        {
        }

        public void RightLevel()
        {
        }

        public void LeftLevel()
        {
        }

        public void UpLevel()
        {
        }

        public void DownLevel()
        {
        }

        public void ClearSort()
        {
        }

        public void CopyUOMTypes()
        {
        }

        public void ShowPropertyList()
        {
        }

        public void ShowComponentList()
        {
        }

        public void LeftColMovement()
        {
        }

        public void RightColMovement()
        {
        }

        public void OpenCompositeView()
        {
        }

        public void TransposeView()
        {
        }

        public void OpenQuery()
        {
        }

        public void OpenView()
        {
        }

        /// <summary>
        /// Of the Supports flags below, only Save, Refresh, Print and PageSetup return true.
        /// </summary>
        public bool SupportsMasterPropertiesCopy()
        {
            return false;
        }

        public bool SupportsCopy()
        {
            return false;
        }

        public bool SupportsPaste()
        {
            return false;
        }

        public bool SupportsExport()
        {
            return false;
        }

        public bool SupportsSave()
        {
            return true;
        }

        public bool SupportsRefresh()
        {
            return true;
        }

        public bool SupportsDelete()
        {
            return false;
        }

        public bool SupportsPrint()
        {
            return true;
        }

        public bool SupportsArrangeColumns()
        {
            return false;
        }

        public bool SupportsClearFilter()
        {
            return false;
        }

        public bool SupportsInsertNewRows()
        {
            return false;
        }

        public bool SupportsImportToExcel()
        {
            return false;
        }

        public bool SupportsSelectionPaste()
        {
            return false;
        }

        public bool SupportsLevel()
        {
            return false;
        }

        public bool SupportsClearSort()
        {
            return false;
        }

        public bool SupportsCopyUOMTypes()
        {
            return false;
        }

        public bool SupportsResultsFilter()
        {
            return false;
        }

        public bool SupportsCompositeView()
        {
            return false;
        }

        public bool SupportsPageSetup()
        {
            return true;
        }

        public bool SupportsUndo()
        {
            return false;
        }

        /// <summary>
        /// Stored for the ILRRUIContainer contract; this class only keeps the values.
        /// </summary>
        public TabControl ParentTabControl
        {
            get { return _parentTabControl; }
            set { _parentTabControl = value; }
        }

        public TabPage ParentTabPage
        {
            get { return _parentTabPage; }
            set { _parentTabPage = value; }
        }

        /// <summary>
        /// Always true, so the container is told to run its dirty check for this form.
        /// </summary>
        public bool PerformDirtyChk
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Only mode nodes whose Tag holds one of the two value types set _propVal; a group,
        /// property or empty mode node clears it, and the add buttons then change nothing.
        /// </summary>
        private void trvMasterProps_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                var obj = e.Node.Tag;

                if (obj is BELLATORSiteComponentPropertyValue
                    || obj is BELLATORSiteGroupPropertyQualifierValue)
                {
                    _propVal = obj as IPropertyValue;
                }
                else
                {
                    _propVal = null;
                }
            }
            catch
            {
                _propVal = null;
            }
        }

        /// <summary>
        /// Reads the selected template's row data and rebuilds the row controls in panel2, dropping
        /// any rows assigned before.
        /// </summary>
        private void comboBoxTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            var trendTemplate =
                _htTemplates[comboBoxTemplates.SelectedItem.ToString()] as BELLATORTrendTemplate;

            // Clearing panel2 also removes the rows Save reads, so a template change discards
            // every assignment.
            panel2.Controls.Clear();

            var ms = new MemoryStream(trendTemplate.RowsInfo);
            var ser = new XmlSerializer(typeof (TemplateRows));
            var templRows = ser.Deserialize(ms) as TemplateRows;
            ms.Close();

            // An XY template always gets exactly two rows, labelled with the localized Y and X
            // axis texts plus ":" that Save matches against.
            if (templRows.IsXYGraph)
            {
                var ctrl = new UserControlMultiTrendSelectionRow();
                ctrl.labelRowNo.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_Y_AXIS") + ":";
                // Every row shares one handler, which finds its row through the clicked button's
                // parent.
                ctrl.buttonAdd.Click += buttonAdd_Click;
                ctrl.Dock = DockStyle.Top;
                panel2.Controls.Add(ctrl);
                ctrl.Tag = "XY Graph";

                ctrl = new UserControlMultiTrendSelectionRow();
                ctrl.labelRowNo.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_X_AXIS") + ":";
                ctrl.buttonAdd.Click += buttonAdd_Click;
                ctrl.Dock = DockStyle.Top;
                panel2.Controls.Add(ctrl);
                ctrl.Tag = "XY Graph";
            }
            else
            {
                int noOfRows = trendTemplate.NoOfRows;
                // Rows are added from the last to the first; each docks to the top, and the last
                // one added ends up at the top, so Row 1 appears first. Example: three rows are
                // added as Row 3, Row 2, Row 1.
                for (int i = noOfRows - 1; i >= 0; i--)
                {
                    var ctrl = new UserControlMultiTrendSelectionRow();
                    ctrl.labelRowNo.Text = "Row " + (i + 1).ToString() + ":";
                    ctrl.buttonAdd.Click += buttonAdd_Click;
                    ctrl.Dock = DockStyle.Top;
                    panel2.Controls.Add(ctrl);
                }
            }
        }

        /// <summary>
        /// Writes the selected tree value into the clicked row: a readable label in
        /// labelRowDetails.Text and the value's ID in its Tag, which Save copies into the trend
        /// settings.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                var btnSender = sender as Button;
                // The button's direct parent must be the row control; any other parent makes ctrl
                // null and the catch swallows the failure.
                var ctrl = btnSender.Parent as UserControlMultiTrendSelectionRow;

                // With no value selected the click leaves the row unchanged.
                if (_propVal != null)
                {
                    if (_propVal is BELLATORSiteComponentPropertyValue)
                    {
                        string siteCompPropertyID = _propVal.GetPropertyID();
                        string modeID = _propVal.GetModeID();

                        BELLATORSiteComponentProperty siteCompProperty =
                            BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropertyID);
                        string siteCompID = siteCompProperty.ComponentID;
                        BELLATORSiteComponent siteComp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteCompID);

                        BELLATORMode mode = BELLATORModel.Modes.GetModeByID(modeID);

                        // Example label: site component "P-101", property "Flow", mode "Summer"
                        // give "P-101:Flow:Summer".
                        ctrl.labelRowDetails.Text = siteComp.Name + ":" + siteCompProperty.Name + ":" + mode.ModeName;
                        ctrl.labelRowDetails.Tag = _propVal.GetID();
                    }
                    else if (_propVal is BELLATORSiteGroupPropertyQualifierValue)
                    {
                        var propVal = _propVal as BELLATORSiteGroupPropertyQualifierValue;

                        // The label is built as mode, master property, optional qualifier, then
                        // lookup property, e.g. "Summer:Flow:Max:Value".
                        ctrl.labelRowDetails.Text =
                           BELLATORModel.ChildModel.Modes.GetModeByID(_propVal.GetModeID()).ModeName
                           + ":" + BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(propVal.MasterPropID).Name;

                        // Values fetched for data-array property types have no qualifier, so that
                        // part is left out.
                        if (propVal.QualifierID != null)
                        {
                            ctrl.labelRowDetails.Text += ":" + BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(propVal.QualifierID).Name;
                        }
                        ctrl.labelRowDetails.Text += ":" + BELLATORModel.ChildModel.LookUpProperties.getLookUpPropertyForLkupPropID(propVal.LookUpPropertiesID).Name;

                        // The Tag is set only after every name lookup has worked, so a failed
                        // lookup leaves the row's earlier ID in place.
                        ctrl.labelRowDetails.Tag = _propVal.GetID();
                    }
                }
            }
            catch
            {
            }
        }
    }
}
