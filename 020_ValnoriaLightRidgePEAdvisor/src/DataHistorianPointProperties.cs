/*
 * Fills a read-only list with one row per HistorianProps entry, showing its property name and site
 * component name. HistTag keeps the tag the list was built for.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Lists the properties that one historian tag is mapped to (HistorianProps: the property and
	/// its plant item). The historian points windows open it from a tag's context menu and add the
	/// tag to the caption.
	/// </summary>
	public class DataHistorianPointProperties : Form
	{
		private string _histTag;
		private ListView listViewProperties;
		private ColumnHeader columnProperty;
		private ColumnHeader columnPlantItem;
		private Button btnClose;

		public DataHistorianPointProperties(ArrayList histProps, string histTag)
		{
			_histTag = histTag;
			InitializeComponent();
			// Every element must be a HistorianProps. Any other type in the ArrayList throws
			// InvalidCastException at this foreach cast.
			foreach (HistorianProps prop in histProps)
			{
				listViewProperties.Items.Add(new ListViewItem(new string[] { prop.PropertyName, prop.SiteComponentName }));
			}
		}

		public string HistTag
		{
			get { return _histTag; }
		}

		private void InitializeComponent()
		{
			this.listViewProperties = new ListView();
			this.columnProperty = new ColumnHeader();
			this.columnPlantItem = new ColumnHeader();
			this.btnClose = new Button();
			this.SuspendLayout();
			// 
			// listViewProperties
			// 
			this.listViewProperties.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.listViewProperties.Columns.AddRange(new ColumnHeader[] { this.columnProperty, this.columnPlantItem });
			this.listViewProperties.FullRowSelect = true;
			this.listViewProperties.GridLines = true;
			this.listViewProperties.Location = new Point(8, 8);
			this.listViewProperties.Size = new Size(476, 218);
			this.listViewProperties.View = View.Details;
			this.columnProperty.Text = "Property";
			this.columnProperty.Width = 300;
			this.columnPlantItem.Text = "Plant Item";
			this.columnPlantItem.Width = 170;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnClose.DialogResult = DialogResult.OK;
			this.btnClose.Location = new Point(409, 234);
			this.btnClose.Size = new Size(75, 23);
			this.btnClose.Text = "Close";
			// 
			// DataHistorianPointProperties
			// 
			this.AcceptButton = this.btnClose;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(492, 265);
			this.Controls.Add(this.listViewProperties);
			this.Controls.Add(this.btnClose);
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Mapped Properties";
			this.ResumeLayout(false);
		}
	}
}
