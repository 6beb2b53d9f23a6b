/*
 * Edits the messaging server's address, port and application name on a single options page. The
 * constructor takes the application object from the AppDomain slot "AppObject" and fills the three
 * text boxes through LoadData, and Refresh runs LoadData again. Save copies the boxes into the
 * MessagingServerInfoObj record that GetOptions returns and commits it through DBManagerObj. It
 * sets the shared OptionsUserControl.saved flag only when the commit succeeds. Save and Refresh
 * are the only ILRRUIContainer operations with a body.
 */
using System;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// Options page "Messaging Server" (SID_MSG_SERVER): address, port and application name of
	/// the messaging server that MessagingClient connects to (tcp://ServerIP:ServerPort/Name).
	/// It edits the options' MessagingServerInfoObj, the record the application loaded from
	/// the MessagingServerInfo table at login, and Save writes it back there.
	/// </summary>
	public class UserControlMessagingServer : System.Windows.Forms.UserControl, ILRRUIContainer
	{
		/// <summary>
		/// Stays null, as the designer code adds nothing to it, so Dispose only passes on to the
		/// base class.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblServerIP;
		private System.Windows.Forms.TextBox txtServerIP;
		private System.Windows.Forms.Label lblServerPort;
		private System.Windows.Forms.TextBox txtServerPort;
		private System.Windows.Forms.Label lblApplicationName;
		private System.Windows.Forms.TextBox txtApplicationName;

		/// <summary>
		/// Set once in the constructor; every read and write of the server record goes through its
		/// GetOptions and DBManagerObj.
		/// </summary>
		private BELLATORApp _app;
		private TabControl _parentTabControl = null;
		private TabPage _parentTabPage = null;

		public UserControlMessagingServer()
		{
			InitializeComponent();
			InternationalizationUtils.GetControlText(this, null);
			// The 'as' cast gives null when the slot is empty or holds another type, and LoadData
			// on the next line then throws NullReferenceException.
			_app = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			LoadData();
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
			this.lblServerIP = new System.Windows.Forms.Label();
			this.txtServerIP = new System.Windows.Forms.TextBox();
			this.lblServerPort = new System.Windows.Forms.Label();
			this.txtServerPort = new System.Windows.Forms.TextBox();
			this.lblApplicationName = new System.Windows.Forms.Label();
			this.txtApplicationName = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			this.lblServerIP.Location = new System.Drawing.Point(24, 27);
			this.lblServerIP.Name = "lblServerIP";
			this.lblServerIP.Size = new System.Drawing.Size(140, 20);
			this.lblServerIP.TabIndex = 0;
			this.lblServerIP.Tag = "SID_SERVER_IP";
			this.txtServerIP.Location = new System.Drawing.Point(168, 24);
			this.txtServerIP.Name = "txtServerIP";
			this.txtServerIP.Size = new System.Drawing.Size(176, 20);
			this.txtServerIP.TabIndex = 1;
			this.lblServerPort.Location = new System.Drawing.Point(24, 59);
			this.lblServerPort.Name = "lblServerPort";
			this.lblServerPort.Size = new System.Drawing.Size(140, 20);
			this.lblServerPort.TabIndex = 2;
			this.lblServerPort.Tag = "SID_SERVER_PORT";
			this.txtServerPort.Location = new System.Drawing.Point(168, 56);
			this.txtServerPort.Name = "txtServerPort";
			this.txtServerPort.Size = new System.Drawing.Size(176, 20);
			this.txtServerPort.TabIndex = 3;
			this.lblApplicationName.Location = new System.Drawing.Point(24, 91);
			this.lblApplicationName.Name = "lblApplicationName";
			this.lblApplicationName.Size = new System.Drawing.Size(140, 20);
			this.lblApplicationName.TabIndex = 4;
			this.lblApplicationName.Tag = "SID_APPLICATION_NAME";
			this.txtApplicationName.Location = new System.Drawing.Point(168, 88);
			this.txtApplicationName.Name = "txtApplicationName";
			this.txtApplicationName.Size = new System.Drawing.Size(176, 20);
			this.txtApplicationName.TabIndex = 5;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.txtApplicationName);
			this.Controls.Add(this.lblApplicationName);
			this.Controls.Add(this.txtServerPort);
			this.Controls.Add(this.lblServerPort);
			this.Controls.Add(this.txtServerIP);
			this.Controls.Add(this.lblServerIP);
			this.Name = "UserControlMessagingServer";
			this.Size = new System.Drawing.Size(552, 328);
			this.Tag = "SID_MSG_SERVER";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void LoadData()
		{
			// The record is fetched anew on every load instead of being kept in a field, so
			// Refresh shows whatever GetOptions returns at that moment.
			BELLATORMessagingServerInfo info = _app.GetOptions().MessagingServerInfoObj;
			txtServerIP.Text = info.ServerIP;
			txtServerPort.Text = info.ServerPort;
			txtApplicationName.Text = info.ApplicationName;
		}

		#region ILRRUIContainer Members

		/// <summary>
		/// Drops unsaved edits and shows the stored server again.
		/// </summary>
		public void Refresh()
		{
			LoadData();
		}

		/// <summary>
		/// Writes the edited server into the record and commits it; an unchanged page writes
		/// nothing. The messaging client uses the new address when it next connects.
		/// </summary>
		public void Save()
		{
			BELLATORMessagingServerInfo info = _app.GetOptions().MessagingServerInfoObj;
			// Plain string comparison: a port typed as "8080 " differs from "8080" and is written,
			// while an untouched page returns here with no database call and no saved flag.
			if (info.ServerIP == txtServerIP.Text && info.ServerPort == txtServerPort.Text && info.ApplicationName == txtApplicationName.Text)
				return;
			// The record is changed in place before the commit, so after a failed commit it still
			// holds the typed values.
			info.ServerIP = txtServerIP.Text;
			info.ServerPort = txtServerPort.Text;
			info.ApplicationName = txtApplicationName.Text;
			_app.DBManagerObj.CommitObject(info);
			// HasError is read from the record after CommitObject; on error the message ends the
			// save, so neither SetSelectedState nor the saved flag runs.
			if (info.HasError)
			{
				Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			info.SetSelectedState();
			OptionsUserControl.saved = true;
		}

		/// <summary>
		/// The remaining operations have empty bodies; among the Supports methods below only
		/// SupportsSave and SupportsRefresh return true.
		/// </summary>
		public void CopyMasterProperties() { }
		public void Paste() { }
		public void Copy() { }
		public void Print() { }
		public void PrintPreview() { }
		public void PageSetup() { }
		public void Undo() { }
		public void Delete() { }
		public void ArrangeColumns() { }
		public void ClearFilter() { }
		public void InsertNewRows() { }
		public void ImportToExcel() { }
		public void Export() { }
		public void SelectionPaste() { }
		public void RightLevel() { }
		public void LeftLevel() { }
		public void UpLevel() { }
		public void DownLevel() { }
		public void ClearSort() { }
		public void CopyUOMTypes() { }
		public void ShowPropertyList() { }
		public void ShowComponentList() { }
		public void LeftColMovement() { }
		public void RightColMovement() { }
		public void OpenCompositeView() { }
		public void TransposeView() { }
		public void OpenQuery() { }
		public void OpenView() { }

		public bool PerformDirtyChk
		{
			get { return true; }
		}

		public bool SupportsMasterPropertiesCopy() { return false; }
		public bool SupportsCopy() { return false; }
		public bool SupportsPaste() { return false; }
		public bool SupportsExport() { return false; }
		public bool SupportsSave() { return true; }
		public bool SupportsRefresh() { return true; }
		public bool SupportsDelete() { return false; }
		public bool SupportsPrint() { return false; }
		public bool SupportsArrangeColumns() { return false; }
		public bool SupportsClearFilter() { return false; }
		public bool SupportsInsertNewRows() { return false; }
		public bool SupportsImportToExcel() { return false; }
		public bool SupportsSelectionPaste() { return false; }
		public bool SupportsLevel() { return false; }
		public bool SupportsClearSort() { return false; }
		public bool SupportsCopyUOMTypes() { return false; }
		public bool SupportsResultsFilter() { return false; }
		public bool SupportsCompositeView() { return false; }
		public bool SupportsPageSetup() { return false; }
		public bool SupportsUndo() { return false; }

		/// <summary>
		/// Only stored; nothing in this class reads the parent tab control or tab page.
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

		#endregion
	}
}
