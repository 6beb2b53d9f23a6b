/*
 * Requires a screen name and reloads the full screen-entity list to refuse a name already stored.
 * It then commits one new entity with a GUID id, plus the type and description exactly as typed. A
 * refused entry leaves the dialog open with a red message. A committed one sets DialogResult to
 * OK, which closes the modal form.
 */
using System;
using System.Windows.Forms;
using Valnoria.AccessControl.Model;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// Adds a screen to the entities that access permissions are given on; a screen already
	/// listed is refused.
	/// </summary>
	public class NewScreensDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblItemName;
		private System.Windows.Forms.TextBox txtItemName;
		private System.Windows.Forms.Label lblItemType;
		private System.Windows.Forms.TextBox txtItemType;
		private System.Windows.Forms.Label lblItemDescription;
		private System.Windows.Forms.TextBox txtItemDescription;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private BELLATORApp _app;

		public NewScreensDialog()
		{
			InitializeComponent();
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

		}

		private void InitializeComponent()
		{
			this.lblItemName = new System.Windows.Forms.Label();
			this.txtItemName = new System.Windows.Forms.TextBox();
			this.lblItemType = new System.Windows.Forms.Label();
			this.txtItemType = new System.Windows.Forms.TextBox();
			this.lblItemDescription = new System.Windows.Forms.Label();
			this.txtItemDescription = new System.Windows.Forms.TextBox();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblItemName
			// 
			this.lblItemName.Location = new System.Drawing.Point(16, 18);
			this.lblItemName.Name = "lblItemName";
			this.lblItemName.Size = new System.Drawing.Size(110, 20);
			this.lblItemName.Text = "Screen Name";
			// 
			// txtItemName
			// 
			this.txtItemName.Location = new System.Drawing.Point(132, 16);
			this.txtItemName.Name = "txtItemName";
			this.txtItemName.Size = new System.Drawing.Size(210, 20);
			// 
			// lblItemType
			// 
			this.lblItemType.Location = new System.Drawing.Point(16, 50);
			this.lblItemType.Name = "lblItemType";
			this.lblItemType.Size = new System.Drawing.Size(110, 20);
			this.lblItemType.Text = "Type";
			// 
			// txtItemType
			// 
			this.txtItemType.Location = new System.Drawing.Point(132, 48);
			this.txtItemType.Name = "txtItemType";
			this.txtItemType.Size = new System.Drawing.Size(210, 20);
			// 
			// lblItemDescription
			// 
			this.lblItemDescription.Location = new System.Drawing.Point(16, 82);
			this.lblItemDescription.Name = "lblItemDescription";
			this.lblItemDescription.Size = new System.Drawing.Size(110, 20);
			this.lblItemDescription.Text = "Description";
			// 
			// txtItemDescription
			// 
			this.txtItemDescription.Location = new System.Drawing.Point(132, 80);
			this.txtItemDescription.Name = "txtItemDescription";
			this.txtItemDescription.Size = new System.Drawing.Size(210, 20);
			// 
			// lblMessage
			// 
			this.lblMessage.ForeColor = System.Drawing.Color.Red;
			this.lblMessage.Location = new System.Drawing.Point(16, 112);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(326, 32);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(186, 152);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(267, 152);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "Cancel";
			// 
			// NewScreensDialog
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(358, 188);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.lblItemName, this.txtItemName, this.lblItemType, this.txtItemType, this.lblItemDescription, this.txtItemDescription, this.lblMessage, this.btnOK, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewScreensDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Screen";
			this.ResumeLayout(false);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string itemName = txtItemName.Text.Trim();
			if(itemName == "")
			{
				lblMessage.Text = "Please enter the Screen Name.";
				return;
			}
			UIEntities uiEntities = new UIEntities();
			// The list is loaded fresh on every OK, so a screen added elsewhere after the dialog
			// opened is still caught.
			_app.DBManagerObj.PopulateCollection(uiEntities, false);
			foreach(UIEntity existing in uiEntities)
			{
				// The comparison is case-sensitive: "Main" is refused when "Main" exists, but
				// "MAIN" is accepted.
				if(existing.ItemName == itemName)
				{
					lblMessage.Text = "Screen '" + itemName + "' already exists.";
					return;
				}
			}
			UIEntity uiEntity = new UIEntity();
			uiEntity.UIEntitiesID = Guid.NewGuid().ToString();
			uiEntity.ItemName = itemName;
			uiEntity.ItemType = txtItemType.Text;
			uiEntity.ItemDescription = txtItemDescription.Text;
			uiEntities.Add(uiEntity);
			_app.DBManagerObj.CommitCollection(uiEntities.GetChanges());
			this.DialogResult = DialogResult.OK;
		}
	}
}
