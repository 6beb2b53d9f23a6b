/*
 * Shows a reusable selection window with three check-box grids: site components, site component
 * properties and lookup properties. In the plant-item view the components grid instead lists
 * property types, with their lookup qualifiers nested beneath them. A caller assigns the
 * collections and view IDs through the properties and then calls BindGrid. BindGrid builds the
 * columns and binds each grid, and the flat grids keep column widths from an earlier bind. Header
 * check boxes select or clear a whole grid, and row saves keep the header box in step; in the
 * plant-item view, changes in the components grid refilter the property grid through
 * BindSCPOnCheckChange. Apply gathers the checked items into a RecordingEventArgsGroupProperties,
 * raises RecordedProperties and hides the window instead of disposing it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Syncfusion.Drawing;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;

using Valnoria.LightRidge;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.BusinessObjects;
using Valnoria.Utils;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Grouping;
using System.Web.Services.Protocols;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;



namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{
	/// <summary>
	/// Selections leave this form only through the RecordedProperties event. Closing only hides the
	/// form, so the same instance and its fields stay in use between showings until they are
	/// reassigned and BindGrid runs again.
	/// </summary>
	public class ResultComponentsWindowGroupProp : System.Windows.Forms.Form
	{
		/// <summary>
		/// Signature for RecordedProperties handlers; they receive the argument object filled in
		/// btnApply_Click.
		/// </summary>
		public delegate void SelectedPropertiesChanged(RecordingEventArgsGroupProperties e);
		/// <summary>
		/// Raised once per Apply click, and only when a handler is attached; hiding the window any
		/// other way raises nothing.
		/// </summary>
		public event ResultComponentsWindowGroupProp.SelectedPropertiesChanged RecordedProperties;
		
		private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Panel pnlResultProperties;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridResultProperties;
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Button btnApply;

        //containers for storing the sitecomp porperties and site components
        private BELLATORSiteComponentProperties _bellatorSCPOrignal = new BELLATORSiteComponentProperties();
        /// <summary>
        /// Property list shown in gridResultProperties. In the plant-item view BindSCPOnCheckChange
        /// first copies the saved full set back into it and then filters, so _bellatorSCPOrignal
        /// must hold every property between calls.
        /// </summary>
        private BELLATORSiteComponentProperties _bellatorSiteCompProps = new BELLATORSiteComponentProperties();
        /// <summary>
        /// Components bound to gridComponents in the site component view; its enumerator also feeds
        /// the header select-all in that grid.
        /// </summary>
        private BELLATORSiteComponents _bellatorSiteComponents = new BELLATORSiteComponents();

        //This LookUpQualifier is used to show the Lookup Dependent and the property dependent definition
        private BELLATORLookUpQualifiers _bellatorLookUpQualifiers = new BELLATORLookUpQualifiers();
        /// <summary>
        /// Reached only through the Qualifiers property; no code in this form reads it.
        /// </summary>
        private BELLATORQualifiers _bellatorQualifiers = new BELLATORQualifiers();
        /// <summary>
        /// Lookup properties bound to gridLookUpProperties; their IDs are reported as checked or
        /// unchecked on Apply.
        /// </summary>
        private BELLATORLookUpProperties _lookUpProperties = new BELLATORLookUpProperties();

        /// <summary>
        /// Select column for gridResultProperties, attached in BindGrid by WireGrid; its
        /// GetSelectedRecords and SetSelectedRecords calls are how this form reads and sets the row
        /// checks.
        /// </summary>
        GridUnBoundColumn _unBoundProp = new GridUnBoundColumn();
        /// <summary>
        /// Select column for gridLookUpProperties, read on Apply for both checked and unchecked
        /// records.
        /// </summary>
        GridUnBoundColumn _unBoundLookUpProp = new GridUnBoundColumn();
        /// <summary>
        /// Select column for gridComponents, attached only in the site component view; in the
        /// plant-item view Apply reads the qualifiers' IsSelected flags instead.
        /// </summary>
        GridUnBoundColumn _unBoundComp = new GridUnBoundColumn();

        /// <summary>
        /// Reached only through UnSelectedRecords and SelectedRecords; the handlers here read
        /// selection from the unbound columns, not from these lists.
        /// </summary>
        ArrayList _unSelectedRecords = new ArrayList();
		ArrayList _selectedRecords = new ArrayList();
        /// <summary>
        /// Cleared in OnClosing when the window hides; setting it true is left to the caller
        /// through IsWindowOpen.
        /// </summary>
        private bool _isWindowOpen;

        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel panel1;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridComponents;
        private System.Windows.Forms.Panel panelLookUpProperties;
        private System.Windows.Forms.Splitter splitterLookupProperties;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridLookUpProperties;
        
        /// <summary>
        /// Returned to listeners in the event arguments in the site component view; binding does
        /// not use it.
        /// </summary>
        string _lookUpQualifierIDForQualView = null;
        /// <summary>
        /// A non-null value switches BindGrid into the plant-item view, so it must be set before
        /// BindGrid is called.
        /// </summary>
        string _plantItemIDForPlantView = null;


        /// <summary>
        /// Set from PlantItemIDForPlantView at the start of BindGrid and read by the check handlers
        /// and by Apply, so it keeps the old view until BindGrid runs again.
        /// </summary>
        bool _isGroupByPlantItemView = false;

        /// <summary>
        /// Distinct property types, rebuilt in the plant-item view of BindGrid from the qualifiers'
        /// PropertyID values; they are the parent rows of gridComponents in that view.
        /// </summary>
        BELLATORPropertyTypes _bellatorPropertyTypes = new BELLATORPropertyTypes();
        
		/// <summary>
		/// Wires one MouseUp handler to all three table controls; the handler picks the grid by
		/// table name. Any record value change in gridComponents also reruns the plant-item filter.
		/// </summary>
		public ResultComponentsWindowGroupProp()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Called after InitializeComponent, so every control already exists when the form is
            // passed in.
            InternationalizationUtils.GetControlText(this, null);
            
            // The three grids share this handler, which forwards header check-box clicks that the
            // grid would otherwise give to its header-drag controller.
            gridComponents.TableControl.MouseUp += new MouseEventHandler(this.TableControl_MouseUp);
            gridResultProperties.TableControl.MouseUp += new MouseEventHandler(this.TableControl_MouseUp);
            gridLookUpProperties.TableControl.MouseUp += new MouseEventHandler(this.TableControl_MouseUp);
            
            // Outside the plant-item view BindSCPOnCheckChange does nothing, so this wiring only
            // has an effect there.
            gridComponents.RecordValueChanged += new RecordValueChangedEventHandler(gridComponents_RecordValueChanged);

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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResultComponentsWindowGroupProp));
            this.pnlResultProperties = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.gridComponents = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.gridResultProperties = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnApply = new System.Windows.Forms.Button();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelLookUpProperties = new System.Windows.Forms.Panel();
            this.splitterLookupProperties = new System.Windows.Forms.Splitter();
            this.gridLookUpProperties = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.pnlResultProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridComponents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridResultProperties)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelLookUpProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpProperties)).BeginInit();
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
            this.pnlResultProperties.Size = new System.Drawing.Size(176, 134);
            this.pnlResultProperties.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 129);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(174, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // gridComponents
            // 
            this.gridComponents.BackColor = System.Drawing.SystemColors.Window;
            this.gridComponents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridComponents.Location = new System.Drawing.Point(0, 0);
            this.gridComponents.Name = "gridComponents";
            this.gridComponents.Size = new System.Drawing.Size(174, 132);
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
            this.gridResultProperties.Size = new System.Drawing.Size(325, 134);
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
            this.pnlBottom.Size = new System.Drawing.Size(656, 40);
            this.pnlBottom.TabIndex = 1;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.Location = new System.Drawing.Point(560, 8);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(80, 23);
            this.btnApply.TabIndex = 0;
            this.btnApply.Tag = "SID_APPLY";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // splitter2
            // 
            this.splitter2.Location = new System.Drawing.Point(176, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 134);
            this.splitter2.TabIndex = 2;
            this.splitter2.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitterLookupProperties);
            this.panel1.Controls.Add(this.gridResultProperties);
            this.panel1.Controls.Add(this.panelLookUpProperties);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(179, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(477, 134);
            this.panel1.TabIndex = 3;
            // 
            // panelLookUpProperties
            // 
            this.panelLookUpProperties.Controls.Add(this.gridLookUpProperties);
            this.panelLookUpProperties.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelLookUpProperties.Location = new System.Drawing.Point(325, 0);
            this.panelLookUpProperties.Name = "panelLookUpProperties";
            this.panelLookUpProperties.Size = new System.Drawing.Size(152, 134);
            this.panelLookUpProperties.TabIndex = 1;
            // 
            // splitterLookupProperties
            // 
            this.splitterLookupProperties.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitterLookupProperties.Location = new System.Drawing.Point(322, 0);
            this.splitterLookupProperties.Name = "splitterLookupProperties";
            this.splitterLookupProperties.Size = new System.Drawing.Size(3, 134);
            this.splitterLookupProperties.TabIndex = 2;
            this.splitterLookupProperties.TabStop = false;
            // 
            // gridLookUpProperties
            // 
            this.gridLookUpProperties.BackColor = System.Drawing.SystemColors.Window;
            this.gridLookUpProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridLookUpProperties.Location = new System.Drawing.Point(0, 0);
            this.gridLookUpProperties.Name = "gridLookUpProperties";
            this.gridLookUpProperties.Size = new System.Drawing.Size(152, 134);
            this.gridLookUpProperties.TabIndex = 0;
            this.gridLookUpProperties.Text = "gridGroupingControl1";
            this.gridLookUpProperties.VersionInfo = "3.301.0.0";
            this.gridLookUpProperties.TableControlQueryAllowSortColumn += new Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventHandler(this.gridLookUpProperties_TableControlQueryAllowSortColumn);
            this.gridLookUpProperties.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridLookUpProperties_QueryCellStyleInfo);
            this.gridLookUpProperties.SaveCellText += new Syncfusion.Windows.Forms.Grid.GridCellTextEventHandler(this.gridLookUpProperties_SaveCellText);
            this.gridLookUpProperties.SizeChanged += new System.EventHandler(this.gridLookUpProperties_SizeChanged);
            // 
            // ResultComponentsWindowDataArray
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(656, 174);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.pnlResultProperties);
            this.Controls.Add(this.pnlBottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ResultComponentsWindowDataArray";
            this.ShowInTaskbar = false;
            this.pnlResultProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridComponents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridResultProperties)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelLookUpProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpProperties)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion


		/// <summary>
		/// Hides this window instead of closing it so that it can be opened again.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			//Cancle closing this window.
			e.Cancel = true;
			// The form object stays alive, so the next Show reuses the same grids and collections;
			// IsWindowOpen reports false until a caller sets it again.
			_isWindowOpen = false;
            this.Hide();
		}

        /// <summary>
        /// In the plant-item view, narrows gridResultProperties to the site component properties
        /// whose Type equals the PropertyID of a selected lookup qualifier; in the other view it
        /// returns without doing anything. It runs after any record value change in gridComponents
        /// and after the header check box there toggles all rows.
        /// </summary>
        private void BindSCPOnCheckChange()
        {
            if (_isGroupByPlantItemView)
            {
                // Copies back the full set saved by the previous call, so each filter starts from
                // all properties instead of the last filtered subset. On the first call the backup
                // is empty and the current list is used as it is.
                if (_bellatorSCPOrignal.Count > 0)
                {
                    _bellatorSiteCompProps.Clear();
                    foreach (BELLATORSiteComponentProperty item in _bellatorSCPOrignal)
                    {
                        _bellatorSiteCompProps.Add(item);
                    }
                    _bellatorSCPOrignal.Clear();
                }


                // Holds the PropertyIDs already handled, so only the first qualifier met for each
                // PropertyID decides whether that ID's properties are shown. Example: qualifiers A
                // (P1, selected), B (P1, not selected) and C (P2, not selected), with properties x
                // and y of Type P1 and z of Type P2. The grid ends with x and y, and B is skipped
                // because P1 was already handled at A.
                ArrayList processedIListForLookUpQualifier = new ArrayList();
                BELLATORSiteComponentProperties lookUpQualifierSCP = new BELLATORSiteComponentProperties();

                foreach (BELLATORLookUpQualifier bellatorLookUpQualifier in _bellatorLookUpQualifiers)
                {
                    string id = bellatorLookUpQualifier.PropertyID;
                    if (!processedIListForLookUpQualifier.Contains(id))
                    {
                        processedIListForLookUpQualifier.Add(id);
                        // A selected ID contributes every property whose Type string equals it.
                        if (bellatorLookUpQualifier.IsSelected)
                        {
                            BELLATORSiteComponentProperties tmpLookupProp = new BELLATORSiteComponentProperties();

                            // Besides collecting matches, this loop copies every property into the
                            // backup once, so the next call can restore the full set.
                            foreach (BELLATORSiteComponentProperty siteCompProp in _bellatorSiteCompProps)
                            {
                                if (siteCompProp.Type == id)
                                    tmpLookupProp.Add(siteCompProp);

                                if (!_bellatorSCPOrignal.Contains(siteCompProp))
                                    _bellatorSCPOrignal.Add(siteCompProp);
                            }

                            // Merges this ID's matches into the result without adding any property
                            // object twice.
                            foreach (BELLATORSiteComponentProperty siteCompProp in tmpLookupProp)
                            {
                                if (!lookUpQualifierSCP.Contains(siteCompProp))
                                    lookUpQualifierSCP.Add(siteCompProp);
                            }
                        }
                        else
                        {
                            // An unselected ID adds no rows, but it still makes sure the backup
                            // holds the full set.
                            foreach (BELLATORSiteComponentProperty siteCompProp in _bellatorSiteCompProps)
                            {
                                if (!_bellatorSCPOrignal.Contains(siteCompProp))
                                    _bellatorSCPOrignal.Add(siteCompProp);
                            }
                        }
                    }
                }

                // The grid's list is emptied and refilled with only the matches. If there are no
                // qualifiers at all, nothing is backed up on this pass and the grid is left empty.
                gridResultProperties.CurrencyManager.List.Clear();
                //bind the grid with the new selecion on the lookupQualifier
                foreach (BELLATORSiteComponentProperty siteCompProp in lookUpQualifierSCP)
                {
                    gridResultProperties.CurrencyManager.List.Add(siteCompProp);
                }
            }
        }
	
		/// <summary>
		/// This function will wire the default columns of the grid and defaults the 
		/// parent collection to all the siteComponentproperties
		/// </summary> 
		public void BindGrid()
		{

            // The view is decided here, so PlantItemIDForPlantView and the collections must be
            // assigned before each call.
            _isGroupByPlantItemView = _plantItemIDForPlantView != null;
            // Widths of the select and Name columns from an earlier bind. They stay zero on the
            // first bind, which leaves the defaults in place.
            int selectWidth = 0, nameWidth = 0;

            // Exactly two columns means an earlier BindGrid has already added the select column
            // and the Name column, looked up below by their header texts.
            if (gridResultProperties.TableDescriptor.Columns.Count == 2)
            {
                selectWidth = gridResultProperties.TableDescriptor.Columns[HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT")].Width;
                nameWidth = gridResultProperties.TableDescriptor.Columns["Name"].Width;
            }

            gridResultProperties.SuspendLayout();
            // The shared utilities set the general look first; the lines after override the
            // header, alternate-row and caption styling.
            SyncGridUtilities.InitializeGridLookAndFeel(gridResultProperties);
            SyncGridUtilities.InitializeGridColumns(gridResultProperties, _bellatorSiteCompProps.ItemType, null, true);
            gridResultProperties.Appearance.AnyHeaderCell.Font.Bold = true;
            gridResultProperties.Appearance.AnyHeaderCell.Interior = new BrushInfo(SystemColors.InactiveCaptionText);
            gridResultProperties.BackColor = SystemColors.Window;
            gridResultProperties.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new BrushInfo(SystemColors.InactiveCaptionText);
            gridResultProperties.TableDescriptor.Appearance.AnyHeaderCell.Interior = new BrushInfo(SystemColors.ControlLight);
            gridResultProperties.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
            // The caption uses the grid's {RecordCount} placeholder, so the text between the two
            // localized strings shows how many records are bound.
            gridResultProperties.TableDescriptor.Appearance.GroupCaptionCell.Interior = new BrushInfo(PatternStyle.None, SystemColors.WindowText, Color.RoyalBlue);
            
            //Capion text with the index of the column name to represent the grid resutl count
            gridResultProperties.TableDescriptor.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTES") + " " + "{RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            gridResultProperties.TableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
            gridResultProperties.TableDescriptor.AllowNew = false;
            gridResultProperties.TableDescriptor.AllowEdit = true;
            gridResultProperties.TableDescriptor.AllowRemove = false;

            // The property collection is registered as the Parent source list before DataSource is
            // set.
            gridResultProperties.SourceListSet.Add("Parent", _bellatorSiteCompProps);
            gridResultProperties.TableDescriptor.Relations.Clear();

            // Clearing DataSource first makes the grid rebind even when PropertyCollection is the
            // same object as last time.
            gridResultProperties.DataSource = null;
            gridResultProperties.DataSource = PropertyCollection;

            // The generated columns are dropped, leaving the unbound select column from WireGrid
            // first and the read-only Name column second; the width restore below depends on that
            // order.
            gridResultProperties.TableDescriptor.Columns.Clear();
            _unBoundProp.WireGrid(gridResultProperties);

            // The Name column can be filtered but not edited, so only the select column takes
            // input.
            GridColumnDescriptor nameColumn = new GridColumnDescriptor();
            nameColumn.HeaderText = "Name";
            nameColumn.MappingName = "Name";
            nameColumn.AllowFilter = true;
            nameColumn.Width = 250;
            GridTableCellStyleInfo nameStyleInfo = nameColumn.Appearance.GetStyle(GridTableCellType.AnyRecordFieldCell);
            nameStyleInfo.ReadOnly = true;
            gridResultProperties.TableDescriptor.Columns.Add(nameColumn);

            // Rows are sorted by Name; the QueryAllowSortColumn handler refuses sorting on the
            // select column.
            gridResultProperties.TableDescriptor.SortedColumns.Clear();
            gridResultProperties.TableDescriptor.SortedColumns.Add("Name", ListSortDirection.Ascending);		

			// Restores the widths captured above: column 0 is the select column and column 1 is
			// Name.
			if(selectWidth > 0)
				gridResultProperties.TableDescriptor.Columns[0].Width = selectWidth;
			if(nameWidth > 0)
				gridResultProperties.TableDescriptor.Columns[1].Width = nameWidth;

			gridResultProperties.ResumeLayout(true);
            

            #region SITE_COMPONENTS

            //site components grid, unless the grid is grouped by plant items
            if (!_isGroupByPlantItemView)
            {
                // Same width-keeping step as the property grid, applied to the components grid in
                // the site component view.
                int selectWidthComp = 0, nameWidthComp = 0;

                if (gridComponents.TableDescriptor.Columns.Count == 2)
                {
                    selectWidthComp = gridComponents.TableDescriptor.Columns[HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT")].Width;
                    nameWidthComp = gridComponents.TableDescriptor.Columns["Name"].Width;
                }

                gridComponents.SuspendLayout();
                SyncGridUtilities.InitializeGridLookAndFeel(gridComponents);
                SyncGridUtilities.InitializeGridColumns(gridComponents, _bellatorSiteComponents.ItemType, null, true);
                gridComponents.Appearance.AnyHeaderCell.Font.Bold = true;
                gridComponents.Appearance.AnyHeaderCell.Interior = new BrushInfo(SystemColors.InactiveCaptionText);
                gridComponents.BackColor = SystemColors.Window;
                gridComponents.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new BrushInfo(SystemColors.InactiveCaptionText);
                gridComponents.TableDescriptor.Appearance.AnyHeaderCell.Interior = new BrushInfo(SystemColors.ControlLight);
                gridComponents.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
                gridComponents.TableDescriptor.Appearance.GroupCaptionCell.Interior = new BrushInfo(PatternStyle.None, SystemColors.WindowText, Color.RoyalBlue);

                //Capion text with the index of the column name to represent the grid resutl count
                gridComponents.TableDescriptor.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_COMP") + " " + "{RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
                gridComponents.TableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
                gridComponents.TableDescriptor.AllowNew = false;
                gridComponents.TableDescriptor.AllowEdit = true;
                gridComponents.TableDescriptor.AllowRemove = false;

                // Registers the site components as the Parent source list, then binds
                // SiteComponents with a cleared DataSource first so the grid always rebinds.
                gridComponents.SourceListSet.Add("Parent", _bellatorSiteComponents);

                gridComponents.TableDescriptor.Relations.Clear();

                gridComponents.DataSource = null;
                gridComponents.DataSource = SiteComponents;



                // Leaves the select column from _unBoundComp at index 0 and Name at index 1, which
                // the width restore below depends on.
                gridComponents.TableDescriptor.Columns.Clear();
                _unBoundComp.WireGrid(gridComponents);

                GridColumnDescriptor nameColumnComp = new GridColumnDescriptor();
                nameColumnComp.HeaderText = "Name";
                nameColumnComp.MappingName = "Name";
                nameColumnComp.AllowFilter = true;
                nameColumnComp.Width = 250;
                GridTableCellStyleInfo nameStyleInfoComp = nameColumnComp.Appearance.GetStyle(GridTableCellType.AnyRecordFieldCell);
                nameStyleInfoComp.ReadOnly = true;
                gridComponents.TableDescriptor.Columns.Add(nameColumnComp);

                gridComponents.TableDescriptor.SortedColumns.Clear();
                gridComponents.TableDescriptor.SortedColumns.Add("Name", ListSortDirection.Ascending);

                if (selectWidthComp > 0)
                    gridComponents.TableDescriptor.Columns[0].Width = selectWidthComp;
                if (nameWidthComp > 0)
                    gridComponents.TableDescriptor.Columns[1].Width = nameWidthComp;

                gridComponents.ResumeLayout(true);
            }
            else
            {
                // Builds one parent row per distinct property type that some qualifier's
                // PropertyID resolves to. An ID that resolves to no property type is dropped, so
                // its qualifiers have no parent row to appear under.
                _bellatorPropertyTypes.Clear();

                foreach (BELLATORLookUpQualifier item in _bellatorLookUpQualifiers)
                {
                    string id = item.PropertyID;
                    BELLATORPropertyType propertyType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(id);

                    if (propertyType != null)
                        if (!_bellatorPropertyTypes.Contains(propertyType))
                            _bellatorPropertyTypes.Add(propertyType);
                }

                #region GridPropertyGrid
                // In this view gridComponents shows property types with their qualifiers as a
                // nested child table, and Apply reads the selection from the qualifiers'
                // IsSelected flags rather than from _unBoundComp.
                GridGroupingControl grid = gridComponents;
                grid.SuspendLayout();

                // Per-field options handed to InitializeGridColumns: PropertyType for the parent
                // table here, with a separate table and widths for the child table below.
                Hashtable lookupFieldsAsXmlAttributes = new Hashtable();
                Hashtable columnWidths = new Hashtable();

                SyncGridUtilities.InitializeGridLookAndFeel(grid);


                lookupFieldsAsXmlAttributes.Add("PropertyType", null);

                grid.DataSource = null;
                grid.TableDescriptor.Relations.Clear();


                // Parent columns come from the item type of the property-type collection, and any
                // earlier record filters are removed.
                SyncGridUtilities.InitializeGridColumns(grid, _bellatorPropertyTypes.ItemType, null, true, lookupFieldsAsXmlAttributes);
                grid.TableDescriptor.RecordFilters.Clear();
                grid.TableDescriptor.AllowNew = false;
                grid.TableDescriptor.AllowRemove = true;
                grid.TableDescriptor.AllowEdit = true;
                grid.TableDescriptor.Relations.Clear();
                grid.Engine.SourceListSet.Add("ParentTable", _bellatorPropertyTypes);
                grid.DataSource = _bellatorPropertyTypes;


                // Adding, editing and removing parent rows is turned off after binding; these
                // settings replace the values assigned a few lines above.
                grid.TableDescriptor.AllowEdit = false;
                grid.TableDescriptor.AllowNew = false;
                grid.TableDescriptor.AllowRemove = false;

                // Links each property type's ID to the qualifiers whose PropertyID matches, so
                // every type row expands to its qualifiers.
                GridRelationDescriptor relationDescriptor = new GridRelationDescriptor("Property Based Qualifier(s)");
                relationDescriptor.ChildTableName = "LookUpQualifiers";
                relationDescriptor.RelationKeys.Add("ID", "PropertyID");
                relationDescriptor.RelationKind = RelationKind.RelatedMasterDetails;
                relationDescriptor.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = System.Drawing.Color.Blue;
                relationDescriptor.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = System.Drawing.Color.White;
                // Relation fields are still shown, but disabled.
                grid.ShowRelationFields = Syncfusion.Grouping.ShowRelationFields.ShowDisabledFields;
                relationDescriptor.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.InactiveCaptionText);
                grid.TableDescriptor.Relations.Add(relationDescriptor);

                grid.NestedTableGroupOptions.ShowFilterBar = false;
                grid.NestedTableGroupOptions.ShowAddNewRecordBeforeDetails = false;
                grid.NestedTableGroupOptions.ShowAddNewRecordAfterDetails = false;
                relationDescriptor.ChildTableDescriptor.Appearance.AnyCell.ShowButtons = GridShowButtons.Hide;

                // The child list must be registered under LookUpQualifiers, the ChildTableName of
                // the relation, so the nested rows can be found.
                grid.Engine.SourceListSet.Add("LookUpQualifiers", _bellatorLookUpQualifiers);

                // Field options for the child table's QualifierID and IsSelected columns.
                Hashtable lookupFieldsAsXmlAttributes1 = new Hashtable();
                lookupFieldsAsXmlAttributes1.Add("QualifierID", null);
                lookupFieldsAsXmlAttributes1.Add("IsSelected", null);

                // Widths passed to InitializeGridColumns for the child table's IsSelected and Name
                // columns.
                columnWidths.Add("IsSelected", 5);
                columnWidths.Add("Name", 40);

                // Child columns are built on the relation's child table descriptor from the
                // qualifier item type. The QualifierID_Name column is then made read-only with a
                // choice list that is not exclusive.
                SyncGridUtilities.InitializeGridColumns(grid, relationDescriptor.ChildTableDescriptor, _bellatorLookUpQualifiers.ItemType, columnWidths, false, null, lookupFieldsAsXmlAttributes1, true);


                ((GridStyleInfo)relationDescriptor.ChildTableDescriptor.Columns[relationDescriptor.ChildTableDescriptor.Columns.IndexOf("QualifierID_Name")].Appearance.AnyRecordFieldCell).ExclusiveChoiceList = false;
                ((GridStyleInfo)relationDescriptor.ChildTableDescriptor.Columns[relationDescriptor.ChildTableDescriptor.Columns.IndexOf("QualifierID_Name")].Appearance.AnyRecordFieldCell).ReadOnly = true;


                grid.ResumeLayout(false);




                #endregion
            }

            #endregion


            #region LOOK_UP_PROPERTIES

            // The lookup grid follows the same steps as the property grid: keep the earlier
            // widths, rebuild the select and Name columns, sort by Name and bind LookUpProperties.
            int selectWidthLookUpProp = 0, nameWidthLookUpProp = 0;

            if (gridLookUpProperties.TableDescriptor.Columns.Count == 2)
            {
                selectWidthLookUpProp = gridLookUpProperties.TableDescriptor.Columns[HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT")].Width;
                nameWidthLookUpProp = gridLookUpProperties.TableDescriptor.Columns["Name"].Width;
            }

            gridLookUpProperties.SuspendLayout();
            SyncGridUtilities.InitializeGridLookAndFeel(gridLookUpProperties);
            SyncGridUtilities.InitializeGridColumns(gridLookUpProperties, _lookUpProperties.ItemType, null, true);
            gridLookUpProperties.Appearance.AnyHeaderCell.Font.Bold = true;
            gridLookUpProperties.Appearance.AnyHeaderCell.Interior = new BrushInfo(SystemColors.InactiveCaptionText);
            gridLookUpProperties.BackColor = SystemColors.Window;
            gridLookUpProperties.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new BrushInfo(SystemColors.InactiveCaptionText);
            gridLookUpProperties.TableDescriptor.Appearance.AnyHeaderCell.Interior = new BrushInfo(SystemColors.ControlLight);
            gridLookUpProperties.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
            gridLookUpProperties.TableDescriptor.Appearance.GroupCaptionCell.Interior = new BrushInfo(PatternStyle.None, SystemColors.WindowText, Color.RoyalBlue);

            //Capion text with the index of the column name to represent the grid resutl count
            gridLookUpProperties.TableDescriptor.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_GROUPPROPERTY") + " " + "{RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            gridLookUpProperties.TableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
            gridLookUpProperties.TableDescriptor.AllowNew = false;
            gridLookUpProperties.TableDescriptor.AllowEdit = true;
            gridLookUpProperties.TableDescriptor.AllowRemove = false;

            // Registers the lookup properties as the Parent source list; DataSource is cleared and
            // set again below so the grid rebinds.
            gridLookUpProperties.SourceListSet.Add("Parent", _lookUpProperties);
            gridLookUpProperties.TableDescriptor.Relations.Clear();

            gridLookUpProperties.DataSource = null;
            gridLookUpProperties.DataSource = LookUpProperties;


            // Keeps the select column from _unBoundLookUpProp at index 0 and Name at index 1 for
            // the width restore.
            gridLookUpProperties.TableDescriptor.Columns.Clear();
            _unBoundLookUpProp.WireGrid(gridLookUpProperties);

            GridColumnDescriptor nameColumnLookUpProp = new GridColumnDescriptor();
            nameColumnLookUpProp.HeaderText = "Name";
            nameColumnLookUpProp.MappingName = "Name";
            nameColumnLookUpProp.AllowFilter = true;
            nameColumnLookUpProp.Width = 250;
            GridTableCellStyleInfo nameStyleInfoLookUpProp = nameColumnLookUpProp.Appearance.GetStyle(GridTableCellType.AnyRecordFieldCell);
            nameStyleInfoLookUpProp.ReadOnly = true;
            gridLookUpProperties.TableDescriptor.Columns.Add(nameColumnLookUpProp);

            gridLookUpProperties.TableDescriptor.SortedColumns.Clear();
            gridLookUpProperties.TableDescriptor.SortedColumns.Add("Name", ListSortDirection.Ascending);

            // Restores the lookup grid widths captured at the start of this section.
            if (selectWidthLookUpProp > 0)
                gridLookUpProperties.TableDescriptor.Columns[0].Width = selectWidthLookUpProp;
            if (nameWidthLookUpProp > 0)
                gridLookUpProperties.TableDescriptor.Columns[1].Width = nameWidthLookUpProp;

            gridLookUpProperties.ResumeLayout(true);
            #endregion

		}

        /// <summary>
        /// This function is an event handler for the applyButton(OK/Next)
        /// which indicates that new properties are selected from this window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnApply_Click(object sender, System.EventArgs e)
        {
            // Collects PropertyID values, not the property objects themselves.
            ArrayList selectedProperties = new ArrayList();
            ArrayList selectedComponents = new ArrayList();
            // Lookup properties report both the checked and the unchecked IDs, in separate lists.
            ArrayList selectedLookUpProperties = new ArrayList();
            ArrayList unSelectedLookUpProperties = new ArrayList();


            //Get the selected properties from the grid
            foreach (object item in _unBoundProp.GetSelectedRecords())
            {
                BELLATORSiteComponentProperty prop = item as BELLATORSiteComponentProperty;
                if (prop != null)
                {
                    // Records that are not BELLATORSiteComponentProperty objects are skipped.
                    selectedProperties.Add(prop.PropertyID);
                }
            }

            //Get the selected components from the grid
            object[] selectedCompRecords = _unBoundComp.GetSelectedRecords();

            // In the site component view the selected component objects are passed; in the
            // plant-item view the selected BELLATORLookUpQualifier objects are passed instead, without
            // duplicates.
            if (!_isGroupByPlantItemView)
            {
                // Only BELLATORSiteComponent records are passed on; any other record type from the
                // select column is dropped.
                for (int i = 0; i < selectedCompRecords.Length; i++)
                {
                    BELLATORSiteComponent  comp = selectedCompRecords[i] as BELLATORSiteComponent;
                    if (comp != null)
                    {
                        selectedComponents.Add(comp);
                    }
                }
            }
            else
            {
                // Reads IsSelected directly from every qualifier object in LookUpQualifiers.
                foreach (BELLATORLookUpQualifier entry in _bellatorLookUpQualifiers)
                {
                    if (entry.IsSelected)
                    {
                        if (!selectedComponents.Contains(entry))
                            selectedComponents.Add(entry);
                    }
                }
            }

            //Get the selected look up properties from the grid
            foreach (object item in _unBoundLookUpProp.GetSelectedRecords())
            {
                BELLATORLookUpProperty lookUpProp = item as BELLATORLookUpProperty;
                if (lookUpProp != null)
                {
                    // LookUpPropertiesID is the value reported, not the lookup property object.
                    selectedLookUpProperties.Add(lookUpProp.LookUpPropertiesID);
                }
            }

            //Get the unselected look up properties from the grid
            foreach (object item in _unBoundLookUpProp.GetUnSelectedRecords())
            {
                BELLATORLookUpProperty lookUpProp = item as BELLATORLookUpProperty;
                if (lookUpProp != null)
                {
                    // Unchecked IDs come from GetUnSelectedRecords of the same lookup select
                    // column.
                    unSelectedLookUpProperties.Add(lookUpProp.LookUpPropertiesID);
                }
            }


            //Add all these arguments to the event arguments
            RecordingEventArgsGroupProperties rcdEventArgs = new RecordingEventArgsGroupProperties();

            // The same list fills SelectedLookUpQualifiers in the plant-item view and
            // SelectedSiteComponents otherwise; the other member is not assigned.
            if (_isGroupByPlantItemView)
            {
                rcdEventArgs.SelectedLookUpQualifiers = selectedComponents;
            }
            else
                rcdEventArgs.SelectedSiteComponents = selectedComponents;

            // Property and lookup selections are sent in both views.
            rcdEventArgs.SelectedProperties = selectedProperties;
            rcdEventArgs.SelectedLookUpProperties = selectedLookUpProperties;
            rcdEventArgs.UnSelectedLookUpProperties = unSelectedLookUpProperties;

            //only one of these properties will be assigned value for each of the two variations of the page
            if (_isGroupByPlantItemView)
                rcdEventArgs.SiteCompIDForPlantView = PlantItemIDForPlantView;
            else
                rcdEventArgs.LookUpQualifierIDForQualView = LookUpQualifierIDForQualView;

            //raise the RecordedProperties event
            if (RecordedProperties != null)
                RecordedProperties(rcdEventArgs);

            // OnClosing cancels the close, so this only hides the window; it runs after every
            // RecordedProperties handler has returned.
            this.Close();
        }

        #region PROPERTIES
        /// <summary>
        /// This is the LookUpQualifierID which is used to display the Lookup Dependent and the
        /// property dependent definition 
        /// </summary>
        public string LookUpQualifierIDForQualView
        {
            get { return _lookUpQualifierIDForQualView; }
            set { _lookUpQualifierIDForQualView = value; }
        }
        
        /// <summary>
        /// A non-null value makes the next BindGrid use the plant-item view, and null returns to
        /// the site component view; Apply also sends it back as SiteCompIDForPlantView in the
        /// plant-item view.
        /// </summary>
        public string PlantItemIDForPlantView
        {
            get { return _plantItemIDForPlantView; }
            set { _plantItemIDForPlantView = value; }
        }


        /// <summary>
        /// Bound to gridResultProperties by BindGrid; the grid keeps the old list until BindGrid
        /// runs again.
        /// </summary>
        public BELLATORSiteComponentProperties PropertyCollection
        {
            get { return _bellatorSiteCompProps; }
            // In the plant-item view the backup from an earlier filter is copied into this list on
            // the next check change, so reassign it together with BindGrid.
            set { _bellatorSiteCompProps = value; }
        }

        public BELLATORSiteComponents SiteComponents
        {
            get { return _bellatorSiteComponents; }
            set { _bellatorSiteComponents = value; }
        }

        /// <summary>
        /// Supplies the nested qualifier rows in the plant-item view and the filter keys used by
        /// BindSCPOnCheckChange.
        /// </summary>
        public BELLATORLookUpQualifiers LookUpQualifiers
        {
            get { return _bellatorLookUpQualifiers; }
            set { _bellatorLookUpQualifiers = value; }
        }

        public BELLATORQualifiers Qualifiers
        {
            get { return _bellatorQualifiers; }
            set { _bellatorQualifiers = value; }
        }

        /// <summary>
        /// Bound to gridLookUpProperties only when BindGrid runs.
        /// </summary>
        public BELLATORLookUpProperties LookUpProperties
        {
            get { return _lookUpProperties; }
            set { _lookUpProperties = value; }
        }


        /// <summary>
        /// Plain storage exposed to callers; nothing in this form fills it.
        /// </summary>
        public ArrayList UnSelectedRecords
        {
            get { return _unSelectedRecords; }
            set { _unSelectedRecords = value; }
        }

        public ArrayList SelectedRecords
        {
            get { return _selectedRecords; }
            set { _selectedRecords = value; }
        }

        /// <summary>
        /// To find if this window is open 
        /// </summary>
        public bool IsWindowOpen
        {
            // False after the window hides; nothing in this form sets it to true.
            get { return _isWindowOpen; }
            set { _isWindowOpen = value; }
        }
        #endregion


        #region sitecomponent_properties_grid
        /// <summary>
        /// Scratch outputs of ColumnToRowColIndex, overwritten on every style query.
        /// </summary>
        int rowProp, colProp;

        /// <summary>
        /// Turns the header cell one column to the right of the select column's returned index into
        /// an editable, raised check box that shows PropCheckBoxValue. The grid asks for this style
        /// again on refresh, so changing the field and calling Refresh updates the box.
        /// </summary>
        private void gridResultProperties_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
        {
            // The select column is found by its localized SID_SELECT header text, the same key
            // BindGrid uses to read its width.
            e.Style.TableCellIdentity.Table.TableDescriptor.ColumnToRowColIndex(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT"), out rowProp, out colProp);
            if (e.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell &&
                e.TableCellIdentity.ColIndex == colProp + 1)
            {
                e.Style.CellType = "CheckBox";
                e.Style.ReadOnly = false;
                e.Style.CellAppearance = GridCellAppearance.Raised;
                e.Style.CellValue = PropCheckBoxValue;
                e.Style.CellValueType = typeof(bool);
                e.Style.Enabled = true;
            }
            // Handled is set for every cell, not only for the header check box.
            e.Handled = true;
        }

        /// <summary>
        /// Sorting on the select column is refused, so a click on its header does not reorder the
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
        /// State of the property grid's header check box. The style query reads it and the save
        /// handler changes it.
        /// </summary>
        bool PropCheckBoxValue = false;
        /// <summary>
        /// Handles saves of both the header check box and the row check boxes of
        /// gridResultProperties. The row branch parses the saved text with bool.Parse, so it
        /// expects check-box values.
        /// </summary>
        private void gridResultProperties_SaveCellText(object sender, Syncfusion.Windows.Forms.Grid.GridCellTextEventArgs e)
        {
            GridTableCellStyleInfo style = (GridTableCellStyleInfo)e.Style;
            if (style.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell &&
                e.Style.CellType == "CheckBox")
            {
                // A header toggle sets every BELLATORSiteComponentProperty row to the new state in
                // one SetSelectedRecords call.
                PropCheckBoxValue = bool.Parse(e.Text);
                IEnumerator propEnumerator = _bellatorSiteCompProps.GetEnumerator();
                ArrayList propArrList = new ArrayList();
                while (propEnumerator.MoveNext())
                {
                    BELLATORSiteComponentProperty prop = propEnumerator.Current as BELLATORSiteComponentProperty;
                    if (prop != null)
                        propArrList.Add(prop);
                }
                object[] propArray = new object[propArrList.Count];
                for (int i = 0; i < propArrList.Count; i++)
                {
                    propArray[i] = propArrList[i];
                }
                // Only BELLATORSiteComponentProperty items are passed, so any other items in the
                // collection keep their state.
                this._unBoundProp.SetSelectedRecords(propArray, PropCheckBoxValue);
                this.gridResultProperties.Refresh();
                e.Handled = true;
            }
            else
            {
                // A row save: unchecking any row clears the header box, and checking one sets it
                // only when that row completes the set.
                if (!bool.Parse(e.Text))
                {
                    PropCheckBoxValue = false;
                    this.gridResultProperties.Refresh();
                }
                else
                {
                    object[] selectedRecords = _unBoundProp.GetSelectedRecords();
                    int count = selectedRecords.Length;
                    // The row being checked is counted as the + 1 on top of GetSelectedRecords.
                    // With 5 properties and 4 already selected, checking the last gives 5 == 4 +
                    // 1, and the header turns on.
                    if (_bellatorSiteCompProps.Count == count + 1)
                    {
                        PropCheckBoxValue = true;
                        this.gridResultProperties.Refresh();
                    }
                }
            }
        }
        #endregion

        #region common
        /// <summary>
        /// Shared MouseUp handler for all three table controls. Each branch picks its grid by the
        /// table descriptor name and does the same work; a table with any other name is ignored.
        /// </summary>
        private void TableControl_MouseUp(object sender, MouseEventArgs e)
        {
            Syncfusion.Windows.Forms.Grid.Grouping.GridTableControl tableControl = sender as Syncfusion.Windows.Forms.Grid.Grouping.GridTableControl;

            // determine which grid raised the event by its table name
            if (tableControl.TableDescriptor.Name == "BELLATORSiteComponentProperties")
            {
                int row, col;
                Syncfusion.Windows.Forms.Grid.Grouping.GridTableControl tc = gridResultProperties.TableControl;
                // Maps the mouse position to the grid cell under it and reads that cell's style.
                tc.PointToRowCol(new Point(e.X, e.Y), out row, out col);
                Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo style = tc.Model[row, col];

                // hittest somewhere

                Syncfusion.Windows.Forms.IMouseController controller;
                // When the hit test returns the header-drag controller over a check-box cell, the
                // mouse-up is handed to that cell's renderer so the header check box gets the
                // click.
                tc.MouseControllerDispatcher.HitTest(new Point(e.X, e.Y), e.Button, e.Clicks, out controller);
                if (controller != null && controller.Name == "DragGroupHeader" && style.CellType == "CheckBox")
                {
                    tc.GetCellRenderer(row, col).RaiseMouseUp(row, col, e);
                }
            }
            else if (tableControl.TableDescriptor.Name == "BELLATORSiteComponents")
            {
                int row, col;
                Syncfusion.Windows.Forms.Grid.Grouping.GridTableControl tc = gridComponents.TableControl;
                tc.PointToRowCol(new Point(e.X, e.Y), out row, out col);
                Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo style = tc.Model[row, col];

                // hittest somewhere

                Syncfusion.Windows.Forms.IMouseController controller;
                tc.MouseControllerDispatcher.HitTest(new Point(e.X, e.Y), e.Button, e.Clicks, out controller);
                if (controller != null && controller.Name == "DragGroupHeader" && style.CellType == "CheckBox")
                {
                    tc.GetCellRenderer(row, col).RaiseMouseUp(row, col, e);
                }
            }
            else if (tableControl.TableDescriptor.Name == "BELLATORLookUpProperties")
            {
                int row, col;
                Syncfusion.Windows.Forms.Grid.Grouping.GridTableControl tc = gridLookUpProperties.TableControl;
                tc.PointToRowCol(new Point(e.X, e.Y), out row, out col);
                Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo style = tc.Model[row, col];

                // hittest somewhere

                Syncfusion.Windows.Forms.IMouseController controller;
                tc.MouseControllerDispatcher.HitTest(new Point(e.X, e.Y), e.Button, e.Clicks, out controller);
                if (controller != null && controller.Name == "DragGroupHeader" && style.CellType == "CheckBox")
                {
                    tc.GetCellRenderer(row, col).RaiseMouseUp(row, col, e);
                }
            }
        }
        #endregion

        #region size_changed
        /// <summary>
        /// Scales every column so the total fills the grid width, less 3 pixels and two vertical
        /// scroll bar widths. Example: width 325, a scroll bar 17 wide and columns of 30 and 250
        /// give (325 - 3 - 34) / 280 ≈ 1.029, so the columns become 31 and 257.
        /// </summary>
        private void gridResultProperties_SizeChanged(object sender, EventArgs e)
        {
            int columnWidth = 0;
            // make all headers visible
            foreach (Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor column in this.gridResultProperties.TableDescriptor.Columns)
            {
                columnWidth += column.Width;
            }

            // A new VScrollBar is created only to read the system's scroll bar width.
            float ratio = (float)(this.gridResultProperties.Width - 3 - (2 * new VScrollBar().Width)) / columnWidth;

            // set column width
            foreach (Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor column in this.gridResultProperties.TableDescriptor.Columns)
            {
                // Adding 0.5 before truncating rounds to the nearest pixel, and no column is left
                // narrower than 1 pixel.
                column.Width = (int)((column.Width * ratio) + 0.5);
                if (column.Width == 0) column.Width = 1;
            }
        }
        #endregion





        #region site_components

        /// <summary>
        /// Sorting on the select column of the components grid is refused as well.
        /// </summary>
        private void gridComponents_TableControlQueryAllowSortColumn(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventArgs e)
        {
            if (e.Column.Name == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT"))
            {
                e.AllowSort = false;
            }
        }

        /// <summary>
        /// Scratch outputs of ColumnToRowColIndex for the components grid.
        /// </summary>
        int rowComp, colComp;

        /// <summary>
        /// Makes the header cell next to the components grid's select column a check box that shows
        /// CompCheclBoxValue, in the same way as the property grid.
        /// </summary>
        private void gridComponents_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
        {
            e.Style.TableCellIdentity.Table.TableDescriptor.ColumnToRowColIndex(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT"), out rowComp, out colComp);
            if (e.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell &&
                e.TableCellIdentity.ColIndex == colComp + 1)
            {
                e.Style.CellType = "CheckBox";
                e.Style.ReadOnly = false;
                e.Style.CellAppearance = GridCellAppearance.Raised;
                e.Style.CellValue = CompCheclBoxValue;
                e.Style.CellValueType = typeof(bool);
                e.Style.Enabled = true;
            }
            e.Handled = true;
        }

        /// <summary>
        /// State of the components grid's header check box.
        /// </summary>
        bool CompCheclBoxValue = false;
        /// <summary>
        /// Handles only the header check box; row check changes in this grid do not update
        /// CompCheclBoxValue.
        /// </summary>
        private void gridComponents_SaveCellText(object sender, Syncfusion.Windows.Forms.Grid.GridCellTextEventArgs e)
        {
            GridTableCellStyleInfo style = (GridTableCellStyleInfo)e.Style;
            if (style.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell &&
                e.Style.CellType == "CheckBox")
            {
                // The header's new state is parsed from the saved text and applied to the rows
                // collected from SiteComponents.
                CompCheclBoxValue = bool.Parse(e.Text);
                IEnumerator propEnumerator = _bellatorSiteComponents.GetEnumerator();
                ArrayList propArrList = new ArrayList();
                while (propEnumerator.MoveNext())
                {
                    BELLATORSiteComponent prop = propEnumerator.Current as BELLATORSiteComponent;
                    if (prop != null)
                        propArrList.Add(prop);

                    BELLATORLookUpQualifier lkup = propEnumerator.Current as BELLATORLookUpQualifier;
                    if (lkup != null)
                        propArrList.Add(prop);

                }
                object[] propArray = new object[propArrList.Count];
                for (int i = 0; i < propArrList.Count; i++)
                {
                    propArray[i] = propArrList[i];
                }
                // Applies the header's new state to the collected rows through _unBoundComp and
                // repaints the grid.
                this._unBoundComp.SetSelectedRecords(propArray, CompCheclBoxValue);
                this.gridComponents.Refresh();

                // In the plant-item view the property grid is refiltered after the toggle.
                if (_isGroupByPlantItemView)
                    BindSCPOnCheckChange();
                e.Handled = true;
            }
        }


        #endregion

        #region lookup_properties


        /// <summary>
        /// Scratch outputs of ColumnToRowColIndex for the lookup grid.
        /// </summary>
        int rowLookUpProp, colLookUpProp;

        /// <summary>
        /// Makes the header cell next to the lookup grid's select column a check box that shows
        /// LookUpPropCheckBoxValue.
        /// </summary>
        private void gridLookUpProperties_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
        {
            e.Style.TableCellIdentity.Table.TableDescriptor.ColumnToRowColIndex(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT"), out rowLookUpProp, out colLookUpProp);
            if (e.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell &&
                e.TableCellIdentity.ColIndex == colLookUpProp + 1)
            {
                e.Style.CellType = "CheckBox";
                e.Style.ReadOnly = false;
                e.Style.CellAppearance = GridCellAppearance.Raised;
                e.Style.CellValue = LookUpPropCheckBoxValue;
                e.Style.CellValueType = typeof(bool);
                e.Style.Enabled = true;
            }
            e.Handled = true;
        }

        /// <summary>
        /// State of the lookup grid's header check box.
        /// </summary>
        bool LookUpPropCheckBoxValue = false;
        /// <summary>
        /// Same header and row logic as the property grid, applied to the BELLATORLookUpProperty
        /// rows.
        /// </summary>
        private void gridLookUpProperties_SaveCellText(object sender, Syncfusion.Windows.Forms.Grid.GridCellTextEventArgs e)
        {
            GridTableCellStyleInfo style = (GridTableCellStyleInfo)e.Style;
            if (style.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell &&
                e.Style.CellType == "CheckBox")
            {
                // A header toggle sets every lookup property row to the parsed state in one
                // SetSelectedRecords call.
                LookUpPropCheckBoxValue = bool.Parse(e.Text);
                IEnumerator propEnumerator = _lookUpProperties.GetEnumerator();
                ArrayList propArrList = new ArrayList();
                while (propEnumerator.MoveNext())
                {
                    BELLATORLookUpProperty prop = propEnumerator.Current as BELLATORLookUpProperty;
                    if (prop != null)
                        propArrList.Add(prop);
                }
                object[] propArray = new object[propArrList.Count];
                for (int i = 0; i < propArrList.Count; i++)
                {
                    propArray[i] = propArrList[i];
                }
                this._unBoundLookUpProp.SetSelectedRecords(propArray, LookUpPropCheckBoxValue);
                this.gridLookUpProperties.Refresh();
                e.Handled = true;
            }
            else
            {
                // Unchecking any row clears the header box.
                if (!bool.Parse(e.Text))
                {
                    LookUpPropCheckBoxValue = false;
                    this.gridLookUpProperties.Refresh();
                }
                else
                {
                    object[] selectedRecords = _unBoundLookUpProp.GetSelectedRecords();
                    int count = selectedRecords.Length;
                    // As in the property grid, the row being checked supplies the + 1: with 3
                    // lookup properties and 2 already selected, checking the third turns the
                    // header on.
                    if (_lookUpProperties.Count == count + 1)
                    {
                        LookUpPropCheckBoxValue = true;
                        this.gridLookUpProperties.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Same proportional column fit as the property grid, using the lookup grid's width.
        /// </summary>
        private void gridLookUpProperties_SizeChanged(object sender, EventArgs e)
        {
            int columnWidth = 0;
            // make all headers visible
            foreach (Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor column in this.gridLookUpProperties.TableDescriptor.Columns)
            {
                columnWidth += column.Width;
            }

            // The available width is the grid width less 3 pixels and two scroll bar widths,
            // divided by the current total of the column widths.
            float ratio = (float)(this.gridLookUpProperties.Width - 3 - (2 * new VScrollBar().Width)) / columnWidth;

            // set column width
            foreach (Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor column in this.gridLookUpProperties.TableDescriptor.Columns)
            {
                column.Width = (int)((column.Width * ratio) + 0.5);
                if (column.Width == 0) column.Width = 1;
            }
        }

        /// <summary>
        /// Sorting on the lookup grid's select column is refused.
        /// </summary>
        private void gridLookUpProperties_TableControlQueryAllowSortColumn(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventArgs e)
        {
            if (e.Column.Name == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT"))
            {
                e.AllowSort = false;
            }

        }




        #endregion

        /// <summary>
        /// In the plant-item view, any record value change in gridComponents refilters the property
        /// grid; in the other view the call does nothing.
        /// </summary>
        private void gridComponents_RecordValueChanged(object sender, RecordValueChangedEventArgs e)
        {
            BindSCPOnCheckChange();
        }

	}

}
