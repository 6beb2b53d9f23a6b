/*
 * Checks the name typed into a small dialog and refuses it when it is empty or already used by any
 * stored dynamic case. Otherwise it commits a new case row for the current user and records the
 * row's ID on the shared application object, which it fetches from the AppDomain. The dialog
 * closes with OK only after that commit; Cancel changes nothing.
 */
using System;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.MessageDispatcher;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Creates a dynamic case: a named BELLATORDynamicSavedCase row owned by the logged-in user.
	/// On OK the case is stored and becomes the application's open dynamic case
	/// (BELLATORApp.DynamicCaseID), under which the dynamic components, properties and mappings
	/// entered next are saved.
	/// </summary>
	public class CreateDynamicCaseForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private BELLATORApp _bellatorApp;

		public CreateDynamicCaseForm()
		{
			InitializeComponent();
			InternationalizationUtils.GetControlText(this, null);
			// Read from AppDomain data under "AppObject". btnOK_Click dereferences it directly, so
			// that slot must be filled before the form is shown.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Trimming makes a name of only spaces count as empty, and the trimmed value is the
			// one stored.
			string name = txtName.Text.Trim();
			if (name == "")
			{
				BELLATORMessagBox.ShowMessage("SID_VALID_RUNCONTROLSET", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtName.Focus();
				return;
			}

			BELLATORDynamicSavedCases savedCases = new BELLATORDynamicSavedCases();
			_bellatorApp.DBManagerObj.PopulateCollection(savedCases);
			// Every stored case is compared, not only the current user's. The comparison is
			// case-sensitive, so "Pump" and "pump" are both accepted.
			foreach (BELLATORDynamicSavedCase savedCase in savedCases)
			{
				if (savedCase.Name == name)
				{
					MessageBox.Show(this, "A dynamic case with this name already exists.", "PE-Advisor", MessageBoxButtons.OK, MessageBoxIcon.Error);
					txtName.Focus();
					return;
				}
			}

			BELLATORDynamicSavedCase dynamicCase = new BELLATORDynamicSavedCase();
			dynamicCase.ObjectState = Valnoria.Globals.Enums.DBOperation.Insert;
			dynamicCase.Name = name;
			dynamicCase.Description = txtDescription.Text;
			dynamicCase.UserID = _bellatorApp.DBManagerObj.AccessControlModel.UserID;
			_bellatorApp.DBManagerObj.CommitObject(dynamicCase);

			// The ID is read only after CommitObject has run. Setting DialogResult then closes the
			// modal dialog with OK.
			_bellatorApp.DynamicCaseID = dynamicCase.ID;
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(12, 15);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(80, 18);
			this.lblName.Tag = "SID_NAME";
			this.lblName.Text = "Name";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(96, 12);
			this.txtName.MaxLength = 50;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(240, 20);
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(12, 43);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(80, 18);
			this.lblDescription.Tag = "SID_DESCRIPTION";
			this.lblDescription.Text = "Description";
			// 
			// txtDescription
			// 
			this.txtDescription.Location = new System.Drawing.Point(96, 40);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Size = new System.Drawing.Size(240, 60);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(180, 112);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Tag = "SID_OK";
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(261, 112);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Tag = "SID_CANCEL";
			this.btnCancel.Text = "Cancel";
			// 
			// CreateDynamicCaseForm
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(348, 147);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreateDynamicCaseForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Create Dynamic Case";
			this.ResumeLayout(false);
		}
	}
}
