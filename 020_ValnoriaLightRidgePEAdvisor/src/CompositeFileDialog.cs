/*
 * Shows a CustomCollection of saved views or composite views in a read-only grid where one row can
 * be selected, and hands the clicked item back through ObjSelected when the user presses Open. The
 * collection constructor reads the application object from AppDomain data and builds the grid
 * columns from the collection's item type. Only composite-view collections get a row header and
 * row removal. Deleting a row first asks for confirmation in RecordDeleting, which removes the
 * matching search group level and composite view from the model. RecordDeleted then marks the
 * record's object for deletion, commits it and clears the selection.
 */
namespace Valnoria.LightRidge.PEAdvisor 
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Valnoria.LightRidge.BusinessObjects;
	using Valnoria.LightRidge.PEAdvisor.GridUtilities;
	using Valnoria.Utils.MessageLogger;						// needed for logging
	using Valnoria.Utils.HeaderDispatcher;
	using Valnoria.Utils.MessageDispatcher;
	using Syncfusion.Grouping;
	using Syncfusion.Windows.Forms.Grid;
	using Syncfusion.Windows.Forms.Grid.Grouping;
	using Valnoria.BusinessObjects;
	/// <summary>
	/// Dialog that lists saved or composite views for selection.
	/// </summary>
	public class CompositeFileDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnCancel;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridCompositeViews;
		private System.Windows.Forms.Button btnOpen;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter1;
		/// <summary>
		/// Data object of the last clicked record, which btnOpen_Click tests; it stays null until a
		/// record row is clicked and is reset to null after a deletion.
		/// </summary>
		private object _objSelected = null;
		/// <summary>
		/// Used only by the delete handlers, to reach DBManagerObj for commits.
		/// </summary>
		private BELLATORApp _bellatorApp;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Default constructor
		/// </summary>
		public CompositeFileDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
    		// Called after InitializeComponent, because that is where the form and its buttons are
    		// created and given their SID_ Tag values.
    		InternationalizationUtils.GetControlText(this, null);
		}

		/// <summary>
		/// Creates the dialog showing the given collection.
		/// </summary> 
		public CompositeFileDialog(CustomCollection custCollection)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
    		InternationalizationUtils.GetControlText(this,null);
			// The parameterless constructor leaves _bellatorApp unset and builds no grid, so a deletion
			// through that instance would fail.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			InitializeGrid(custCollection);
		}
        /// <summary>
        /// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompositeFileDialog));
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.gridCompositeViews = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCompositeViews)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.gridCompositeViews);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(450, 192);
            this.panel1.TabIndex = 1;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Enabled = false;
            this.splitter1.Location = new System.Drawing.Point(0, 187);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(448, 3);
            this.splitter1.TabIndex = 9;
            this.splitter1.TabStop = false;
            this.splitter1.Visible = false;
            // 
            // gridCompositeViews
            // 
            this.gridCompositeViews.Appearance.TopLeftHeaderCell.CellAppearance = Syncfusion.Windows.Forms.Grid.GridCellAppearance.Flat;
            this.gridCompositeViews.Appearance.TopLeftHeaderCell.CellType = "Row Header Cell";
            this.gridCompositeViews.Appearance.TopLeftHeaderCell.Clickable = false;
            this.gridCompositeViews.Appearance.TopLeftHeaderCell.ReadOnly = true;
            this.gridCompositeViews.Appearance.TopLeftHeaderCell.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Hide;
            this.gridCompositeViews.BackColor = System.Drawing.SystemColors.Window;
            this.gridCompositeViews.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridCompositeViews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCompositeViews.Location = new System.Drawing.Point(0, 0);
            this.gridCompositeViews.Name = "gridCompositeViews";
            this.gridCompositeViews.Size = new System.Drawing.Size(448, 190);
            this.gridCompositeViews.TabIndex = 8;
            this.gridCompositeViews.TableDescriptor.AllowEdit = false;
            this.gridCompositeViews.TableDescriptor.AllowNew = false;
            this.gridCompositeViews.TableDescriptor.AllowRemove = false;
            this.gridCompositeViews.TableDescriptor.Appearance.TopLeftHeaderCell.Clickable = false;
            this.gridCompositeViews.TableDescriptor.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridCompositeViews.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridCompositeViews.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridCompositeViews.TableDescriptor.TopLevelGroupOptions.ShowCaption = false;
            this.gridCompositeViews.TableDescriptor.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridCompositeViews.TableDescriptor.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridCompositeViews.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row;
            this.gridCompositeViews.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
            this.gridCompositeViews.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
            this.gridCompositeViews.TableOptions.ShowRowHeader = false;
            this.gridCompositeViews.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridCompositeViews.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridCompositeViews.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridCompositeViews.TopLevelGroupOptions.ShowCaption = false;
            this.gridCompositeViews.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridCompositeViews.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridCompositeViews.VersionInfo = "3.301.0.0";
            this.gridCompositeViews.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridCompositeViews_TableControlCellClick);
            this.gridCompositeViews.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridCompositeViews_RecordDeleting);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(352, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 24);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Tag = "SID_CANCEL";
            // 
            // btnOpen
            // 
            this.btnOpen.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOpen.Location = new System.Drawing.Point(256, 8);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(80, 24);
            this.btnOpen.TabIndex = 4;
            this.btnOpen.Tag = "SID_OPEN";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnOpen);
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 192);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(450, 48);
            this.panel2.TabIndex = 9;
            // 
            // CompositeFileDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(450, 240);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CompositeFileDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "SID_OPENS";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridCompositeViews)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region Private methods

		/// <summary>
		/// It initializes the Grid Control.
		/// </summary>
		private void InitializeGrid(CustomCollection custCollection) 
		{
			// Hash table contains Field Name and its value.
			System.Collections.Hashtable fieldValues = new System.Collections.Hashtable();
			System.Collections.Hashtable fieldNames = new System.Collections.Hashtable();
			
			// Layout is suspended for the column and style changes below. It is resumed at the end
			// without forcing a layout pass.
			gridCompositeViews.SuspendLayout();

			//Initialize Grid Look and feel.
			Valnoria.LightRidge.PEAdvisor.GridUtilities.SyncGridUtilities.InitializeGridLookAndFeel(gridCompositeViews);
			
			//Initialize grid columns by getting the associated Hash table.
			if (custCollection.ItemType	== typeof(BELLATORSavedView))
			{
				// Only the keys are filled in, naming the fields passed to InitializeGridColumns;
				// every value is null. Saved views get three fields, and any other item type gets
				// the four below.
				fieldValues.Add("SavedViewName", null);
				fieldValues.Add("SavedViewDescription", null);
				fieldValues.Add("Date/Time", null);
			}
			else
			{
				fieldValues.Add("Name", null);
				fieldValues.Add("Description", null);
				fieldValues.Add("Source", null);
				fieldValues.Add("TimeID", null);
			}

			// Row removal, the row header and the RecordDeleted handler are turned on only for
			// composite views. Other collections keep the AllowRemove = false set in
			// InitializeComponent.
			if (custCollection.ItemType	== typeof(BELLATORCompositeView))
			{
				this.gridCompositeViews.TableDescriptor.AllowRemove = true;
				this.gridCompositeViews.TableOptions.ShowRowHeader = true;
				this.gridCompositeViews.RecordDeleted += new Syncfusion.Grouping.RecordEventHandler(gridCompositeViews_RecordDeleted);
			}
			Valnoria.LightRidge.PEAdvisor.GridUtilities.SyncGridUtilities.InitializeGridColumns(gridCompositeViews, custCollection.ItemType, null, true, fieldValues);

			//Attaching collection to grid control.
			gridCompositeViews.DataSource = custCollection;
			// Runs after DataSource is set, so it styles the columns that exist once the
			// collection is bound: headers become static and field cells white.
			for (int i = 0; i < gridCompositeViews.TableDescriptor.Columns.Count; i++)
			{
				gridCompositeViews.TableDescriptor.Columns[i].Appearance.GetStyle(GridTableCellType.ColumnHeaderCell).CellType = "Static";
				gridCompositeViews.TableDescriptor.Columns[i].Appearance.GetStyle(GridTableCellType.RecordFieldCell).BackColor = System.Drawing.Color.White;
			}
			gridCompositeViews.TableDescriptor.Appearance.GetStyle(GridTableCellType.RecordFieldCell).AutoSize = true;
			gridCompositeViews.ResumeLayout(false);
		}
		#endregion

		#region Grid Event Handlers
		/// <summary>
		/// It for the TableControl Cell Click, Method gets called when user does the click action in the TableControl Cell.
		/// </summary>
		private void gridCompositeViews_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
		{
			try
			{
				// A click on grid row 1 leaves the selection unchanged.
				if (e.Inner.RowIndex == 1) return;
				ObjSelected	= e.TableControl.Table.CurrentRecord.GetData();
			}
			catch(Exception err)
			{
				// Any failure, such as there being no current record, is logged and swallowed, so
				// ObjSelected keeps its previous value.
				Logger.LogMessage(typeof(ComplexEquipment), err.Message);
			}
		}
		#endregion
		/// <summary>
		/// It is the Event Handler for the Click Method. When this button is clicked then it calls appropriate event handler associated with it.
		/// </summary>
		private void btnOpen_Click(object sender, System.EventArgs e)
		{
			if (ObjSelected == null)
			{
				BELLATORMessagBox.ShowMessage("SID_ITEMNOTSELECTED", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				// btnOpen has DialogResult OK, so resetting it to None keeps the dialog open after
				// the warning.
				this.DialogResult	= DialogResult.None;
			}
		}

		/// <summary>
		/// Gets/Sets Selected Object
		/// </summary>
		public object ObjSelected
		{
			get {return _objSelected;}
			set {_objSelected = value;}
		}
		#region delete button methods
		/// <summary>
		/// Runs after a row is removed. It deletes the object of the removed record, e.Record, and then
		/// clears the selection so Open cannot return the deleted item.
		/// </summary>
		private void gridCompositeViews_RecordDeleted(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			// A data object that is not a BaseObject is skipped, and the selection is then left as
			// it is.
			BaseObject obj = e.Record.GetData() as BaseObject; 
			if (obj != null)
			{
				obj.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete; 
				_bellatorApp.DBManagerObj.CommitObject(obj); 
			
				_objSelected = null;
			}
		}

		/// <summary>
		/// Runs before the grid removes the row. Answering No sets e.Cancel, so the removal does
		/// not go ahead and no model change is made.
		/// </summary>
		private void gridCompositeViews_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			DialogResult  resultMessageBox = BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL",  MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			
			if(resultMessageBox == DialogResult.Yes)
			{
				object recordObject = e.Record.GetData();
				// The ID is read through reflection, so the record object must expose an ID
				// property; its string form is the key for both lookups.
				string id = recordObject.GetType().GetProperty("ID").GetValue(recordObject, null).ToString();
				BELLATORCompositeView compositeView = BELLATORModel.ChildModel.CompositeViews.GetCompositeViewFromID(id);
				BELLATORSearchGroupLevel searchLevel = BELLATORModel.SearchGroupLevels.GetLevelFromID(id);
				// Each collection is changed, its pending changes are committed through
				// DBManagerObj, and then it is refreshed. The search group level is handled before
				// the composite view.
				BELLATORModel.SearchGroupLevels.Remove(searchLevel);
				_bellatorApp.DBManagerObj.CommitCollection(BELLATORModel.SearchGroupLevels.GetChanges());
				BELLATORModel.SearchGroupLevels.RefreshCollection();

				BELLATORModel.ChildModel.CompositeViews.Remove(compositeView);
				_bellatorApp.DBManagerObj.CommitCollection(BELLATORModel.ChildModel.CompositeViews.GetChanges());
				BELLATORModel.ChildModel.CompositeViews.RefreshCollection();

				MessageBox.Show(BELLATORHeaderText.GetHeaderString("SID_DELETE_CONFIRMATION"), BELLATORHeaderText.GetHeaderString("SID_LABLE"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				e.Cancel = true;
			}
		}
		#endregion
	}
}
