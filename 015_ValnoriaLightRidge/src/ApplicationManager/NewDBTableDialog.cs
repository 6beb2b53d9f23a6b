/*
 * Checks the table name, loads every existing table entity to look for a duplicate, and commits a
 * new one with a fresh GUID and the User Specific flag. A failed check writes to lblMessage and
 * returns without setting DialogResult, so the dialog stays open for correction. Success sets
 * DialogResult to OK, which closes the modal form.
 */
using System;
using System.Windows.Forms;
using Valnoria.AccessControl.Model;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// Adds a database table to the entities that access permissions are given on; a table
	/// already listed is refused.
	/// </summary>
	public class NewDBTableDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTableName;
		private System.Windows.Forms.TextBox txtTableName;
		private System.Windows.Forms.CheckBox chkUserSpecific;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private BELLATORApp _app;

		public NewDBTableDialog()
		{
			InitializeComponent();
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

		}

		private void InitializeComponent()
		{
			this.lblTableName = new System.Windows.Forms.Label();
			this.txtTableName = new System.Windows.Forms.TextBox();
			this.chkUserSpecific = new System.Windows.Forms.CheckBox();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblTableName
			// 
			this.lblTableName.Location = new System.Drawing.Point(16, 18);
			this.lblTableName.Name = "lblTableName";
			this.lblTableName.Size = new System.Drawing.Size(110, 20);
			this.lblTableName.Text = "Table Name";
			// 
			// txtTableName
			// 
			this.txtTableName.Location = new System.Drawing.Point(132, 16);
			this.txtTableName.Name = "txtTableName";
			this.txtTableName.Size = new System.Drawing.Size(210, 20);
			// 
			// chkUserSpecific
			// 
			this.chkUserSpecific.Location = new System.Drawing.Point(16, 48);
			this.chkUserSpecific.Name = "chkUserSpecific";
			this.chkUserSpecific.Size = new System.Drawing.Size(326, 20);
			this.chkUserSpecific.Text = "User Specific";
			// 
			// lblMessage
			// 
			this.lblMessage.ForeColor = System.Drawing.Color.Red;
			this.lblMessage.Location = new System.Drawing.Point(16, 80);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(326, 32);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(186, 120);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(267, 120);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "Cancel";
			// 
			// NewDBTableDialog
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(358, 156);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.lblTableName, this.txtTableName, this.chkUserSpecific, this.lblMessage, this.btnOK, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewDBTableDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New DB Table";
			this.ResumeLayout(false);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string tableName = txtTableName.Text.Trim();
			if(tableName == "")
			{
				lblMessage.Text = "Please enter the Table Name.";
				return;
			}
			DBEntities dbEntities = new DBEntities();
			_app.DBManagerObj.PopulateCollection(dbEntities, false);
			foreach(DBEntity existing in dbEntities)
			{
				// This is an exact, case-sensitive match on the trimmed input: an existing
				// "Orders" blocks "Orders" and " Orders ", but not "orders".
				if(existing.TableName == tableName)
				{
					lblMessage.Text = "Table '" + tableName + "' already exists.";
					return;
				}
			}
			DBEntity dbEntity = new DBEntity();
			dbEntity.DBEntitiesID = Guid.NewGuid().ToString();
			dbEntity.TableName = tableName;
			dbEntity.UserSpecific = chkUserSpecific.Checked;
			// The new entity is added to the loaded collection so that GetChanges below includes
			// it in the commit.
			dbEntities.Add(dbEntity);
			_app.DBManagerObj.CommitCollection(dbEntities.GetChanges());
			this.DialogResult = DialogResult.OK;
		}
	}
}
