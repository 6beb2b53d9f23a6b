/*
 * Shows two checkbox grids, site components on the left and properties on the right, and turns the
 * user's ticks into per-user property records. Each grid gets a leading checkbox column from an
 * unbound-column helper, and its header checkbox selects or clears every row. The caller must
 * assign PropertyCollection and SiteComponents before calling BindGrid, because BindGrid binds
 * whatever the fields hold at that moment. Apply crosses every ticked property with every ticked
 * component and creates user records for them. It also crosses every unticked property with the
 * ticked components and deletes the matching records. It then commits these changes, raises
 * RecordedProperties and hides the form. Closing only hides the form, so one instance and its grid
 * state can be shown again.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Data;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;


namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
	/// <summary>
	/// Dialog that keeps living after the user closes it. OnClosing cancels the close and hides the
	/// form, so the owner can reuse one instance and check IsWindowOpen.
	/// </summary>
	public class ResultComponentsWindow : Form
	{
		private System.Windows.Forms.Panel pnlResultProperties;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridResultProperties;
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel1;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridComponents;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Cleared when the form is hidden. Inside this class it is only set through the
		/// IsWindowOpen property.
		/// </summary>
		private bool _isWindowOpen;
		/// <summary>
		/// Fixed at construction. It decides whether Apply writes trended-property records (true)
		/// or recorded-property records (false).
		/// </summary>
		private bool _calledFromTrend;
		public delegate void SelectedPropertiesChanged(RecordingEventArgs e);
		/// <summary>
		/// Backing delegate for the RecordedProperties event; it is invoked once per Apply.
		/// </summary>
		private SelectedPropertiesChanged hl;
		/// <summary>
		/// Read from AppDomain data in the constructor; the "as" cast leaves it null if the slot
		/// holds something else. Apply needs its UID and DBManagerObj.
		/// </summary>
		BELLATORApp _bellatorApp = null;
		private BELLATORSiteComponentProperties _bellatorSiteCompProps = new BELLATORSiteComponentProperties();
		private BELLATORSiteComponents _bellatorSiteComponents = new BELLATORSiteComponents();
		/// <summary>
		/// Tracks which property rows are ticked. btnApply_Click reads its selected and unselected
		/// lists, and the header checkbox writes them through SetSelectedRecords.
		/// </summary>
		private	GridUnBoundColumn _unBoundProp = new GridUnBoundColumn();
		/// <summary>
		/// Same role as _unBoundProp, but for the components grid.
		/// </summary>
		private GridUnBoundColumn _unBoundComp = new GridUnBoundColumn();
		private ArrayList _unSelectedRecords = new ArrayList();
		private ArrayList _selectedRecords = new ArrayList();
		/// <summary>
		/// Output targets for ColumnToRowColIndex. They are rewritten on every style query of the
		/// properties grid.
		/// </summary>
		private int rowProp;
		private int colProp;
		/// <summary>
		/// State of the properties grid's header checkbox. QueryCellStyleInfo paints it and
		/// SaveCellText updates it.
		/// </summary>
		private bool PropCheckBoxValue=false;
		/// <summary>
		/// Rebuilt on every SaveCellText of the properties grid.
		/// </summary>
		private List<Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty> selectedSCPIDs;
		private int rowComp;
		private int colComp;
		/// <summary>
		/// State of the components grid's header checkbox, used the same way as PropCheckBoxValue.
		/// </summary>
		private bool CompCheclBoxValue = false;
		/// <summary>
		/// Rebuilt on every SaveCellText of the components grid.
		/// </summary>
		private List<string> selectedSiteComponentIDs;

		/// <summary>
		/// The grids are not bound here; BindGrid must be called once the two collections are
		/// assigned.
		/// </summary>
		public ResultComponentsWindow(bool calledFromTrend)
		{
			_calledFromTrend = calledFromTrend;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Runs after InitializeComponent because it needs the controls to exist. btnApply's
			// Tag holds a string ID that this localization step can use.
			InternationalizationUtils.GetControlText(this, null);
			((Control)this.gridComponents.TableControl).MouseUp += new MouseEventHandler(TableControl_MouseUp);
			((Control)this.gridResultProperties.TableControl).MouseUp += new MouseEventHandler(TableControl_MouseUp);
			// Looks up the shared application object by the "AppObject" key.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released on an explicit dispose; the base class handles
			// the rest.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResultComponentsWindow));
			this.pnlResultProperties = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.gridComponents = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.gridResultProperties = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.btnApply = new System.Windows.Forms.Button();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pnlResultProperties.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridComponents)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridResultProperties)).BeginInit();
			this.pnlBottom.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlResultProperties
			// 
			this.pnlResultProperties.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlResultProperties.Controls.Add(this.splitter1);
			this.pnlResultProperties.Controls.Add(this.gridComponents);
			this.pnlResultProperties.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlResultProperties.Location = new System.Drawing.Point(0, 0);
			this.pnlResultProperties.Name = "pnlResultProperties";
			this.pnlResultProperties.Size = new System.Drawing.Size(224, 134);
			this.pnlResultProperties.TabIndex = 0;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 129);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(222, 3);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// gridComponents
			// 
			this.gridComponents.BackColor = System.Drawing.SystemColors.Window;
			this.gridComponents.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridComponents.Location = new System.Drawing.Point(0, 0);
			this.gridComponents.Name = "gridComponents";
			this.gridComponents.Size = new System.Drawing.Size(222, 132);
			this.gridComponents.TabIndex = 0;
			this.gridComponents.Text = "gridGroupingControl1";
			this.gridComponents.VersionInfo = "3.301.0.0";
			this.gridComponents.TableControlQueryAllowSortColumn += new Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventHandler(this.gridComponents_TableControlQueryAllowSortColumn);
			this.gridComponents.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridComponents_QueryCellStyleInfo);
			this.gridComponents.SaveCellText += new Syncfusion.Windows.Forms.Grid.GridCellTextEventHandler(this.gridComponents_SaveCellText);
			// 
			// gridResultProperties
			// 
			this.gridResultProperties.BackColor = System.Drawing.SystemColors.Window;
			this.gridResultProperties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridResultProperties.Location = new System.Drawing.Point(0, 0);
			this.gridResultProperties.Name = "gridResultProperties";
			this.gridResultProperties.Size = new System.Drawing.Size(245, 134);
			this.gridResultProperties.TabIndex = 0;
			this.gridResultProperties.Text = "gridGroupingControl1";
			this.gridResultProperties.VersionInfo = "3.301.0.0";
			this.gridResultProperties.TableControlQueryAllowSortColumn += new Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventHandler(this.gridResultProperties_TableControlQueryAllowSortColumn);
			this.gridResultProperties.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridResultProperties_QueryCellStyleInfo);
			this.gridResultProperties.SaveCellText += new Syncfusion.Windows.Forms.Grid.GridCellTextEventHandler(this.gridResultProperties_SaveCellText);
			this.gridResultProperties.SizeChanged += new System.EventHandler(this.gridResultProperties_SizeChanged);
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add(this.btnApply);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.Location = new System.Drawing.Point(0, 134);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(472, 40);
			this.pnlBottom.TabIndex = 1;
			// 
			// btnApply
			// 
			this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnApply.Location = new System.Drawing.Point(376, 8);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(80, 23);
			this.btnApply.TabIndex = 0;
			this.btnApply.Tag = "SID_APPLY";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// splitter2
			// 
			this.splitter2.Location = new System.Drawing.Point(224, 0);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(3, 134);
			this.splitter2.TabIndex = 2;
			this.splitter2.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gridResultProperties);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(227, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(245, 134);
			this.panel1.TabIndex = 3;
			// 
			// ResultComponentsWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(472, 174);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.pnlResultProperties);
			this.Controls.Add(this.pnlBottom);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "ResultComponentsWindow";
			this.ShowInTaskbar = false;
			this.pnlResultProperties.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridComponents)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridResultProperties)).EndInit();
			this.pnlBottom.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Rebuilds both grids from the current collections and keeps the column widths the user
		/// already had. For example, on the first call each grid has no columns, so the saved
		/// widths stay 0 and the Name columns keep their default of 250. On a later call both grids
		/// already have 2 columns, so both widths are captured and written back after the rebuild.
		/// </summary>
		public void BindGrid()
		{
            int width = 0;
            int hght = 0;

            // Two columns means an earlier bind already added the select column and the Name
            // column.
            if (gridResultProperties.TableDescriptor.Columns.Count == 2)
            {
                // width holds the select column's width and hght holds the Name column's width.
                width = gridResultProperties.TableDescriptor.Columns[HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT")].Width;
                hght = gridResultProperties.TableDescriptor.Columns["Name"].Width;
            }
			// Layout is suspended so the column rebuild below is applied in one pass when
			// ResumeLayout runs.
			gridResultProperties.SuspendLayout();
			SyncGridUtilities.InitializeGridLookAndFeel(this.gridResultProperties);
			// Column metadata comes from the item type of the model's recorded-property
			// collection, not from PropertyCollection.
			SyncGridUtilities.InitializeGridColumns(this.gridResultProperties, Valnoria.LightRidge.BusinessObjects.BELLATORModel.UserSpecificRecordedProperties.ItemType,null,true);
			gridResultProperties.Appearance.AnyHeaderCell.Font.Bold = true;
			gridResultProperties.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
			((System.Windows.Forms.Control)gridResultProperties).BackColor = System.Drawing.SystemColors.Window;
			gridResultProperties.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
			gridResultProperties.TableDescriptor.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.ControlLight);
			gridResultProperties.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
			gridResultProperties.TableDescriptor.Appearance.GroupCaptionCell.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.PatternStyle.None, SystemColors.WindowText, Color.RoyalBlue);
			// The grid substitutes the group's row count for {RecordCount} when it draws the
			// caption.
			gridResultProperties.TableDescriptor.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTES")+" {RecordCount} "+ HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			gridResultProperties.TableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
			gridResultProperties.TableDescriptor.AllowNew=false;
			gridResultProperties.TableDescriptor.AllowEdit=true;
			gridResultProperties.TableDescriptor.AllowRemove=false;
			// Registers the property collection under the name "Parent" before it is bound.
			gridResultProperties.SourceListSet.Add("Parent",_bellatorSiteCompProps);
			gridResultProperties.TableDescriptor.Relations.Clear();
			// Setting DataSource to null first forces a full rebind even when the same collection
			// object is assigned again.
			gridResultProperties.DataSource = null;
			gridResultProperties.DataSource = this.PropertyCollection;
			// Clears the columns before the helper wires its checkbox column and the Name column
			// is added. The restore below writes index 0 with the captured select width and index
			// 1 with the captured Name width.
			gridResultProperties.TableDescriptor.Columns.Clear();
			_unBoundProp.WireGrid(gridResultProperties);
			GridColumnDescriptor col = new GridColumnDescriptor();
			col.HeaderText = "Name";
			col.MappingName = "Name";
			col.AllowFilter =true;
			col.Width=250;
			// Name cells are read-only, so the checkbox column is the only editable column.
			GridTableCellStyleInfo colID = col.Appearance.GetStyle(GridTableCellType.AnyRecordFieldCell);
			colID.ReadOnly=true;
			gridResultProperties.TableDescriptor.Columns.Add(col);
			gridResultProperties.TableDescriptor.SortedColumns.Clear();
			// Rows are kept in ascending Name order after every rebind.
			gridResultProperties.TableDescriptor.SortedColumns.Add("Name", ListSortDirection.Ascending);
			if(width>0)
			gridResultProperties.TableDescriptor.Columns[0].Width=width;
			if(hght>0)
			gridResultProperties.TableDescriptor.Columns[1].Width = hght;
			gridResultProperties.ResumeLayout(true);
			

            // The same width-preserving rebuild as above, applied to the components grid.
            int width_comp = 0;
            int hght_comp = 0;

            if (gridComponents.TableDescriptor.Columns.Count == 2)
            {
                width_comp = gridComponents.TableDescriptor.Columns[HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT")].Width;
                hght_comp = gridComponents.TableDescriptor.Columns["Name"].Width;
            }
			gridComponents.SuspendLayout();
			SyncGridUtilities.InitializeGridLookAndFeel(this.gridComponents);
			// Column metadata comes from the item type of the components collection currently held
			// in the field.
			SyncGridUtilities.InitializeGridColumns(this.gridComponents, _bellatorSiteComponents.ItemType,null,true);
			gridComponents.Appearance.AnyHeaderCell.Font.Bold = true;
			gridComponents.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
			((System.Windows.Forms.Control)gridComponents).BackColor = System.Drawing.SystemColors.Window;
			gridComponents.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
			gridComponents.TableDescriptor.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.ControlLight);
			gridComponents.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
			gridComponents.TableDescriptor.Appearance.GroupCaptionCell.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.PatternStyle.None, SystemColors.WindowText, Color.RoyalBlue);
            gridComponents.TableDescriptor.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_COMP")+" {RecordCount} "+ HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			gridComponents.TableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
			gridComponents.TableDescriptor.AllowNew=false;
			gridComponents.TableDescriptor.AllowEdit=true;
			gridComponents.TableDescriptor.AllowRemove=false;
			// Registers the component collection under the name "Parent", as for the property
			// grid.
			gridComponents.SourceListSet.Add("Parent", _bellatorSiteComponents);
			gridComponents.TableDescriptor.Relations.Clear();
			gridComponents.DataSource = null;
			// Binding to null and then to SiteComponents forces a fresh bind, as for the property
			// grid.
			gridComponents.DataSource = this.SiteComponents;
			gridComponents.TableDescriptor.Columns.Clear();
			// The helper wires the checkbox column here; Name is added next, and the width restore
			// below relies on that index order.
			_unBoundComp.WireGrid(gridComponents);
			GridColumnDescriptor col1 = new GridColumnDescriptor();
			col1.HeaderText = "Name";
			col1.MappingName = "Name";
			col1.AllowFilter =true;
			col1.Width=250;
			GridTableCellStyleInfo colID1 = col1.Appearance.GetStyle(GridTableCellType.AnyRecordFieldCell);
			colID1.ReadOnly=true;
			gridComponents.TableDescriptor.Columns.Add(col1);
			gridComponents.TableDescriptor.SortedColumns.Clear();
			gridComponents.TableDescriptor.SortedColumns.Add("Name", ListSortDirection.Ascending);
			if(width_comp>0)
			    gridComponents.TableDescriptor.Columns[0].Width=width_comp;
			if(hght_comp>0)
		 		gridComponents.TableDescriptor.Columns[1].Width = hght_comp;
            gridComponents.ResumeLayout(true);
		}
	

		/// <summary>
		/// Cancels the close so the form and its grid state survive. btnApply_Click's Close() also
		/// ends here, which hides the form.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			e.Cancel =true;
			_isWindowOpen = false;
			this.Hide();
		}

        /// <summary>
        /// The synchronized accessors lock on the instance while handlers are added or removed.
        /// </summary>
        public event SelectedPropertiesChanged RecordedProperties
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { hl += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { hl -= value; }
        }

        /// <summary>
        /// The properties grid binds to this collection, and the header checkbox enumerates it to
        /// select every row.
        /// </summary>
        public BELLATORSiteComponentProperties PropertyCollection
		{
			get
			{
				return _bellatorSiteCompProps;
			}
			set
			{
				_bellatorSiteCompProps = value;
			}
		}

		/// <summary>
		/// The components grid binds to this collection, and its header checkbox enumerates it.
		/// </summary>
		public BELLATORSiteComponents SiteComponents
		{
			get
			{
				return _bellatorSiteComponents;
			}
			set
			{
				_bellatorSiteComponents = value;
			}
		}

		public ArrayList UnSelectedRecords
		{
			get
			{
				return _unSelectedRecords;
			}
			set
			{
				_unSelectedRecords = value;
			}
		}

		public ArrayList SelectedRecords
		{
			get
			{
				return _selectedRecords;
			}
			set
			{
				_selectedRecords = value;
			}
		}
		
		/// <summary>
		/// The setter lets the owner mark the window as shown; OnClosing clears it.
		/// </summary>
		public bool IsWindowOpen
		{
			get
			{
				return _isWindowOpen;
			}
			set
			{
				_isWindowOpen = value;
			}
		}

        /// <summary>
        /// Works on pairs of one property and one component. For example, with 2 ticked properties
        /// and 3 ticked components, up to 6 records are created. With 1 unticked property, up to 3
        /// existing records are deleted. Unticked components are never touched. Additions are
        /// committed before deletions, and then subscribers are notified.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
           BELLATORSiteComponent SelectedSiteComponent;
           BELLATORSiteComponentProperty SCP;
          
           ArrayList arrTrackPropUnCheckedMasterIds	= new ArrayList();
		 
		   ArrayList arrTrackPropCheckedMasterIds	= new ArrayList();
		 
		   ArrayList arrSelectedSiteComponents		= new ArrayList();
             
		   	   
		   // The helper returns the row objects. PropertyID is the master property ID that is
		   // later resolved for each component.
		   object [] arrUnSelectedRecords = _unBoundProp.GetUnSelectedRecords();
		
		   for(int p=0;p<arrUnSelectedRecords.Length;p++)
		   {
			    SCP = arrUnSelectedRecords[p]  as BELLATORSiteComponentProperty;
			    arrTrackPropUnCheckedMasterIds.Add(SCP.PropertyID);
		   }
		  
            object [] arrCompUnSelectedRecords = _unBoundComp.GetUnSelectedRecords();

            object [] arrPropSelectedRecords = _unBoundProp.GetSelectedRecords();
		   
		    for(int p=0;p<arrPropSelectedRecords.Length;p++)
		    {
			    SCP = arrPropSelectedRecords[p] as BELLATORSiteComponentProperty;
			    arrTrackPropCheckedMasterIds.Add(SCP.PropertyID);
		    }
           
            object [] arrCompSelectedRecords = _unBoundComp.GetSelectedRecords();
            
            for(int p=0;p<arrCompSelectedRecords.Length;p++)
            {
                SelectedSiteComponent = arrCompSelectedRecords[p] as BELLATORSiteComponent;
                arrSelectedSiteComponents.Add(SelectedSiteComponent);
            }

		
		  // Only one of these two batches is used, depending on _calledFromTrend. The chosen batch
		  // is reused for both additions and deletions.
		  BELLATORUserSpecificTrendedProperties TrendedPropObjs		   = new BELLATORUserSpecificTrendedProperties ();
          BELLATORUserSpecificRecordedProperties RecordedPropObjs		= new BELLATORUserSpecificRecordedProperties();

		  if(_calledFromTrend==false)
		  {
                for (int p = 0; p < arrTrackPropCheckedMasterIds.Count; p++)
                {
                    string masterPropertyID = arrTrackPropCheckedMasterIds[p] as string;
                    for (int q = 0; q < arrSelectedSiteComponents.Count; q++)
                    {
                        BELLATORSiteComponent SiteComponent = arrSelectedSiteComponents[q] as BELLATORSiteComponent;
                        // Resolves the component's own property from the master ID. Null means the
                        // component has no such property, and the pair is skipped.
                        SCP = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(SiteComponent.SiteComponentID, masterPropertyID);
                        if (SCP != null)
                        {
                            // An existing record for this user and property is left alone, so
                            // applying twice does not create duplicates.
                            BELLATORUserSpecificRecordedProperty urp = BELLATORModel.UserSpecificRecordedProperties.GetUserSpecificRecordedPropertyByUIDAndSCPID(_bellatorApp.UID, SCP.ID);                           
                            if (urp == null)
                            {
                                urp = new BELLATORUserSpecificRecordedProperty();
                                urp.SiteComponentID			= SCP.ComponentID;
                                urp.SiteComponentPropertyID	= SCP.ID;
                                urp.UID						= _bellatorApp.UID;
                                urp.Name					= SCP.Name;
                                urp.IsTracked				= true;
                                // Flags the new record as pending addition for CommitCollection.
                                urp.ObjectState				= Valnoria.Globals.Enums.DBOperation.BeingAdded;
                                // Adding the record to the model as well as to the batch means
                                // later lookups in this session find it.
                                BELLATORModel.UserSpecificRecordedProperties.Add(urp);
                                RecordedPropObjs.Add(urp);
                            }
                        }
                    }
                }
                // The batch is committed only when it has entries.
                if (RecordedPropObjs.Count > 0)
                {
                    _bellatorApp.DBManagerObj.CommitCollection(RecordedPropObjs);
                }
                // The batch is emptied so that records just added are not committed again with the
                // deletion batch below.
                RecordedPropObjs.Clear();
            


		  }
		  else
		  {
                // Same pairing as above, but against the user's trended-property records.
                for (int p = 0; p < arrTrackPropCheckedMasterIds.Count; p++)
                {
                    string masterPropertyID = arrTrackPropCheckedMasterIds[p] as string;
                    for (int q = 0; q < arrSelectedSiteComponents.Count; q++)
                    {
                        BELLATORSiteComponent SiteComponent = arrSelectedSiteComponents[q] as BELLATORSiteComponent;
                        SCP = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(SiteComponent.SiteComponentID, masterPropertyID);
                        if (SCP != null)
                        {
                            // check if track property already exists.
                            BELLATORUserSpecificTrendedProperty urp = BELLATORModel.UserSpecificTrendedProperties.GetUserSpecificTrendedPropertyByUIDAndSCPID(_bellatorApp.UID, SCP.ID);
                            if (urp == null)
                            {
                                urp = new BELLATORUserSpecificTrendedProperty();
                                urp.SiteComponentID = SCP.ComponentID;
                                urp.SiteComponentPropertyID = SCP.ID;
                                urp.UID = _bellatorApp.UID;
                                urp.Name = SCP.Name;
                                urp.IsTracked = true;
                                urp.ObjectState = Valnoria.Globals.Enums.DBOperation.BeingAdded;
                                BELLATORModel.UserSpecificTrendedProperties.Add(urp);
                                TrendedPropObjs.Add(urp);
                            }
                        }
                    }
                }
                if (TrendedPropObjs.Count > 0)
                {
                    _bellatorApp.DBManagerObj.CommitCollection(TrendedPropObjs);
                }
                // Emptied for the same reason as RecordedPropObjs above.
                TrendedPropObjs.Clear();
            }
			//Code to delete the properties unselected.
		  if(_calledFromTrend==false)
		  {
              // Deletes records only for ticked components; unticked properties on unticked
              // components keep their records.
              for (int p = 0; p < arrTrackPropUnCheckedMasterIds.Count; p++)
              {
                  string masterPropertyID = arrTrackPropUnCheckedMasterIds[p] as string;
                  for (int q = 0; q < arrSelectedSiteComponents.Count; q++)
                  {
                      BELLATORSiteComponent SiteComponent = arrSelectedSiteComponents[q] as BELLATORSiteComponent;
                      SCP = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(SiteComponent.SiteComponentID,masterPropertyID);
                      if (SCP != null)
                      {
                          BELLATORUserSpecificRecordedProperty urp = BELLATORModel.UserSpecificRecordedProperties.GetUserSpecificRecordedPropertyByUIDAndSCPID(_bellatorApp.UID, SCP.ID);
                          if (urp != null)
                          {
                              // The record is flagged for deletion and dropped from the model, so
                              // later lookups no longer find it.
                              urp.ObjectState = Valnoria.Globals.Enums.DBOperation.BeingDeleted;
                              RecordedPropObjs.Add(urp);
                              BELLATORModel.UserSpecificRecordedProperties.Remove(urp);
                          }
                      }
                  }
              }

              if (RecordedPropObjs.Count > 0)
              {
                  _bellatorApp.DBManagerObj.CommitCollection(RecordedPropObjs);
              }
		  }
		  else
		  {
              // Trended counterpart of the deletion loop above.
              for (int p = 0; p < arrTrackPropUnCheckedMasterIds.Count; p++)
              {
                  string masterPropertyID = arrTrackPropUnCheckedMasterIds[p] as string;
                  for (int q = 0; q < arrSelectedSiteComponents.Count; q++)
                  {
                      BELLATORSiteComponent SiteComponent = arrSelectedSiteComponents[q] as BELLATORSiteComponent;
                      SCP = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(SiteComponent.SiteComponentID, masterPropertyID);
                      if (SCP != null)
                      {
                          BELLATORUserSpecificTrendedProperty urp = BELLATORModel.UserSpecificTrendedProperties.GetUserSpecificTrendedPropertyByUIDAndSCPID(_bellatorApp.UID, SCP.ID);
                          if (urp != null)
                          {
                              urp.ObjectState = Valnoria.Globals.Enums.DBOperation.BeingDeleted;
                              TrendedPropObjs.Add(urp);
                              BELLATORModel.UserSpecificTrendedProperties.Remove(urp);
                          }
                      }
                  }
              }
              if (TrendedPropObjs.Count > 0)
              {
                  _bellatorApp.DBManagerObj.CommitCollection(TrendedPropObjs);
              }
          }
           // Subscribers receive the component objects and the master property IDs, not the
           // records created or deleted.
           RecordingEventArgs recordedEventArg = new RecordingEventArgs();
           recordedEventArg.SelectedSiteComponents=arrSelectedSiteComponents;
           recordedEventArg.SelectedProperties=arrTrackPropCheckedMasterIds;
           recordedEventArg.UnSelectedSiteProperties = arrTrackPropUnCheckedMasterIds;
           // The event is raised only when a handler is attached.
           if(hl!=null)
                hl(recordedEventArg);
           // Goes through OnClosing, so the form is hidden rather than disposed.
           Close();
        }

		/// <summary>
		/// Finds the select column's index on every style query. It turns the column header cell at
		/// ColIndex colProp+1 into an editable checkbox that shows PropCheckBoxValue. For example,
		/// colProp 0 makes the header at ColIndex 1 the checkbox.
		/// </summary>
		private void gridResultProperties_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{
			e.Style.TableCellIdentity.Table.TableDescriptor.ColumnToRowColIndex(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT"), out rowProp, out colProp);
			if (e.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell && ((GridStyleInfoIdentity) e.TableCellIdentity).ColIndex == colProp+1)
			{
				e.Style.CellType = "CheckBox";
				e.Style.ReadOnly = false;
				e.Style.CellAppearance = GridCellAppearance.Raised;
				e.Style.CellValue = PropCheckBoxValue;
				e.Style.CellValueType = typeof (bool);
				e.Style.Enabled = true;
			}
			// Marks the event handled for every cell, not just the checkbox header.
			e.Handled = true;
		}

		/// <summary>
		/// Sorting is disabled on the select column, so clicking its header does not reorder the
		/// rows.
		/// </summary>
		private void gridResultProperties_TableControlQueryAllowSortColumn(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventArgs e)
		{
			if (e.Column.Name == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT"))
			{
				e.AllowSort = false;
			}
		}

		/// <summary>
		/// Keeps the header checkbox and the row checkboxes in step. For example, with 5 properties
		/// and 4 already ticked, ticking the fifth row makes GetSelectedRecords return 4. Since 4+1
		/// equals 5, the header becomes ticked; the +1 counts the cell that is still being saved.
		/// </summary>
		private void gridResultProperties_SaveCellText(object sender, Syncfusion.Windows.Forms.Grid.GridCellTextEventArgs e)
		{
			selectedSCPIDs = new List<BELLATORSiteComponentProperty>();
			Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo cell = (Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo) e.Style;
			if (cell.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell && e.Style.CellType == "CheckBox")
			{
				// e.Text is the checkbox's new value; bool.Parse throws unless it reads as true or
				// false.
				PropCheckBoxValue = bool.Parse(e.Text);
				IEnumerator descriptors = _bellatorSiteCompProps.GetEnumerator();
				
				ArrayList tempList = new ArrayList();
				while (descriptors.MoveNext())
				{
					BELLATORSiteComponentProperty descriptor = descriptors.Current as BELLATORSiteComponentProperty;
					if (descriptor != null) tempList.Add(descriptor);
				}
				object[] data = new object[tempList.Count];
				for (int i = 0; i < tempList.Count; i++)
				{
					data[i] = tempList[i];
				}

				// Ticks or clears every row in one call. The array holds all non-null properties
				// of the bound collection.
				_unBoundProp.SetSelectedRecords(data,PropCheckBoxValue);
				gridResultProperties.Refresh();
				e.Handled = true;
			}
			else
			{
				// Any other cell reaching this branch is treated as a row checkbox; unticking one
				// row always clears the header.
				if (!bool.Parse(e.Text))
				{
					PropCheckBoxValue = false;
					gridResultProperties.Refresh();
				}
				else
				{
					IEnumerator descriptors = _bellatorSiteCompProps.GetEnumerator();
					while (descriptors.MoveNext())
					{
						BELLATORSiteComponentProperty descriptor = descriptors.Current as BELLATORSiteComponentProperty;
						if (descriptor != null)
						{
							if (!selectedSCPIDs.Contains(descriptor))
							{
								selectedSCPIDs.Add(descriptor);
							}
						}
					}
					object[] objArr = _unBoundProp.GetSelectedRecords();
					int count = objArr.Length;
					// Compares against the whole bound collection, so the header is ticked only
					// when every row is ticked.
					if (_bellatorSiteCompProps.Count == count+1)
					{
						PropCheckBoxValue = true;
						gridResultProperties.Refresh();
					}
				}
			}
		}

		/// <summary>
		/// The grid's drag-group-header controller can claim the mouse on a header cell. When it
		/// does over a checkbox cell, the mouse-up is forwarded to that cell's renderer so the
		/// checkbox still toggles. The table descriptor name decides which grid's control is used.
		/// </summary>
		private void TableControl_MouseUp(object sender, MouseEventArgs e)
		{
			GridTableControl tblCtrl = sender as GridTableControl;
			
			if (tblCtrl.TableDescriptor.Name == "BELLATORSiteComponentProperties")
			{
				int r; int c;
				
				GridTableControl tableControl = this.gridResultProperties.TableControl;
				tableControl.PointToRowCol(new Point(e.X, e.Y), out r, out c);
				GridTableCellStyleInfo style = tableControl.Model[r, c];
				Syncfusion.Windows.Forms.IMouseController mouseController;

				// The hit test reports which mouse controller would handle this point.
				tableControl.MouseControllerDispatcher.HitTest(new Point(e.X, e.Y), e.Button, e.Clicks, out mouseController);
				if (mouseController != null && mouseController.Name == "DragGroupHeader" && style.CellType == "CheckBox")
				{
					tableControl.GetCellRenderer(r,c).RaiseMouseUp(r,c,e);
				}


			}
			else if (tblCtrl.TableDescriptor.Name == "BELLATORSiteComponents")
			{

				// Same forwarding as the properties branch, for the components grid.
				int r; int c;
				GridTableControl tableControl = this.gridComponents.TableControl;
				tableControl.PointToRowCol(new Point(e.X, e.Y), out r, out c);
				GridTableCellStyleInfo style = tableControl.Model[r, c];
				Syncfusion.Windows.Forms.IMouseController mouseController;

				tableControl.MouseControllerDispatcher.HitTest(new Point(e.X, e.Y), e.Button, e.Clicks, out mouseController);
				if (mouseController != null && mouseController.Name == "DragGroupHeader" && style.CellType == "CheckBox")
				{
					tableControl.GetCellRenderer(r,c).RaiseMouseUp(r,c,e);
				}
			}
		}

		/// <summary>
		/// Scales every column so the columns together fill the grid width less 3 pixels and two
		/// scrollbar widths. For example, columns of 30 and 250 (sum 280) in a grid 400 wide with
		/// 17-pixel scrollbars give a factor of 363/280, about 1.296. The new widths round to 39
		/// and 324.
		/// </summary>
		private void gridResultProperties_SizeChanged(object sender, EventArgs e)
		{
			int size = 0;
			foreach(GridColumnDescriptor col in gridResultProperties.TableDescriptor.Columns)
				size = size+col.Width;
			// A new VScrollBar is created on each resize only to read its default width.
			float columnW = (float)(gridResultProperties.Width - (3+2*(new VScrollBar().Width))) / size;
			foreach(GridColumnDescriptor col in gridResultProperties.TableDescriptor.Columns)
			{
				col.Width = (int)(col.Width*columnW+0.5);
				// A width of at least 1 keeps tiny columns from being rounded away to zero.
				if(col.Width == 0)
					col.Width = 1;
			}
		}

		/// <summary>
		/// Sorting is disabled on the components grid's select column, as for the properties grid.
		/// </summary>
		private void gridComponents_TableControlQueryAllowSortColumn(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventArgs e)
		{
			if (e.Column.Name == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT"))
			{
				e.AllowSort = false;
			}
		}

		/// <summary>
		/// Paints the components grid's header checkbox from CompCheclBoxValue, using the same
		/// colComp+1 rule as the properties grid.
		/// </summary>
		private void gridComponents_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{
			e.Style.TableCellIdentity.Table.TableDescriptor.ColumnToRowColIndex(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT"), out rowComp, out colComp);
			if (e.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell && ((GridStyleInfoIdentity) e.TableCellIdentity).ColIndex == colComp+1)
			{
				e.Style.CellType = "CheckBox";
				e.Style.ReadOnly = false;
				e.Style.CellAppearance = GridCellAppearance.Raised;
				e.Style.CellValue = CompCheclBoxValue;
				e.Style.CellValueType = typeof (bool);
				e.Style.Enabled = true;
			}
			e.Handled = true;
		}

		/// <summary>
		/// The header checkbox ticks or clears every component row. Unlike the properties grid, a
		/// row click here never changes the header's state.
		/// </summary>
		private void gridComponents_SaveCellText(object sender, Syncfusion.Windows.Forms.Grid.GridCellTextEventArgs e)
		{
			
			selectedSiteComponentIDs = new List<string>();
			Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo cell = (Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo) e.Style;
			if (cell.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell && e.Style.CellType == "CheckBox")
			{
				// Stores the header's new state so QueryCellStyleInfo repaints it.
				CompCheclBoxValue = bool.Parse(e.Text);
				IEnumerator descriptors = _bellatorSiteComponents.GetEnumerator();

				ArrayList tempList = new ArrayList();
				while (descriptors.MoveNext())
				{
					BELLATORSiteComponent descriptor = descriptors.Current as BELLATORSiteComponent;
					if (descriptor != null)
						if (!selectedSiteComponentIDs.Contains(descriptor.SiteComponentID))
						{
							selectedSiteComponentIDs.Add(descriptor.SiteComponentID);
						}

					tempList.Add(descriptor);
				}
				object[] data = new object[tempList.Count];
				for (int i=0; i<tempList.Count; i++)
				{
					data[i] = tempList[i];
				}

				// Applies the header's state to every component row in one call.
				_unBoundComp.SetSelectedRecords(data, CompCheclBoxValue);
				gridComponents.Refresh();
				e.Handled = true;

			}
			else if (cell.TableCellIdentity.TableCellType == GridTableCellType.RecordFieldCell && e.Style.CellType == "CheckBox")
			{
				IEnumerator descriptors = _bellatorSiteComponents.GetEnumerator();

				ArrayList tempList = new ArrayList();
				while (descriptors.MoveNext())
				{
					BELLATORSiteComponent descriptor = descriptors.Current as BELLATORSiteComponent;
					if (descriptor != null)
						if (!selectedSiteComponentIDs.Contains(descriptor.SiteComponentID))
						{
							selectedSiteComponentIDs.Add(descriptor.SiteComponentID);
						}
				}
				
			}
		}

	}
}
