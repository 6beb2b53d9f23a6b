using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Valnoria.BusinessObjects;
using System.ComponentModel.Design;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.LightRidge.Options;
using DBOptions = Valnoria.LightRidge.Options.DBOptions;
using Valnoria.LightRidge.ExcelWrapper;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.ExecutionEngine;
using System.Collections.Specialized;
using Valnoria.Utils;
using Valnoria.Utils.Cryptography;
using Valnoria.Utils.XMLUtils;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// Summary description for frmDatabase.
	/// </summary>
	public class frmDatabase : System.Windows.Forms.Form
	{
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridBELLATORDatabase;
        private BELLATORApp _app;
        private BELLATOROptions _bellatorOptionsObj;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
		/// Constructor
		/// </summary>
		public frmDatabase()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // This expects the host to have stored an BELLATORApp under "AppObject" in the AppDomain.
            // If it is absent, _app is null and the next line throws.
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
         
            _bellatorOptionsObj = _app.GetOptions();
            _bellatorOptionsObj.DataBaseConnectionInfosObj.RefreshCollection();
          
            // The "EllipsisText" cell model has to be registered before QueryCellStyleInfo can
            // assign that cell type to ACCESS file path cells.
            this.gridBELLATORDatabase.TableModel.Model.CellModels.Add("EllipsisText", new EllipsisCellModel(this.gridBELLATORDatabase.TableModel.Model));
            gridBELLATORDatabase.DataSource = _bellatorOptionsObj.DataBaseConnectionInfosObj;
            //
            // This table is unbounded, therefore clear columns
            // that were added by the.netDesigner
            gridBELLATORDatabase.TableDescriptor.Columns.Clear();

            //
            // Add another columns for Database Form.
            gridBELLATORDatabase.TableDescriptor.Columns.Add("DatabaseName", "DatabaseName");

            // The DB Type column is a combo box, and its choice list is built once from DBTypes.
            // Types added later will not appear until the form is reopened.
            GridColumnDescriptor cmbDataBaseType = new GridColumnDescriptor();

            cmbDataBaseType.HeaderText = "DB Type";
            cmbDataBaseType.MappingName = "DatabaseTypeStr";
     
            //
            // Stile the display element to display a combo.
            GridTableCellStyleInfo style = cmbDataBaseType.Appearance.GetStyle(GridTableCellType.Text);
            style.CellType = "ComboBox";
            StringCollection values = new StringCollection();
            for(int i=0;i<_bellatorOptionsObj.DBTypes.Count; ++i) 
            {    
                values.Add(_bellatorOptionsObj.DBTypes[i].ToString());
            }
            style.ChoiceList = values;
            gridBELLATORDatabase.TableDescriptor.Columns.Add(cmbDataBaseType);

            gridBELLATORDatabase.TableDescriptor.Columns.Add("DatabaseFilePath", "DatabaseFilePath");
            gridBELLATORDatabase.TableDescriptor.Columns.Add("PortNumber", "PortNumber");
            gridBELLATORDatabase.TableDescriptor.Columns.Add("ServerName", "ServerName");
            gridBELLATORDatabase.TableDescriptor.Columns.Add("DatabaseUser", "DatabaseUser");
            gridBELLATORDatabase.TableDescriptor.Columns.Add("DatabasePWD", "DatabasePWD");
            // File paths are read-only on existing records. ACCESS rows get a path through the
            // ellipsis button, while the add-new row keeps a plain text box for typing.
            gridBELLATORDatabase.TableDescriptor.Columns[gridBELLATORDatabase.TableDescriptor.Columns.IndexOf("DatabaseFilePath")].Appearance.AddNewRecordFieldCell.CellType = "TextBox";
            gridBELLATORDatabase.TableDescriptor.Columns[gridBELLATORDatabase.TableDescriptor.Columns.IndexOf("DatabaseFilePath")].Appearance.AnyRecordFieldCell.ReadOnly = true;
            gridBELLATORDatabase.TableDescriptor.QueryCellStyleInfo += new GridTableCellStyleInfoEventHandler(TableDescriptor_QueryCellStyleInfo);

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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmDatabase));
            this.gridBELLATORDatabase = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridBELLATORDatabase)).BeginInit();
            this.SuspendLayout();
            // 
            // gridBELLATORDatabase
            // 
            this.gridBELLATORDatabase.BackColor = System.Drawing.SystemColors.Window;
            this.gridBELLATORDatabase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridBELLATORDatabase.Location = new System.Drawing.Point(0, 0);
            this.gridBELLATORDatabase.Name = "gridBELLATORDatabase";
            this.gridBELLATORDatabase.Size = new System.Drawing.Size(848, 358);
            this.gridBELLATORDatabase.TabIndex = 2;
            this.gridBELLATORDatabase.TableOptions.AllowDragColumns = false;
            this.gridBELLATORDatabase.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)(((((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row)
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column)
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell)
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any)));
            this.gridBELLATORDatabase.TableOptions.AllowSortColumns = true;
            this.gridBELLATORDatabase.TableOptions.ListBoxSelectionColorOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionColorOptions.None;
            this.gridBELLATORDatabase.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
            this.gridBELLATORDatabase.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.None;
            this.gridBELLATORDatabase.Text = "gridGroupingControl1";
            this.gridBELLATORDatabase.TopLevelGroupOptions.CaptionText = "BELLATOR Database Information: {RecordCount} Items";
            this.gridBELLATORDatabase.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridBELLATORDatabase.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridBELLATORDatabase.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridBELLATORDatabase.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridBELLATORDatabase.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridBELLATORDatabase.VersionInfo = "3.301.0.0";
            this.gridBELLATORDatabase.TableControlCellButtonClicked += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellButtonClickedEventHandler(this.gridBELLATORDatabase_TableControlCellButtonClicked);
            // 
            // frmDatabase
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(848, 358);
            this.Controls.Add(this.gridBELLATORDatabase);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDatabase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Database Information";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDatabase_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.gridBELLATORDatabase)).EndInit();
            this.ResumeLayout(false);

        }
		
        #endregion

        /// <summary>
        /// Shows the DatabaseFilePath cell of ACCESS database records as an EllipsisText cell.
        /// </summary>
        private void TableDescriptor_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
        {
            //
            // Check that the column is the DatabaseFilePath ColumnDescriptor, and is a gridRecordRow
            if (e.TableCellIdentity.Column != null && e.TableCellIdentity.Column.MappingName == "DatabaseFilePath" && e.TableCellIdentity.DisplayElement is GridRecordRow)
            {

                //
    			// Assign the record to local variable
                DBOptions.DBInfo dbInfo = e.TableCellIdentity.DisplayElement.ParentRecord.GetData() as DBOptions.DBInfo;
                if (dbInfo != null)
                {
                    // Matching is exact and case-sensitive, so only the string "ACCESS" gets the
                    // file picker cell.
                    if (dbInfo.DatabaseTypeStr.Equals("ACCESS"))
                    {
                        //
                        // Assign a different CellModel.
                        e.Style.CellType = "EllipsisText";
                        e.Handled = true;
                    }
               }
            }
        }

        /// <summary>
        /// The passwords are encrypted in place only while serializing, so the options file never
        /// holds them in plain text and the in-memory copy ends up decrypted again. If
        /// serialization throws, the decrypt step still runs and the passwords are restored in
        /// memory.
        /// </summary>
        private void frmDatabase_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //
            // Encrypty password.
            EnCryptyPassword(_bellatorOptionsObj);

            try
            {
            //
            // Saved information to Object.
            //
            SGTXmlSerializer.SerializeAsXML(_app.OptionsFile, typeof(Valnoria.LightRidge.Options.BELLATOROptions), _bellatorOptionsObj);
            }
            finally
            {
            //
            // Decrpyte password.
            DecryptyPassword(_bellatorOptionsObj);
            }

            // The options object stays shared with the grid, so the passwords must be back in
            // plain text before the collection is refreshed for display.
            this._bellatorOptionsObj.DataBaseConnectionInfosObj.RefreshCollection();

        }
       
        /// <summary>
        /// Empty and null passwords are skipped, so a record with no password is saved as an empty
        /// value rather than as an encrypted empty string.
        /// </summary>
        public void EnCryptyPassword(Valnoria.LightRidge.Options.BELLATOROptions bellatorOptionsObj)
        {
            int k = 0;
            int uBound = 0;
            Valnoria.LightRidge.Options.DBOptions.DBConnectionInfos objSetPW = bellatorOptionsObj.DataBaseConnectionInfosObj;

            uBound = objSetPW.Count;

            for (k = 0; k < uBound; k++)
            {
                string password = (objSetPW[k].DatabasePWD == null ? "" : objSetPW[k].DatabasePWD.ToString());
                if (password != "")
                {
                    password = clsCryptography.EncryptedPassword(password);
                    objSetPW[k].DatabasePWD = password;
                }
            }
        }

        /// <summary>
        /// This is the mirror of EnCryptyPassword, and it assumes every non-empty password
        /// currently holds an encrypted value.
        /// </summary>
        private void DecryptyPassword(Valnoria.LightRidge.Options.BELLATOROptions bellatorOptionsObj)
        {
            int k = 0;
            int uBound = 0;
            Valnoria.LightRidge.Options.DBOptions.DBConnectionInfos objSetPW = bellatorOptionsObj.DataBaseConnectionInfosObj;

            uBound = objSetPW.Count;

            for (k = 0; k < uBound; k++)
            {
                string password = (objSetPW[k].DatabasePWD == null ? "" : objSetPW[k].DatabasePWD.ToString(SymConverter.Culture));
                if (password != "")
                {
                    password = clsCryptography.DecryptPassword(password);
                    objSetPW[k].DatabasePWD = password;
                }
            }
        
        }

        private void gridBELLATORDatabase_TableControlCellButtonClicked(object sender, GridTableControlCellButtonClickedEventArgs e)
        {
            // Only the ellipsis cells react. The current cell is activated first so that the text
            // applied afterwards goes to the record the button belongs to.
            if (e.TableControl.Table.TableModel.Model[e.Inner.RowIndex, e.Inner.ColIndex].CellType == "EllipsisText")
            {
                gridBELLATORDatabase.TableControl.GetCellRenderer(e.Inner.RowIndex, e.Inner.ColIndex).CurrentCell.Activate(e.Inner.RowIndex, e.Inner.ColIndex);
 
                // create an Instance of the OpenFileDialog
                OpenFileDialog opf = new OpenFileDialog();

                // initialize a file filter -- in this case database files
                opf.Filter = "*.sql | *.mdb";

                // launch the openfile Dialog and wait to see if the user hits cancel
                // dialogResult will be set to the value of the button clicked (i.e. cancel or OK)
                if (opf.ShowDialog() == DialogResult.OK)
                {
                    // apply the full path of the file chosen to the textbox
                    // if the OK button is pressed
                    string filePath = System.IO.Path.GetFullPath(opf.FileName);
                    // The chosen path is written through the cell style, so it goes through the
                    // normal grid edit path even though the column is marked read-only.
                    GridTableCellStyleInfo style = gridBELLATORDatabase.TableControl.Model[e.Inner.RowIndex, e.Inner.ColIndex];
                    style.ApplyText(filePath);
                }
            }
       }
    }

}
