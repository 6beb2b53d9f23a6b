/*
 * Shows the online adaptor connection records in a Syncfusion grouping grid, lets the user edit
 * them and switch the simulator option, and connects a record to a historian on demand. The
 * constructor takes the shared connection collection from BELLATORModel.ChildModel and the
 * application object from AppDomain data, then builds the grid columns from the record type's
 * metadata. Connecting resolves the record's source type to an assembly file and type name, then
 * reuses or creates an IHistorian. Live historians are kept in the application's
 * LoadedOnLineHistorianAssemblies dictionary, keyed by ConnectID and shared with the rest of the
 * program. Save copies the checkbox into every record, reconnects inserted or updated records,
 * then commits and refreshes the collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.HistorianConnect;
using System.Collections;
using System.Reflection;
using Valnoria.Utils;
using Fenvevel.Utils;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
    /// <summary>
    /// Hosts the grid, the simulator checkbox and the connect button; Save writes the grid's edits
    /// back to the database.
    /// </summary>
    public class UserControlDataHistorian : UserControl ,  ILRRUIContainer
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chkUseSimulator;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridOnlineAdeprotInfo;
        private System.Windows.Forms.Button btnConnectOnlineAdeptor;
        private System.Windows.Forms.Panel pnlGrid;
        private System.Windows.Forms.Panel pnlButton;
        /// <summary>
        /// Read from the AppDomain slot "AppObject" with an as-cast, so it is null when that slot
        /// holds something else, and the constructor dereferences it straight away.
        /// </summary>
        private BELLATORApp _bellatorApp;
        LordaVexConnections _historianConnectionObj;
        /// <summary>
        /// The grid is bound to this collection itself, so cell edits change these objects and mark
        /// them for GetChanges in Save.
        /// </summary>
        BELLATOROnlineAdaptorConnections _onlineAdaptorConnections;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The collection and the application object must be assigned before
        /// InitializeOnlineAdeptorGrid runs, because it reads the item type, the database manager
        /// and the options from them.
        /// </summary>
        public UserControlDataHistorian()
        {
            InitializeComponent();

            _onlineAdaptorConnections = BELLATORModel.ChildModel.OnlineAdaptorConnections;
            InternationalizationUtils.GetControlText(this, null);
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            InitializeOnlineAdeptorGrid();
            // Only the first record's UseSimulator is used and copied into the global options.
            // Setting Checked raises CheckedChanged, which writes the option again and enables or
            // disables the connect button.
            if (_onlineAdaptorConnections.Count > 0)
            {
                BELLATOROnlineAdaptorConnection online = _onlineAdaptorConnections[0];
                if (online != null)
                {
                    this.chkUseSimulator.Checked = online.UseSimulator;
                    this._bellatorApp.GetOptions().UseSimulator = online.UseSimulator;
                }
            }
            // Re-reads the option, so with an empty collection the checkbox still matches the
            // stored option. For example, no records and UseSimulator true leaves the box checked
            // and the connect button disabled.
            this.chkUseSimulator.Checked = this._bellatorApp.GetOptions().UseSimulator;
            // Subscribed after DataSource is set, so the handler runs for every cell the grid
            // styles from then on.
            this.gridOnlineAdeprotInfo.QueryCellStyleInfo += new GridTableCellStyleInfoEventHandler(gridOnlineAdeprotInfo_QueryCellStyleInfo);
        }
        /// <summary>
        /// Replaces the bound IsConnected value with a coloured label in the Connected column. The
        /// column is matched by its localized header text, not by its member name.
        /// </summary>
        void gridOnlineAdeprotInfo_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
        {
            if (e.TableCellIdentity.RowIndex < 0)
                return;
            if (e.TableCellIdentity.Table.TableModel.GetColumnDescriptorAt(e.TableCellIdentity.RowIndex, e.TableCellIdentity.ColIndex) == null)
                return;

            // Rows at index 2 or below are left alone. Only data rows after them read a record
            // value.
            if (e.TableCellIdentity.Table.TableModel.GetColumnDescriptorAt(e.TableCellIdentity.RowIndex, e.TableCellIdentity.ColIndex).HeaderText == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CONNECTED") &&
                e.TableCellIdentity.RowIndex > 2)
            {
                // A null value becomes an empty string. The comparison below upper-cases the text,
                // so "true" and "TRUE" both count; any other text, including empty, keeps the
                // default style.
                string status =e.TableCellIdentity.DisplayElement.GetRecord().GetValue("IsConnected")==null?"": e.TableCellIdentity.DisplayElement.GetRecord().GetValue("IsConnected").ToString();
                if (status.ToUpper() == "TRUE")
                {
                    e.Style.BackColor = System.Drawing.Color.Green;
                    e.Style.Text = "Connected";
                }
                else if (status.ToUpper() == "FALSE")
                {
                    e.Style.BackColor = System.Drawing.Color.Red;
                    e.Style.Text = "Disconnected";
                }
            }
        }
        /// <summary>
        /// Configures columns by reflection over the item type. Each foreign-key member gets its
        /// own freshly populated lookup collection, keyed by member name, which
        /// InitializeGridColumns receives.
        /// </summary>
        private void InitializeOnlineAdeptorGrid()
        {
            SyncGridUtilities.InitializeGridLookAndFeel(gridOnlineAdeprotInfo);
            
            Hashtable hashForeignItemTypes = new Hashtable();
            Dictionary<string, SymForeignKeyFieldAttribute> dictForeignKeyFields;
            Dictionary<string, SymChildDataAttribute> dictChildData;

            BELLATORBusinessObjectUtilities.GetObjectInfo(_onlineAdaptorConnections.ItemType, out dictForeignKeyFields, out dictChildData);

            foreach (object key in dictForeignKeyFields.Keys)
            {
                string memberName = (string)key;
                SymForeignKeyFieldAttribute foreignKeyField = dictForeignKeyFields[memberName];
                // The collection type comes from the attribute and is built with its parameterless
                // constructor. PopulateCollection then fills it from the database before the grid
                // sees it.
                object customCollection = Activator.CreateInstance(foreignKeyField.CollectionType);
                _bellatorApp.DBManagerObj.PopulateCollection(customCollection, false);
                hashForeignItemTypes.Add(memberName, customCollection);
            }
            SyncGridUtilities.InitializeGridColumns(gridOnlineAdeprotInfo, _onlineAdaptorConnections.ItemType, null, hashForeignItemTypes);

            // Binds the grid straight to the shared collection and also registers it in
            // SourceListSet under the name "OnlineAdaptorCollection".
            gridOnlineAdeprotInfo.DataSource = _onlineAdaptorConnections;
            gridOnlineAdeprotInfo.SourceListSet.Add("OnlineAdaptorCollection", _onlineAdaptorConnections);
            // The custom cell model must be registered under "EllipsisText" before any column
            // names that cell type. The add-new row stays a plain TextBox, and existing rows show
            // the ellipsis button only on the current cell.
            gridOnlineAdeprotInfo.TableModel.Model.CellModels.Add("EllipsisText", new EllipsisCellModel(gridOnlineAdeprotInfo.TableModel.Model));
            gridOnlineAdeprotInfo.TableDescriptor.Columns["DatabaseFilePath"].Appearance.AddNewRecordFieldCell.CellType = "TextBox";
            gridOnlineAdeprotInfo.TableDescriptor.Columns["DatabaseFilePath"].Appearance.AnyRecordFieldCell.CellType = "EllipsisText";
            gridOnlineAdeprotInfo.TableDescriptor.Columns["DatabaseType"].Appearance.AnyRecordFieldCell.CellType = "ComboBox";
            // The database type drop-down lists whatever DBTypes the application options hold when
            // the grid is built.
            gridOnlineAdeprotInfo.TableDescriptor.Columns["DatabaseType"].Appearance.AnyRecordFieldCell.DataSource = _bellatorApp.GetOptions().DBTypes;
            gridOnlineAdeprotInfo.TableDescriptor.Columns["DatabaseFilePath"].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.ShowCurrentCell;
            gridOnlineAdeprotInfo.TableOptions.AllowSelection = GridSelectionFlags.Any;

            // Plant Time Zone 
            gridOnlineAdeprotInfo.TableDescriptor.Columns["PlantTimeZone"].Appearance.AnyRecordFieldCell.CellType = "ComboBox";

            // DateUtils.GetTimeZones is called separately for each time-zone column, so each
            // drop-down gets its own list.
            gridOnlineAdeprotInfo.TableDescriptor.Columns["PlantTimeZone"].Appearance.AnyRecordFieldCell.DataSource = DateUtils.GetTimeZones();

            // Historian Time Zone 
            gridOnlineAdeprotInfo.TableDescriptor.Columns["HistorianTimeZone"].Appearance.AnyRecordFieldCell.CellType = "ComboBox";

            // Same time-zone source as the plant column.
            gridOnlineAdeprotInfo.TableDescriptor.Columns["HistorianTimeZone"].Appearance.AnyRecordFieldCell.DataSource = DateUtils.GetTimeZones();

            // event handler for PropertyChange
            gridOnlineAdeprotInfo.TableDescriptor.Columns["PlantTimeZone"].PropertyChanged += new DescriptorPropertyChangedEventHandler(UserControlDataHistorian_PropertyChanged);
        }

        void UserControlDataHistorian_PropertyChanged(object sender, DescriptorPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Disposes designer-created components only when called from Dispose(), not from a
        /// finalizer, then lets the base class release the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. WinForms docks the last-added control first, so panel1 (Top) and
        /// pnlButton (Bottom) are placed before pnlGrid fills the remaining space. The checkbox and
        /// button Tags hold SID_ string identifiers.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkUseSimulator = new System.Windows.Forms.CheckBox();
            this.btnConnectOnlineAdeptor = new System.Windows.Forms.Button();
            this.gridOnlineAdeprotInfo = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.pnlGrid = new System.Windows.Forms.Panel();
            this.pnlButton = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridOnlineAdeprotInfo)).BeginInit();
            this.pnlGrid.SuspendLayout();
            this.pnlButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.panel1.Controls.Add(this.chkUseSimulator);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(832, 36);
            this.panel1.TabIndex = 0;
            // 
            // chkUseSimulator
            // 
            this.chkUseSimulator.AutoSize = true;
            this.chkUseSimulator.Location = new System.Drawing.Point(4, 9);
            this.chkUseSimulator.Name = "chkUseSimulator";
            this.chkUseSimulator.Size = new System.Drawing.Size(15, 14);
            this.chkUseSimulator.TabIndex = 0;
            this.chkUseSimulator.Tag = "SID_USES_SIMULATOR";
            this.chkUseSimulator.UseVisualStyleBackColor = true;
            this.chkUseSimulator.CheckedChanged += new System.EventHandler(this.chkUseSimulator_CheckedChanged);
            // 
            // btnConnectOnlineAdeptor
            // 
            this.btnConnectOnlineAdeptor.Location = new System.Drawing.Point(4, 6);
            this.btnConnectOnlineAdeptor.Name = "btnConnectOnlineAdeptor";
            this.btnConnectOnlineAdeptor.Size = new System.Drawing.Size(75, 23);
            this.btnConnectOnlineAdeptor.TabIndex = 0;
            this.btnConnectOnlineAdeptor.Tag = "SID_CONNECT";
            this.btnConnectOnlineAdeptor.UseVisualStyleBackColor = true;
            this.btnConnectOnlineAdeptor.Click += new System.EventHandler(this.btnConnectOnlineAdeptor_Click);
            // 
            // gridOnlineAdeprotInfo
            // 
            this.gridOnlineAdeprotInfo.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.gridOnlineAdeprotInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridOnlineAdeprotInfo.Location = new System.Drawing.Point(0, 0);
            this.gridOnlineAdeprotInfo.Name = "gridOnlineAdeprotInfo";
            this.gridOnlineAdeprotInfo.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any;
            this.gridOnlineAdeprotInfo.Size = new System.Drawing.Size(832, 338);
            this.gridOnlineAdeprotInfo.TabIndex = 1;
            this.gridOnlineAdeprotInfo.Text = "gridGroupingControl1";
            this.gridOnlineAdeprotInfo.TopLevelGroupOptions.CaptionText = "Online Adaptor Information : {RecordCount} Items";
            this.gridOnlineAdeprotInfo.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridOnlineAdeprotInfo.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridOnlineAdeprotInfo.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridOnlineAdeprotInfo.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridOnlineAdeprotInfo.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridOnlineAdeprotInfo.VersionInfo = "3.301.0.0";
            this.gridOnlineAdeprotInfo.TableControlPrepareViewStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventHandler(this.gridOnlineAdeprotInfo_TableControlPrepareViewStyleInfo);
            // 
            // pnlGrid
            // 
            this.pnlGrid.Controls.Add(this.gridOnlineAdeprotInfo);
            this.pnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGrid.Location = new System.Drawing.Point(0, 36);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Size = new System.Drawing.Size(832, 338);
            this.pnlGrid.TabIndex = 3;
            // 
            // pnlButton
            // 
            this.pnlButton.Controls.Add(this.btnConnectOnlineAdeptor);
            this.pnlButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButton.Location = new System.Drawing.Point(0, 374);
            this.pnlButton.Name = "pnlButton";
            this.pnlButton.Size = new System.Drawing.Size(832, 34);
            this.pnlButton.TabIndex = 2;
            // 
            // UserControlDataHistorian
            // 
            this.Controls.Add(this.pnlGrid);
            this.Controls.Add(this.pnlButton);
            this.Controls.Add(this.panel1);
            this.Name = "UserControlDataHistorian";
            this.Size = new System.Drawing.Size(832, 408);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridOnlineAdeprotInfo)).EndInit();
            this.pnlGrid.ResumeLayout(false);
            this.pnlButton.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region Implementation

        #region Event Handling Methods

        /// <summary>
        /// Keeps the global option in step with the checkbox. The connect button is enabled only
        /// while the simulator is off.
        /// </summary>
        private void chkUseSimulator_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkUseSimulator.Checked == true)
            {
                this._bellatorApp.GetOptions().UseSimulator = true;
                SetUI(false);
            }
            else
            {
                this._bellatorApp.GetOptions().UseSimulator = false;
                SetUI(true);
            }
        }
        /// <summary>
        /// The argument is the button's enabled state, so callers pass the opposite of the
        /// checkbox.
        /// </summary>
        private void SetUI(bool useSimulator)
        {
                this.btnConnectOnlineAdeptor.Enabled = useSimulator;
        }

        private void gridHistConnectionInfo_TableControlPrepareViewStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventArgs e)
        {
            if (this.chkUseSimulator.Checked == true)
            {
                e.Inner.Style.ReadOnly = true;
            }
            else
            {
                e.Inner.Style.ReadOnly = false;
            }
        }

        /// <summary>
        /// Runs for every cell as it is drawn. While the simulator box is checked, every cell is
        /// read-only; unchecking it makes cells editable again as they are next drawn.
        /// </summary>
        private void gridOnlineAdeprotInfo_TableControlPrepareViewStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventArgs e)
        {
            if (this.chkUseSimulator.Checked == true)
            {
                e.Inner.Style.ReadOnly = true;
            }
            else
            {
                e.Inner.Style.ReadOnly = false;
            }
        }

        private void gridHistConnectionInfo_TableControlPrepareViewStyleInfo_1(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventArgs e)
        {
            if (this.chkUseSimulator.Checked == true)
            {
                e.Inner.Style.ReadOnly = true;
            }
            else
            {
                e.Inner.Style.ReadOnly = false;
            }
        }

        /// <summary>
        /// Any exception from the connection attempt, such as a missing assembly file or type, ends
        /// in the same failure message as a false result.
        /// </summary>
        private void btnConnectOnlineAdeptor_Click(object sender, EventArgs e)
        {
            try
            {
                if (InitalizeOnlineConnection())
                {
                    MessageBox.Show("Connection Sucessful");
                }
                else
                {
                    MessageBox.Show("Connection Falied, Please Check the information Entered");
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Connection Falied, Please Check the information Entered");
            }
        }

        /// <summary>
        /// Connects the grid's current record. The record's data is used only for its ConnectID;
        /// the matching instance found in _onlineAdaptorConnections is the one that is initialized
        /// and flagged. Returns false when no record is current or the ID is not found.
        /// </summary>
        private bool InitalizeOnlineConnection()
        {
            bool bConnected = false;
            // The local variable shadows the field and reads the application object again from
            // AppDomain data.
            BELLATORApp _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            Record selectedRecord = gridOnlineAdeprotInfo.TableControl.Table.CurrentRecord;
            Dictionary<string, IHistorian> hashLiveHist = _bellatorApp.LoadedOnLineHistorianAssemblies;

            if (selectedRecord == null)
            {
                MessageBox.Show("Please select one record.");
                return false;
            }

            BELLATOROnlineAdaptorConnection bellatorOnlineAdeptorCurrent = selectedRecord.GetData() as BELLATOROnlineAdaptorConnection;
            BELLATOROnlineAdaptorConnection actOnlineAdeptor = _onlineAdaptorConnections.GetOnlineAdaptorByID(bellatorOnlineAdeptorCurrent.ConnectID);
            if (actOnlineAdeptor != null)
            {
                BELLATORHistTagSourceInfos bSourceInfos = BELLATORModel.ChildModel.TagSourceInfos;
                // The record's SourceType is an ID into TagSourceInfos, which gives the type name
                // and the assembly file name. Both lookups dereference the result, so an unknown
                // ID throws and the click handler catches it.
                string sourceType = bSourceInfos.GetSourceInfoByID(actOnlineAdeptor.SourceType).TypeName;
                string assemlby = bSourceInfos.GetSourceInfoByID(actOnlineAdeptor.SourceType).AssemblyName;

            IHistorian historian;
            // A live historian already exists for this ConnectID. Answering No returns true
            // without touching it; answering Yes re-initializes that same instance, and the
            // dictionary is left unchanged.
            if (hashLiveHist.ContainsKey(actOnlineAdeptor.ConnectID))
            {
                DialogResult res;
                res = MessageBox.Show((IWin32Window)this, "Do You wish to Reset Previous Connection", "Connection Already Exists", MessageBoxButtons.YesNo);
                if (res != DialogResult.Yes)
                {
                    return true;
                }

                historian = hashLiveHist[actOnlineAdeptor.ConnectID];

                // Pass connection object.
                historian.Initailize(actOnlineAdeptor, Application.StartupPath);
                if (historian.Initialized == true)
                {
                    // IsConnected holds the text "TRUE" or "FALSE", which the QueryCellStyleInfo
                    // handler turns into a green or red cell.
                    actOnlineAdeptor.IsConnected = "TRUE";
                    bConnected = true;
                }
                else
                {
                    actOnlineAdeptor.IsConnected = "FALSE";
                }
            }
            else
            {
                // The assembly is loaded from the startup folder by file name; for example, an
                // AssemblyName of "X.dll" gives StartupPath\X.dll. If the type name is not found,
                // GetType returns null and CreateInstance throws.
                Assembly Myassemblyobj = Assembly.LoadFrom(Application.StartupPath + "\\" + assemlby);
                historian = (IHistorian)Activator.CreateInstance(Myassemblyobj.GetType(sourceType));
                historian.Initailize(actOnlineAdeptor, Application.StartupPath);
                if (historian.Initialized == true)
                {
                    bConnected = true;
                    actOnlineAdeptor.IsConnected = "TRUE";
                    // The historian is stored only after it reports Initialized, so a failed
                    // attempt leaves no entry and the next attempt loads a new instance.
                    hashLiveHist.Add(actOnlineAdeptor.ConnectID, historian);
                }
                else
                {
                    actOnlineAdeptor.IsConnected = "FALSE";
                }
            }
            }
            return bConnected;
        }


        /// <summary>
        /// Connects a given record without prompting or returning a result, which Save uses for
        /// each inserted or updated record. An existing live historian is always re-initialized.
        /// Exceptions are not caught here and pass out of Save.
        /// </summary>
        private void InitalizeOnlineConnection(BELLATOROnlineAdaptorConnection onlineAdeptorObj)
        {
            bool bConnected = false;
            BELLATORApp _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            Dictionary<string, IHistorian> hashLiveHist = _bellatorApp.LoadedOnLineHistorianAssemblies;

            BELLATORHistTagSourceInfos bSourceInfos = BELLATORModel.ChildModel.TagSourceInfos;
            string sourceType = bSourceInfos.GetSourceInfoByID(onlineAdeptorObj.SourceType).TypeName;
            string assemlby = bSourceInfos.GetSourceInfoByID(onlineAdeptorObj.SourceType).AssemblyName;

            IHistorian historian;
            if (hashLiveHist.ContainsKey(onlineAdeptorObj.ConnectID))
            {

                historian = hashLiveHist[onlineAdeptorObj.ConnectID];

                // Pass connection object.
                historian.Initailize(onlineAdeptorObj, Application.StartupPath);
                if (historian.Initialized == true)
                {
                    onlineAdeptorObj.IsConnected = "TRUE";
                }
                else
                {
                    onlineAdeptorObj.IsConnected = "FALSE";
                }
            }
            else
            {
                // Same loading path as the interactive version: file name resolved against the
                // startup folder, type created with its parameterless constructor and cast to
                // IHistorian.
                Assembly Myassemblyobj = Assembly.LoadFrom(Application.StartupPath + "\\" + assemlby);
                historian = (IHistorian)Activator.CreateInstance(Myassemblyobj.GetType(sourceType));
                historian.Initailize(onlineAdeptorObj, Application.StartupPath);
                if (historian.Initialized == true)
                {
                    onlineAdeptorObj.IsConnected = "TRUE";
                    // Added only on success, so the dictionary keeps at most one historian per
                    // ConnectID, and only initialized ones.
                    hashLiveHist.Add(onlineAdeptorObj.ConnectID, historian);

                }
                else
                {
                    onlineAdeptorObj.IsConnected = "FALSE";
                }
            }
        }

        #endregion
        #endregion

        #region ILRRUIContainer Members

        public void ArrangeColumns()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ClearFilter()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ClearSort()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Copy()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void CopyMasterProperties()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void CopyUOMTypes()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Delete()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void DownLevel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Export()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ImportToExcel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void InsertNewRows()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void LeftColMovement()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void LeftLevel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void OpenCompositeView()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void OpenQuery()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void OpenView()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void PageSetup()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public TabControl ParentTabControl
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public TabPage ParentTabPage
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public void Paste()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool PerformDirtyChk
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public void Print()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void PrintPreview()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void RightColMovement()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void RightLevel()
        {
            throw new Exception("The method or operation is not implemented.");
        }


        /// <summary>
        /// The steps run in a fixed order: the checkbox goes to the options, the options go to each
        /// record, records are reconnected, then changes are committed. Reconnecting before the
        /// commit means the IsConnected values set on the records are in place when
        /// CommitCollection runs.
        /// </summary>
        public void Save()
        {
            bool changes = false;

            _bellatorApp.GetOptions().UseSimulator = this.chkUseSimulator.Checked;
            // set UseSimulator
            foreach (BELLATOROnlineAdaptorConnection tagOnlineAdaptorConnection in _onlineAdaptorConnections)
            {
                // Assigns only where the value differs, so records that already match are not
                // written to.
                if (tagOnlineAdaptorConnection.UseSimulator != _bellatorApp.GetOptions().UseSimulator)
                {
                    tagOnlineAdaptorConnection.UseSimulator = _bellatorApp.GetOptions().UseSimulator;
                }
            }
            // With no pending changes nothing is reconnected or committed, and saved ends up false
            // even though the option was written above. For example, with three records of which
            // one was edited, Count is 1, so changes becomes true.
            if (_onlineAdaptorConnections.GetChanges().Count > 0)
            {
                changes = true;
                foreach (BELLATOROnlineAdaptorConnection onlineAdaptorObj in _onlineAdaptorConnections)
                {
                    // Only records in the INSERT or UPDATE state are reconnected; unchanged
                    // records are skipped.
                    if (onlineAdaptorObj.ObjectState == Valnoria.Globals.Enums.DBOperation.INSERT || onlineAdaptorObj.ObjectState == Valnoria.Globals.Enums.DBOperation.UPDATE)
                    {
                        InitalizeOnlineConnection(onlineAdaptorObj);
                    }
                }
                // Commits only the changed subset, then reloads the collection so the grid shows
                // what the database now holds.
                _bellatorApp.DBManagerObj.CommitCollection((CustomCollection)_onlineAdaptorConnections.GetChanges());
                _onlineAdaptorConnections.RefreshCollection();

            }
            // Reports to OptionsUserControl whether this control committed anything.
            OptionsUserControl.saved = changes;
        }

        public void SelectionPaste()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ShowComponentList()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ShowPropertyList()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsArrangeColumns()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsClearFilter()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsClearSort()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsCompositeView()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsCopy()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsCopyUOMTypes()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsDelete()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsExport()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsImportToExcel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsInsertNewRows()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsLevel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsMasterPropertiesCopy()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsPageSetup()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsPaste()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsPrint()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsRefresh()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsResultsFilter()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsSave()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsSelectionPaste()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsUndo()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void TransposeView()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Undo()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void UpLevel()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
    }
}
