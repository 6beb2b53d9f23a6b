/*
 * Shows one editable grid row for each usage of the index item, and each row's Tag holds the usage
 * object it came from. On OK the grid is compared with those objects: tagged rows update their
 * usage in place, untagged rows become new usages, and usages whose rows were deleted are removed
 * from the model.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Edits the usages of one index item (BELLATORIndicesXRef): its rows of the model's
	/// IndicesUsages. On OK edited rows are marked changed, new rows are added to the model's
	/// collection under the item's ID and removed rows are taken out of it; IndicesConfiguration
	/// saves those changes with the rest. Cancel leaves the model as it was.
	/// </summary>
	public class UsageWindow : Form
	{
		private BELLATORIndicesXRef _indicesXRef;
		private BELLATORIndicesUsages _usages;

		private DataGridView gridUsages;
		private Button btnOK;
		private Button btnCancel;

		public UsageWindow(BELLATORIndicesXRef indicesXRef)
		{
			_indicesXRef = indicesXRef;
			InitializeComponent();

			// _usages keeps the original set so that OK can find the usages whose rows are gone.
			_usages = BELLATORModel.IndicesUsages.GetUsagesFromIndexRefID(indicesXRef.ID);
			foreach (BELLATORIndicesUsage usage in _usages)
			{
				int row = gridUsages.Rows.Add(usage.UsageParameter, usage.UsageValue, usage.Description);
				// The tag links the row to its usage; rows the user adds have no tag, and that is
				// how OK spots them.
				gridUsages.Rows[row].Tag = usage;
			}
			Text = Text + " [" + indicesXRef.Name + "]";
		}

		private void InitializeComponent()
		{
			this.gridUsages = new DataGridView();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			((System.ComponentModel.ISupportInitialize)(this.gridUsages)).BeginInit();
			this.SuspendLayout();
			// 
			// gridUsages
			// 
			this.gridUsages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.gridUsages.Columns.Add("UsageParameter", "Usage Parameter");
			this.gridUsages.Columns.Add("UsageValue", "Usage Value");
			this.gridUsages.Columns.Add("Description", "Description");
			this.gridUsages.Location = new Point(8, 8);
			this.gridUsages.Size = new Size(476, 218);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.Location = new Point(328, 234);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(409, 234);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			// 
			// UsageWindow
			// 
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(492, 265);
			this.Controls.Add(this.gridUsages);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Usage";
			((System.ComponentModel.ISupportInitialize)(this.gridUsages)).EndInit();
			this.ResumeLayout(false);
		}

		private static string CellText(DataGridViewRow row, string column)
		{
			object value = row.Cells[column].Value;
			// Empty cells come back null, so they read as an empty string.
			return value == null ? "" : value.ToString();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Commits the cell still being edited, so its value is read below.
			gridUsages.EndEdit();
			ArrayList kept = new ArrayList();
			foreach (DataGridViewRow row in gridUsages.Rows)
			{
				// The blank entry row at the bottom is skipped, but every other row becomes a
				// usage, even one whose cells are all empty.
				if (row.IsNewRow)
					continue;
				BELLATORIndicesUsage usage = row.Tag as BELLATORIndicesUsage;
				if (usage == null)
				{
					usage = new BELLATORIndicesUsage();
					usage.IndicesXRefID = _indicesXRef.ID;
					usage.UsageParameter = CellText(row, "UsageParameter");
					usage.UsageValue = CellText(row, "UsageValue");
					usage.Description = CellText(row, "Description");
					BELLATORModel.IndicesUsages.Add(usage);
				}
				else
				{
					// Null fields compare as empty strings, so a null value next to an empty cell
					// does not count as a change.
					if ((usage.UsageParameter ?? "") != CellText(row, "UsageParameter"))
					{
						usage.UsageParameter = CellText(row, "UsageParameter");
						usage.SetDirtyFlag("UsageParameter");
					}
					if ((usage.UsageValue ?? "") != CellText(row, "UsageValue"))
					{
						usage.UsageValue = CellText(row, "UsageValue");
						usage.SetDirtyFlag("UsageValue");
					}
					if ((usage.Description ?? "") != CellText(row, "Description"))
						usage.Description = CellText(row, "Description");
				}
				kept.Add(usage);
			}
			foreach (BELLATORIndicesUsage usage in _usages)
			{
				if (!kept.Contains(usage))
					BELLATORModel.IndicesUsages.Remove(usage);
			}
			DialogResult = DialogResult.OK;
		}
	}
}
