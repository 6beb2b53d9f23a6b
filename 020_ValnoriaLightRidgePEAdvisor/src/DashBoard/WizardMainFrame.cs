/*
 * Runs a five-page dashboard wizard. The constructor builds the page list in a fixed order
 * (welcome, screen 2, layout, preview, finish) and a tree with one node per page, and Load shows
 * page 0. Back and Next move a position through that list: SetPropertyForBtnAndUCs sets the button
 * flags and the neighbouring pages, and RefreshView applies them and calls ActivateControl with
 * the position as a string. ActivateControl builds each page once through CreateUserControl and
 * caches it in _userControlHashMap under that string; on later visits it hands the page the shared
 * _xmlDashBoard again. Every page reads and edits that one _xmlDashBoard, which the welcome step
 * replaces and the finish step serializes and stores.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.ColorSchemes;

namespace Valnoria.LightRidge.PEAdvisor.DashBoard
{
    public class WizardMainFrame : System.Windows.Forms.Form
    {
        /// <summary>
        /// Image 0 is the normal tree-node icon and image 1 marks the highlighted page; the Back
        /// and Next handlers switch node.ImageIndex between them.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel pnlContainer;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel pnlLeftTop;
        private System.Windows.Forms.TreeView trvUserControls;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Panel pnlButtons;
        /// <summary>
        /// Button states computed by SetPropertyForBtnAndUCs and copied onto the buttons by
        /// RefreshView.
        /// </summary>
        private bool cancelEnabled;
        private bool backEnabled;
        private bool nextEnabled;
        /// <summary>
        /// Backing field of ActivePane.
        /// </summary>
        private UserControl _activeUserControl;
        /// <summary>
        /// Last id passed to ActivateControl.
        /// </summary>
        private string _activeID;
        /// <summary>
        /// Child tree nodes in page order, matched by Text against a page's AccessibleName to move
        /// the highlight icon.
        /// </summary>
        private System.Collections.ArrayList _treeNodeUC;
        /// <summary>
        /// Neighbours of presentUC in arrayUC, null at either end; set only by
        /// SetPropertyForBtnAndUCs.
        /// </summary>
        private UserControl nextUC;
        private UserControl backUC;
        private UserControl presentUC;
        /// <summary>
        /// Page order of the wizard; a page's index here is also its key string in
        /// _userControlHashMap and its case in ActivateControl and CreateUserControl.
        /// </summary>
        private UserControl[] arrayUC;
        /// <summary>
        /// Dashboard definition shared by every page; it is replaced on leaving the welcome page
        /// and saved on finish.
        /// </summary>
        private XmlDashBoard _xmlDashBoard;
        /// <summary>
        /// Taken from AppDomain data at construction; gives access to DBManagerObj and
        /// LRRUIManagerObj.
        /// </summary>
        private BELLATORApp _bellatorApp;
        #region Protected
        /// <summary>
        /// Releases the designer components container before the base form disposes.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Designer layout: the button strip docks at the bottom and the container fills the rest.
        /// The container's left 128-pixel panel holds the page tree docked at its bottom, and both
        /// splitters are hidden and disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardMainFrame));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.pnlLeftTop = new System.Windows.Forms.Panel();
            this.trvUserControls = new System.Windows.Forms.TreeView();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.pnlContainer.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "small.GIF");
            this.imageList1.Images.SetKeyName(1, "Lighths.bmp");
            // 
            // splitter1
            // 
            this.splitter1.Enabled = false;
            this.splitter1.Location = new System.Drawing.Point(128, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 356);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            this.splitter1.Visible = false;
            // 
            // pnlContainer
            // 
            this.pnlContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlContainer.Controls.Add(this.splitter1);
            this.pnlContainer.Controls.Add(this.pnlLeft);
            this.pnlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContainer.Location = new System.Drawing.Point(0, 0);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Size = new System.Drawing.Size(544, 358);
            this.pnlContainer.TabIndex = 2;
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.splitter2);
            this.pnlLeft.Controls.Add(this.pnlLeftTop);
            this.pnlLeft.Controls.Add(this.trvUserControls);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(128, 356);
            this.pnlLeft.TabIndex = 4;
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter2.Enabled = false;
            this.splitter2.Location = new System.Drawing.Point(0, 63);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(128, 3);
            this.splitter2.TabIndex = 5;
            this.splitter2.TabStop = false;
            this.splitter2.Visible = false;
            // 
            // pnlLeftTop
            // 
            this.pnlLeftTop.BackColor = System.Drawing.SystemColors.Desktop;
            this.pnlLeftTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLeftTop.Location = new System.Drawing.Point(0, 0);
            this.pnlLeftTop.Name = "pnlLeftTop";
            this.pnlLeftTop.Size = new System.Drawing.Size(128, 66);
            this.pnlLeftTop.TabIndex = 4;
            // 
            // trvUserControls
            // 
            this.trvUserControls.BackColor = System.Drawing.SystemColors.Desktop;
            this.trvUserControls.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.trvUserControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.trvUserControls.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.trvUserControls.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.trvUserControls.ImageIndex = 0;
            this.trvUserControls.ImageList = this.imageList1;
            this.trvUserControls.Location = new System.Drawing.Point(0, 66);
            this.trvUserControls.Name = "trvUserControls";
            this.trvUserControls.SelectedImageIndex = 0;
            this.trvUserControls.Size = new System.Drawing.Size(128, 290);
            this.trvUserControls.TabIndex = 3;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(455, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Tag = "SID_CANCEL";
            this.btnCancel.UseVisualStyleBackColor = true;

            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(374, 9);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 1;
            this.btnNext.Tag = "SID_NEXT";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(293, 9);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 2;
            this.btnBack.Tag = "SID_BACK";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // pnlButtons
            // 
            this.pnlButtons.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlButtons.Controls.Add(this.btnBack);
            this.pnlButtons.Controls.Add(this.btnNext);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 358);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(544, 43);
            this.pnlButtons.TabIndex = 0;
            // 
            // WizardMainFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 401);
            this.Controls.Add(this.pnlContainer);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WizardMainFrame";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SID_DASHBOARD_WIZARD";
            this.Load += new System.EventHandler(this.WizardMainFrame_Load);
            this.pnlContainer.ResumeLayout(false);
            this.pnlLeft.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


        #region private variables
    /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Cache of displayed pages keyed by position string, "0" to "5", filled by ActivateControl
        /// on a page's first visit.
        /// </summary>
        private Hashtable _userControlHashMap = null;
        #endregion
        /// <summary>
        /// True when the welcome page chose to create a new dashboard; false means an existing one
        /// was loaded and is replaced on finish.
        /// </summary>
        private bool _createFlag = false;
        public WizardMainFrame()
        {
            InitializeComponent();
            InternationalizationUtils.GetControlText(this,null);
            // The as cast yields null if the "AppObject" slot is empty or holds another type, and
            // the database calls in btnNext_Click would then throw.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            _userControlHashMap = new Hashtable();
            _xmlDashBoard = new XmlDashBoard();

			//Add your own Welcome Screen User Controls Here...
			DBWelcomeScreenUC welcomeScreenUC = new DBWelcomeScreenUC();
			
            //Add your own Screen2 User Controls Here...
			DBScreen2UC DBScreenUC2 = new DBScreen2UC();

			//Add your own User Screen(3/5/7) User Controls Here...
			DBPreviewScreenUC previewScreenUC = new DBPreviewScreenUC();

			//Add your own Finish User Controls Here...
            DBFinishScreenUC finishScreenUC = new DBFinishScreenUC();

			//Add your own Load Existing User Controls Here...
            DBLoadExistingUC loadExistingUC = new DBLoadExistingUC();

			//Add your own Layout User Controls Here...
			DBLayoutUC layoutUC = new DBLayoutUC();

			
			// Only these five pages take part in navigation; loadExistingUC is built but not
			// placed in the order. At least two pages are needed, since position 0 reads
			// arrayUC[1].
			arrayUC = new UserControl[]{welcomeScreenUC,DBScreenUC2,layoutUC,previewScreenUC,finishScreenUC};
			_treeNodeUC = new System.Collections.ArrayList();
			// Must follow the creation of _treeNodeUC, which InitializeTree fills.
			InitializeTree(arrayUC);
		}

		#region private method to RefreshView.

		/// <summary>
		/// Copies the three flags onto the buttons, shows the present page and activates its cached
		/// counterpart by position, for example "2" for the layout page.
		/// </summary>
		private void RefreshView()
		{
			if (cancelEnabled) btnCancel.Enabled = true;
			else btnCancel.Enabled = false;
			if (backEnabled) btnBack.Enabled = true;
			else btnBack.Enabled = false;
			if (nextEnabled) btnNext.Enabled = true;
			else btnNext.Enabled = false;
			if (presentUC != null) 
			{
			

				presentUC.Show();
				presentUC.Visible = true;
				presentUC.Dock = DockStyle.Fill;
				presentUC.BringToFront();
							
                // Reference search in arrayUC, so this is the page's fixed index.
                int presentUCPosition = GetPositionOfThePresentUC(presentUC);
				ActivateControl(presentUCPosition.ToString());
			}
		}
		#endregion

		#region numbers the UserControls...

		private int GetPositionOfThePresentUC(UserControl p)
		{
			// Stays -1 when p is not one of the pages in arrayUC.
			int POSOfPresentUC = -1;
			for(int i = 0; i < arrayUC.Length; i++)
			{
				if(arrayUC[i] == p)
				{
					POSOfPresentUC = i;
					break;
				}
			}
			return POSOfPresentUC;
		}

		#endregion
		#region Sets a Property of the Buttons and UserControls
		   /// <summary>
		   /// Sets the flags and neighbours for the given index. Next stays enabled on the last
		   /// page because btnNext_Click saves there, and Back is disabled only on page 0. An index
		   /// outside 0 to arrayUC.Length-1 throws on the array access.
		   /// </summary>
		   private void SetPropertyForBtnAndUCs(int presentUCPosition)
		        {
			int lastTabPage = arrayUC.Length-1;
			if(presentUCPosition == 0)
			{
				cancelEnabled = true;
				backEnabled = false;
				nextEnabled = true;
				presentUC = arrayUC[presentUCPosition];
				nextUC = arrayUC[presentUCPosition+1];
				backUC = null;
			}
			else if(presentUCPosition == lastTabPage)
			{
				cancelEnabled = true;
				backEnabled = true;
				nextEnabled = true;
				presentUC = arrayUC[presentUCPosition];
				nextUC = null;
				backUC = arrayUC[presentUCPosition-1];
			}
			else
			{
				cancelEnabled = true;
				backEnabled = true;
				nextEnabled = true;
				presentUC = arrayUC[presentUCPosition];
				nextUC = arrayUC[presentUCPosition+1];
				backUC = arrayUC[presentUCPosition-1];
			}
		}
		#endregion
		#region Events

		/// <summary>
		/// Starts the wizard on page 0.
		/// </summary>
		private void WizardMainFrame_Load(object sender, System.EventArgs e)
		{
			presentUC = (UserControl)arrayUC.GetValue(0);
			int presentUCPosition = GetPositionOfThePresentUC(presentUC);
			SetPropertyForBtnAndUCs(presentUCPosition);
			RefreshView();
           
		}

		/// <summary>
		/// Highlights the node of the page being returned to, restores the Next label that the
		/// preview step changed to Finish, and moves one page back.
		/// </summary>
		private void btnBack_Click(object sender, System.EventArgs e)
		{
			//Refresh the TreeView
			foreach(TreeNode node in _treeNodeUC)
			{
				if(node.Text == backUC.AccessibleName)
				{
					node.ImageIndex = 1;
				}
				else
				{
					node.ImageIndex = 0;
				}
				
			}
			//Refresh the Button
            if (btnNext.Text != Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_NEXT"))
				btnNext.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_NEXT");
			//Refresh the Content
			int presentUCPosition = GetPositionOfThePresentUC(presentUC);
			presentUC = (UserControl)this.arrayUC.GetValue(presentUCPosition-1);
			SetPropertyForBtnAndUCs(GetPositionOfThePresentUC(presentUC));
			RefreshView();
			// After the move, nextUC is the page just left, so this hides it.
			nextUC.Visible = false;
			}

            /// <summary>
            /// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. it's
            /// becomes it''s.
            /// </summary>
            private static string EscapeSqlValue(object value)
            {
                return Convert.ToString(value).Replace("'", "''");
            }

            /// <summary>
            /// Completes the present page and advances. The welcome page decides between a fresh
            /// and a loaded dashboard, and the preview page moves to finish and relabels Next. The
            /// finish page saves and opens the dashboard, and any other page advances by one unless
            /// screen 2 has zero rows or columns.
            /// </summary>
            private void btnNext_Click(object sender, System.EventArgs e)
            {
                //Refresh the TreeView
                foreach (TreeNode node in _treeNodeUC)
                {
                    // Highlights the node of the page being left, not the one about to be shown.
                    if (node.Text == presentUC.AccessibleName)
                    {
                        node.ImageIndex = 1;
                    }
                    else
                    {
                        node.ImageIndex = 0;
                    }
                }
                //Ref: PR410

                if (presentUC.Name == "DBWelcomeScreenUC")
                {
                    int presentUCPosition1 = GetPositionOfThePresentUC(presentUC);
                    // Reads the choice from the page cached by ActivateControl under the same
                    // position key, which is the instance added to pnlContainer.
                    DBWelcomeScreenUC pr = GetUserControl(presentUCPosition1.ToString()) as DBWelcomeScreenUC;
                    _createFlag = pr.CreateNew;
                    //If flag is false,its not a CreateNew..its LoadExisting..
                    if (!_createFlag)
                    {
                        // Template chosen on the welcome page; its ID selects the stored setting
                        // row.
                        DashBoardTemplateSetting template = pr.DBoardTemplateSetting; ;
                        //system..Dashboard Settings

                        BELLATORDashBoardSetting setting = new BELLATORDashBoardSetting();
                        // Fills setting from the row whose ID matches, with quotes in the ID
                        // escaped.
                        _bellatorApp.DBManagerObj.PopulateObject(setting, typeof(BELLATORDashBoardSetting), " where ID = '" + EscapeSqlValue(template.ID) + "'");
                        // When no XML is stored, _xmlDashBoard keeps its current value.
                        if (setting.SettingsXml != null)
                        {
                            System.IO.MemoryStream stream = new System.IO.MemoryStream(setting.SettingsXml);
                            System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(Valnoria.LightRidge.PEAdvisor.DashBoard.XmlDashBoard));
                            // Replaces the shared definition; pages receive it on their next
                            // ActivateControl.
                            _xmlDashBoard = xmlSerializer.Deserialize(stream) as XmlDashBoard;
                            stream.Close();
                        }
                    }
                    else
                    {
                        // Creating new starts from an empty definition each time the welcome page
                        // is left.
                        _xmlDashBoard = new XmlDashBoard();                       
                    }
                }
               
                //Preview Screen?
                if (presentUC.Name == "DBPreviewScreenUC")
                {
                    //update button
                    btnNext.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_FINISH");
                    //get present ucPosition...
                    int presentUCPosition = GetPositionOfThePresentUC(presentUC);
                    // get next page into present page
                    presentUC = (UserControl)this.arrayUC.GetValue(presentUCPosition + 1);
                    //Refrsh...
                    SetPropertyForBtnAndUCs(presentUCPosition + 1);
                    // Moving to finish this way skips the generic step below, so Next reads Finish
                    // until Back restores it.
                    RefreshView();
                    
                }
                else if (presentUC.Name == "DBFinishScreenUC")
                {

                    // New row to save; for a loaded dashboard it takes over the old row's ID.
                    BELLATORDashBoardSetting BELLATORDashBoardObj = new BELLATORDashBoardSetting();
                    if (!_createFlag)
                    {
                        BELLATORDashBoardSetting bellatorDashBoardSetting = new BELLATORDashBoardSetting();
                        // Looks up the existing row by dashboard name, reuses its ID and then
                        // deletes it, so the commit below writes a replacement under the same ID.
                        _bellatorApp.DBManagerObj.PopulateObject(bellatorDashBoardSetting, typeof(BELLATORDashBoardSetting), " where Name = '" + EscapeSqlValue(_xmlDashBoard.Name) + "'");
                        BELLATORDashBoardObj.ID = bellatorDashBoardSetting.ID;
                        bellatorDashBoardSetting.ObjectState = DBOperation.Delete;
                        _bellatorApp.DBManagerObj.CommitObject((BaseObject)bellatorDashBoardSetting);

                    }

                    BELLATORDashBoardObj.Name = _xmlDashBoard.Name;
                    System.IO.MemoryStream in_memoryXMLStream = new System.IO.MemoryStream();
                    System.Xml.Serialization.XmlSerializer xmlSerializer1 = new System.Xml.Serialization.XmlSerializer(typeof(Valnoria.LightRidge.PEAdvisor.DashBoard.XmlDashBoard));
                    // Serializes as UTF-16 through an XmlTextWriter into memory; the bytes become
                    // SettingsXml.
                    System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(in_memoryXMLStream, System.Text.Encoding.Unicode);
                    xmlSerializer1.Serialize(writer, _xmlDashBoard);
                    // BaseStream is the same MemoryStream passed to the writer.
                    in_memoryXMLStream = writer.BaseStream as System.IO.MemoryStream;
                    Byte[] in_Bytes = in_memoryXMLStream.ToArray();
                    BELLATORDashBoardObj.SettingsXml = in_Bytes;
                    _bellatorApp.DBManagerObj.CommitObject((BaseObject)BELLATORDashBoardObj);

                    System.Collections.ArrayList childObj = new System.Collections.ArrayList();
                    childObj.Add(_xmlDashBoard);
                    // Hands the saved definition to the UI manager to open under the dashboard
                    // name, then closes the wizard.
                    _bellatorApp.LRRUIManagerObj.ShowWindow(600, childObj, _xmlDashBoard.Name, true);
                    Close();
                }               
                else
                {
                    // Target index is one past the present page.
                    int presentUCPosition = GetPositionOfThePresentUC(presentUC) + 1;
                    if (presentUC.Name == "DBScreen2UC")
                    {
                        // Screen 2 cannot be left with zero rows or columns. From index 1 the
                        // target becomes 2, this check subtracts 1, and the same page is
                        // refreshed.
                        if (_xmlDashBoard.Rows == 0 || _xmlDashBoard.Cols == 0)
                        {
                            Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_ROWS_COLS_CHECK");
                            presentUCPosition -= 1;
                        }
                    }
                    //Refresh the Content
                    presentUC = (UserControl)this.arrayUC.GetValue(presentUCPosition);
                    SetPropertyForBtnAndUCs(presentUCPosition);
                    RefreshView();
                }
            }
        #endregion
		#region initialization of Tree
		/// <summary>
		/// Builds a root node labelled by the SID_START header, then one child per page in arrayUC
		/// order, titled by the page's AccessibleName.
		/// </summary>
		private void InitializeTree(UserControl[] arrayUC)
		{
			TreeNode defNode = new TreeNode(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_START"));
			foreach(UserControl control in arrayUC)
			{
				TreeNode node = new TreeNode(control.AccessibleName);
				defNode.Nodes.Add(node);
				_treeNodeUC.Add(node);
			}
			trvUserControls.Nodes.Add(defNode);
			trvUserControls.ExpandAll();
		}
		#endregion
		#region properties
		/// <summary>
		/// Clearing pnlContainer also removes every page that ActivateControl had added to it.
		/// </summary>
		public UserControl ActivePane
		{
			get { return _activeUserControl; }
			set
			{
				pnlContainer.Controls.Clear();
				_activeUserControl = value;
				if ( value != null)
					pnlContainer.Controls.Add(_activeUserControl);
			}
		}
		#endregion

		#region public methods - getUserControl
		/// <summary>
		/// Returns the cached page for a position key, or null before that page has been activated.
		/// </summary>
		public UserControl GetUserControl(string identifier)
		{
			if (_userControlHashMap != null)
			{
				if ( _userControlHashMap.ContainsKey(identifier) )
					return (UserControl)_userControlHashMap[identifier];
			}
			return null;
		}
		#endregion

		#region public methods - addUserControl
		/// <summary>
		/// Adds under the key only when it is absent; an existing entry is kept.
		/// </summary>
		public void AddUserControl(UserControl ctl, int identifier)
		{
			if (_userControlHashMap != null)
			{
				if (!_userControlHashMap.ContainsKey(identifier))
					_userControlHashMap.Add(identifier,ctl);
			}
		}
		#endregion

		#region public methods - activate control
		/// <summary>
		/// Caches and shows a page by position key. A cached page gets the current _xmlDashBoard
		/// and is rebuilt where it needs it (BindControls, CreateLayoutPanel, CreateDashBoard). An
		/// uncached page is created, stored and added to pnlContainer.
		/// </summary>
		public void ActivateControl(string id) {
			_activeID = id;
			if (_userControlHashMap != null) 
			{
				pnlContainer.BringToFront();
				if ( _userControlHashMap.ContainsKey(id) ) 
				{
					switch (id)
					{
						case "0":
							DBWelcomeScreenUC welcomeScreenUC = _userControlHashMap[id] as DBWelcomeScreenUC;
                            welcomeScreenUC.DashBoardXML = _xmlDashBoard;
							welcomeScreenUC.BringToFront();
							break;
						case "1":
							DBScreen2UC DBScreenUC2 = _userControlHashMap[id] as DBScreen2UC;
                            DBScreenUC2.DashBoardXML = _xmlDashBoard;
							DBScreenUC2.BindControls();
							DBScreenUC2.BringToFront();
							break;
						case "2":
							DBLayoutUC layoutUC = _userControlHashMap[id] as DBLayoutUC;
							layoutUC.DashBoardXML = _xmlDashBoard;
							layoutUC.CreateLayoutPanel();
							layoutUC.BringToFront();
							break;
						case "3":
							DBPreviewScreenUC previewScreenUC = _userControlHashMap[id] as DBPreviewScreenUC;
							previewScreenUC.DashBoardXML = _xmlDashBoard;
							previewScreenUC.CreateDashBoard();
							previewScreenUC.BringToFront();
							break;
						case "4":
                            DBFinishScreenUC finishScreenUC = _userControlHashMap[id] as DBFinishScreenUC;
							finishScreenUC.DashBoardXML = _xmlDashBoard;
							finishScreenUC.BringToFront();
							break;
                        case "5":
                            DBLoadExistingUC loadExistingUC = _userControlHashMap[id] as DBLoadExistingUC;
                            loadExistingUC.DashBoardXML = _xmlDashBoard;
                            loadExistingUC.BringToFront();
                            break;

					}
					
				
				}
				else 
				{
					// Exceptions during creation are caught and dropped, so the wizard stays on
					// screen without the page.
					try 
					{
						UserControl ctl = CreateUserControl(id);
						_userControlHashMap.Add(id,ctl);
						pnlContainer.Controls.Add(ctl);
						ctl.BringToFront();
					}
					catch(Exception e)
					{
						string message = e.ToString();
					}

				}
			}
			else 
			{
				pnlContainer.BringToFront();
			}
			
		}
		#endregion


		#region public methods - createUserControl
		/// <summary>
		/// Builds the page for a position key, bound to the current _xmlDashBoard and docked to
		/// fill. For a key outside "0" to "5", or if a constructor throws, the exception is caught
		/// and null is returned.
		/// </summary>
		public UserControl CreateUserControl(string id) {
			UserControl ctl = null;
			try
			{
				
				switch (id)
				{
					case "0":
						ctl = new DBWelcomeScreenUC(_xmlDashBoard);
						break;
					case "1":
						ctl = new DBScreen2UC(_xmlDashBoard);
						break;
					case "2":
						ctl = new DBLayoutUC(_xmlDashBoard);
						break;
					case "3":
						ctl = new DBPreviewScreenUC(_xmlDashBoard);
						break;
                    case "4":
                        ctl = new DBFinishScreenUC(_xmlDashBoard);
						break;
                    case "5":
                        ctl = new DBLoadExistingUC(_xmlDashBoard);
                        break;

				}

				ctl.Dock = DockStyle.Fill;
				return ctl;
			}
			catch(Exception e)
			{
				string message = e.ToString();
				return ctl;
			}
		}
		#endregion
    }
}
