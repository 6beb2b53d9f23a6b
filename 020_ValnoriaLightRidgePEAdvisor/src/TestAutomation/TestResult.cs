/*
 * Fills a read-only grid with one row for each test case of a test-run XML document, reading each
 * case's ID, ScreenName and Status children as text. The constructor builds the controls first and
 * then binds the table that CreateDataSource returns, so the grid exists before it gets its data.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;

namespace Valnoria.LightRidge.PEAdvisor.TestAutomation
{
	/// <summary>
	/// Shows the outcome of a test run: every test case of the template with the status the run
	/// wrote into it (Passed, Failed or Not Evaluated).
	/// </summary>
	public class TestResult : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dgResults;
		private System.Windows.Forms.Panel pnlButtons;
		private System.Windows.Forms.Button btnClose;

		public TestResult(XmlDocument oXML)
		{
			InitializeComponent();
			dgResults.DataSource = CreateDataSource(oXML);
		}

		private void InitializeComponent()
		{
			this.dgResults = new System.Windows.Forms.DataGrid();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnClose = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dgResults)).BeginInit();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// dgResults
			// 
			this.dgResults.DataMember = "";
			this.dgResults.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgResults.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgResults.Name = "dgResults";
			this.dgResults.ReadOnly = true;
			this.dgResults.TabIndex = 0;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnClose);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(520, 40);
			this.pnlButtons.TabIndex = 1;
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(432, 8);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 0;
			this.btnClose.Text = "Close";
			// 
			// TestResult
			// 
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(520, 320);
			this.Controls.Add(this.dgResults);
			this.Controls.Add(this.pnlButtons);
			this.Name = "TestResult";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Test Results";
			((System.ComponentModel.ISupportInitialize)(this.dgResults)).EndInit();
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>One row a test case of the template (batches repeat their cases, so only the
		/// cases directly under the root are listed).</summary>
		private DataTable CreateDataSource(XmlDocument oXML)
		{
			DataTable dtResults = new DataTable("TestResults");
			dtResults.Columns.Add(new DataColumn("Test Case", typeof(string)));
			dtResults.Columns.Add(new DataColumn("Screen Name", typeof(string)));
			dtResults.Columns.Add(new DataColumn("Status", typeof(string)));
			// A document with no root still returns the table with its three columns, so the grid
			// shows headers and no rows.
			if (oXML.DocumentElement == null)
				return dtResults;
			foreach (XmlNode oNode in oXML.DocumentElement.SelectNodes("TestCase"))
			{
				DataRow dr = dtResults.NewRow();
				dr[0] = InnerText(oNode, "ID");
				dr[1] = InnerText(oNode, "ScreenName");
				dr[2] = InnerText(oNode, "Status");
				dtResults.Rows.Add(dr);
			}
			return dtResults;
		}

		private static string InnerText(XmlNode oNode, string name)
		{
			XmlNode child = oNode.SelectSingleNode(name);
			// A missing child gives an empty cell rather than a null.
			return child == null ? "" : child.InnerText;
		}
	}
}
