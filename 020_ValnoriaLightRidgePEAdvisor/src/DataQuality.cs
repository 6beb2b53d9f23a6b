/*
 * Shows the plant model's data quality as a tree, either by component type, master component and
 * site component, or as the level hierarchy with each level's site components. Each node label
 * gets a bracketed four-part percentage suffix plus an image and colour from AnalyzeDataQuality,
 * and each component type also fills a LegendDetail that lands in _legendDetails, which the
 * DQLegend control and the main frame's status bar read. The builders create the tree,
 * ApplyDataQuality later relabels it in place from the node tags, and RefreshDataQualityGrid folds
 * the legend entries into one overall summary. Closing only hides the form, so one instance keeps
 * its state.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.IO;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.DataQualityConfiguration;
using Syncfusion.Windows.Forms.Tools;
using Valnoria.CCLibrary.Controls;



namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for DataQuality.
	/// </summary>
    public class DataQuality : Form
    {
        #region Variables

        private Panel panel1;
        private ImageList imageList1;
        /// <summary>
        /// Application object read from the app domain in the constructor; the form reaches the
        /// database manager and the main frame through it.
        /// </summary>
        private BELLATORApp _lrrapp = null;
        private TreeView treeView1;
        /// <summary>
        /// Component types reloaded on each plant-item build; each one becomes a top-level node and
        /// a legend entry.
        /// </summary>
        BELLATORComponentTypes _bellatorCompTypes = null;
        /// <summary>
        /// Levels reloaded on every build in both views; they resolve level IDs to names for labels
        /// and to the objects stored in level node tags.
        /// </summary>
        BELLATORLevels _bellatorLevels = null;
        /// <summary>
        /// Parent-child level links, loaded only by the level view and walked downward from the
        /// level with ID "0".
        /// </summary>
        private BELLATORLevelLinks _bellatorLevelLinks = null;
        /// <summary>
        /// Status bar fetched once in the constructor; RefreshDataQualityGrid hands it the legend
        /// entries after every refresh.
        /// </summary>
        private Valnoria.CCLibrary.Controls.StatusBar _mainFrameStatusBar = null;

        Hashtable _htCompType = new Hashtable();
        Hashtable _htMasterCompType = new Hashtable();
        Hashtable _htSiteComp = new Hashtable();
        private Panel panelViewBy;
        private GroupBox groupBox1;
        private RadioButton rdPlantItem;
        private Panel pnlTreeView;
        private RadioButton rdLevel;
        private DQLegend dqLegend1;
        private Panel pnlLegends;
        private DockingManager dockingManager1;
        private Splitter splitter1;
        private Splitter splitter2;
        private Button button1;
        /// <summary>
        /// One entry per component type, created once for the life of the form and shared by
        /// reference with the legend control and the status bar; its ImageSummaryEnum holds the
        /// overall summary.
        /// </summary>
        private LegendDetails _legendDetails = new LegendDetails();

        #endregion Variables

        private System.ComponentModel.IContainer components;

        #region Constructor & Destructor
        /// <summary>
        /// The app domain must hold the application object under "AppObject" before construction,
        /// because the last step reads the main frame from it. The business collections start empty
        /// and are filled only when a tree is built.
        /// </summary>
        public DataQuality()
        {
            InitializeComponent();
            InternationalizationUtils.GetControlText(this , null);
            _lrrapp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            _bellatorCompTypes = new Valnoria.LightRidge.BusinessObjects.BELLATORComponentTypes();
            _bellatorLevels = new Valnoria.LightRidge.BusinessObjects.BELLATORLevels();
            _bellatorLevelLinks = new  Valnoria.LightRidge.BusinessObjects.BELLATORLevelLinks();

            _mainFrameStatusBar = _lrrapp.MainFrame.GetStatusBar() ;
		}
		#endregion Constructor & Destructor
        /// <summary>
        /// Lays out a 110-pixel top strip with the view radio group on the left and the legend
        /// docked right, the tree panel below it, and the close button. rdPlantItem starts checked,
        /// and only rdLevel has a CheckedChanged handler, so that one handler sees every switch of
        /// view.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DataQuality));
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlTreeView = new System.Windows.Forms.Panel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelViewBy = new System.Windows.Forms.Panel();
            this.pnlLegends = new System.Windows.Forms.Panel();
            this.dqLegend1 = new Valnoria.LightRidge.PEAdvisor.DQLegend();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdLevel = new System.Windows.Forms.RadioButton();
            this.rdPlantItem = new System.Windows.Forms.RadioButton();
            this.dockingManager1 = new Syncfusion.Windows.Forms.Tools.DockingManager(this.components);
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.button1 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.pnlTreeView.SuspendLayout();
            this.panelViewBy.SuspendLayout();
            this.pnlLegends.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dockingManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.splitter2);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.pnlTreeView);
            this.panel1.Controls.Add(this.panelViewBy);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 526);
            this.panel1.TabIndex = 16;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 110);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(480, 2);
            this.splitter1.TabIndex = 24;
            this.splitter1.TabStop = false;
            // 
            // pnlTreeView
            // 
            this.pnlTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTreeView.Controls.Add(this.treeView1);
            this.pnlTreeView.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTreeView.Location = new System.Drawing.Point(0, 110);
            this.pnlTreeView.Name = "pnlTreeView";
            this.pnlTreeView.Size = new System.Drawing.Size(480, 346);
            this.pnlTreeView.TabIndex = 21;
            // 
            // treeView1
            // 
            this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 4;
            this.treeView1.Size = new System.Drawing.Size(478, 344);
            this.treeView1.TabIndex = 18;
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panelViewBy
            // 
            this.panelViewBy.Controls.Add(this.pnlLegends);
            this.panelViewBy.Controls.Add(this.groupBox1);
            this.panelViewBy.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelViewBy.Location = new System.Drawing.Point(0, 0);
            this.panelViewBy.Name = "panelViewBy";
            this.panelViewBy.Size = new System.Drawing.Size(480, 110);
            this.panelViewBy.TabIndex = 19;
            // 
            // pnlLegends
            // 
            this.pnlLegends.BackColor = System.Drawing.SystemColors.Window;
            this.pnlLegends.Controls.Add(this.dqLegend1);
            this.pnlLegends.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlLegends.Location = new System.Drawing.Point(224, 0);
            this.pnlLegends.Name = "pnlLegends";
            this.pnlLegends.Size = new System.Drawing.Size(256, 144);
            this.pnlLegends.TabIndex = 20;
            // 
            // dqLegend1
            // 
            this.dqLegend1.AutoScroll = true;
            this.dqLegend1.BackColor = System.Drawing.SystemColors.Window;
            this.dqLegend1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dqLegend1.Location = new System.Drawing.Point(0, 0);
            this.dqLegend1.Name = "dqLegend1";
            this.dqLegend1.Size = new System.Drawing.Size(256, 144);
            this.dqLegend1.TabIndex = 0;
            this.dqLegend1.Tag = "SID_DQLEGEND";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdLevel);
            this.groupBox1.Controls.Add(this.rdPlantItem);
            this.groupBox1.Location = new System.Drawing.Point(8, 24);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 72);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Tag = "SID_VIEWDATA_QUALITY";
            // 
            // rdLevel
            // 
            this.rdLevel.Location = new System.Drawing.Point(136, 24);
            this.rdLevel.Name = "rdLevel";
            this.rdLevel.Size = new System.Drawing.Size(56, 24);
            this.rdLevel.TabIndex = 1;
            this.rdLevel.Tag = "SID_LEVELS";
            this.rdLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdLevel.CheckedChanged += new System.EventHandler(this.rdLevel_CheckedChanged);
            // 
            // rdPlantItem
            // 
            this.rdPlantItem.Checked = true;
            this.rdPlantItem.Location = new System.Drawing.Point(35, 24);
            this.rdPlantItem.Name = "rdPlantItem";
            this.rdPlantItem.Size = new System.Drawing.Size(95, 24);
            this.rdPlantItem.TabIndex = 0;
            this.rdPlantItem.TabStop = true;
            this.rdPlantItem.Tag = "SID_PLANT_ITEMS";
            // 
            // dockingManager1
            // 
            this.dockingManager1.AutoHideInterval = 200;
            this.dockingManager1.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("dockingManager1.DockLayoutStream")));
            this.dockingManager1.HostControl = this;
            this.dockingManager1.ShowToolTips = true;
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(0, 482);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(480, 2);
            this.splitter2.TabIndex = 25;
            this.splitter2.TabStop = false;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.Location = new System.Drawing.Point(400, 465);
            this.button1.Name = "button1";
            this.button1.TabIndex = 26;
            this.button1.Tag = "SID_CLOSE";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // DataQuality
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(480, 495);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "DataQuality";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SID_DATA_QUALITY";
            this.Load += new System.EventHandler(this.DataQuality_Load);
            this.panel1.ResumeLayout(false);
            this.pnlTreeView.ResumeLayout(false);
            this.panelViewBy.ResumeLayout(false);
            this.pnlLegends.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dockingManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #region Properties
        /// <summary>
        /// True while the plant-item view is selected; the two radio buttons share a group box, so
        /// the level view is the only other state.
        /// </summary>
        public bool ViewDQByPlantItem
        {
            get
            {
                if (this.rdPlantItem.Checked)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Gives callers the legend control instance itself, through which its entries and panels
        /// can be reached.
        /// </summary>
        public DQLegend LegendUserControlObj
        {
            get
            {
                return this.dqLegend1;
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Cancelling the close and hiding keeps this instance, its tree and its legend entries
        /// alive for the next show. The close button also ends up here. Focus then returns to the
        /// main frame.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
            this._lrrapp.MainFrame.Activate();
        }

        /// <summary>
        /// The designer container owns the image list and the docking manager, so disposing it
        /// releases both.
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

        /// <summary>
        /// Adds under trvNode one node per child level of sParentID, recursing before listing site
        /// components so each level node carries its whole subtree. Recursion stops at levels with
        /// no child links. Level nodes are tagged with their BELLATORLevel but labelled with the
        /// bare name until ApplyDataQuality runs. Site nodes get no Tag here, so ApplyDataQuality
        /// leaves their labels as built.
        /// </summary>
        private void CreateGrandChild(string sParentID , TreeNode trvNode)
        {
            string sLevelID = "";
            string sLevelName = "";
            BELLATORLevelLinks objLevelLinks = this._bellatorLevelLinks.GetAllChildLevels(sParentID);

            BELLATORLevelLink objLevelLink ;
            TreeNode treeNode;

            foreach(BELLATORLevelLink objTemp in objLevelLinks)
            {
                objLevelLink = objTemp;
                treeNode = new TreeNode();
                treeNode.Tag = this._bellatorLevels.getLevelByLevelID( objLevelLink.ChildID );
                treeNode.Text = this._bellatorLevels.getLevelByLevelID( objLevelLink.ChildID ).Name;

                CreateGrandChild(objLevelLink.ChildID , treeNode);

                BELLATORSiteComponents _bellatorSiteCompFilter = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByLevelID( objLevelLink.ChildID.ToString() );

                _bellatorSiteCompFilter.SortColumn = "Name";
                _bellatorSiteCompFilter.Sort();

                foreach(Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponent bellatorSiteComponent in _bellatorSiteCompFilter)
                {
                    BELLATORLevel level = this._bellatorLevels.getLevelByLevelID( objLevelLink.ChildID );
                    sLevelID =((( bellatorSiteComponent.SiteComponentID == null ) || (bellatorSiteComponent.SiteComponentID == "")) ? "" : bellatorSiteComponent.SiteComponentID );
                    sLevelName =((( bellatorSiteComponent.Name == null ) || (bellatorSiteComponent.Name == "")) ? "" : bellatorSiteComponent.Name );

                    TreeNode SITEtrvNode = new TreeNode();
                    // The label becomes "name [equipment tag]" before the data-quality suffix goes
                    // on, for example "Pump A [P-101]".
                    sLevelName = sLevelName + " [" + bellatorSiteComponent.EquipmentTag + "]";

                    sLevelName = ApplySiteComponentDQ(SITEtrvNode, sLevelID , sLevelName);

                    SITEtrvNode.Text = sLevelName;
                    treeNode.Nodes.Add(SITEtrvNode);
                }

                // The level node is attached only once its child levels and site components are in
                // place.
                trvNode.Nodes.Add(treeNode);
            }
        }

        /// <summary>
        /// Styles a level's node from AnalyzeDataQuality's result for the level ID and returns the
        /// new label; the caller must assign it. With entries, the label gets " [S/B/P/G]%" in
        /// Severe, Bad, Poor, Good order: Severe 5, Bad 10, Poor 15, Good 70 turn "Unit 1" into
        /// "Unit 1 [5/10/15/70]%", and an empty percent table gives " [...]%". With no entries, the
        /// label gets " [ No Tag ]", the text turns dark grey and the image index is left as it
        /// was.
        /// </summary>
        private string ApplyLevelDQ(TreeNode oNode, string sLevelID, string sLevelName)
        {
            string sDataQualityImage = "";
            DQDetails objDQDetail = new DQDetails();
            Hashtable htPercent = new Hashtable();

            objDQDetail = AnalyzeDataQuality.InterpretLevelDQWithTag(sLevelID);

            if(objDQDetail.Count > 0)
            {
                htPercent = objDQDetail.Percent;
                string sPercentage = "...";
                if(htPercent.Count > 0)
                {
                    // A non-empty percent table must hold all four ErrorCode keys; a missing key
                    // reads as null and its ToString call throws.
                    sPercentage = htPercent[ErrorCode.Severe.ToString()].ToString() + "/";
                    sPercentage = sPercentage + htPercent[ErrorCode.Bad.ToString()].ToString() + "/";
                    sPercentage = sPercentage + htPercent[ErrorCode.Poor.ToString()].ToString() + "/";
                    sPercentage = sPercentage + htPercent[ErrorCode.Good.ToString()].ToString();
                }
                sLevelName = sLevelName + " [" + sPercentage + "]%";
                // The image index comes back as text. An empty string keeps the node's current
                // image; anything else must parse as an integer.
                sDataQualityImage = AnalyzeDataQuality.GetDQRangeImageIndex(objDQDetail.ImageSummary);
                if(sDataQualityImage != "")
                    oNode.ImageIndex = int.Parse(sDataQualityImage);
                oNode.ForeColor = objDQDetail.ForeColor;
            }
            else
            {
                sLevelName += " [ No Tag ]";
                oNode.ForeColor = SystemColors.ControlDarkDark;
            }

            return sLevelName;
        }

        /// <summary>
        /// Follows the same labelling rules as ApplyLevelDQ, for a site component ID. Callers pass
        /// a name that already carries its level and equipment-tag suffixes, so the data-quality
        /// suffix always comes last.
        /// </summary>
        private string ApplySiteComponentDQ(TreeNode oNode, string sSiteComponentID, string sSiteComponentName)
        {
            string sDataQualityImage = "";
            DQDetails objDQDetail = new DQDetails();
            Hashtable htPercent = new Hashtable();

            objDQDetail = AnalyzeDataQuality.InterpretSiteComponentDQWithTag(sSiteComponentID);

            if(objDQDetail.Count > 0)
            {
                htPercent = objDQDetail.Percent;
                
                string sPercentage = "...";
                if(htPercent.Count > 0)
                {
                    sPercentage = htPercent[ErrorCode.Severe.ToString()].ToString() + "/";
                    sPercentage = sPercentage + htPercent[ErrorCode.Bad.ToString()].ToString() + "/";
                    sPercentage = sPercentage + htPercent[ErrorCode.Poor.ToString()].ToString() + "/";
                    sPercentage = sPercentage + htPercent[ErrorCode.Good.ToString()].ToString();
                }
                sSiteComponentName = sSiteComponentName + " [" + sPercentage + "]%";
                sDataQualityImage = AnalyzeDataQuality.GetDQRangeImageIndex(objDQDetail.ImageSummary);
                if(sDataQualityImage != "")
                    oNode.ImageIndex = int.Parse(sDataQualityImage);
                oNode.ForeColor = objDQDetail.ForeColor;
            }
            else
            {
                sSiteComponentName += " [ No Tag ]";
                oNode.ForeColor = SystemColors.ControlDarkDark;
            }

            return sSiteComponentName;
        }

        /// <summary>
        /// Follows the same labelling rules for a master component ID; it styles the middle tier of
        /// the plant-item tree.
        /// </summary>
        private string ApplyMasterComponentDQ(TreeNode child, string sMasterComponentID, string sMasterComponentName)
        {
            string sDataQualityImage = "";
            DQDetails objDQDetail = new DQDetails();
            Hashtable htPercent = new Hashtable();

            objDQDetail = AnalyzeDataQuality.InterpretMasterComponentDQWithTag(sMasterComponentID);

            if(objDQDetail.Count > 0)
            {
                htPercent = objDQDetail.Percent;
                string sPercentage = "...";
                if(htPercent.Count > 0)
                {
                    sPercentage = htPercent[ErrorCode.Severe.ToString()].ToString() + "/";
                    sPercentage = sPercentage + htPercent[ErrorCode.Bad.ToString()].ToString() + "/";
                    sPercentage = sPercentage + htPercent[ErrorCode.Poor.ToString()].ToString() + "/";
                    sPercentage = sPercentage + htPercent[ErrorCode.Good.ToString()].ToString();
                }
                sMasterComponentName = sMasterComponentName + " [" + sPercentage + "]%";
                sDataQualityImage = AnalyzeDataQuality.GetDQRangeImageIndex(objDQDetail.ImageSummary);
                if(sDataQualityImage != "")
                child.ImageIndex = int.Parse(sDataQualityImage);
                child.ForeColor = objDQDetail.ForeColor;    
            }
            else
            {
                sMasterComponentName += " [ No Tag ]";
                child.ForeColor = SystemColors.ControlDarkDark;    
            }

            return sMasterComponentName;
        }

        /// <summary>
        /// Labels a component type node like the other Apply methods and fills objLegendDetail with
        /// the type's summary, label and range image, so the tree and the legend show the same
        /// text. It also overwrites the legend's overall ImageSummaryEnum from this one type, so
        /// after a loop over types that value reflects the last type with data. A type with no data
        /// gets no " [ No Tag ]" suffix and no colour change, only the range image for index "0".
        /// </summary>
        private string ApplyMasterComponentTypeDQ(TreeNode tnav, string sComponentTypeID, string sCompTypeName , LegendDetail objLegendDetail)
        {
            string sDataQualityImage = "";
            DQDetails objDQDetail = new DQDetails();
            Hashtable htPercent = new Hashtable();

            objDQDetail = AnalyzeDataQuality.InterpretMasterComponentTypeDQWithTag( sComponentTypeID );

            if(objDQDetail.Count > 0)
            {
                htPercent = objDQDetail.Percent;

                string sPercentage = "...";
                if(htPercent.Count > 0)
                {
                    sPercentage = htPercent[ErrorCode.Severe.ToString()].ToString() + "/";
                    sPercentage = sPercentage + htPercent[ErrorCode.Bad.ToString()].ToString() + "/";
                    sPercentage = sPercentage + htPercent[ErrorCode.Poor.ToString()].ToString() + "/";
                    sPercentage = sPercentage + htPercent[ErrorCode.Good.ToString()].ToString();
                }
                sCompTypeName = sCompTypeName + " [" + sPercentage + "]%";

                // Maps this type's summary onto three overall states: missing data becomes
                // SomeTagsNotAvailable, on-scan or no tags becomes NoTagsAvailable, and anything
                // else becomes NoFaults.
                if((objDQDetail.ImageSummary == ImageToApply.DQNotAvailable)
                    ||(objDQDetail.ImageSummary == ImageToApply.SomeDQNotAvailable))
                        dqLegend1.LegendDetailsObj.ImageSummaryEnum = ImageToApply.SomeTagsNotAvailable;
                else if((objDQDetail.ImageSummary == ImageToApply.OnScan)
                    ||(objDQDetail.ImageSummary == ImageToApply.NoTagsAvailable))
                        dqLegend1.LegendDetailsObj.ImageSummaryEnum = ImageToApply.NoTagsAvailable;                        
                else
                        dqLegend1.LegendDetailsObj.ImageSummaryEnum = ImageToApply.NoFaults;
                

                sDataQualityImage = AnalyzeDataQuality.GetDQRangeImageIndex(objDQDetail.ImageSummary);

                if(sDataQualityImage != "")
                    tnav.ImageIndex = int.Parse(sDataQualityImage);

                tnav.ForeColor = objDQDetail.ForeColor;

                objLegendDetail.ImageSummary = objDQDetail.ImageSummary;
                objLegendDetail.Name = sCompTypeName;
                objLegendDetail.DQImage = AnalyzeDataQuality.GetDQRangeImage(sDataQualityImage);
            }
            else
            {
                // Index "0" is used only for the legend image; the tree node's image and colour
                // are not touched on this branch.
                sDataQualityImage = "0";
                objLegendDetail.DQImage = AnalyzeDataQuality.GetDQRangeImage(sDataQualityImage);
            }

            // Name is set on both branches; on the no-data branch it is the bare type name.
            objLegendDetail.Name = sCompTypeName;

            return sCompTypeName;
        }

        /// <summary>
        /// Rebuilds the plant-item tree from scratch in three tiers: component type, then each
        /// master component of that type with at least one site component, then those site
        /// components sorted by name, each labelled through the matching Apply method. Master
        /// components without site components get no node. Every type's legend entry is appended to
        /// _legendDetails, the legend controls and the note label are rebuilt, and the first top
        /// node is selected.
        /// </summary>
        public void InitializeDataQualityGrid()
        {
            string sMasterCompID = "";
            string sMasterCompName = "";
            string sSiteComponentID = "";
            string sSiteComponentName = "";

            // Levels load first because site component labels look up their level names in
            // _bellatorLevels.
            this._lrrapp.DBManagerObj.PopulateCollection(_bellatorLevels, false);

            treeView1.SuspendLayout();
            treeView1.Nodes.Clear();

            this._lrrapp.DBManagerObj.PopulateCollection(this._bellatorCompTypes, false);

            // The master components come from the shared model object, so the sort below is
            // applied to that shared collection itself.
            Valnoria.LightRidge.BusinessObjects.BELLATORMasterComponents masterComponent = BELLATORModel.Model;

            masterComponent.SortColumn = "ComponentName";
            masterComponent.Sort();

            foreach(BELLATORComponentType objTemp in this._bellatorCompTypes)
            {
                // A fresh collection for each type; any members it holds are added below as
                // light-grey nodes with an empty-string Tag.
                Valnoria.LightRidge.BusinessObjects.BELLATORMasterComponents bellatorMasterCompFilterForNA = new  Valnoria.LightRidge.BusinessObjects.BELLATORMasterComponents();
                Valnoria.LightRidge.BusinessObjects.BELLATORComponentType componentType = objTemp;

                // A new enumerator for each type, because every master component is scanned once
                // per component type; the cost grows with types times master components.
                IEnumerator masterCompEnum = masterComponent.GetEnumerator();

                // A null ID becomes an empty string so it can serve as the legend entry's ID.
                string compTypeID = ((componentType.ID == null) || (componentType.ID == "") ? "" : componentType.ID.ToString());
                string compTypeName = componentType.Name ; 

                TreeNode treeNode = new TreeNode();

                LegendDetail objLegendDetail = new  LegendDetail();
                objLegendDetail.Name = compTypeName;
                objLegendDetail.ID = compTypeID;

                compTypeName = ApplyMasterComponentTypeDQ(treeNode, compTypeID , compTypeName, objLegendDetail);
                	
                treeNode.Text = compTypeName;
                treeNode.Tag = componentType;
                // This overload appends on every call and does not look for an existing entry with
                // the same ID.
                this._legendDetails.Add(objLegendDetail);

                treeNode.Expand();

                while(masterCompEnum.MoveNext())
                {
                    Valnoria.LightRidge.BusinessObjects.BELLATORMasterComponent mastercomponent = masterCompEnum.Current as Valnoria.LightRidge.BusinessObjects.BELLATORMasterComponent ;

                    if(componentType.ID == mastercomponent.ComponentID )
                    {
                        // The type is pointed at the whole sorted model collection, not at this
                        // single master component.
                        componentType.MasterComponentObj = masterComponent;
                        // Sorting each master's site components by name sets their order under the
                        // master node.
                        mastercomponent.SiteComponentsObj.SortColumn = "Name";
                        mastercomponent.SiteComponentsObj.Sort();
                        if(mastercomponent.SiteComponentsObj.Count > 0)
                        {
                            TreeNode child = new TreeNode();
                            sMasterCompID =((( mastercomponent.ID == null ) || ( mastercomponent.ID == "" )) ? "" : mastercomponent.ID.ToString() );
                            sMasterCompName =((( mastercomponent.ComponentName == null ) || ( mastercomponent.ComponentName == "" )) ? "" : mastercomponent.ComponentName.ToString() );
                            sMasterCompName = ApplyMasterComponentDQ(child, sMasterCompID, sMasterCompName);

                            child.Tag = mastercomponent;
                            child.Text = sMasterCompName;
                            treeNode.Nodes.Add(child);

                    
                            BELLATORLevel level = new BELLATORLevel();
                            
                            foreach(Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponent bellatorSiteComponent in mastercomponent.SiteComponentsObj)
                            {
                                sSiteComponentID =((( bellatorSiteComponent.SiteComponentID == null ) || ( bellatorSiteComponent.SiteComponentID == "" )) ? "" : bellatorSiteComponent.SiteComponentID.ToString() );
                                sSiteComponentName =((( bellatorSiteComponent.Name == null ) || ( bellatorSiteComponent.Name == "" )) ? "" : bellatorSiteComponent.Name.ToString() );
                                string levelID = ((( bellatorSiteComponent.PlantUnit == null ) || ( bellatorSiteComponent.PlantUnit == "" )) ? "" : bellatorSiteComponent.PlantUnit.ToString() );

                                TreeNode SITEtrvNode = new TreeNode();
                                // PlantUnit is used as a level ID. A match adds " [level name ]"
                                // and an unknown or empty one adds " [ Level not defined ]", so
                                // "Pump A" in "Unit 1" with tag "P-101" ends up as "Pump A [Unit 1
                                // ] [P-101] [5/10/15/70]%".
                                level = _bellatorLevels.getLevelByLevelID(levelID);
                                if(level != null)
                                    sSiteComponentName = sSiteComponentName + " [" + level.Name + " ]";
                                else
                                    sSiteComponentName = sSiteComponentName + " [ Level not defined ]";

                                sSiteComponentName = sSiteComponentName + " [" + bellatorSiteComponent.EquipmentTag + "]";
                                sSiteComponentName = ApplySiteComponentDQ(SITEtrvNode, sSiteComponentID, sSiteComponentName);

                                // Tagging the node with the site component lets ApplyDataQuality
                                // rebuild this label later.
                                SITEtrvNode.Tag = bellatorSiteComponent;
                                SITEtrvNode.Text = sSiteComponentName ;
                                child.Nodes.Add(SITEtrvNode);
                            }
                        }
                    }
                }

                // Nodes added here get light-grey text, their bare name and an empty-string Tag,
                // with no data-quality lookup.
                IEnumerator masterCompEnumForNA = bellatorMasterCompFilterForNA.GetEnumerator();
                while(masterCompEnumForNA.MoveNext())
                {
                    Valnoria.LightRidge.BusinessObjects.BELLATORMasterComponent lrrmastercomponentFilteredForNA = masterCompEnumForNA.Current as Valnoria.LightRidge.BusinessObjects.BELLATORMasterComponent ;

                    if(componentType.ID == lrrmastercomponentFilteredForNA.ComponentID )
                    {
                        TreeNode child = new TreeNode();
                        child.Text = lrrmastercomponentFilteredForNA.ComponentName;
                        child.ForeColor = Color.LightGray;
                        child.Tag = "";
                        treeNode.Nodes.Add(child);
                    }
                }
                treeView1.Nodes.Add(treeNode);
            } 
            // The legend now holds the shared _legendDetails, so later in-place edits to those
            // entries reach both the legend and the status bar.
            dqLegend1.LegendDetailsObj = this._legendDetails;
            dqLegend1.PopulateControls();
            // The note label is placed at the legend's StartXPos and StartYPos, which are read
            // after PopulateControls has run.
            CreateLegendLabel();
            treeView1.ResumeLayout(true);
            if(treeView1.Nodes.Count > 0)
                treeView1.SelectedNode = treeView1.Nodes[0];

            // If the level view was selected, this unchecks rdLevel and fires
            // rdLevel_CheckedChanged, which rebuilds the tree again through
            // InitializeDataQualityGrid(false). If the plant-item view was already selected,
            // nothing fires.
            rdPlantItem.Checked = true;
        }

        /// <summary>
        /// Performs the same plant-item build, with bReloadLegends choosing how legend entries are
        /// handled. True appends each type's entry and rebuilds the legend controls and the note
        /// label. False only refreshes entries that already exist with the same ID and then
        /// recomputes the overall summary, leaving the legend's controls as they are. This overload
        /// never touches the radio buttons, so calling it from rdLevel_CheckedChanged raises no
        /// further events.
        /// </summary>
        public void InitializeDataQualityGrid( bool bReloadLegends )
        {
            string sMasterCompID = "";
            string sMasterCompName = "";
            string sSiteComponentID = "";
            string sSiteComponentName = "";

            this._lrrapp.DBManagerObj.PopulateCollection(_bellatorLevels, false);

            treeView1.SuspendLayout();
            treeView1.Nodes.Clear();

            this._lrrapp.DBManagerObj.PopulateCollection(this._bellatorCompTypes, false);

            Valnoria.LightRidge.BusinessObjects.BELLATORMasterComponents masterComponent = BELLATORModel.Model;

            masterComponent.SortColumn = "ComponentName";
            masterComponent.Sort();

            foreach(BELLATORComponentType objTemp in this._bellatorCompTypes)
            {
                Valnoria.LightRidge.BusinessObjects.BELLATORMasterComponents bellatorMasterCompFilterForNA = new  Valnoria.LightRidge.BusinessObjects.BELLATORMasterComponents();
                Valnoria.LightRidge.BusinessObjects.BELLATORComponentType componentType = objTemp;

                IEnumerator masterCompEnum = masterComponent.GetEnumerator();

                string compTypeID = (((componentType.ID == null) || (componentType.ID == "") ? "" : componentType.ID.ToString()));
                string compTypeName = componentType.Name; 

                TreeNode treeNode = new TreeNode();

                LegendDetail objLegendDetail = new  LegendDetail();
                objLegendDetail.Name = compTypeName;
                objLegendDetail.ID = compTypeID;

                compTypeName = ApplyMasterComponentTypeDQ(treeNode, compTypeID , compTypeName, objLegendDetail);
                treeNode.Text = compTypeName;
                treeNode.Tag = componentType;
                if(bReloadLegends == true)
                {
                    this._legendDetails.Add(objLegendDetail);
                }
                else
                {                   
                    // With false, a type with no existing entry appears in the tree but gets no
                    // legend entry. The fields are copied onto the existing object rather than
                    // replacing it, so the legend and status bar, which hold references to these
                    // entries, see the new values.
                    if(this._legendDetails.GetLegendDetailFromID(compTypeID) != null)
                    {
                        this._legendDetails.GetLegendDetailFromID(compTypeID).Name = objLegendDetail.Name;
                        this._legendDetails.GetLegendDetailFromID(compTypeID).ID = objLegendDetail.ID;
                        this._legendDetails.GetLegendDetailFromID(compTypeID).Value = objLegendDetail.Value;
                        this._legendDetails.GetLegendDetailFromID(compTypeID).DQImage = objLegendDetail.DQImage;
                        this._legendDetails.GetLegendDetailFromID(compTypeID).ImageSummary = objLegendDetail.ImageSummary;
                    }
                }


                treeNode.Expand();

                // From here on, the build matches the parameterless overload.
                while(masterCompEnum.MoveNext())
                {
                    Valnoria.LightRidge.BusinessObjects.BELLATORMasterComponent mastercomponent = masterCompEnum.Current as Valnoria.LightRidge.BusinessObjects.BELLATORMasterComponent ;

                    if(componentType.ID == mastercomponent.ComponentID)
                    {
                        componentType.MasterComponentObj = masterComponent;
                        mastercomponent.SiteComponentsObj.SortColumn = "Name";
                        mastercomponent.SiteComponentsObj.Sort();
                        if(mastercomponent.SiteComponentsObj.Count > 0)
                        {
                            TreeNode child = new TreeNode();
                            sMasterCompID =((( mastercomponent.ID == null ) || ( mastercomponent.ID == "" )) ? "" : mastercomponent.ID.ToString() );
                            sMasterCompName =((( mastercomponent.ComponentName == null ) || ( mastercomponent.ComponentName == "" )) ? "" : mastercomponent.ComponentName.ToString() );
                            sMasterCompName = ApplyMasterComponentDQ(child, sMasterCompID, sMasterCompName);

                            child.Tag = mastercomponent;
                            child.Text = sMasterCompName;
                            treeNode.Nodes.Add(child);

                            BELLATORLevel level = new BELLATORLevel();
                            
                            foreach(Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponent bellatorSiteComponent in mastercomponent.SiteComponentsObj)
                            {
                                sSiteComponentID =((( bellatorSiteComponent.SiteComponentID == null ) || ( bellatorSiteComponent.SiteComponentID == "" )) ? "" : bellatorSiteComponent.SiteComponentID.ToString() );
                                sSiteComponentName =((( bellatorSiteComponent.Name == null ) || ( bellatorSiteComponent.Name == "" )) ? "" : bellatorSiteComponent.Name.ToString() );
                                string levelID = ((( bellatorSiteComponent.PlantUnit == null ) || ( bellatorSiteComponent.PlantUnit == "" )) ? "" : bellatorSiteComponent.PlantUnit.ToString() );

                                TreeNode SITEtrvNode = new TreeNode();
                                level = _bellatorLevels.getLevelByLevelID(levelID);
                                if(level != null)
                                    sSiteComponentName = sSiteComponentName + " [" + level.Name + " ]";
                                else
                                    sSiteComponentName = sSiteComponentName + " [ Level not defined ]";

                                sSiteComponentName = sSiteComponentName + " [" + bellatorSiteComponent.EquipmentTag + "]";
                                sSiteComponentName = ApplySiteComponentDQ(SITEtrvNode, sSiteComponentID, sSiteComponentName);

                                SITEtrvNode.Tag = bellatorSiteComponent;
                                SITEtrvNode.Text = sSiteComponentName ;
                                child.Nodes.Add(SITEtrvNode);
                            }
                        }
                    }
                }

                IEnumerator masterCompEnumForNA = bellatorMasterCompFilterForNA.GetEnumerator();
                while(masterCompEnumForNA.MoveNext())
                {
                    Valnoria.LightRidge.BusinessObjects.BELLATORMasterComponent lrrmastercomponentFilteredForNA = masterCompEnumForNA.Current as Valnoria.LightRidge.BusinessObjects.BELLATORMasterComponent ;

                    if(componentType.ID == lrrmastercomponentFilteredForNA.ComponentID )
                    {
                        TreeNode child = new TreeNode();
                        child.Text = lrrmastercomponentFilteredForNA.ComponentName ;
                        child.ForeColor = Color.LightGray;
                        child.Tag = "";
                        treeNode.Nodes.Add(child);
                    }
                }
                treeView1.Nodes.Add(treeNode);
            } 
            dqLegend1.LegendDetailsObj = this._legendDetails;
            if(bReloadLegends == true)
            {
                dqLegend1.PopulateControls();
                CreateLegendLabel();
            }
            else
            {
                // Without a legend rebuild, only the overall summary is refreshed from the updated
                // entries.
                CalculateImageSummary();
            }
            treeView1.ResumeLayout(true);
            if(treeView1.Nodes.Count > 0)
                treeView1.SelectedNode = treeView1.Nodes[0];
        }


        /// <summary>
        /// Adds a blue note to the legend's panel explaining the four-part percentage suffix, whose
        /// order matches the Severe, Bad, Poor, Good order the Apply methods write. Each call adds
        /// one more Label.
        /// </summary>
        private void CreateLegendLabel()
        {
            int startXLocation = dqLegend1.StartXPos;
            int startYLocation = dqLegend1.StartYPos;

            Label oDQNoteLabel = new Label();
            oDQNoteLabel.Location = new Point(startXLocation, startYLocation);
            oDQNoteLabel.Height = 16;
            oDQNoteLabel.Width = 220;
            oDQNoteLabel.ImageList = imageList1;
            oDQNoteLabel.Text = "Where, DQ (../../../..) indicates, (VH/H/M/L)%";
            oDQNoteLabel.Font = new Font("Arial Narrow", (float)(8.25), FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            oDQNoteLabel.ForeColor = Color.Blue;

            dqLegend1.PanelsObj.Controls.Add(oDQNoteLabel);
        }

        /// <summary>
        /// With bInitialize false, relabels every existing node and repaints the tree and the
        /// legend; with true, the tree is left alone. Either way the overall summary is recomputed
        /// and the legend entries are sent to the main frame's status bar.
        /// </summary>
        public void RefreshDataQualityGrid(bool bInitialize)
        {
            if(bInitialize == false)
            {
                treeView1.SuspendLayout();

                // Labels are rebuilt from each node's Tag and bare name, so repeated refreshes
                // replace the suffixes rather than stacking them.
                ApplyDataQuality(treeView1.Nodes);
                treeView1.Refresh();

                treeView1.ResumeLayout(true);
                // Refresh the Legend values, i.e. when you update the DQ thresholds, you need to also refresh the legend values.
                // Note : Levels and other items can have DQ dependent on Master Component also,
                // so the values are recalculated.
                dqLegend1.Refresh();               
            }
            CalculateImageSummary();
            this._mainFrameStatusBar.SetDQInfo( this._legendDetails);
        }

        /// <summary>
        /// Folds every legend entry into the shared ImageSummaryEnum with a fixed precedence:
        /// SomeTagsNotAvailable (from DQNotAvailable or SomeDQNotAvailable) beats OnScan (from
        /// OnScan or NoTagsAvailable), which beats NoFaults. It starts from the value already
        /// stored, such as the one ApplyMasterComponentTypeDQ last wrote through the legend, not
        /// from a reset one. For example, starting from NoFaults, the entries NoFaults, OnScan,
        /// NoFaults give NoFaults, then OnScan, and then stay at OnScan. An empty list leaves the
        /// value unchanged.
        /// </summary>
        public void CalculateImageSummary()
        {
            foreach ( LegendDetail objLegend in this._legendDetails )
            {
                if(objLegend.ImageSummary == ImageToApply.DQNotAvailable)
                    this._legendDetails.ImageSummaryEnum = ImageToApply.SomeTagsNotAvailable;

                // Once SomeTagsNotAvailable or OnScan is reached, a later entry can only keep it
                // or raise OnScan to SomeTagsNotAvailable, because the lower checks are skipped.
                if(_legendDetails.ImageSummaryEnum != ImageToApply.SomeTagsNotAvailable)
                {
                    if(objLegend.ImageSummary == ImageToApply.SomeDQNotAvailable)
                        this._legendDetails.ImageSummaryEnum = ImageToApply.SomeTagsNotAvailable;
                }

                if(_legendDetails.ImageSummaryEnum != ImageToApply.SomeTagsNotAvailable)
                {   
                    if(objLegend.ImageSummary == ImageToApply.OnScan)
                        this._legendDetails.ImageSummaryEnum = ImageToApply.OnScan;
                }

                if(_legendDetails.ImageSummaryEnum != ImageToApply.SomeTagsNotAvailable)
                {
                    if(objLegend.ImageSummary == ImageToApply.NoTagsAvailable)
                        this._legendDetails.ImageSummaryEnum = ImageToApply.OnScan;
                }

                if((this._legendDetails.ImageSummaryEnum != ImageToApply.SomeTagsNotAvailable)
                    &&(this._legendDetails.ImageSummaryEnum != ImageToApply.OnScan))
                {
                    if(objLegend.ImageSummary == ImageToApply.NoFaults)
                        this._legendDetails.ImageSummaryEnum = ImageToApply.NoFaults;
                }
            }
        }

        /// <summary>
        /// Walks the tree depth-first and relabels each node whose Tag is a component type, master
        /// component, site component or level, using the same Apply method and label format as the
        /// builders, then visits its children. The switch compares Tag.ToString() with full type
        /// names, so it relies on these objects returning their type name, as Object.ToString does.
        /// </summary>
        public void ApplyDataQuality(TreeNodeCollection oNodes)
        {
            string sDataQualityImage = "";
            string sNodeTag = "";

            foreach(TreeNode oNode in oNodes)
            {
                // Nodes with a null Tag, such as the level view's site nodes, are not relabelled,
                // but their children are still visited below.
                if(oNode.Tag != null)
                {
                    sNodeTag = oNode.Tag.ToString();

                    switch(sNodeTag)
                    {
                        case "Valnoria.LightRidge.BusinessObjects.BELLATORComponentType":
                            BELLATORComponentType objComponentType = oNode.Tag as BELLATORComponentType;
                            string sComponentTypeID = ""; 
                            string sComponentTypeName = ""; 

                            // Null IDs and names become empty strings. The bare name is passed on,
                            // so the Apply method's fresh suffix replaces the old one.
                            sComponentTypeID = ((objComponentType.ID != null) ? objComponentType.ID.ToString() : "");
                            sComponentTypeName = ((objComponentType.Name != null) ? objComponentType.Name.ToString() : "");
                            // A type with no legend entry is labelled with a detached entry
                            // that the legend does not show.
                            LegendDetail legendDetail = dqLegend1.LegendDetailsObj.GetLegendDetailFromID(sComponentTypeID);
                            if(legendDetail == null)
                                legendDetail = new LegendDetail();

                            sDataQualityImage = ApplyMasterComponentTypeDQ(oNode, sComponentTypeID, sComponentTypeName , legendDetail);
                            break;

                        case "Valnoria.LightRidge.BusinessObjects.BELLATORMasterComponent":
                            BELLATORMasterComponent objMasterComponent = oNode.Tag as BELLATORMasterComponent;
                            string sMasterComponentID = "";
                            string sMasterComponentName = ""; 

                            sMasterComponentID = ((objMasterComponent.ID != null) ? objMasterComponent.ID.ToString() : "");
                            sMasterComponentName = ((objMasterComponent.ComponentName != null) ? objMasterComponent.ComponentName.ToString() : "");

                            sDataQualityImage = ApplyMasterComponentDQ(oNode, sMasterComponentID, sMasterComponentName);
                            break;

                        case "Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponent":
                            BELLATORSiteComponent objSiteComponent = oNode.Tag as BELLATORSiteComponent;
                            string sSiteComponentID = ""; 
                            string sSiteComponentName = ""; 

                            sSiteComponentID = ((objSiteComponent.SiteComponentID != null) ? objSiteComponent.SiteComponentID.ToString() : "");
                            sSiteComponentName = ((objSiteComponent.Name != null) ? objSiteComponent.Name.ToString() : "");

                            // The refreshed unit label keeps the level and equipment tag
                            // suffixes added when the tree was built.
                            string sUnitLevelID = ((objSiteComponent.PlantUnit != null) ? objSiteComponent.PlantUnit.ToString() : "");
                            BELLATORLevel objUnitLevel = _bellatorLevels.getLevelByLevelID(sUnitLevelID);
                            if(objUnitLevel != null)
                                sSiteComponentName = sSiteComponentName + " [" + objUnitLevel.Name + " ]";
                            else
                                sSiteComponentName = sSiteComponentName + " [ Level not defined ]";
                            sSiteComponentName = sSiteComponentName + " [" + objSiteComponent.EquipmentTag + "]";
                            sDataQualityImage = ApplySiteComponentDQ(oNode, sSiteComponentID, sSiteComponentName);
                            break;

                        case "Valnoria.LightRidge.BusinessObjects.BELLATORLevel":
                            BELLATORLevel objLevel = oNode.Tag as BELLATORLevel;
                            string sLevelID = ""; 
                            string sLevelName = ""; 

                            // Level nodes get their data-quality suffix only here; the level-view
                            // builders label them with the bare name.
                            sLevelID = ((objLevel.LevelID != null) ? objLevel.LevelID.ToString() : "");
                            sLevelName = ((objLevel.Name != null) ? objLevel.Name.ToString() : "");

                            sDataQualityImage = ApplyLevelDQ(oNode, sLevelID, sLevelName);
                            break;
                    }

                    // The Apply methods only return the label; the node text changes here.
                    oNode.Text = sDataQualityImage;
                }

                if(oNode.Nodes.Count > 0)
                    ApplyDataQuality(oNode.Nodes);
            }
        }

        /// <summary>
        /// Rebuilds the tree as the level hierarchy. The level with ID "0" sits at the top, with
        /// each of its child levels under it, each carrying its subtree from CreateGrandChild and
        /// its own site components sorted by name. Level nodes carry only their names until
        /// ApplyDataQuality runs. The root's own site components are not listed, and the legend
        /// entries are not touched.
        /// </summary>
        public void InitializeDataQualityGridForLevels()
        {
            string compTypeID = "";
            string compTypeName = "";
            string sSiteComponentID = "";
            string sSiteComponentName = "";

            treeView1.SuspendLayout();
            // With Sorted set, the tree orders sibling nodes by label text as they are added. The
            // setting stays on for later builds in this tree, including the plant-item view.
            treeView1.Sorted = true;
            treeView1.Nodes.Clear();

            this._lrrapp.DBManagerObj.PopulateCollection(_bellatorLevels, false);
            // Links must be loaded after levels, because every link's ChildID is resolved against
            // _bellatorLevels.
            this._lrrapp.DBManagerObj.PopulateCollection(_bellatorLevelLinks, false);

            this._bellatorLevels.SortColumn = "Name";
            this._bellatorLevels.Sort();
            TreeNode treeNode = new TreeNode();
            // A level with ID "0" must exist; its Name is read directly, so a missing level stops
            // the build with an exception.
            compTypeID = "0";
            treeNode.Tag = this._bellatorLevels.getLevelByLevelID( compTypeID );
            compTypeName = this._bellatorLevels.getLevelByLevelID( compTypeID ).Name;
            treeNode.Text = compTypeName;
            treeNode.Expand();

            BELLATORLevelLinks objLevelLinks = this._bellatorLevelLinks.GetAllChildLevels(compTypeID);

            foreach(BELLATORLevelLink objLevelLink in objLevelLinks)
            {
                TreeNode child = new TreeNode();
                child.Tag = this._bellatorLevels.getLevelByLevelID(objLevelLink.ChildID );
                child.Text = this._bellatorLevels.getLevelByLevelID( objLevelLink.ChildID ).Name;

                /* Grand Child */
                CreateGrandChild(objLevelLink.ChildID , child);
                // Site components go directly under the child level, after that level's subtree
                // from CreateGrandChild.
                BELLATORSiteComponents _bellatorSiteCompFilter = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByLevelID( objLevelLink.ChildID.ToString() );

                _bellatorSiteCompFilter.SortColumn = "Name";
                _bellatorSiteCompFilter.Sort();

                foreach(Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponent bellatorSiteComponent in _bellatorSiteCompFilter)
                {
                    BELLATORLevel level = this._bellatorLevels.getLevelByLevelID( objLevelLink.ChildID );
                    sSiteComponentID =((( bellatorSiteComponent.SiteComponentID == null ) || ( bellatorSiteComponent.SiteComponentID == "" )) ? "" : bellatorSiteComponent.SiteComponentID );
                    sSiteComponentName =((( bellatorSiteComponent.Name == null ) || ( bellatorSiteComponent.Name == "" )) ? "" : bellatorSiteComponent.Name );

                    TreeNode SITEtrvNode = new TreeNode();
                    sSiteComponentName = sSiteComponentName + " [" + bellatorSiteComponent.EquipmentTag + "]";

                    sSiteComponentName = ApplySiteComponentDQ(SITEtrvNode, sSiteComponentID, sSiteComponentName);

                    SITEtrvNode.Text = sSiteComponentName;
                    child.Nodes.Add(SITEtrvNode);
                }

                treeNode.Nodes.Add(child);
            }
            // The root is added to the tree last, once its whole hierarchy is in place.
            treeView1.Nodes.Add(treeNode);
            treeView1.ResumeLayout(true);
            
            if(treeView1.Nodes.Count > 0)
                treeView1.SelectedNode = treeView1.Nodes[0];
        }

        /// <summary>
        /// Load only relabels nodes already in the tree and updates the status bar. It builds no
        /// nodes itself, so the tree shown is whatever was built before the form first appeared.
        /// </summary>
        private void DataQuality_Load(object sender, System.EventArgs e)
        {
            RefreshDataQualityGrid(false);  
        }
        #endregion Methods

        #region Event Handling
        /// <summary>
        /// Fires both when rdLevel becomes checked and when it is unchecked, so it handles every
        /// switch between the two views. Each branch rebuilds the tree and then runs
        /// ApplyDataQuality, which is what gives level nodes their suffix. The plant-item branch
        /// passes false so the existing legend entries and controls are kept.
        /// </summary>
        private void rdLevel_CheckedChanged(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            if(rdLevel.Checked)
            {
                this.InitializeDataQualityGridForLevels();
                this.ApplyDataQuality(treeView1.Nodes);
            }
            else
            {
                this.InitializeDataQualityGrid(false);
                this.ApplyDataQuality(treeView1.Nodes);
            }
            this.Cursor = Cursors.Default;
        }
        #endregion Event Handling

        /// <summary>
        /// Close goes through OnClosing, which cancels it, so the form is only hidden.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            Close();
        }
    }
}
