/*
 * Shows a dialog that lets the user tick master properties in a grid and pick a measurement
 * system. The grid is bound straight to the caller's BELLATORMasterProperties collection, so
 * checking a row writes IsSelected on that collection. Three toggle buttons use their own captions
 * as on/off state: Check All ticks every row, Common ticks properties shared by all other site
 * components of the same master component, and Union ticks those found on any of them. Each toggle
 * first clears every row through clearPreviousSelection and resets the other toggles' captions, so
 * only one selection mode is active at a time.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.BusinessObjects;
using Valnoria.Utils;
using Valnoria.Utils.MessageLogger;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Modal form whose outcome is read from DialogResult, the ticked rows of the passed
	/// collection, sLocaleID and the static SiteComponentEntry.copyToAll flag.
	/// </summary>
	public class AddMasterProperties : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCheckAll;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridMasterProperties;
		private System.Windows.Forms.Label lblMeasurementSystem;
		private System.Windows.Forms.ComboBox cmbMeasurementSystem;
		BELLATORApp _app;
		BELLATORMeasurementSystems _bellatorMeasurementSystems = new BELLATORMeasurementSystems();
		private System.Windows.Forms.CheckBox chkCopyToAll;
		private System.Windows.Forms.ImageList imageList1;
		public string sLocaleID = "";
		private System.Windows.Forms.Button btnCommon;
		private System.Windows.Forms.Button BtnUnionAll;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Static, so it is shared by every instance; each Common or Union pass overwrites it with
		/// the count of the last site component set it examined.
		/// </summary>
		static int siteCompCount = 0;
		BELLATORMasterProperties masterProperties;
		/// <summary>
		/// After the first pass of Common or Union, this holds the site components of the last
		/// master property iterated, and the Common check compares against only that set.
		/// </summary>
		public BELLATORSiteComponents lrrsiteComponents;
		/// <summary>
		/// ID of the site component being edited; it is left out of every comparison, so a property
		/// counts as shared only because of the other site components.
		/// </summary>
		string scID;
		/// <summary>
		/// Maps PropID to property name for properties found common; it lives as long as the form,
		/// and ContainsValue on it stops a name already recorded from being marked again.
		/// </summary>
		Hashtable commonProp = new Hashtable();
 
		public AddMasterProperties(BELLATORMasterProperties collectionBase, string siteComponentID)
		{
			InitializeComponent();

            InternationalizationUtils.GetControlText(this, null);
			// Must run before bindMeasurementSystemCombo at the end of the constructor, which
			// reads DBManagerObj and AppLocaleID from this object.
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			masterProperties = collectionBase;
			scID = siteComponentID;
			
			// Only the keys matter here; the null values just let the Hashtable act as a set of
			// column names handed to InitializeGridColumns.
			Hashtable readOnlyColumns = new Hashtable();
			readOnlyColumns.Add("Name", null);
			readOnlyColumns.Add("Description", null);
			readOnlyColumns.Add("ModeID", null);
			readOnlyColumns.Add("IsSelected", null);
			readOnlyColumns.Add("MasterPropertyUOMTypeID", null);
			readOnlyColumns.Add("IsAggregatable", null);

            gridMasterProperties.DataSource = masterProperties;
			SyncGridUtilities.InitializeGridColumns(gridMasterProperties, gridMasterProperties.TableDescriptor, masterProperties.ItemType, null, true, null, readOnlyColumns,true);
			SyncGridUtilities.InitializeGridLookAndFeel(gridMasterProperties);
			// Whatever InitializeGridColumns set up, this loop leaves IsSelected as the only
			// editable column, so the checkbox is the user's only input.
			foreach(Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor c in gridMasterProperties.TableDescriptor.Columns)
			{
				if(c.MappingName != "IsSelected") 
					c.ReadOnly = true;
				// The unit-type column accepts values outside its choice list, and drop-down
				// buttons are hidden on every column.
				if(c.MappingName == "MasterPropertyUOMTypeID_Name")
					((Syncfusion.Windows.Forms.Grid.GridStyleInfo)c.Appearance.AnyRecordFieldCell).ExclusiveChoiceList = false;

				((Syncfusion.Windows.Forms.Grid.GridStyleInfo)c.Appearance.AnyRecordFieldCell).ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Hide;
			}

			bindMeasurementSystemCombo();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddMasterProperties));
			this.btnOK = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.gridMasterProperties = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.btnCheckAll = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.cmbMeasurementSystem = new System.Windows.Forms.ComboBox();
			this.lblMeasurementSystem = new System.Windows.Forms.Label();
			this.chkCopyToAll = new System.Windows.Forms.CheckBox();
			this.btnCommon = new System.Windows.Forms.Button();
			this.BtnUnionAll = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.gridMasterProperties)).BeginInit();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(556, 44);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 0;
			this.btnOK.Tag = "SID_OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// button2
			// 
			this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(637, 44);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 24);
			this.button2.TabIndex = 1;
			this.button2.Tag = "SID_CANCEL";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// gridMasterProperties
			// 
			this.gridMasterProperties.BackColor = System.Drawing.SystemColors.Window;
			this.gridMasterProperties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridMasterProperties.Location = new System.Drawing.Point(0, 0);
			this.gridMasterProperties.Name = "gridMasterProperties";
			this.gridMasterProperties.Size = new System.Drawing.Size(722, 326);
			this.gridMasterProperties.TabIndex = 20;
			// 
			// gridMasterProperties.TableDescriptor
			// 
			this.gridMasterProperties.TableDescriptor.AllowNew = false;
			this.gridMasterProperties.TableDescriptor.AllowRemove = false;
			this.gridMasterProperties.TableDescriptor.Appearance.AddNewRecordRowHeaderCell.AllowEnter = false;
			this.gridMasterProperties.TableDescriptor.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridMasterProperties.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridMasterProperties.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridMasterProperties.TableDescriptor.TopLevelGroupOptions.ShowCaption = false;
			this.gridMasterProperties.TableDescriptor.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridMasterProperties.TableDescriptor.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridMasterProperties.TableDescriptor.TopLevelGroupOptions.ShowFilterBar = true;
			this.gridMasterProperties.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)((((((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell) 
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Page) 
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Range) 
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Record) 
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table)));
			this.gridMasterProperties.TableOptions.ListBoxSelectionColorOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionColorOptions.None;
			this.gridMasterProperties.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
			this.gridMasterProperties.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.None;
			this.gridMasterProperties.Text = "gridMasterPlantItems";
			this.gridMasterProperties.ThemesEnabled = false;
			this.gridMasterProperties.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridMasterProperties.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridMasterProperties.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridMasterProperties.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridMasterProperties.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridMasterProperties.TopLevelGroupOptions.ShowFilterBar = true;
			this.gridMasterProperties.VersionInfo = "3.301.0.0";
			// 
			// btnCheckAll
			// 
			this.btnCheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCheckAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnCheckAll.ImageIndex = 0;
			this.btnCheckAll.ImageList = this.imageList1;
			this.btnCheckAll.Location = new System.Drawing.Point(462, 44);
			this.btnCheckAll.Name = "btnCheckAll";
			this.btnCheckAll.Size = new System.Drawing.Size(88, 24);
			this.btnCheckAll.TabIndex = 4;
			this.btnCheckAll.Tag = "SID_CHECKALL";
			this.btnCheckAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			// 
			// cmbMeasurementSystem
			// 
			this.cmbMeasurementSystem.Location = new System.Drawing.Point(131, 17);
			this.cmbMeasurementSystem.Name = "cmbMeasurementSystem";
			this.cmbMeasurementSystem.Size = new System.Drawing.Size(112, 21);
			this.cmbMeasurementSystem.TabIndex = 5;
			this.cmbMeasurementSystem.SelectedIndexChanged += new System.EventHandler(this.cmbMeasurementSystem_SelectedIndexChanged);
			// 
			// lblMeasurementSystem
			// 
			this.lblMeasurementSystem.Location = new System.Drawing.Point(3, 17);
			this.lblMeasurementSystem.Name = "lblMeasurementSystem";
			this.lblMeasurementSystem.Size = new System.Drawing.Size(128, 32);
			this.lblMeasurementSystem.TabIndex = 6;
			this.lblMeasurementSystem.Tag = "SID_MSSYS";
			// 
			// chkCopyToAll
			// 
			this.chkCopyToAll.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.chkCopyToAll.ImageIndex = 1;
			this.chkCopyToAll.Location = new System.Drawing.Point(259, 17);
			this.chkCopyToAll.Name = "chkCopyToAll";
			this.chkCopyToAll.Size = new System.Drawing.Size(144, 24);
			this.chkCopyToAll.TabIndex = 7;
			this.chkCopyToAll.Tag = "SID_COPYTOALLPLANT";
			this.chkCopyToAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkCopyToAll.CheckedChanged += new System.EventHandler(this.chkCopyToAll_CheckedChanged);
			// 
			// btnCommon
			// 
			this.btnCommon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCommon.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnCommon.ImageIndex = 0;
			this.btnCommon.ImageList = this.imageList1;
			this.btnCommon.Location = new System.Drawing.Point(344, 44);
			this.btnCommon.Name = "btnCommon";
			this.btnCommon.Size = new System.Drawing.Size(112, 24);
			this.btnCommon.TabIndex = 8;
			this.btnCommon.Tag = "SID_COMMONTOALL";
			this.btnCommon.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnCommon.Click += new System.EventHandler(this.btnCommon_Click);
			// 
			// BtnUnionAll
			// 
			this.BtnUnionAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnUnionAll.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.BtnUnionAll.ImageIndex = 0;
			this.BtnUnionAll.ImageList = this.imageList1;
			this.BtnUnionAll.Location = new System.Drawing.Point(226, 44);
			this.BtnUnionAll.Name = "BtnUnionAll";
			this.BtnUnionAll.Size = new System.Drawing.Size(112, 24);
			this.BtnUnionAll.TabIndex = 9;
			this.BtnUnionAll.Tag = "SID_UNION";
			this.BtnUnionAll.Click += new System.EventHandler(this.BtnUnionAll_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.lblMeasurementSystem);
			this.panel2.Controls.Add(this.BtnUnionAll);
			this.panel2.Controls.Add(this.btnOK);
			this.panel2.Controls.Add(this.btnCommon);
			this.panel2.Controls.Add(this.button2);
			this.panel2.Controls.Add(this.chkCopyToAll);
			this.panel2.Controls.Add(this.btnCheckAll);
			this.panel2.Controls.Add(this.cmbMeasurementSystem);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 329);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(722, 75);
			this.panel2.TabIndex = 10;
			// 
			// splitter1
			// 
			this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 326);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(722, 3);
			this.splitter1.TabIndex = 22;
			this.splitter1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gridMasterProperties);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(722, 326);
			this.panel1.TabIndex = 23;
			// 
			// AddMasterProperties
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(722, 404);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel2);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddMasterProperties";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "SID_ADDMASTERPPTIES";
			((System.ComponentModel.ISupportInitialize)(this.gridMasterProperties)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a modal form closes it and returns OK to the caller.
			this.DialogResult = DialogResult.OK;
		}

		private void btnCheckAll_Click(object sender, System.EventArgs e)
		{
            // Starts from an empty selection so the rows end up either all ticked or all cleared.
            clearPreviousSelection();
			bool check = false;

			// The localized caption is the toggle state. If it matches neither string, check stays
			// false and every row is cleared.
			if(btnCheckAll.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CHECKALL"))
			{
				check = true;
				btnCheckAll.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CLEAR_ALL");
			}
			else if(btnCheckAll.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CLEAR_ALL"))
			{
				check = false;
				btnCheckAll.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CHECKALL");
			}

			foreach(BELLATORMasterProperty mp in masterProperties)
               mp.IsSelected = check;

            // Puts the other toggles back to their ready captions, because their selection was
            // wiped by the clear above.
            if(BtnUnionAll.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CLEAR_COMMON"))
			{
				check = false;
				BtnUnionAll.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UNION");
			}
			if(btnCommon.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CLEAR_COMMON"))
			{
				check = false;
				btnCommon.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_COMMONTOALL");
			}
			// Redraws the grid so the checkboxes show the IsSelected values changed on the bound
			// objects.
			gridMasterProperties.Refresh();
		}

		private void cmbMeasurementSystem_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox cmbTemp = sender as ComboBox;
			BELLATORMeasurementSystem mSys = cmbTemp.SelectedItem as BELLATORMeasurementSystem;

			// The chosen ID, formatted with SymConverter.Culture, is exposed through the public
			// sLocaleID field.
			sLocaleID = mSys.ID.ToString(SymConverter.Culture);
		}

		void bindMeasurementSystemCombo()
		{
			// Loads every measurement system from the database into the collection bound to the
			// combo, which shows Locale and holds ID as its value.
			_app.DBManagerObj.PopulateCollection(_bellatorMeasurementSystems,false);
			cmbMeasurementSystem.DataSource = _bellatorMeasurementSystems;
			cmbMeasurementSystem.DisplayMember = "Locale";
			cmbMeasurementSystem.ValueMember = "ID";
			
			sLocaleID = _app.AppLocaleID;
			if(sLocaleID !=null || sLocaleID != "")
			{
				// The filter is applied only long enough to pick the first system flagged UIUOM,
				// then removed so the combo lists all systems again. Selecting it raises
				// SelectedIndexChanged when the index changes, which replaces sLocaleID with that
				// system's ID.
				_bellatorMeasurementSystems.ItemFilter = "UIUOM = true";
				if(_bellatorMeasurementSystems.Count > 0)
				{
				cmbMeasurementSystem.SelectedItem = _bellatorMeasurementSystems[0];
				}
				_bellatorMeasurementSystems.ItemFilter = "";
			}
			
			

		}
		#region "FIX - 1807"
		private void chkCopyToAll_CheckedChanged(object sender, System.EventArgs e)
		{
			// The flag is static on SiteComponentEntry, so it outlives this form; Cancel clears it
			// again.
			if(chkCopyToAll.Checked)
				SiteComponentEntry.copyToAll = true;
			else
				SiteComponentEntry.copyToAll = false;
		}
		#endregion

		private void button2_Click(object sender, System.EventArgs e)
		{
			// The Cancel button's DialogResult closes the form, and this handler undoes any
			// copy-to-all choice made while it was open.
			SiteComponentEntry.copyToAll = false;

		}
		
		private void btnCommon_Click(object sender, System.EventArgs e)
		{
            // Both ticking and clearing begin from no ticked rows; in the clear case the later
            // loop only confirms false.
            clearPreviousSelection();
			try
			{
			bool check = false;
			bool isCommon = false;

			ArrayList modelComponentList = new ArrayList();
			if (btnCommon.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_COMMONTOALL"))
			{
				check = true;
				btnCommon.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CLEAR_COMMON");
			}
			else if(btnCommon.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CLEAR_COMMON"))
			{
				check = false;
				btnCommon.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_COMMONTOALL");
			}

			// First pass: for each master property, finds the site components of its master
			// component other than scID and records the PropertyID of any matching site property.
			// The value 1 is only a marker, since presence in the table is all that is tested.
			Hashtable tempCache = new Hashtable();
			foreach (BELLATORMasterProperty mp in masterProperties)
			{
				int delta = 1;
				BELLATORSiteComponents siteComps = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(mp.ComponentID);
				lrrsiteComponents = siteComps;
				
				siteCompCount= siteComps.Count;
			
				foreach (BELLATORSiteComponent siteComp in siteComps)
				{
					if(siteComp.SiteComponentID != scID)
					{
						BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(siteComp.SiteComponentID,mp.PropID);
						if (siteCompProp != null)
						{
							if (tempCache[siteCompProp.PropertyID] == null)
							{
								tempCache.Add(siteCompProp.PropertyID,delta);
							}
						}
					}
				}
			}
		
			// Second pass: a cached ID is common only if every other site component in
			// lrrsiteComponents has a live property with that name. Components still pending
			// Insert or with no properties are skipped. For example, with S2 holding property A
			// and S3 lacking it, S2 sets isCommon true, then S3 resets it to false and breaks, so
			// A is not recorded.
			foreach (System.Collections.DictionaryEntry dicEntry in tempCache)
			{
				string key = dicEntry.Key.ToString();
				isCommon = false;

				BELLATORMasterProperty mp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(key);
				if (mp != null)
				{
					foreach (BELLATORSiteComponent siteComp in lrrsiteComponents)
					{
						if (siteComp.ObjectState != Valnoria.Globals.Enums.DBOperation.Insert)
						{
							if (siteComp.SiteComponentID != scID)
							{
								BELLATORSiteComponentProperties siteCompProps = BELLATORModel.SiteComponentPropertiesObj.GetSiteComponentPropertiesByComponentID(siteComp.SiteComponentID);
								if (siteCompProps.Count != 0)
								{
									BELLATORSiteComponentProperty siteCompProp = siteCompProps.GetSiteCompPropFromName(mp.Name);
									if (siteCompProp == null || siteCompProp.ObjectState == Valnoria.Globals.Enums.DBOperation.Deleted)
									{
										isCommon = false;
										break;
									}
									else
									{
										if (siteCompProp != null && !(commonProp.ContainsValue(siteCompProp.Name)))
										{
											isCommon = true;
										}
									}
								}
							}
						}
					}
				}
				if (isCommon == true)
				{
					commonProp.Add(mp.PropID,mp.Name);
				}
			}
				// Ticks or clears the master properties whose PropID was recorded as common. If
				// none were found, a button just switched to its clear caption goes back to its
				// ready caption, since there was nothing to tick.
				if (commonProp.Count > 0 )
				{
				foreach(string prop in commonProp.Keys)
				{
				foreach(BELLATORMasterProperty mp in masterProperties)
				{
					if (mp.PropID  == prop)
					{
						mp.IsSelected = check;
					}
				}
				}
				gridMasterProperties.Refresh();
				}
                else if (btnCommon.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CLEAR_COMMON"))
				{
					check = false;
					btnCommon.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_COMMONTOALL");
				}
		
			if(BtnUnionAll.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CLEAR_COMMON"))
			{
				check = false;
				BtnUnionAll.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UNION");
			}
			if(btnCheckAll.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CLEAR_ALL"))
			{
				check = false;
				btnCheckAll.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CHECKALL");
			}


			}
			catch(Exception ex)
			{
				// The error is only logged, so the grid may be left with the cleared selection
				// from the start of the handler.
				Logger.LogMessage(typeof(AddMasterProperties),ex.Message,Logger.Level.ERROR);
			}
		}

		
		private void BtnUnionAll_Click(object sender, System.EventArgs e)
		{
            clearPreviousSelection();
			try
			{
			bool check = false;
			ArrayList modelComponentList = new ArrayList();
			if (BtnUnionAll.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UNION"))
			{
				check = true;
				BtnUnionAll.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CLEAR_COMMON");
			}
			else if(BtnUnionAll.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CLEAR_COMMON"))
			{
				check = false;
				BtnUnionAll.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UNION");
			}
		
			Hashtable tempCache = new Hashtable();
			// Same first pass as Common: gathers the property IDs found on any other site
			// component of each master property's component.
			foreach (BELLATORMasterProperty mp in masterProperties)
			{
				int delta = 1;
				BELLATORSiteComponents siteComps = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(mp.ComponentID);
				lrrsiteComponents = siteComps;
				
				siteCompCount= siteComps.Count;
			
				foreach (BELLATORSiteComponent siteComp in siteComps)
				{
					if(siteComp.SiteComponentID != scID)
					{
						BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(siteComp.SiteComponentID,mp.PropID);
						if (siteCompProp != null)
						{
							if (tempCache[siteCompProp.PropertyID] == null)
							{
								tempCache.Add(siteCompProp.PropertyID,delta);
							}
						}
					}
				}
			}
		
			// Union ticks every master property found on at least one other site component; no
			// presence check across all of them is made.
			if (tempCache.Count > 0 )
			{
				foreach (System.Collections.DictionaryEntry dicEntry in tempCache)
				{
					string key = dicEntry.Key.ToString();

					foreach(BELLATORMasterProperty mp in masterProperties)
					{
						if (mp.PropID  == key)
						{
							mp.IsSelected = check;
						}
					}
				}
				gridMasterProperties.Refresh();
			}
			else if(BtnUnionAll.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CLEAR_COMMON"))
			{
				check = false;
				BtnUnionAll.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UNION");
			}
			if(btnCommon.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CLEAR_COMMON"))
			{
				check = false;
				btnCommon.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_COMMONTOALL");
			}
			if(btnCheckAll.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CLEAR_ALL"))
			{
				check = false;
				btnCheckAll.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CHECKALL");
			}

			}
			catch(Exception ex)
			{
				Logger.LogMessage(typeof(AddMasterProperties),ex.Message,Logger.Level.ERROR);
			}
		}

        /// <summary>
        /// Each toggle calls this first, so its result shows only that button's own set and never
        /// one merged with the previous one.
        /// </summary>
        private void clearPreviousSelection()
        {
            foreach (BELLATORMasterProperty mp in masterProperties)
                mp.IsSelected = false;
        }
	}
}
