/*
 * Hosts a set of option panels under a caption bar. Each panel is created the first time its
 * string id is activated and is then cached in a hashtable keyed by that id. ActivateControl
 * either brings a cached panel forward or asks CreateUserControl to build one, docks it in panel2
 * and attaches a Load handler that applies saved grid settings. The ILRRUIContainer members mostly
 * fan out over every cached panel (Refresh, Save, SelectionPaste, ClearSort, CopyUOMTypes) or act
 * on the panel from the last ActivateControl call (Print, PrintPreview); many others are empty.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Valnoria.Utils.MessageLogger;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.BusinessObjects;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// In the layout, panel1 fills the control and holds the caption panel on top and panel2 below
	/// it; panel3 sits inside panel2.
	/// </summary>
	public class OptionsUserControl : System.Windows.Forms.UserControl, Valnoria.BusinessObjects.ILRRUIContainer
	{
		private System.Windows.Forms.Panel pnlLabel;
		private System.Windows.Forms.Label lblText;
		/// <summary>
		/// Set only through ActivePane, and separate from _activeID, which ActivateControl sets.
		/// </summary>
		private System.Windows.Forms.UserControl _activeUserControl = null;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		/// <summary>
		/// Key used by Print and PrintPreview; it stays null until ActivateControl is first called.
		/// </summary>
		private string _activeID = null;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Hashtable keys keep their type, so entries added with an int key are found only by int
		/// lookups such as GetUISettingsControl, and string-keyed entries only by string lookups.
		/// </summary>
		private Hashtable _userControlHashMap = null;
		
		public OptionsUserControl()
		{
			InitializeComponent();
			_userControlHashMap = new Hashtable();
		}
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

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.pnlLabel = new System.Windows.Forms.Panel();
			this.lblText = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.pnlLabel.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlLabel
			// 
			this.pnlLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlLabel.Controls.Add(this.lblText);
			this.pnlLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlLabel.Location = new System.Drawing.Point(0, 0);
			this.pnlLabel.Name = "pnlOUCLabel";
			this.pnlLabel.Size = new System.Drawing.Size(552, 32);
			this.pnlLabel.TabIndex = 5;
			// 
			// lblText
			// 
			this.lblText.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.lblText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblText.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblText.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblText.Location = new System.Drawing.Point(0, 0);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(550, 30);
			this.lblText.TabIndex = 1;
			this.lblText.Tag = "SID_PJCTCONFIGURATION";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.pnlLabel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panelOUC1";
			this.panel1.Size = new System.Drawing.Size(552, 360);
			this.panel1.TabIndex = 6;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Controls.Add(this.panel3);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.DockPadding.Top = 1;
			this.panel2.Location = new System.Drawing.Point(0, 32);
			this.panel2.Name = "panelOUC2";
			this.panel2.Size = new System.Drawing.Size(552, 328);
			this.panel2.TabIndex = 6;
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.White;
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.DockPadding.Top = 1;
			this.panel3.Location = new System.Drawing.Point(0, 1);
			this.panel3.Name = "panelOUC3";
			this.panel3.Size = new System.Drawing.Size(552, 327);
			this.panel3.TabIndex = 7;
			// 
			// OptionsUserControl
			// 
			this.Controls.Add(this.panel1);
			this.Name = "OptionsUserControl";
			this.Size = new System.Drawing.Size(552, 360);
			this.Tag = "SID_OPTIONSUSERCTRL";
			this.pnlLabel.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public string CaptionText
		{
			set
			{
				lblText.Text = value;
			}
			get
			{
				return lblText.Text;
			}
		}

		/// <summary>
		/// Disables the currently active pane and activates the new pane
		/// </summary>
		public UserControl ActivePane
		{
			get
			{
				return _activeUserControl;
			}
			set
			{
				// Clearing panel2 detaches every panel it holds, including those ActivateControl
				// added, but the hashtable still keeps them.
				panel2.Controls.Clear();
				_activeUserControl = value;
				// A null value leaves panel2 empty.
				if (value != null)
					panel2.Controls.Add(	_activeUserControl	);
			}
		}
		/// <summary>
		/// Adds new user control
		/// </summary>
		public void AddUserControl(UserControl ctl, int identifier)
		{
			if(_userControlHashMap!=null)
			{
				// A duplicate identifier is ignored, so the first control registered under it is
				// kept.
				if(!_userControlHashMap.ContainsKey(identifier))
					_userControlHashMap.Add(identifier,ctl);
			}
		}

		/// <summary>
		/// Returns the instance of the control associated with the given identifier
		/// </summary>
		public System.Windows.Forms.UserControl GetControl(string id)
		{
		
			if(_userControlHashMap!=null)
			{
				// An unknown id gives null, as does a stored value that is not a UserControl,
				// since the as cast then yields null.
				if(_userControlHashMap.ContainsKey(id))
				{
					return _userControlHashMap[id] as System.Windows.Forms.UserControl;
				}
			}
			return null;
		}
		/// <summary>
		/// Activates the user control pointed to the given identifier
		/// </summary>
		public void ActivateControl(string id)
		{
			// The id is recorded first, so Print and PrintPreview target it even when creation
			// below fails or returns null.
			this._activeID = id;
			if (_userControlHashMap!=null)
			{
				// panel2 is raised among its siblings before the chosen panel is raised inside
				// panel2.
				panel2.BringToFront();
				if (_userControlHashMap.ContainsKey(id))
				{

					UserControl activate = (UserControl) _userControlHashMap[id];
					// A cached panel is only brought to front; it is not added to panel2 again.
					activate.BringToFront();
				}
				else
				{
					try 
					{
						// A null result returns before anything is cached, so the next call with
						// the same id tries to create the panel again.
						UserControl activate =CreateUserControl(id);
						if (activate == null)
							return;
						_userControlHashMap.Add(id,activate);
						panel2.Controls.Add(activate);
						activate.BringToFront();
					}
						
					catch (Exception ex) 
					{
						// Failures here are logged at ERROR and swallowed; no panel is shown, and
						// if the throw comes before Add, the id stays out of the cache.
						Logger.LogMessage (typeof(OptionsUserControl), "ActivateControl:" + ex.Message,Logger.Level.ERROR );
					
					}
				}
			}
			else
			{
				// With no cache, the empty panel3 is raised instead.
				panel3.BringToFront();
			}
		
		}
		public UserControlPersistance GetUISettingsControl()
		{
			// The key is the int 12, which only AddUserControl can store; the explicit cast throws
			// InvalidCastException if that entry is not a UserControlPersistance.
			if(_userControlHashMap.ContainsKey(12))
			{
				return (UserControlPersistance)_userControlHashMap[12];
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// Creates the control based on the identifier
		/// </summary>
		public System.Windows.Forms.UserControl CreateUserControl(string id)
		{
			// Starts as null so that the catch block can return it when the switch or the setup
			// below throws.
			UserControl activate=null;
			try 
			{
				// Each case builds one new panel; the SID_13, SID_14 and SID_15 cases share one
				// class and differ only in the CollectionNames value passed.
				switch (id)
				{
					case "SID_MODE_DEF":
						activate =new UserControlModeDefn();
                        break;						
					case "SID_MODE_SETS":
						activate =new ModesSet();
                        break;
					case "SID_UOM_DEF":
						activate =new UserControlUOMDefinition();
						break;
					case "SID_UOM_TYPE_DEF":
						activate =new UserControUOMTypeDefinition();
						break;
					case "SID_UOM_SET_DEF":
						activate =new UserControlUOMSetDefinition();
						break;
					case "SID_QUALIFIERS":
						activate =new UserControlQualifiers();
						break;
					case "SID_CHEMICAL_COMP":
						activate =new UserControlChemicalComponents();
						break;
					case "SID_DATA_ARRAYS":
						activate =new UserControlDataArrays();
						break;
					case "SID_DB_INFO":
						activate =new UserControlDataBase();
						break;
					case "SID_9":
						activate =new UserControlHistorianConnectionDetails();
						break;
					case "SID_UCF_DEF":
						activate =new UserControlUCFDefinition();
						break;
					case "SID_AVAILABLE_REFG":
						activate =new UserControlAvailableRefregerants();
						break;
					case "SID_PERSISTANCE":
						activate =new UserControlPersistance();
						break;
					case "SID_13":
						activate=new UserControlDataBaseConnectionInfos(CollectionNames.TUNING);
						break;
					case "SID_14":
						activate=new UserControlDataBaseConnectionInfos(CollectionNames.OFFLINE);
						break;
					case "SID_15":
						activate=new UserControlDataBaseConnectionInfos(CollectionNames.RECORDING_VALUES);
						break;
					case "SID_REMOT_SERVER_INFO":
						activate=new UserControlRemotingConnectionInfos();
						break;
					case "SID_CONFIG_UOMS":
						activate=new UserControlConfiguredUOMs();
						break;	
					case "SID_18":
						activate=new UserControlBlank();
						break;
					case "SID_CONSTANT":
						activate=new UserControlConstants();
						break;
                    case "SID_CONST_HIST_MAPPING":
                        activate=new UserControlConstantHistMapping();
                        break;
                    case "SID_HIST_TEXT_COLLECTION":
                        activate=new UserControlHistorianTextCollection();
                        break;
					case "SID_MSG_SERVER":
						activate=new UserControlMessagingServer();
						break;
					case "SID_EVV_DEFN":
						activate=new UserControlEVVDefinitions();
						break;
					case "SID_ONLINE_HIST_DETL":
						activate=new UserControlDataHistorian();
						break;
				    case "SID_45":
						activate=new UserControlDataTypeDefinition();
						break;
                    case "SID_TREND_OPTIONS":
                        activate = new UserControlTrendOptions();
                        break;
                    case "SID_TREND_TEMPLATES":
                        activate = new UserControlTrendTemplates();
                        break;
                    case "SID_TREND_COMPRESSION":
                        activate = new UserControlTrendCompressionOptions();
                        break;
                    case "SID_ROLL_UP_TYPE":
                        activate = new UserControlRollUpType();
                        break;
                    case "SID_EXCEL_VIEWS":
                        activate = new UserControlExcelViewConfig();
                        break;
        }

				// An id that matches no case leaves activate null, so this line throws; the catch
				// logs it and returns null, which ActivateControl treats as nothing to show.
				activate.Dock = DockStyle.Fill;
				// The handler is attached before the panel is added to panel2, so it is in place
				// when the panel first loads.
				activate.Load +=new EventHandler(uc_Load);
				return activate;
			}
			catch (Exception ex)
			{
				Logger.LogMessage(typeof(OptionsUserControl), "CreateUserControl:" + ex.Message, Logger.Level.ERROR);
				return activate;
			}
		}
		
		private void uc_Load (object sender,EventArgs e)
		{
			// sender is the loading panel; the grid settings are applied with this control as the
			// container and the fixed key "260".
			ApplicationPersistanceUtil.ApplyGridSettings(sender as System.Windows.Forms.Control,this as ILRRUIContainer,"260");

		}

		#region ILRRUIContainer Members

		public void Refresh()
		{
			// The foreach casts every cached value to ILRRUIContainer, so a cached control that
			// does not implement it throws InvalidCastException.
			foreach(Valnoria.BusinessObjects.ILRRUIContainer ctl in _userControlHashMap.Values)
			{
				ctl.Refresh();
			}
		}

        /// <summary>
        /// Static, so it is shared by every instance and can be set from outside this class; Save
        /// clears it before the loop and again after showing its message.
        /// </summary>
        public static bool saved = false;
		public void Save()
		{
            saved = false;
            bool failed = false;
            // Every cached panel is saved, not just the visible one. An exception from one panel
            // is logged as a warning and the remaining panels are still saved.
            foreach (object ctl in _userControlHashMap.Values)
            {
                Valnoria.BusinessObjects.ILRRUIContainer container = ctl as Valnoria.BusinessObjects.ILRRUIContainer;
                if (container != null)
                {
                    try
                    {
                        container.Save();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(typeof(OptionsUserControl), "Save:" + e.Message, Logger.Level.WARN);
                        failed = true;
                    }

                }

            }
            // The success message needs saved to be true after the loop and no panel to have
            // thrown. For example, if two panels save without error but saved stays false, the
            // no-data message is still shown.
            if (saved && !failed)
            {
                BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
				saved=false;
            }
            else
            {
                BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
				saved=false;
            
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

		public void Print()
		{
			// Only the panel of the last activated id is printed; a missing key makes the
			// Hashtable indexer return null, and then nothing happens.
			Valnoria.BusinessObjects.ILRRUIContainer ctl = _userControlHashMap[_activeID] as Valnoria.BusinessObjects.ILRRUIContainer;
			if (ctl != null)
				ctl.Print();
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
			// Selection paste is sent to every cached panel, not just the visible one, with the
			// same cast rule as Refresh.
			foreach(Valnoria.BusinessObjects.ILRRUIContainer ctl in _userControlHashMap.Values)
			{
				
					ctl.SelectionPaste();
			}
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
		/// Only SelectionPaste, ClearSort, CopyUOMTypes and PageSetup report support; every other
		/// Supports method here returns false.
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
			return false;
		}

		public bool SupportsRefresh()
		{
			return false;
		}

		public bool SupportsDelete()
		{
			return false;
		}

		public bool SupportsPrint()
		{
			return false;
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
			return true;
		}

		public bool SupportsLevel()
		{
			return false;
		}

		/// <summary>
		/// Both parent properties ignore assignments and always read null.
		/// </summary>
		public System.Windows.Forms.TabControl ParentTabControl
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public System.Windows.Forms.TabPage ParentTabPage
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public void ClearSort()
		{
			// Sorting is cleared on every cached panel, including hidden ones.
			foreach(Valnoria.BusinessObjects.ILRRUIContainer ctl in _userControlHashMap.Values)
			{
				ctl.ClearSort();
			}
		}

		public bool SupportsClearSort()
		{
			return true;
		}
        public void CopyUOMTypes()
        { 
            foreach(Valnoria.BusinessObjects.ILRRUIContainer ctl in _userControlHashMap.Values)
            {
                ctl.CopyUOMTypes();
            }
        }

        public bool SupportsCopyUOMTypes()
        {
            return true;
        }

		public void PrintPreview()
		{
			// Uses the same lookup as Print, so only the panel of the last activated id is
			// previewed.
			Valnoria.BusinessObjects.ILRRUIContainer ctl = _userControlHashMap[_activeID] as Valnoria.BusinessObjects.ILRRUIContainer;
			if (ctl != null)
				ctl.PrintPreview();
            
		}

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

		public void LeftColMovement()
		{
		}

		public void RightColMovement()
		{
		}

		public void PageSetup()
		{
			// Page setup does not involve any cached panel; each call creates a new
			// GridGroupingPrint.
			GridUtilities.GridGroupingPrint gridPrint = new GridGroupingPrint();
			gridPrint.PageSetUp ();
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
        /// Specifies whether control supports composite view
        /// </summary>
        public bool SupportsOpenCompositeView()
        {
            return false;
        }

        /// <summary>
        /// Specifies whether control supports transpose view
        /// </summary>
        public bool SupportsTransposeView()
        {
            return false;
        }

        /// <summary>
        /// Specifies whether control supports query
        /// </summary>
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

        #region ILRRUIContainer Members


        public bool PerformDirtyChk
        {
            get
            {
                // Returns true regardless of the cached panels' state.
                return true;
            }
        }

        #endregion
    }
}
