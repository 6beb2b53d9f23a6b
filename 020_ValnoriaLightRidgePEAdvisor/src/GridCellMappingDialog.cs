/*
 * Shows the properties that the mapping source returns for the cell's plant item in a grouping
 * grid. Each time the user moves to a row, it looks up that property's values across modes and
 * builds one radio button per mode, ordered by numeric mode ID. On OK it stores the checked mode,
 * the property, that property's value for the mode and the UI unit-of-measure IDs, which the
 * caller reads through the public properties. The remap constructor also preselects the row and
 * mode that match the cell's current mapping, and PropertyValuesSorter supplies the mode order.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Syncfusion.Grouping;
using Valnoria.Utils;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Dialog for mapping a grid cell to a plant item property and mode.
	/// </summary>
	public class GridCellMappingDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCncl;
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Splitter spltrBottom;
		private System.Windows.Forms.Panel pnlTop;
		
		/// <summary>
		/// Supplies the grid data, and its runtime type decides which model collections are
		/// queried: AggregatesMapping uses the aggregate collections, and any other type uses the
		/// site component ones.
		/// </summary>
		private ISymbolPropertiesMapping _myISymbolMapping;

		private string _siteItemID = null;
		private System.Windows.Forms.Panel pnlGrid;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel pnlLeft;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridSiteCompProps;
		private Valnoria.Lightridge.LRRUI.Controls.GridCell myGridCell  = null;
		private System.Windows.Forms.GroupBox groupBox1;
		
		/// <summary>
		/// These results are written only by btnOK_Click when a mode is checked, so they keep their
		/// previous values or null while the dialog is cancelled or left open.
		/// </summary>
		private Valnoria.LightRidge.BusinessObjects.BELLATORMode _selectedMode;
		private Valnoria.LightRidge.BusinessObjects.IProperty _selectedItem;
		private Valnoria.LightRidge.BusinessObjects.IPropertyValue _iPropVal;
		private string _uiUOMID;
		private string _uomTypeID;

		/// <summary>
		/// Holds the current row's values across modes. The navigation handler replaces it on every
		/// move, and OK refuses to close while it is empty.
		/// </summary>
		private System.Collections.Generic.List<Valnoria.LightRidge.BusinessObjects.IPropertyValue> lscpv = new System.Collections.Generic.List<Valnoria.LightRidge.BusinessObjects.IPropertyValue>();
		

		/// <summary>
		/// The cell must carry a SiteItem under the "PlantItem" container, because its ID keys the
		/// data source.
		/// </summary>
		public GridCellMappingDialog(ISymbolPropertiesMapping iSymbolMapping, Valnoria.Lightridge.LRRUI.PropertyTable pt, Valnoria.Lightridge.LRRUI.Controls.GridCell cell)
		{
			_myISymbolMapping = iSymbolMapping;
			myGridCell = cell;
			Valnoria.LightRidge.BusinessObjects.SiteItem siteItemObj = cell.GetPropertyContainerByName("PlantItem") as Valnoria.LightRidge.BusinessObjects.SiteItem;
			_siteItemID = siteItemObj.ID;
			
			// The data is fetched into a local before InitializeComponent because the grid control
			// does not exist until that call.
			Valnoria.BusinessObjects.CustomCollection dataSource = iSymbolMapping.GetDataSource(_siteItemID);
			
			InitializeComponent();			
			gridSiteCompProps.TableDescriptor.Relations.Clear();
			gridSiteCompProps.DataSource = null;
			gridSiteCompProps.DataSource = dataSource;
			gridSiteCompProps.TableDescriptor.Columns.Clear();			
			gridSiteCompProps.TableDescriptor.Relations.Clear();
			gridSiteCompProps.DataSource = null;
			gridSiteCompProps.DataSource = dataSource;
			gridSiteCompProps.TableDescriptor.Columns.Clear();
			
			gridSiteCompProps.TableDescriptor.Columns.Add("Name");
			gridSiteCompProps.TableDescriptor.Columns.Add("Description");

            ((GridStyleInfo)this.gridSiteCompProps.TableDescriptor.Columns["Name"].Appearance.AnyRecordFieldCell).ReadOnly = true;
			this.gridSiteCompProps.TableDescriptor.Columns["Name"].HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_NAME");
			this.gridSiteCompProps.TableDescriptor.Columns["Description"].HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION");
			// The handler fills the Modes group box whenever the grid's current record changes, so
			// the radio buttons always reflect the row in focus.
			this.gridSiteCompProps.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(gridSiteCompProps_CurrentRecordContextChange);
		  
		}

        /// <summary>
        /// Identical setup to the other constructor, followed by preselecting the cell's existing
        /// mapping, which needs the grid bound and the handler attached first.
        /// </summary>
        public GridCellMappingDialog(ISymbolPropertiesMapping iSymbolMapping, Valnoria.Lightridge.LRRUI.PropertyTable pt, Valnoria.Lightridge.LRRUI.Controls.GridCell cell,bool isReMap)
        {
            _myISymbolMapping = iSymbolMapping;
            myGridCell = cell;
            Valnoria.LightRidge.BusinessObjects.SiteItem siteItemObj = cell.GetPropertyContainerByName("PlantItem") as Valnoria.LightRidge.BusinessObjects.SiteItem;
            _siteItemID = siteItemObj.ID;

            Valnoria.BusinessObjects.CustomCollection dataSource = iSymbolMapping.GetDataSource(_siteItemID);

            InitializeComponent();
            gridSiteCompProps.TableDescriptor.Relations.Clear();
            gridSiteCompProps.DataSource = null;
            gridSiteCompProps.DataSource = dataSource;
            gridSiteCompProps.TableDescriptor.Columns.Clear();
            gridSiteCompProps.TableDescriptor.Relations.Clear();
            gridSiteCompProps.DataSource = null;
            gridSiteCompProps.DataSource = dataSource;
            gridSiteCompProps.TableDescriptor.Columns.Clear();

            gridSiteCompProps.TableDescriptor.Columns.Add("Name");
            gridSiteCompProps.TableDescriptor.Columns.Add("Description");

            ((GridStyleInfo)this.gridSiteCompProps.TableDescriptor.Columns["Name"].Appearance.AnyRecordFieldCell).ReadOnly = true;
            this.gridSiteCompProps.TableDescriptor.Columns["Name"].HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_NAME");
            this.gridSiteCompProps.TableDescriptor.Columns["Description"].HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION");
            this.gridSiteCompProps.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(gridSiteCompProps_CurrentRecordContextChange);

            SetCurrentMappingActive(cell);
           

        }
        /// <summary>
        /// Requires cell.Tag to be an IPropertyValue, whose property ID is matched against each
        /// grid record.
        /// </summary>
        private void SetCurrentMappingActive(Valnoria.Lightridge.LRRUI.Controls.GridCell cell)
        {
            
            //Get The Gcell Property values
            Valnoria.LightRidge.BusinessObjects.IPropertyValue gCellpropVal = cell.Tag as Valnoria.LightRidge.BusinessObjects.IPropertyValue;
            string propid = gCellpropVal.GetPropertyID();

            //Set the Grid CurRec To site PropID
            foreach (Record r in gridSiteCompProps.Table.Records)
            {

                // Reads the record's PropertyID through reflection and compares it as a string.
                // Only the first matching record is made current and selected.
                string id = r.GetData().GetType().GetProperty("PropertyID").GetValue(r.GetData(), null).ToString();
                if (id==propid)
                {
                    r.SetCurrent();                 
                    r.SetSelected(true);
                    break;
                }
            }

            //Set the GroupBox Mode

            foreach (Control cntrl in groupBox1.Controls)
            {
                // The mode loop can only find buttons that the navigation handler has already
                // created in groupBox1. Only the first button whose tagged mode ID equals
                // cell.ModeID is checked.
                if (cntrl.GetType() == typeof(RadioButton ))
                {
                    RadioButton rdnBtn = (RadioButton)cntrl;
                    if (rdnBtn.Tag != null)
                    {
                        BELLATORMode mode = rdnBtn.Tag as BELLATORMode;

                        if (mode.ModeId == cell.ModeID)
                        {
                            rdnBtn.Checked = true;
                            break;
                        }
                    }
                }
            }
            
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
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlGrid = new System.Windows.Forms.Panel();
            this.gridSiteCompProps = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.spltrBottom = new System.Windows.Forms.Splitter();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnCncl = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.pnlMain.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            this.pnlGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSiteCompProps)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlTop);
            this.pnlMain.Controls.Add(this.spltrBottom);
            this.pnlMain.Controls.Add(this.pnlBottom);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(729, 344);
            this.pnlMain.TabIndex = 0;
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.pnlLeft);
            this.pnlTop.Controls.Add(this.splitter1);
            this.pnlTop.Controls.Add(this.pnlGrid);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(729, 293);
            this.pnlTop.TabIndex = 2;
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.groupBox1);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLeft.Location = new System.Drawing.Point(474, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(255, 293);
            this.pnlLeft.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(24, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(216, 256);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Modes";
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(471, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 293);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // pnlGrid
            // 
            this.pnlGrid.Controls.Add(this.gridSiteCompProps);
            this.pnlGrid.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlGrid.Location = new System.Drawing.Point(0, 0);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Size = new System.Drawing.Size(471, 293);
            this.pnlGrid.TabIndex = 0;
            // 
            // gridSiteCompProps
            // 
            this.gridSiteCompProps.BackColor = System.Drawing.SystemColors.Window;
            this.gridSiteCompProps.CausesValidation = false;
            this.gridSiteCompProps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSiteCompProps.Location = new System.Drawing.Point(0, 0);
            this.gridSiteCompProps.Name = "gridSiteCompProps";
            this.gridSiteCompProps.Size = new System.Drawing.Size(471, 293);
            this.gridSiteCompProps.TabIndex = 0;
            this.gridSiteCompProps.TableDescriptor.AllowEdit = false;
            this.gridSiteCompProps.TableDescriptor.AllowNew = false;
            this.gridSiteCompProps.TableDescriptor.AllowRemove = false;
            this.gridSiteCompProps.Text = "gridGroupingControl1";
            this.gridSiteCompProps.TopLevelGroupOptions.CaptionText = "Attributes: {RecordCount} Items";
            this.gridSiteCompProps.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridSiteCompProps.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridSiteCompProps.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridSiteCompProps.VersionInfo = "3.301.0.0";
            // 
            // spltrBottom
            // 
            this.spltrBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.spltrBottom.Enabled = false;
            this.spltrBottom.Location = new System.Drawing.Point(0, 293);
            this.spltrBottom.Name = "spltrBottom";
            this.spltrBottom.Size = new System.Drawing.Size(729, 3);
            this.spltrBottom.TabIndex = 1;
            this.spltrBottom.TabStop = false;
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.SystemColors.Control;
            this.pnlBottom.Controls.Add(this.btnCncl);
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 296);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(729, 48);
            this.pnlBottom.TabIndex = 0;
            // 
            // btnCncl
            // 
            this.btnCncl.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCncl.Location = new System.Drawing.Point(551, 13);
            this.btnCncl.Name = "btnCncl";
            this.btnCncl.Size = new System.Drawing.Size(75, 23);
            this.btnCncl.TabIndex = 1;
            this.btnCncl.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(639, 13);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // GridCellMappingDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(729, 344);
            this.Controls.Add(this.pnlMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GridCellMappingDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cell Mapping Dialog";
            this.pnlMain.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlLeft.ResumeLayout(false);
            this.pnlGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSiteCompProps)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Stays null, so Dispose only passes the call on to the base class.
		/// </summary>
		private System.ComponentModel.Container components = null;

		
		/// <summary>
		/// A stateless comparer shared by every sort of the mode values.
		/// </summary>
		private PropertyValuesSorter<IPropertyValue> _propertyValuesSortOnMode = new PropertyValuesSorter<IPropertyValue>();
		
		private void gridSiteCompProps_CurrentRecordContextChange(object sender, CurrentRecordContextChangeEventArgs e)
		{
			// Only a completed navigation rebuilds the mode list, so intermediate currency actions
			// are ignored.
			if (e.Action == CurrentRecordAction.NavigateComplete)
			{
				gridSiteCompProps.Table.SelectedRecords.Clear();
				Valnoria.LightRidge.BusinessObjects.BELLATORPlantItemProperty plntItemProp = gridSiteCompProps.CurrencyManager.Current as Valnoria.LightRidge.BusinessObjects.BELLATORPlantItemProperty;
				
				Valnoria.LightRidge.BusinessObjects.IProperty tempProp = null;
				lscpv = new System.Collections.Generic.List<IPropertyValue>();

				//Get Property Object Based on the Selected Symbol Mapping
				if (plntItemProp.ID!=null)
				{
					
					// When there is no group property ID, the property is looked up by ID in the
					// aggregate or site component collection. When there is a group ID, the group
					// property is used instead. A null ID leaves tempProp null.
					if (plntItemProp.GroupPropertyID==null && plntItemProp.ID!=null)
					{
						if(_myISymbolMapping is AggregatesMapping)
						{
							tempProp = Valnoria.LightRidge.BusinessObjects.BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(plntItemProp.ID);
						}
						else
						{
							tempProp=Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(plntItemProp.ID);
						}
					}
					else if(plntItemProp.GroupPropertyID!=null)
					{
						tempProp=Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(plntItemProp.GroupPropertyID);
					}
				}
				
				//Get Property Values for that Property Across Modes
				
				if(_myISymbolMapping is AggregatesMapping)
				{
					// For aggregates, the values are fetched by the row's ID whether or not
					// tempProp was found.
					lscpv = Valnoria.LightRidge.BusinessObjects.BELLATORModel.AggregatePropertyValuesObj.GetPropValuesByPropID(plntItemProp.ID);
				}
				else
				{
					// A property of type "1" takes its values directly by property ID. Other types
					// take qualifier values by group property ID, narrowed to the lookup qualifier
					// only when that qualifier is non-blank.
					if (tempProp != null && tempProp.GetPropertyType() == "1")
					{
						lscpv=Valnoria.LightRidge.BusinessObjects.BELLATORModel.PropertyValuesObj.GetPropValuesByPropID(tempProp.GetID());
					}
					else if (tempProp != null)
					{
                        if (plntItemProp.LookupQualifierID != null && plntItemProp.LookupQualifierID.Trim() != "")
						    lscpv = Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValuesFromGrpPropIdAndLkupQualId(plntItemProp.GroupPropertyID, plntItemProp.LookupQualifierID);
                        else
                            lscpv = Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValuesinArrayFromGroupPropID(plntItemProp.GroupPropertyID);
					}

				}

				//Display in Groupbox
				if (lscpv!=null)
				{
					// The old buttons are removed only when a list was returned, so a null list
					// leaves the previous row's buttons in place.
					this.groupBox1.Controls.Clear();
					// Buttons are stacked 30 pixels apart from y=30, so the third mode sits at
					// y=90.
					int yPos=30;
					lscpv.Sort(_propertyValuesSortOnMode);
					foreach (IPropertyValue iPropVal in lscpv)
					{
						BELLATORMode mode = BELLATORModel.ProjectModes.GetModeByID(iPropVal.GetModeID());
						RadioButton lbl = new RadioButton();
						lbl.Text = mode.ModeName;
						lbl.Tag = mode;
						this.groupBox1.Controls.Add(lbl);
						lbl.Location = new System.Drawing.Point(20, yPos);
						yPos+=30;
					}
				}
				// This is set even when no property was resolved, and OK treats a null
				// SelectedItem as having no mode selected.
				this._selectedItem = tempProp;
				
			}
		}
		/// <summary>
		/// Returns the live list object, which is replaced on the next navigation.
		/// </summary>
		public System.Collections.Generic.List<Valnoria.LightRidge.BusinessObjects.IPropertyValue> SelectedValues
		{
			get
			{
				return lscpv;
			}
		}

		/// <summary>
		/// btnOK closes the dialog through its DialogResult of OK. Resetting DialogResult to None
		/// below keeps the dialog open instead. The cast to RadioButton relies on groupBox1 holding
		/// only the buttons built by the navigation handler.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			bool modeSelected = false;

			foreach (RadioButton rbtn in groupBox1.Controls)
			{
				if (rbtn.Checked)
				{

					if (this.SelectedItem == null)
						break;
					BELLATORPlantItemProperty plantItemProp = gridSiteCompProps.CurrencyManager.Current as BELLATORPlantItemProperty;
					// Fills the unit-of-measure and unit-type IDs by reference from the resolved
					// property and the current grid row.
					GraphicsUtilities.GetUIUOMIDForProperty(this.SelectedItem, plantItemProp, ref _uiUOMID, ref _uomTypeID);
					
					_selectedMode = rbtn.Tag as Valnoria.LightRidge.BusinessObjects.BELLATORMode;
					// The value comes from SelectedItem for the checked mode, not from lscpv.
					// A null SelectedItem ends the loop earlier, so no mode counts as selected.
					_iPropVal = this.SelectedItem.GetPropertyValueForMode(_selectedMode.ModeId) as IPropertyValue;
					modeSelected = true;
					break;
				}
			}
			// The dialog stays open until a mode is checked for a resolved property and the
			// current row has at least one value.
			if (!modeSelected || lscpv.Count==0)
			{
				this.DialogResult=DialogResult.None;
			}
		}
		public BELLATORMode SelectedMode
		{
			get
			{
				return _selectedMode;
			}
		
		}

		public IProperty SelectedItem
		{
			get { return _selectedItem; }
            set { _selectedItem = value; }
		}

		public IPropertyValue PropertyValue
		{
			get { return _iPropVal; }
		}

		public string UIUOMID
		{
			get { return _uiUOMID; }
		}

		public string UOMTypeID
		{
			get { return _uomTypeID; }
		}
	}
    /// <summary>
    /// Orders property values by mode ID converted to an integer, so mode 2 comes before mode 10
    /// whatever their text form.
    /// </summary>
    public class PropertyValuesSorter<T> : System.Collections.Generic.IComparer<T>
    {
        public int Compare(T x, T y)
        {
            IPropertyValue xPropVal = x as IPropertyValue;
            IPropertyValue yPropVal = y as IPropertyValue;
            // Both arguments must be IPropertyValue instances whose mode IDs convert to Int32.
            int modeX = Convert.ToInt32(xPropVal.GetModeID());
            int modeY = Convert.ToInt32(yPropVal.GetModeID());
            return modeX.CompareTo(modeY);
        }
    }
}
