/*
 * Lets the user view and save aggregates that group other aggregates. A top grid shows the group
 * aggregates, and a bottom read-only grid shows link records that pair a group ID with a member
 * aggregate ID. The constructor loads data through InitDataSource and then binds both grids; the
 * mode string decides whether stored groups are read from the database or one new group is built
 * in memory from the given aggregates. Changing the record in the top grid filters the link
 * collection to the chosen group. Save commits group changes and then link changes, while Refresh
 * and Undo clear the collections and reload everything before rebinding.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.BusinessObjects;
using Valnoria.Utils.MessageLogger;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.ExecutionEngine;
using System.Data.OleDb;
using System.Data;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Runtime.Serialization.Formatters.Binary;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;


namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Form for grouping aggregates into aggregates of aggregates.
	/// </summary>
	public class AggregateOfAggregates : Form,ILRRUIContainer 
	{

		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem5;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem6;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barClose;
		private Panel panel1;
		private Panel panel2;
		private ImageList imageList1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Taken from AppDomain data under "AppObject" in the constructor; every database load and
		/// commit here goes through its DBManagerObj.
		/// </summary>
		private BELLATORApp _app;
		private BELLATORAggregates _bellatorAggregates;
		private BELLATORAggregateOfAggregates _aggrEquipGrpItemListToInsert = new BELLATORAggregateOfAggregates();
		/// <summary>
		/// Link records shown in the bottom grid; in "Equipment" mode this field is pointed at
		/// _aggrOfAggregates.
		/// </summary>
		private BELLATORAggregateOfAggregates _bellatorAggregateLists;
		private BELLATORAggregateOfAggregates _aggrOfAggregates = new BELLATORAggregateOfAggregates();
		private BELLATORMasterComponents _bellatorMasterComps = new BELLATORMasterComponents();
		/// <summary>
		/// Maps AggregateID to aggregate and is filled at the end of InitDataSource; Hashtable.Add
		/// throws on a repeated key, so this table is cleared before Refresh and resetValues
		/// reload.
		/// </summary>
		private Hashtable _allAggregate = new Hashtable();
		private BELLATORAggregate _aggregate;

		private Hashtable _equipToDelete = new Hashtable();
		private Hashtable _equipToInsert = new Hashtable();
		/// <summary>
		/// Aggregates loaded with no condition; the drop-down handler filters it by master
		/// component type.
		/// </summary>
		private BELLATORAggregates _aggregatesCompleteList;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemSave;
		private BELLATORAggregateOfAggregate _aggrEquipmentGrpItemFD;
		private BELLATORAggregateOfAggregate _aggrEquipmentGrpItemFI;
		private string _aggrNameToDelete;
		private string _recordValueChanged = "0";
		/// <summary>
		/// "0" makes InitDataSource query the database afresh; "1", set only while resetValues
		/// runs, makes it refresh the existing collections instead.
		/// </summary>
		private string _resetInvoked = "0";
		private bool _chkAggregate = true;
		private Valnoria.LightRidge.PEAdvisor.GridUtilities.GridExcelFormatter _gridExcelFormatter = new GridExcelFormatter();
		private string sAggregateIDList = "";
		private string sAggregateType = "";
		private string sEquipmentType = "";
		private Panel pnlAggregatesOption;
		private Panel pnlAggregates;
        private XPToolBar xpToolBar1;
		private GridGroupingControl gridAggregateList;
		private GridGroupingControl gridAggregateGroups;
        private TabControl _parentTabControl;
        private TabPage _parentTabPage;

		public AggregateOfAggregates(string sAggregatesIDList,string sType,string sEquipType)
		{
			InitializeComponent();
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			sAggregateIDList = sAggregatesIDList;
			sAggregateType = sType;
			sEquipmentType = sEquipType;
			// Data is loaded before binding because both bind methods read the collections'
			// ItemType and use them as data sources.
			InitDataSource(sAggregatesIDList,sAggregateType);
			// The bottom grid is read-only, so a click on it shows the SID_SELEQUIPFORAGG message
			// in gridAggregateList_Click.
			gridAggregateList.TableDescriptor.AllowEdit = false;
			_gridExcelFormatter.WireGrid(gridAggregateGroups);
			bindgridAggregateGroups();
			bindGridAggregateList();
			
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();

            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AggregateOfAggregates));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.barItemSave = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();

            this.barItem5 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem6 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barClose = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.gridAggregateList = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();

            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlAggregates = new System.Windows.Forms.Panel();
            this.gridAggregateGroups = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.pnlAggregatesOption = new System.Windows.Forms.Panel();
            this.xpToolBar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar();

            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.gridAggregateList)).BeginInit();

            this.panel1.SuspendLayout();
            this.pnlAggregates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAggregateGroups)).BeginInit();
            this.pnlAggregatesOption.SuspendLayout();

            this.panel2.SuspendLayout();
            this.SuspendLayout();

            // imageList1

            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;

            // barItemSave

            this.barItemSave.CategoryIndex = -1;
            this.barItemSave.ID = "Create Aggregate Of Aggregate";
            this.barItemSave.ImageIndex = 0;
            this.barItemSave.ImageList = this.imageList1;
            this.barItemSave.LargeImageList = this.imageList1;
            this.barItemSave.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(3));
            this.barItemSave.Text = "Save";

            // barItem5

            this.barItem5.CategoryIndex = -1;
            this.barItem5.ID = "";


            // barItem6

            this.barItem6.CategoryIndex = -1;
            this.barItem6.ID = "";


            // barClose
            this.barClose.CategoryIndex = -1;
            this.barClose.ID = "Close";
            this.barClose.ImageIndex = 2;
            this.barClose.ImageList = this.imageList1;
            this.barClose.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(3));
            this.barClose.Text = "Close";
            this.barClose.Click += new System.EventHandler(this.barClose_Click);



            // gridAggregateList
            this.gridAggregateList.BackColor = System.Drawing.SystemColors.Window;
            this.gridAggregateList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridAggregateList.Location = new System.Drawing.Point(0, 0);
            this.gridAggregateList.Name = "gridAggregateList";
            this.gridAggregateList.NestedTableGroupOptions.CaptionText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_AGGREGATES") + " {RecordCount} " + Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            this.gridAggregateList.NestedTableGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridAggregateList.NestedTableGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridAggregateList.NestedTableGroupOptions.ShowColumnHeaders = true;
            this.gridAggregateList.Size = new System.Drawing.Size(816, 320);
            this.gridAggregateList.TabIndex = 5;
            this.gridAggregateList.TableDescriptor.AllowNew = false;
            this.gridAggregateList.TableDescriptor.AllowRemove = false;
            this.gridAggregateList.Text = "gridAggregateList";
            this.gridAggregateList.TopLevelGroupOptions.CaptionText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_AGGREGATES") + " {RecordCount} " + Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            this.gridAggregateList.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridAggregateList.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridAggregateList.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridAggregateList.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridAggregateList.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridAggregateList.TopLevelGroupOptions.ShowFilterBar = true;
            this.gridAggregateList.VersionInfo = "3.301.0.0";
            this.gridAggregateList.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridAggregateList_RecordDeleting);
            this.gridAggregateList.RecordValueChanged += new Syncfusion.Grouping.RecordValueChangedEventHandler(this.gridAggregateList_RecordValueChanged);
            this.gridAggregateList.Click += new System.EventHandler(this.gridAggregateList_Click);

            // panel1

            this.panel1.Controls.Add(this.pnlAggregates);
            this.panel1.Controls.Add(this.pnlAggregatesOption);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(816, 300);
            this.panel1.TabIndex = 5;

            // pnlAggregates

            this.pnlAggregates.Controls.Add(this.gridAggregateGroups);
            this.pnlAggregates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAggregates.Location = new System.Drawing.Point(0, 32);
            this.pnlAggregates.Name = "pnlAggregates";
            this.pnlAggregates.Size = new System.Drawing.Size(816, 268);
            this.pnlAggregates.TabIndex = 8;

            // gridAggregateGroups
            this.gridAggregateGroups.BackColor = System.Drawing.SystemColors.Window;
            this.gridAggregateGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridAggregateGroups.Location = new System.Drawing.Point(0, 0);
            this.gridAggregateGroups.Name = "gridAggregateGroups";
            this.gridAggregateGroups.Size = new System.Drawing.Size(816, 268);
            this.gridAggregateGroups.TabIndex = 7;
            this.gridAggregateGroups.TableDescriptor.AllowNew = false;
            this.gridAggregateGroups.TableDescriptor.Appearance.AddNewRecordRowHeaderCell.AllowEnter = false;
            this.gridAggregateGroups.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)(511));
            this.gridAggregateGroups.TableOptions.ListBoxSelectionColorOptions = ((Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionColorOptions)(0));
            this.gridAggregateGroups.TableOptions.ListBoxSelectionCurrentCellOptions = ((Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions)(0));
            this.gridAggregateGroups.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.None;
            this.gridAggregateGroups.Text = "gridAggregateGroups";
            this.gridAggregateGroups.ThemesEnabled = false;
            this.gridAggregateGroups.TopLevelGroupOptions.CaptionText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_AGG_OF_AGG") + " {RecordCount} " + Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            this.gridAggregateGroups.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridAggregateGroups.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridAggregateGroups.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridAggregateGroups.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridAggregateGroups.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridAggregateGroups.TopLevelGroupOptions.ShowFilterBar = true;
            this.gridAggregateGroups.VersionInfo = "3.301.0.0";
            this.gridAggregateGroups.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridAggregateGroups_CurrentRecordContextChange);

            // pnlAggregatesOption

            this.pnlAggregatesOption.Controls.Add(this.xpToolBar1);
            this.pnlAggregatesOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlAggregatesOption.Location = new System.Drawing.Point(0, 0);
            this.pnlAggregatesOption.Name = "pnlAggregatesOption";
            this.pnlAggregatesOption.Size = new System.Drawing.Size(816, 32);
            this.pnlAggregatesOption.TabIndex = 7;

            // xpToolBar1

            this.xpToolBar1.Bar = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(null, "", ((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle)(81)), null, null);
            this.xpToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.xpToolBar1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.barItemSave});
            this.xpToolBar1.Location = new System.Drawing.Point(0, 0);
            this.xpToolBar1.Name = "xpToolBar1";
            this.xpToolBar1.Size = new System.Drawing.Size(816, 25);
            this.xpToolBar1.TabIndex = 1;
            this.xpToolBar1.Text = "xpToolBar1";
            this.xpToolBar1.Click += new System.EventHandler(this.xpToolBar1_Click);

            // panel2

            this.panel2.Controls.Add(this.gridAggregateList);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 214);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(816, 320);
            this.panel2.TabIndex = 7;

            // AggregateOfAggregates

            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(816, 534);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AggregateOfAggregates";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Aggregate of Aggregates";
            this.Closed += new System.EventHandler(this.Aggregates_Closed);
            ((System.ComponentModel.ISupportInitialize)(this.gridAggregateList)).EndInit();
            this.panel1.ResumeLayout(false);
            this.pnlAggregates.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridAggregateGroups)).EndInit();
            this.pnlAggregatesOption.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

		#endregion
		/// <summary>
		/// Returns true when closing may go ahead: either the group collection has no pending
		/// changes or the user answers Yes to the save question. No, or any exception (which is
		/// logged), keeps the form open. ValidateClose itself saves nothing.
		/// </summary>
		bool ValidateClose()
		{
			try
			{
				if(_bellatorAggregates.GetChanges().Count > 0)
				{
					DialogResult res = BELLATORMessagBox.ShowMessage("SID_SAVEINFO_QUESTION","SID_LABEL",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question);
					if(res == DialogResult.Yes)
					{
						return true;
					}
					else
						return false;
				}
				else
					return true;
			}
			catch(Exception ex)
			{
				Logger.LogMessage(typeof(AddMasterProperties), ex.Message, Logger.Level.ERROR);
				return false;
			}
		}

		/// <summary>
		/// sAggregatesIDList is pasted into SQL IN clauses, so it must be a comma-separated ID list
		/// valid in that syntax; "4,7" gives " where AggregateID IN (4,7)". sType "Aggregate" loads
		/// stored groups and their links, and "Equipment" builds one new unsaved group. Any other
		/// value leaves both grid collections empty and loads only the full aggregate list.
		/// </summary>
		public void InitDataSource(string sAggregatesIDList,string sType)
		{
			if(_resetInvoked == "0")
			{
				if (this._bellatorAggregates!=null) this._bellatorAggregates.Clear();
				if (this._bellatorAggregateLists!=null) this._bellatorAggregateLists.Clear();
				if(_aggregatesCompleteList != null) _aggregatesCompleteList.Clear();
				_bellatorAggregates = new BELLATORAggregates();
				_bellatorAggregateLists = new BELLATORAggregateOfAggregates();
				_aggregatesCompleteList = new BELLATORAggregates();
				if(sType=="Aggregate")
				{
					_app.DBManagerObj.PopulateCollection(_bellatorAggregateLists, " where AggregateOfAggregatesID IN (" + sAggregatesIDList + ")", false);			
					// Only aggregates flagged as groups whose IDs are in the list are loaded,
					// matching the link rows loaded just above.
					_app.DBManagerObj.PopulateCollection(_bellatorAggregates, " where IsAggregateOfAggregates = true and AggregateID IN (" + sAggregatesIDList + ")", false);
				}
				else if(sType == "Equipment")
				{
					_app.DBManagerObj.PopulateCollection(_aggregatesCompleteList, " Where AggregateID IN (" + sAggregatesIDList + ")", false);			
					// One new group aggregate with the constructor's equipment type is created.
					// Each loaded aggregate becomes a member through a link record whose
					// AggregateOfAggregatesID is this group's AggregateID.
					BELLATORAggregate aggregate = new BELLATORAggregate();
					aggregate.IsAggregateOfAggregates = true;
					aggregate.EquipmentTypeID = sEquipmentType;
					_bellatorAggregates.Add(aggregate);

					foreach(BELLATORAggregate aggregateItem in _aggregatesCompleteList)
					{
						BELLATORAggregateOfAggregate aggrAggregate = new BELLATORAggregateOfAggregate();
						aggrAggregate.AggregateOfAggregatesID = aggregate.AggregateID;
						aggrAggregate.AggregateID = aggregateItem.AggregateID;
						
						_aggrOfAggregates.Add(aggrAggregate);
					}
					// _aggrOfAggregates is created once with the form and is not recreated here,
					// so the bottom grid now shows that same instance.
					_bellatorAggregateLists = _aggrOfAggregates;	
				}
				
				// The ID-filtered load above only fed the link loop; the complete list is now
				// replaced by a load of every aggregate.
				_aggregatesCompleteList = new BELLATORAggregates();
				_app.DBManagerObj.PopulateCollection(_aggregatesCompleteList, false);
			}
			else
			{
				// Reset path: the existing instances are refreshed rather than replaced, so the
				// grids stay bound to the same objects.
				_bellatorAggregates.RefreshCollection();
				_bellatorAggregateLists.RefreshCollection();
				_aggregatesCompleteList.RefreshCollection();
			}
			// Fills the ID lookup; a duplicate AggregateID in the list would make Hashtable.Add
			// throw.
			for(int i = 0;i < this._aggregatesCompleteList.Count;i++)
			{
				this._allAggregate.Add(_aggregatesCompleteList[i].AggregateID,_aggregatesCompleteList[i]);
			}


		}
		#region "UI Bind"
		private void bindgridAggregateGroups()
		{
			Hashtable hs = new Hashtable();
			this.gridAggregateGroups.SuspendLayout();
			SyncGridUtilities.InitializeGridLookAndFeel(this.gridAggregateGroups);
			this.gridAggregateGroups.TableDescriptor.Relations.Clear();

			System.Collections.Generic.Dictionary<string,SymForeignKeyFieldAttribute> foreignKeyAttrs;
			System.Collections.Generic.Dictionary<string, SymChildDataAttribute> symChildDataAttrs;
			// Reads the foreign key and child data attributes declared on the group item type;
			// only the foreign keys are used below.
			BELLATORBusinessObjectUtilities.GetObjectInfo(this._bellatorAggregates.ItemType,out foreignKeyAttrs,out symChildDataAttrs);
			Hashtable foreignKeyObjects = new Hashtable();
			// For each foreign key field, an instance of its declared collection type is created
			// and filled from the database. InitializeGridColumns then receives these lookup
			// collections keyed by field name.
			foreach(string key in foreignKeyAttrs.Keys)
			{
				SymForeignKeyFieldAttribute aggrFKAttr = foreignKeyAttrs[key];
				object fkObjects = Activator.CreateInstance(aggrFKAttr.CollectionType);			
				_app.DBManagerObj.PopulateCollection(fkObjects, false);
				foreignKeyObjects.Add(key,fkObjects); 
			}
			SyncGridUtilities.InitializeGridColumns(this.gridAggregateGroups,this._bellatorAggregates.ItemType,null,foreignKeyObjects);
			this.gridAggregateGroups.Engine.SourceListSet.Add("ParentTable", this._bellatorAggregates);
			// Relative widths per column name, passed to InitializeGridColumnsWidth.
			hs.Add("Name", 25);
			hs.Add("Description", 35);
			hs.Add("IsAggregateOfAggregates", 20);
			hs.Add("EquipmentTypeID_ComponentName", 20);
			SyncGridUtilities.InitializeGridColumnsWidth(gridAggregateGroups, hs);
			this.gridAggregateGroups.DataSource = this._bellatorAggregates;
			this.gridAggregateGroups.TableDescriptor.AllowNew = false;
			// Rows can be removed but not added through the grid; new rows come only from
			// InsertNewRows.
			this.gridAggregateGroups.TableDescriptor.AllowRemove = true;
			this.gridAggregateGroups.TableDescriptor.Appearance.AnyCell.ShowButtons = (Syncfusion.Windows.Forms.Grid.GridShowButtons)0;
			this.gridAggregateGroups.ResumeLayout(false);
		}


		private void bindGridAggregateList()
		{

			this.gridAggregateList.SuspendLayout();
			SyncGridUtilities.InitializeGridLookAndFeel(this.gridAggregateList);

			SyncGridUtilities.InitializeGridColumns(this.gridAggregateList, this._bellatorAggregateLists.ItemType, null);
			this.gridAggregateList.DataSource = this._bellatorAggregateLists;
			this.gridAggregateList.TableDescriptor.Appearance.AnyCell.ShowButtons = (Syncfusion.Windows.Forms.Grid.GridShowButtons)0;
			this.gridAggregateList.ResumeLayout(false);
			this.gridAggregateList.Engine.SourceListSet.Add("ParentTable", this._bellatorAggregateLists);
		}
		/// <summary>
		/// Drops unsaved edits by refreshing the three collections, empties the pending
		/// insert/delete tables and the ID lookup, unselects the aggregates and repaints both
		/// grids. Refresh and resetValues call InitDataSource afterwards, which needs _allAggregate
		/// to be empty.
		/// </summary>
		private void clearAllCollections()
		{
			_bellatorAggregateLists.RefreshCollection();
			_bellatorAggregates.RefreshCollection();
			_aggregatesCompleteList.RefreshCollection();
			_equipToDelete.Clear();
			_equipToInsert.Clear();
			_allAggregate.Clear();
			_aggrEquipmentGrpItemFI = null;
			_aggrEquipmentGrpItemFD = null;
			RefreshAggregatesList();
			_recordValueChanged = "0";
			gridAggregateGroups.TableControl.Refresh();
			gridAggregateList.TableControl.Refresh();
		}

		private void RefreshAggregatesList()
		{
			_equipToInsert.Clear();
			_aggregatesCompleteList.RefreshCollection();
			// The filter narrows the list to selected aggregates so that only those are
			// unselected; it is then removed so the list shows every item again.
			_aggregatesCompleteList.ItemFilter = "IsSelected = true";
			for(int counter = 0;counter<this._aggregatesCompleteList.Count;counter++)
			{
				this._aggregatesCompleteList[counter].IsSelected = false;
			}
			_aggregatesCompleteList.ItemFilter = "";
		}

		private void resetValues()
		{
			clearAllCollections();
			// Makes InitDataSource refresh the existing collections instead of replacing them; the
			// flag goes back to "0" once rebinding is done.
			_resetInvoked = "1";
			InitDataSource(sAggregateIDList,sAggregateType);
			bindgridAggregateGroups();
			bindGridAggregateList();
			_resetInvoked = "0";
			// The bottom grid is set read-only again, as in the constructor.
			gridAggregateList.TableDescriptor.AllowEdit = false;
		}

		#endregion
		private void barClose_Click(object sender, System.EventArgs e)
		{
			if(ValidateClose())
			{
				clearAllCollections();
				this.Close();
			
			}

		}

		/// <summary>
		/// Runs on record changes in the top grid. When the grid has a current aggregate and the
		/// action value is 7, the link collection is filtered to rows of that group; for example,
		/// ID 12 gives "AggregateOfAggregatesID = '12'". The wait cursor is reset after the catch,
		/// so errors, which are only logged, still restore it.
		/// </summary>
		private void gridAggregateGroups_CurrentRecordContextChange(object sender, CurrentRecordContextChangeEventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			try
			{
				BELLATORAggregate aggregate;
				if(e.Table.CurrentRecord != null && e.Table.CurrentRecord.Kind.ToString(SymConverter.Culture) == "AddNewRecord")
				{
					aggregate = (e.Table.CurrentRecord.GetData()) as BELLATORAggregate;
				}
				if(gridAggregateGroups.CurrencyManager.Count > 0)
				{
					aggregate = gridAggregateGroups.CurrencyManager.Current as BELLATORAggregate;
					if(aggregate != null)
					{
						if(e.Action == (CurrentRecordAction)7)
						{
							_bellatorAggregateLists.ItemFilter = "AggregateOfAggregatesID = '" + aggregate.AggregateID.ToString(SymConverter.Culture) + "'";
						}
					}
				}
			}
			catch(Exception ex)
			{
				Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(AggregateDetails),ex.Message,Logger.Level.ERROR);
			}
			this.Cursor = Cursors.Default;
		}
      
		/// <summary>
		/// For column 3, unless the cell type value is 46, the text of the table control's third
		/// child control is used as a master component name, with quotes doubled before the query.
		/// The first match's ID then filters the complete aggregate list by MasterComponentType, so
		/// the lookup must return at least one row.
		/// </summary>
		private void gridAggregateGroups_TableControlCurrentCellCloseDropDown(object sender, GridTableControlPopupClosedEventArgs e)
		{
			if(e.TableControl.CurrentCell.ColIndex == 3)
			{
				GridCurrentCell currentGridCell = e.TableControl.CurrentCell;
				GridTableCellStyleInfoIdentity gridIdentity = ((GridStyleInfo)e.TableControl.Model[currentGridCell.RowIndex,currentGridCell.ColIndex]).CellIdentity as GridTableCellStyleInfoIdentity;
				if(gridIdentity.TableCellType == (GridTableCellType)46)
				{
					return;
				}
				else
				{
					String sName = e.TableControl.Controls[2].Text;

					this._app.DBManagerObj.PopulateCollection(this._bellatorMasterComps," where Name='" + (sName ?? "").Replace("'", "''") + "'");
					BELLATORMasterComponent bellatorMaster = this._bellatorMasterComps[0];
					
					string equipTypeID = bellatorMaster.ID;
					if(equipTypeID != null && equipTypeID != "")
					{
						string sEquipTypeFilter = "MasterComponentType = '" + equipTypeID + "'";
						this._aggregatesCompleteList.ItemFilter = sEquipTypeFilter;
						_chkAggregate = true;				
					}	
					gridAggregateList.TableControl.Refresh();	
								
						
				}
				
			}        
			

		}
      
		private void gridAggregateList_RecordValueChanged(object sender, RecordValueChangedEventArgs e)
		{
		}
      
		private void gridAggregateGroups_RecordDeleting(object sender, RecordEventArgs e)
		{
		}

        /// <summary>
        /// Every delete on the bottom grid is cancelled after the warning, so link rows cannot be
        /// removed there.
        /// </summary>
        private void gridAggregateList_RecordDeleting(object sender, RecordEventArgs e)
        {
           BELLATORMessagBox.ShowMessage("SID_DELETEABORT", "SID_LABEL",
               MessageBoxButtons.OK,
               MessageBoxIcon.Warning);
            e.Cancel = true;
        }

		#region "ILRRUIContainer"
		/// <summary>
		/// Full reload: the flag is forced to "0" so InitDataSource queries the database again, and
		/// then both grids are rebound to the new collections.
		/// </summary>
		public void Refresh()
		{
			clearAllCollections();
			_resetInvoked = "0";
			InitDataSource(sAggregateIDList,sAggregateType);
			bindgridAggregateGroups();
			bindGridAggregateList();
			
		}

		/// <summary>
		/// Only changed items are committed, and groups go first. If that commit reports an error,
		/// the message is shown and link changes stay pending. Otherwise the groups are refreshed,
		/// then the link changes are committed and checked the same way.
		/// </summary>
		public void Save()
		{
			bool blnsave = false;
			BELLATORAggregates aggregateList = _bellatorAggregates.GetChanges();
			_app.DBManagerObj.CommitCollection(aggregateList);

			if (aggregateList.HasError)
			{
				BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
			}
			else
			{
				blnsave = true;
				_bellatorAggregates.RefreshCollection();

				BELLATORAggregateOfAggregates aggrAggregates = _bellatorAggregateLists.GetChanges();
				_app.DBManagerObj.CommitCollection(aggrAggregates);

				if (aggrAggregates.HasError)
				{
					BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL",
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
				}
				else
				{
					blnsave = true;
					_bellatorAggregateLists.RefreshCollection();
				}

			}
		}
		public void CopyMasterProperties(){}
		public void Paste(){}
		public void Copy(){}
		public void Print(){}
		public void Delete(){}
		public void ArrangeColumns(){ }		
		/// <summary>
		/// Clears only the grids' own record filters; ItemFilter strings set on the collections
		/// stay in place.
		/// </summary>
		public void ClearFilter()
		{
			gridAggregateGroups.TableDescriptor.RecordFilters.Clear();
			gridAggregateList.TableDescriptor.RecordFilters.Clear();
		}
		public void ImportToExcel()
		{
			SyncGridUtilities.ImportFromExcel(gridAggregateGroups);
		}
		public bool SupportsSelectionPaste() { return true; }
		public void SelectionPaste()
		{
			SyncGridUtilities.PasteSelection(gridAggregateGroups);
		}
		public void RightLevel(){}
		public void LeftLevel(){}
		public void UpLevel(){}
		public void DownLevel(){}
		public bool SupportsCopy(){ return true;}
		public bool SupportsPaste(){ return true; }
		public bool SupportsExport(){ return true; }
		public bool SupportsSave(){ return true; }
		public bool SupportsRefresh(){ return true; }
		public bool SupportsDelete(){ return false; }
		public bool SupportsPrint(){ return false; }
		public bool SupportsArrangeColumns(){ return false; }
		public bool SupportsClearFilter(){ return true; }
		public bool SupportsMasterPropertiesCopy(){ return false; }
		public bool SupportsInsertNewRows(){ return true; }
		public bool SupportsImportToExcel(){ return true; }
		public bool SupportsLevel(){ return false; }
		/// <summary>
		/// New rows are created as BELLATORComplexEquipment and added to the group collection. The count
		/// from the dialog is used only when the user confirms with OK.
		/// </summary>
		public void InsertNewRows()
		{
			InsertNewRowsForm insertRow = new InsertNewRowsForm();
			DialogResult res = insertRow.ShowDialog(this);
			int iRows = insertRow.iNewRows;
			if(res == DialogResult.OK)
			{
				for(int counter = 0; counter < iRows; counter++)
				{
					BELLATORComplexEquipment complexEquipment = new BELLATORComplexEquipment();
					_bellatorAggregates.Add(complexEquipment);
				}
				this.gridAggregateGroups.Refresh();
			}
			else
			{
			}

		}

		public void Export()
		{
			// The export dialog opens only when the top grid has an active current cell; otherwise
			// an error message is shown.
			if(gridAggregateGroups.TableControl.CurrentCell.IsActive)
			{
				ExportToExcel objExp = new ExportToExcel(this.gridAggregateGroups);
				objExp.ShowDialog(this);
			}
			else
			{
				System.Windows.Forms.MessageBox.Show(this,BELLATORHeaderText.GetHeaderString("SID_EXPORT_ERROR"));
			}
		}

		#endregion
		
		#region "ILRRUIContainer Members"


		public TabControl ParentTabControl
		{
			get
			{
				return _parentTabControl;
			}
			set
			{
				_parentTabControl = value;
			}
		}

		public TabPage ParentTabPage
		{
			get
			{
				return _parentTabPage;
			}
			set
			{
				_parentTabPage = value;
			}
		}
		#endregion
		#region "Event Handling "
		private void Aggregates_Load(object sender, System.EventArgs e)
		{
			
		}

		private void gridAggregateList_Click(object sender, System.EventArgs e)
		{
			// AllowEdit is set to false in the constructor and in resetValues, so a click there
			// shows the stop message.
			if(!this.gridAggregateList.TableDescriptor.AllowEdit)
			{
				BELLATORMessagBox.ShowMessage("SID_SELEQUIPFORAGG", "SID_LABEL",
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Stop);
			}
		}
		private void Aggregates_Closed(object sender, System.EventArgs e)
		{
			// Undoes the WireGrid call made in the constructor.
			_gridExcelFormatter.UnwireGrid();
		}

        /// <summary>
        /// A click anywhere on the toolbar saves; the toolbar's only item is the Save button.
        /// </summary>
        private void xpToolBar1_Click(object sender, EventArgs e)
        {
            this.Save();
        }

		#endregion

		#region "ILRRUIContainer Members"


		public void ClearSort() 
		{
			
		}
		public bool SupportsClearSort() 
		{
			return true; 
		}
		public void CopyUOMTypes()
		{
		}
		public bool SupportsCopyUOMTypes()
		{
			return false;
		}
		public void PrintPreview()
		{

		}


		public void ShowPropertyList()
		{
		}
		public bool SupportsResultsFilter()
		{
			return false;
		}

		public void ShowComponentList()
		{
		}

		public void LeftColMovement()
		{
		}

		public void RightColMovement()
		{
		}

		public void PageSetup()
		{
			GridGroupingPrint objGridGroupingPrint = new GridGroupingPrint();
			objGridGroupingPrint.PageSetUp();
		}

		public void Undo()
		{
			// Rolls back pending edits in both grids, then Refresh reloads from the database and
			// rebinds.
			SyncGridUtilities.RollBackChanges(gridAggregateGroups);
			SyncGridUtilities.RollBackChanges(gridAggregateList);
			this.Refresh();
		}

		public bool SupportsPageSetup()
		{
			return true;
		}

		public bool SupportsUndo()
		{
			return true;
		}
		#endregion

		#region ILRRUIContainer Members


        public bool PerformDirtyChk
        {
            get
            {
                return true;
            }
        }

		#endregion

		#region "ILRRUIContainer Not Implemented"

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

		public bool SupportsOpenCompositeView()
		{
			return false;
		}
		public bool SupportsTransposeView()
		{
			return false;
		}
		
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
	}
}
