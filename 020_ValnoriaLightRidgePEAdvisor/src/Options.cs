/*
 * Hosts the settings screen: a tree of option categories on the left and one panel beside it that
 * shows the editor for the selected entry. The tree is built once, during construction; each child
 * node's Tag holds a resource key that both localizes its caption and tells the panel which editor
 * to activate. When opened from login, the form hides the tree and shows only the
 * database-information editor. As a UI container it answers the host's command queries through the
 * Supports methods and passes the commands it supports (save, refresh, print, selection paste,
 * sort clearing, UOM type copy, page setup) to the panel.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Web;
using System.Windows.Forms;
using Valnoria.LightRidge.Options;
using Valnoria.BusinessObjects;
using Valnoria.Database;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.Utils;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils.MessageLogger ;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for Options.
	/// </summary>
	public class Options : System.Windows.Forms.Form,Valnoria.BusinessObjects.ILRRUIContainer
	{
        /// <summary>
        /// Category tree. Root nodes carry no Tag, while child nodes carry the resource key of
        /// their editor, and that difference decides the branch taken in tvOptions_AfterSelect and
        /// Options_Activated.
        /// </summary>
        private System.Windows.Forms.TreeView tvOptions;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Application object read from AppDomain data in the string constructor. It stays null
        /// when the form is built with the BELLATOROptions constructor.
        /// </summary>
        private BELLATORApp _app = null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Options object. It comes from the application object or from the caller, depending on
        /// the constructor.
        /// </summary>
        private BELLATOROptions _bellatorOptionsObj;
        /// <summary>
        /// These three are filled only by the string constructor and are not read anywhere else in
        /// this class.
        /// </summary>
        private DBManager _dbManager=null;
        private Valnoria.Database.DataAdapter _dataAdapter=null;
        private BELLATORDataStore _bellatorDataStore = null;
        /// <summary>
        /// Host-owned tab control and tab page, set through ParentTabControl and ParentTabPage.
        /// This form stores them but does not pass them on to the panel.
        /// </summary>
        private System.Windows.Forms.TabControl _parentTabControl;
        private Valnoria.LightRidge.PEAdvisor.UserControls.OptionsUserControl userControlOptionsMain;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.TabPage _parentTabPage;
        /// <summary>
        /// Created with the form and used only when the panel is disposed, to unwire its grid.
        /// </summary>
        private GridExcelFormatter _gridExcelFormatter = new GridExcelFormatter();
		
        
		/// <summary>
		/// Source selects the layout. The exact value "Login" gives a locked, single-editor view;
		/// any other value, including null, gives the full browsable tree in a maximized window.
		/// </summary>
		public Options(string Source)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Runs after InitializeComponent so that the designer-created controls already exist
            // when their texts are localized.
            InternationalizationUtils.GetControlText(this, null);
            // The application object has to be registered under "AppObject" before this
            // constructor runs, because the next line calls into it without a check.
            _app = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            _bellatorOptionsObj = _app.GetOptions();
            int selectedDBIndex = _bellatorOptionsObj.SelectedDBIndex;
            _dbManager = _app.DBManagerObj;
            _dataAdapter = _app.DataAdapterObj;
            _bellatorDataStore = _app.BELLATORDataStoreObj;
            // Builds the tree before either branch below, because both branches expand it.
            CreateNodes();
            if (Source == "Login")
            {
                tvOptions.ExpandAll();
                tvOptions.Enabled = false;
                // Activates the editor by key instead of selecting a tree node, because the tree
                // is disabled and hidden in this mode and its AfterSelect handler would not be the
                // path used.
                userControlOptionsMain.ActivateControl("SID_DB_INFO");
                userControlOptionsMain.CaptionText = Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DB_INFO");
                tvOptions.Visible = false;
                
                
            }
            else
            {
                tvOptions.Visible = true;
                // The designer turns these boxes off, so the full view turns them back on before
                // maximizing.
                this.MaximizeBox = true;
                this.MinimizeBox = true;
                tvOptions.ExpandAll();
                tvOptions.Enabled = true;
                tvOptions.BackColor = Color.White;
                this.WindowState = FormWindowState.Maximized;
                
            }

		}

        /// <summary>
        /// Lightweight constructor. It only runs the designer setup and stores the options, so the
        /// tree stays empty and the application fields stay null.
        /// </summary>
        public Options(BELLATOROptions bellatorOptions)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            _bellatorOptionsObj = bellatorOptions;

        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the designer container, which owns both image lists, only on explicit
			// disposal, not during finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Options));
            this.tvOptions = new System.Windows.Forms.TreeView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.userControlOptionsMain = new Valnoria.LightRidge.PEAdvisor.UserControls.OptionsUserControl();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvOptions
            // 
            this.tvOptions.BackColor = System.Drawing.SystemColors.Window;
            this.tvOptions.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tvOptions.ImageIndex = -1;
            this.tvOptions.Location = new System.Drawing.Point(0, 0);
            this.tvOptions.Name = "tvOptions";
            this.tvOptions.SelectedImageIndex = -1;
            this.tvOptions.Size = new System.Drawing.Size(216, 390);
            this.tvOptions.TabIndex = 1;
            this.tvOptions.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvOptions_AfterSelect);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(216, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 390);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.userControlOptionsMain);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(219, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(573, 390);
            this.panel1.TabIndex = 4;
            // 
            // userControlOptionsMain
            // 
            this.userControlOptionsMain.ActivePane = null;
            this.userControlOptionsMain.CaptionText = "";
            this.userControlOptionsMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userControlOptionsMain.Location = new System.Drawing.Point(0, 0);
            this.userControlOptionsMain.Name = "userControlOptionsMain";
            this.userControlOptionsMain.ParentTabControl = null;
            this.userControlOptionsMain.ParentTabPage = null;
            this.userControlOptionsMain.Size = new System.Drawing.Size(573, 390);
            this.userControlOptionsMain.TabIndex = 0;
            this.userControlOptionsMain.Tag = "SID_OPTIONSUSERCTRL";
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imageList2
            // 
            this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // Options
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(792, 390);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.tvOptions);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Options";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SID_OPTIONS";
            this.Activated += new System.EventHandler(this.Options_Activated);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Builds four fixed root categories in this order: project configuration, data connection,
		/// remoting server, online historian. It then replaces each node's text with its localized
		/// string.
		/// </summary>
		private void CreateNodes()
		{
            // Node ImageIndex values refer to positions in imageList2, which is the list loaded
            // from resources. imageList1 is left without images.
            tvOptions.ImageList = imageList2;
            // Root captions are already localized header strings. They have no Tag, so the
            // localization loop below leaves them as they are.
            TreeNode netNode = CreateParentNode(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PJCTCONFIGURATION"));
            // The English names are placeholders. The localization loop overwrites each child's
            // Text with the header string for its key, so the name mostly matters for the
            // empty-name check in AddChildNode.
            AddChildNode(netNode, "Mode Definition", "SID_MODE_DEF", 18);
			AddChildNode(netNode,"Mode Set Definition","SID_MODE_SETS",19);
            AddChildNode(netNode, "Data Type Definition", "SID_45",20);
			AddChildNode(netNode,"UOM Definition","SID_UOM_DEF",20);
            AddChildNode(netNode, "UOM Type Definition", "SID_UOM_TYPE_DEF", 20);
            AddChildNode(netNode, "UOM Set Definition", "SID_UOM_SET_DEF", 20);
            AddChildNode(netNode, "Enumerated Valid Values Definition", "SID_EVV_DEFN", 23);
            AddChildNode(netNode, "Configured UOMs", "SID_CONFIG_UOMS", 20);
            AddChildNode(netNode, "UCF Definition", "SID_UCF_DEF", 21);
            AddChildNode(netNode, "Qualifiers", "SID_QUALIFIERS", 16);
            AddChildNode(netNode, "Chemical Components", "SID_CHEMICAL_COMP", 12);
            AddChildNode(netNode, "Data Arrays", "SID_DATA_ARRAYS", 17);
            AddChildNode(netNode, "Refrigerants","SID_AVAILABLE_REFG", 23);
            AddChildNode(netNode, "Constants", "SID_CONSTANT", 23);
            AddChildNode(netNode, Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TREND_OPTIONS"), "SID_TREND_OPTIONS", 23);
            AddChildNode(netNode, "Trend Templates", "SID_TREND_TEMPLATES", 23);
            AddChildNode(netNode, "Trend Compression", "SID_TREND_COMPRESSION", 23);
            AddChildNode(netNode, "Excel Views", "SID_EXCEL_VIEWS", 23);
            AddChildNode(netNode, "RollUp Type", "SID_ROLL_UP_TYPE", 17);
            AddChildNode(netNode, "Constant Historian Mapping", "SID_CONST_HIST_MAPPING", 23);
            AddChildNode(netNode, "Preferences", "SID_PERSISTANCE",10);
            AddChildNode(netNode, "Historian Text Collection", "SID_HIST_TEXT_COLLECTION", 23);

            TreeNode dataConnectionNode = new TreeNode(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DATACONNECTION_INFO")); ;
            AddChildNode(dataConnectionNode, "Database Information", "SID_DB_INFO", 11);
            AddChildNode(dataConnectionNode, "Tuning Information", "SID_13", 13);
            AddChildNode(dataConnectionNode, "Offline Information", "SID_14", 15);
            AddChildNode(dataConnectionNode, "Recording Values Information", "SID_15", 22);
            AddChildNode(dataConnectionNode, "Messaging Server", "SID_MSG_SERVER", 13);

           
            TreeNode remotingNode = new TreeNode(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_REMOTING_SERVER_INFO")); ;
            AddChildNode(remotingNode, "Remoting Server Information", "SID_REMOT_SERVER_INFO",9);
            
            tvOptions.Nodes.Add(netNode);
            tvOptions.Nodes.Add(dataConnectionNode);
            tvOptions.Nodes.Add(remotingNode);

            TreeNode onlineNode = new TreeNode(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HIST_CONN_INFO"));
            AddChildNode(onlineNode, "Online Historian Details", "SID_ONLINE_HIST_DETL", 20);
            tvOptions.Nodes.Add(onlineNode);

            //for localization
            for (int i = 0; i < this.tvOptions.Nodes.Count; i++)
            {
                TreeNode node = this.tvOptions.Nodes[i];
                ApplyInternationalizationForOption(node);
                if (node.Nodes.Count > 0)
                {
                    for (int j = 0; j < node.Nodes.Count; j++)
                    {
                        TreeNode childNode = node.Nodes[j];
                        ApplyInternationalizationForOption(childNode);
                    }

                }
            }
        }

        /// <summary>
        /// Sets the caption only for nodes that carry a key. Untagged nodes keep their text
        /// unchanged.
        /// </summary>
        private void ApplyInternationalizationForOption(TreeNode tNode)
        {
            if (tNode.Tag != null)
            {
                string nodeIndex = tNode.Tag.ToString();
                string nodeValue = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString(nodeIndex);
                tNode.Text = nodeValue;
            }

        }

        /// <summary>
        /// The persistence editor may not exist yet. In that case the call is a no-op rather than
        /// an error.
        /// </summary>
        public void SetInputReadState(bool state)
        {
            Valnoria.LightRidge.PEAdvisor.UserControls.UserControlPersistance uControl = userControlOptionsMain.GetUISettingsControl();
            if (uControl != null)
            {
                uControl.SetReadInputFromEngineState(state);
            }
        }

		private TreeNode CreateParentNode(string name)
		{
            return new TreeNode(name);
		}


		/// <summary>
		/// Stores the key in Tag and the icon position in ImageIndex. A name that is null, or that
		/// is empty once every '&amp;' is removed, leaves the node out of the tree; for example
		/// "&amp;&amp;" is skipped, while "A&amp;B" is added with its text unchanged.
		/// </summary>
		private void AddChildNode(TreeNode parentNode,string childName,string index,int imageindex)
		{
            
			TreeNode tChildNode=new TreeNode(childName);
			tChildNode.Tag=index;
			tChildNode.ImageIndex=imageindex;
            string tmpName = childName == null ? "" : childName;
            tmpName = tmpName.Replace("&", "");
            if (tmpName != "")
                parentNode.Nodes.Add(tChildNode);
		}

		/// <summary>
		/// Swaps the panel's editor to match the selected node. Any exception is logged at LOW
		/// level, and the cursor is still restored afterwards.
		/// </summary>
		private void tvOptions_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
            this.Cursor = Cursors.WaitCursor;
			try
			{
				if(e.Node.Tag!=null)
				{
					string sIndex= e.Node.Tag.ToString();
                    // The caption is set before activation, so the editor appears under the node's
                    // already-localized text.
                    userControlOptionsMain.CaptionText = e.Node.Text;
                    userControlOptionsMain.ActivateControl(sIndex);
                    // Attached again on every selection of a tagged node. The panel's disposal
                    // then unwires the Excel formatter's grid.
                    userControlOptionsMain.Disposed += new EventHandler(userControlOptionsMain_Disposed);
				}
                else
                {
                    // A root category was clicked. Roots have no editor of their own, so the fixed
                    // key SID_18 supplies both the caption and the panel to show.
                    string sIndex = "SID_18";
                    userControlOptionsMain.CaptionText=Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString( sIndex);
                    userControlOptionsMain.ActivateControl(sIndex);
                }
			}
			catch(Exception eX)
			{
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(Options), "tvOptions_AfterSelect Event:" + eX.Message, Valnoria.Utils.MessageLogger.Logger.Level.LOW);
			}
			this.Cursor=Cursors.Default;
		}

        /// <summary>
        /// Forwards to the panel, so a refresh reloads the active editor's content.
        /// </summary>
        public void Refresh()
        {
            userControlOptionsMain.Refresh();
        }

        /// <summary>
        /// Failures are logged and swallowed, so the caller gets no signal that the save did not
        /// complete.
        /// </summary>
        public void Save()
        {
            try
            {
                userControlOptionsMain.Save();
            }
            catch (Exception eX)
            {
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(Options), "Exception In  Saving Options:" + eX.Message, Valnoria.Utils.MessageLogger.Logger.Level.LOW);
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
        /// Printing the active editor follows the same pattern as Save: errors are logged at LOW
        /// level and are not rethrown.
        /// </summary>
        public void Print()
        {
            try
            {
                userControlOptionsMain.Print();                                
            }
            catch (Exception eX)
            {
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(Options), "Exception In Printing Options:" + eX.Message, Valnoria.Utils.MessageLogger.Logger.Level.LOW);
            }    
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

        public void ImportToExcel()
        {
        }

        /// <summary>
        /// Returns true because SelectionPaste is passed to the panel, whereas plain Copy and Paste
        /// report false and are empty.
        /// </summary>
        public bool SupportsSelectionPaste()
        {
            return true;
        }
        public void SelectionPaste()
        {
            this.userControlOptionsMain.SelectionPaste();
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

        /// <summary>
        /// Each Supports method is a fixed answer to the host. Only Save, Refresh, Print,
        /// SelectionPaste, ClearSort, CopyUOMTypes and PageSetup report true, and each of those has
        /// a matching method that does work.
        /// </summary>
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
        public bool SupportsMasterPropertiesCopy()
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

        public bool SupportsLevel()
        {
            return false;
        }

        public void InsertNewRows()
        {
        }

        public void Export()
        {
        }
        public  System.Windows.Forms.TabControl ParentTabControl
        {
            get { return _parentTabControl; }
            set { _parentTabControl = value; }
        }

        public System.Windows.Forms.TabPage ParentTabPage
        {
            get { return _parentTabPage; }
            set { _parentTabPage = value; }
        }

        /// <summary>
        /// Passed to the active editor through the panel, which is why SupportsClearSort reports
        /// true.
        /// </summary>
        public void ClearSort()
        {
            userControlOptionsMain.ClearSort();
        }
        public bool SupportsClearSort()
        {
            return true;
        }


        /// <summary>
        /// Passed to the panel, which decides which editor handles the UOM type copy.
        /// </summary>
        public void CopyUOMTypes()
        {
            userControlOptionsMain.CopyUOMTypes();
        }

        public bool SupportsCopyUOMTypes()
        {
            return true;
        }

        #region ILRRUIContainer Members


        /// <summary>
        /// Same error handling as Print: failures are logged at LOW level and are not rethrown.
        /// </summary>
        public void PrintPreview()
        {
            try
            {
                userControlOptionsMain.PrintPreview();
            }
            catch (Exception eX)
            {
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(Options), "Exception In Print Preview:" + eX.Message, Valnoria.Utils.MessageLogger.Logger.Level.LOW);
            }    
        }

        #endregion
        public void ShowPropertyList()
        {
        }
        public void ShowComponentList()
        {
        }

        public bool SupportsResultsFilter()
        {
            return false;
        }
        #region ILRRUIContainer Members

        /// <summary>
        /// Attached in tvOptions_AfterSelect. It releases the formatter's hold on the grid once the
        /// panel is disposed.
        /// </summary>
        void userControlOptionsMain_Disposed(object sender, EventArgs e)
        {
           _gridExcelFormatter.UnwireGrid();
        }

        public void LeftColMovement()
        {
        }

        public void RightColMovement()
        {
        }

        #endregion

        #region ILRRUIContainer Members


        /// <summary>
        /// Opens the grid page-setup dialog through a new GridGroupingPrint object each time. This
        /// form keeps no print state between calls.
        /// </summary>
        public void PageSetup()
        {
            GridGroupingPrint ggPrint = new GridGroupingPrint();
            ggPrint.PageSetUp();
        }

        public void Undo()
        {
            
        }

        public bool SupportsPageSetup()
        {
            return true;
        }

        public bool SupportsUndo()
        {
            return false;
        }

        #endregion

        #region ILRRUIContainer Members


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

        public bool SupportsOpenCompositeView()
        {
            return false;
        }

        public bool SupportsTransposeView()
        {
            return false;
        }

        public bool SupportsOpenQuery()
        {
            return false;
        }

        public bool SupportsOpenView()
        {
            return false;
        }

        public bool SupportsCompositeView()
        {
            return false;
        }

        #endregion

        /// <summary>
        /// Each time the window regains focus, the formula panel reloads its data store. This
        /// happens only when the selected node's key is "SID_UCF_DEF" and that panel has been created,
        /// so changes made elsewhere while the window was inactive show up.
        /// </summary>
        private void Options_Activated(object sender, EventArgs e)
        {
            if (this.tvOptions.SelectedNode != null)
            {
                // A root node has a null Tag, so the 'as' cast gives null, the check below fails,
                // and nothing is reloaded.
                string nodeIndex = this.tvOptions.SelectedNode.Tag as string;
                if (nodeIndex == "SID_UCF_DEF")
                {
                    // GetControl returns null when this editor has not been created yet, and in
                    // that case the method does nothing.
                    UserControl uc = this.userControlOptionsMain.GetControl(nodeIndex);
                    if (uc != null)
                    {
                        Valnoria.LightRidge.PEAdvisor.UserControls.UserControlUCFDefinition ucfFormulaControl = uc as Valnoria.LightRidge.PEAdvisor.UserControls.UserControlUCFDefinition; 
                        ucfFormulaControl.SetFormulaDataStrore();
                    }
                }
            }
        }
        /// <summary>
        /// Always true, so the host always runs its unsaved-changes check for this form.
        /// </summary>
        public bool PerformDirtyChk
        {
            get
            {
                return true;
            }
        }
	}
}
