/*
 * A Windows Forms panel that runs two separate update jobs from Excel workbooks. In the first, the
 * top Browse loads the sheet named in the sheet-name box into _dt, and Update writes each row's
 * sort index into SiteComponents through the application's database manager. In the second, the
 * tuning Browse opens a Jet database into _connection and the lower Excel Browse only records a
 * workbook path. The tuning Update then reads every sheet of that workbook and inserts or updates
 * HistorianDataSetData rows over _connection. Each Update returns at once unless its Browse step
 * has run first.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Drawing.Printing;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.ExcelUtils;
using Valnoria.Globals;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.ApplicationManager
{
	public class UpdateUC : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.GroupBox grpUpdate;
		private System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.Button btnExcelBrowse;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblDBPath;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label lblprogress1;
		private System.Windows.Forms.Label lblprogress;
		private System.Windows.Forms.Button btnTunDBUpdate;
		private System.Windows.Forms.Button btnManXLBrowse;
		private System.Windows.Forms.Button btnTunDBBrowse;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox txtManualExcel;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox txtTunDBPath;
		private System.Windows.Forms.TextBox txtExcelPathSite;
		private System.Windows.Forms.TextBox txtSheetName;
		private BELLATORApp _app;
		private System.ComponentModel.Container components = null;		
		
		private DataTable _dt;
		private OleDbConnection _connection;
		private OleDbCommand _command;

		public UpdateUC()
		{
			InitializeComponent();
			// The "as" cast yields null when the AppDomain slot is empty or holds another type;
			// the site update reads DBManagerObj from it.
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
		}	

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
		/// Layout: a header picture and title at the top, the sort-index group docked below them,
		/// and the tuning group filling the rest.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UpdateUC));
			this.label7 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.grpUpdate = new System.Windows.Forms.GroupBox();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.btnExcelBrowse = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.txtExcelPathSite = new System.Windows.Forms.TextBox();
			this.lblDBPath = new System.Windows.Forms.Label();
			this.txtSheetName = new System.Windows.Forms.TextBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.lblprogress1 = new System.Windows.Forms.Label();
			this.lblprogress = new System.Windows.Forms.Label();
			this.btnTunDBUpdate = new System.Windows.Forms.Button();
			this.btnManXLBrowse = new System.Windows.Forms.Button();
			this.btnTunDBBrowse = new System.Windows.Forms.Button();
			this.label16 = new System.Windows.Forms.Label();
			this.txtManualExcel = new System.Windows.Forms.TextBox();
			this.label17 = new System.Windows.Forms.Label();
			this.txtTunDBPath = new System.Windows.Forms.TextBox();
			this.grpUpdate.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.label7.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.label7.Location = new System.Drawing.Point(88, 16);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(112, 24);
			this.label7.TabIndex = 52;
			this.label7.Text = "Update";
			// 
			// pictureBox1
			// 
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Dock = DockStyle.Top;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(856, 48);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 53;
			this.pictureBox1.TabStop = false;

			// 
			// splitter1
			// 
			this.splitter1.Dock = DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 48);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(856, 3);
			this.splitter1.TabIndex = 54;
			this.splitter1.TabStop = false;
			// 
			// grpUpdate
			// 
			this.grpUpdate.BackColor = System.Drawing.SystemColors.Control;
			this.grpUpdate.Controls.Add(this.btnUpdate);
			this.grpUpdate.Controls.Add(this.btnExcelBrowse);
			this.grpUpdate.Controls.Add(this.label1);
			this.grpUpdate.Controls.Add(this.txtExcelPathSite);
			this.grpUpdate.Controls.Add(this.lblDBPath);
			this.grpUpdate.Controls.Add(this.txtSheetName);
			this.grpUpdate.Dock = DockStyle.Top;
			this.grpUpdate.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grpUpdate.Location = new System.Drawing.Point(0, 51);
			this.grpUpdate.Name = "grpUpdate";
			this.grpUpdate.Size = new System.Drawing.Size(856, 285);
			this.grpUpdate.TabIndex = 55;
			this.grpUpdate.TabStop = false;
			this.grpUpdate.Text = "Update Site Component Sort Index";
			// 
			// btnUpdate
			// 
			this.btnUpdate.BackColor = System.Drawing.SystemColors.Control;
			this.btnUpdate.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnUpdate.Location = new System.Drawing.Point(462, 94);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.btnUpdate.TabIndex = 10;
			this.btnUpdate.Text = "Update";
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			// 
			// btnExcelBrowse
			// 
			this.btnExcelBrowse.BackColor = System.Drawing.SystemColors.Control;
			this.btnExcelBrowse.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnExcelBrowse.Location = new System.Drawing.Point(462, 59);
			this.btnExcelBrowse.Name = "btnExcelBrowse";
			this.btnExcelBrowse.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.btnExcelBrowse.TabIndex = 9;
			this.btnExcelBrowse.Text = "Browse";
			this.btnExcelBrowse.Click += new System.EventHandler(this.btnExcelBrowse_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(16, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 7;
			this.label1.Text = "Excel Path";
			// 
			// txtExcelPathSite
			// 
			this.txtExcelPathSite.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtExcelPathSite.Location = new System.Drawing.Point(104, 61);
			this.txtExcelPathSite.Name = "txtExcelPathSite";
			this.txtExcelPathSite.Size = new System.Drawing.Size(352, 20);
			this.txtExcelPathSite.TabIndex = 6;
			this.txtExcelPathSite.Text = "";
			// 
			// lblDBPath
			// 
			this.lblDBPath.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDBPath.Location = new System.Drawing.Point(15, 102);
			this.lblDBPath.Name = "lblDBPath";
			this.lblDBPath.Size = new System.Drawing.Size(81, 16);
			this.lblDBPath.TabIndex = 4;
			this.lblDBPath.Text = "Sheet Name";
			// 
			// txtSheetName
			// 
			this.txtSheetName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtSheetName.Location = new System.Drawing.Point(104, 96);
			this.txtSheetName.Name = "txtSheetName";
			this.txtSheetName.Size = new System.Drawing.Size(184, 20);
			this.txtSheetName.TabIndex = 3;
			this.txtSheetName.Text = "";
			// 
			// groupBox6
			// 
			this.groupBox6.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox6.Controls.Add(this.lblprogress1);
			this.groupBox6.Controls.Add(this.lblprogress);
			this.groupBox6.Controls.Add(this.btnTunDBUpdate);
			this.groupBox6.Controls.Add(this.btnManXLBrowse);
			this.groupBox6.Controls.Add(this.btnTunDBBrowse);
			this.groupBox6.Controls.Add(this.label16);
			this.groupBox6.Controls.Add(this.txtManualExcel);
			this.groupBox6.Controls.Add(this.label17);
			this.groupBox6.Controls.Add(this.txtTunDBPath);
			this.groupBox6.Dock = DockStyle.Fill;
			this.groupBox6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox6.Location = new System.Drawing.Point(0, 336);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(856, 296);
			this.groupBox6.TabIndex = 57;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Update Tuning Database";
			// 
			// lblprogress1
			// 
			this.lblprogress1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblprogress1.Location = new System.Drawing.Point(255, 144);
			this.lblprogress1.Name = "lblprogress1";
			this.lblprogress1.Size = new System.Drawing.Size(192, 23);
			this.lblprogress1.TabIndex = 16;
			// 
			// lblprogress
			// 
			this.lblprogress.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblprogress.Location = new System.Drawing.Point(103, 144);
			this.lblprogress.Name = "lblprogress";
			this.lblprogress.Size = new System.Drawing.Size(120, 23);
			this.lblprogress.TabIndex = 15;
			// 
			// btnTunDBUpdate
			// 
			this.btnTunDBUpdate.BackColor = System.Drawing.SystemColors.Control;
			this.btnTunDBUpdate.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnTunDBUpdate.Location = new System.Drawing.Point(463, 138);
			this.btnTunDBUpdate.Name = "btnTunDBUpdate";
			this.btnTunDBUpdate.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.btnTunDBUpdate.TabIndex = 14;
			this.btnTunDBUpdate.Text = "Update";
			this.btnTunDBUpdate.Click += new System.EventHandler(this.btnTunDBUpdate_Click);
			// 
			// btnManXLBrowse
			// 
			this.btnManXLBrowse.BackColor = System.Drawing.SystemColors.Control;
			this.btnManXLBrowse.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnManXLBrowse.Location = new System.Drawing.Point(462, 105);
			this.btnManXLBrowse.Name = "btnManXLBrowse";
			this.btnManXLBrowse.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.btnManXLBrowse.TabIndex = 13;
			this.btnManXLBrowse.Text = "Browse";
			this.btnManXLBrowse.Click += new System.EventHandler(this.btnManXLBrowse_Click);
			// 
			// btnTunDBBrowse
			// 
			this.btnTunDBBrowse.BackColor = System.Drawing.SystemColors.Control;
			this.btnTunDBBrowse.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnTunDBBrowse.Location = new System.Drawing.Point(462, 71);
			this.btnTunDBBrowse.Name = "btnTunDBBrowse";
			this.btnTunDBBrowse.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.btnTunDBBrowse.TabIndex = 12;
			this.btnTunDBBrowse.Text = "Browse";
			this.btnTunDBBrowse.Click += new System.EventHandler(this.btnTunDBBrowse_Click);
			// 
			// label16
			// 
			this.label16.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label16.Location = new System.Drawing.Point(17, 110);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(80, 16);
			this.label16.TabIndex = 11;
			this.label16.Text = "Excel Path";
			// 
			// txtManualExcel
			// 
			this.txtManualExcel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtManualExcel.Location = new System.Drawing.Point(104, 106);
			this.txtManualExcel.Name = "txtManualExcel";
			this.txtManualExcel.Size = new System.Drawing.Size(352, 20);
			this.txtManualExcel.TabIndex = 10;
			this.txtManualExcel.Text = "";
			// 
			// label17
			// 
			this.label17.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label17.Location = new System.Drawing.Point(16, 78);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(88, 16);
			this.label17.TabIndex = 9;
			this.label17.Text = "Tuning DB Path";
			// 
			// txtTunDBPath
			// 
			this.txtTunDBPath.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtTunDBPath.Location = new System.Drawing.Point(104, 72);
			this.txtTunDBPath.Name = "txtTunDBPath";
			this.txtTunDBPath.Size = new System.Drawing.Size(352, 20);
			this.txtTunDBPath.TabIndex = 8;
			this.txtTunDBPath.Text = "";
			// 
			// UpdateUC
			// 
			this.Controls.Add(this.groupBox6);
			this.Controls.Add(this.grpUpdate);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.pictureBox1);
			this.Name = "UpdateUC";
			this.Size = new System.Drawing.Size(856, 632);
			this.grpUpdate.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
		/// O'Neil becomes O''Neil; null is returned unchanged.
		/// </summary>
		private static string EscapeSqlValue(string value)
		{
			if(value == null)
				return value;
			return value.Replace("'","''");
		}

		/// <summary>
		/// Builds one UPDATE per row by filling placeholders, then runs it through CommitSQL. For
		/// ID "A1" and index 7 the query is: Update SiteComponents Set InternalSortIndex = 7 Where
		/// SiteComponentID = 'A1'. Because "#" is replaced before "^", a '#' inside the ID is left
		/// as it is.
		/// </summary>
		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			if(_dt == null)
				return;
			int rows = _dt.Rows.Count;
			string strUpdate = "Update SiteComponents Set InternalSortIndex = # Where SiteComponentID = '^'";

			_command = new OleDbCommand();
			_command.Connection = _connection;

			for(int i = 0;i<rows;i++)
			{
				string strSiteComponentID = _dt.Rows[i][0].ToString();
				int internalIndex;
				// Column 4 holds the sort index and column 0 holds the ID. An empty cell sets the
				// index to 0, and a row whose text does not parse is logged and skipped.
				if(_dt.Rows[i][4] != DBNull.Value)
				{
					try
					{
						internalIndex = int.Parse(_dt.Rows[i][4].ToString(), Valnoria.BusinessObjects.SymConverter.Culture);
					}
					catch(Exception ex)
					{
						Logger.LogMessage(typeof(UpdateUC),ex.Message,Logger.Level.HIGH);
						continue;
					}
				}
				else
					internalIndex = 0;
				string strInternalIndex = internalIndex.ToString(Valnoria.BusinessObjects.SymConverter.Culture);
				string strQuery = strUpdate;
				strQuery = strQuery.Replace("#",strInternalIndex);
				strQuery = strQuery.Replace("^",EscapeSqlValue(strSiteComponentID));
				
				_command.CommandText = strQuery;

				try
				{
					// A failing row is logged and the loop goes on, and the completion message
					// below is still shown.
					_app.DBManagerObj.CommitSQL(strQuery);
				}
				catch(Exception ex)
				{
					Logger.LogMessage(typeof(UpdateUC),ex.Message,Logger.Level.HIGH);	
				}
			}

			MessageBox.Show("Operation Completed Successfully");
		}

		private void btnTunDBUpdate_Click(object sender, System.EventArgs e)
		{
			string[] strSheets = ExcelUtils.GetExcelSheetNames(txtManualExcel.Text);
			// The three "#" marks all receive the same cell value, so the start, end and average
			// columns are set alike.
			string strUpdateHDSD = "Update HistorianDataSetData Set StartOfPeriodValue = '#',EndOfPeriodValue = '#',AverageValueForPeriodEntered = '#' Where DataSetID = '^' and HistTag = '$'";
			_command = new OleDbCommand();
			_command.Connection = _connection;
			Valnoria.LightRidge.BusinessObjects.BELLATORTuningConnections tunconnection = new BELLATORTuningConnections();
			
			// Read existing DataSet Tag Values
			System.Collections.ArrayList arrTags = new ArrayList();
			Hashtable hashDSIDs = new Hashtable();
			string strQuery = "Select distinct HistTag from HistorianDataSetData";
			_command.CommandText = strQuery;
			// This needs _connection, which only the tuning DB Browse opens. Until it is open,
			// the click does nothing.
			if(_connection == null || _connection.State != ConnectionState.Open)
				return;
			// arrTags holds every tag already present in any data set. It is not extended after an
			// insert, so the check at the insert compares only against the tags read here.
			OleDbDataReader reader = _command.ExecuteReader();
			while(reader.Read())
			{					
				arrTags.Add(reader[0].ToString());
			}

			reader.Close();

			// The "StartTime|EndTime" key has to be built exactly the same way as the lookup
			// below. Of data sets sharing a pair, the last one read is kept.
			strQuery = "Select StartTime + '|' + EndTime, ID from HistorianDataSets";
			_command.CommandText = strQuery;
			reader = _command.ExecuteReader();
			while(reader.Read())
			{					
				hashDSIDs[reader[0].ToString()] = reader[1].ToString();
			}

			reader.Close();

			for (int k = 0; k < strSheets.Length; k++)
			{
				DataTable sheetTable;
				// Every '$' is stripped from the sheet name before it is passed to GetTable.
				sheetTable = ExcelUtils.GetTable(strSheets[k].Replace("$",""));
				lblprogress1.Text = sheetTable.TableName;
				lblprogress1.Refresh();
				string strDataSetID = null;
				string strTagName = null;
				string strcellvalue = null;
				string strStartTime = null;
				string strEndTime = null;
				try
				{
					// Row 0 is skipped because it holds the tag names that are read per column
					// further down.
					for (int l = 1; l < sheetTable.Rows.Count; l++)
					{
						strDataSetID = null;
						strTagName = null;
						strcellvalue = null;
						strStartTime = sheetTable.Rows[l][1].ToString();
						strEndTime = sheetTable.Rows[l][2].ToString();
						if(strStartTime != null && strStartTime != "" && strEndTime != null
							&& strEndTime != "")
						{
							// For a start of "S" and an end of "E" the key is "S|E". It must match
							// the text the database query concatenated, character for character,
							// or the row is skipped.
							strDataSetID = hashDSIDs[strStartTime+"|"+strEndTime] as string;
							if(strDataSetID != null && strDataSetID != "")
							{
								// Columns 0 to 2 are not tags: column 1 is the start time and
								// column 2 the end time. Only columns 3 to 235 are read as tags,
								// so any column from 236 on is ignored; a sheet with fewer
								// columns is read up to its last one.
								for (int m = 3; m < 236 && m < sheetTable.Columns.Count; m++)
								{
									strTagName = sheetTable.Rows[0][m].ToString();
									strcellvalue = sheetTable.Rows[l][m].ToString();
									lblprogress.Text = strTagName;
									lblprogress.Refresh();
									if(strTagName != null && strTagName != "")
									{
										if(!arrTags.Contains(strTagName))
										{
											// An ID row is added with NULL values only when the
											// tag appears in no data set at all. The update that
											// follows then fills it in.
											string insertquery = "Insert Into  HistorianDataSetData (ID,DataSetID,HistTag,StartOfPeriodValue,EndOfPeriodValue,SpotValue,AverageValueForPeriodEntered) values ('%','$','~',NULL,NULL,NULL,NULL)";
											//Insert New Row
											insertquery = insertquery.Replace("%",Guid.NewGuid().ToString());
											insertquery = insertquery.Replace("$",EscapeSqlValue(strDataSetID));
											insertquery = insertquery.Replace("~",EscapeSqlValue(strTagName));
											_command.CommandText = insertquery;
											try
											{
												_command.ExecuteNonQuery();
											}
											catch(Exception exc)
											{
												Logger.LogMessage(typeof(UpdateUC),exc.Message,Logger.Level.HIGH);	
											}
										}
										// Update the Row
										string updatequery = strUpdateHDSD;
										// An empty cell skips the update, so a newly inserted row
										// keeps its NULL values.
										if(strcellvalue != null && strcellvalue != "")
										{
											updatequery = updatequery.Replace("#",EscapeSqlValue(strcellvalue));
											updatequery = updatequery.Replace("^",EscapeSqlValue(strDataSetID));
											updatequery = updatequery.Replace("$",EscapeSqlValue(strTagName));
											_command.CommandText = updatequery;
											try
											{
												_command.ExecuteNonQuery();
											}
											catch(Exception exc)
											{
												Logger.LogMessage(typeof(UpdateUC),exc.Message,Logger.Level.HIGH);	
											}
										}
									}
								}
							}
						}
					}
					
				}				
				catch(Exception exc)
				{
					// An exception inside a sheet abandons the rest of that sheet's rows, but the
					// loop continues with the next sheet.
					Logger.LogMessage(typeof(UpdateUC),exc.Message,Logger.Level.HIGH);	
				}
			}
			lblprogress1.Text = "";
			lblprogress1.Refresh();
			lblprogress.Text = " Completed ";
			lblprogress.Refresh();
		}

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
				
		}

		/// <summary>
		/// Cancelling leaves _dt as it was, whether that is null or a table from an earlier browse.
		/// </summary>
		private void btnExcelBrowse_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog fileDialog = new OpenFileDialog();
			if(fileDialog.ShowDialog() == DialogResult.Cancel)
				return;
			txtExcelPathSite.Text = fileDialog.FileName;
			ExcelUtils.GetExcelSheetNames(txtExcelPathSite.Text);
			// GetTable is passed only the sheet name typed in the box at this moment and follows a
			// GetExcelSheetNames call on the chosen file. The sheet name must therefore be entered
			// before browsing, and editing the box later does not reload _dt.
			_dt = ExcelUtils.GetTable(txtSheetName.Text);
		}

		private void btnTunDBBrowse_Click(Object sender, EventArgs e)
		{      
			try
			{
				OpenFileDialog fileDialog = new OpenFileDialog();
				// The dialog result is not checked. If Open fails, the error is only logged and
				// _connection is left holding a closed connection, so the tuning Update returns
				// without work.
				fileDialog.ShowDialog();
				txtTunDBPath.Text = fileDialog.FileName;	
				// Uses the Jet 4.0 OLE DB provider with the Admin user and the chosen file as the
				// data source.
				string connectionstring = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + txtTunDBPath.Text + ";User Id=Admin;";
				_connection = new OleDbConnection(connectionstring);
				_connection.Open();				
				BELLATORMessagBox.ShowMessage("SID_SUCCESS", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch(Exception ex)
			{
				Logger.LogMessage(typeof(UpdateUC),ex.Message,Logger.Level.HIGH);	
			}
		}

		/// <summary>
		/// Only stores the path; the workbook is read when the tuning Update is clicked.
		/// </summary>
		private void btnManXLBrowse_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog fileDialog = new OpenFileDialog();
			fileDialog.ShowDialog();
			txtManualExcel.Text = fileDialog.FileName;			
		}
	}
}
