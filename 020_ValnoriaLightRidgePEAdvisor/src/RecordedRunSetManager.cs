/*
 * A form that lets the user pick a recorded run set and flag site component properties as tracked.
 * The constructor loads all run sets into the combo box. The configure button then loads the run
 * records of the chosen set. For every active recording-values connection, it asks each database
 * whether a value-change row exists for each run and property. Properties with a match get
 * IsTracked set, and the model's property changes are committed after each run record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using Valnoria.Utils.MessageLogger;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Globals;

namespace Valnoria.LightRidge.PEAdvisor
{
    public class RecordedRunSetManager : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ComboBox cmbRunSet;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnConfig;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Replaced with a fresh collection on each configure click. It holds the run records whose
        /// RunSetID matches the selected set.
        /// </summary>
        private BELLATORRunRecords _bellatorRunRecords;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbRunSet = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnConfig = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cmbRunSet
            // 
            this.cmbRunSet.FormattingEnabled = true;
            this.cmbRunSet.Location = new System.Drawing.Point(193, 19);
            this.cmbRunSet.Name = "cmbRunSet";
            this.cmbRunSet.Size = new System.Drawing.Size(249, 21);
            this.cmbRunSet.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(26, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(137, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Select Active Run Set:";
            // 
            // btnConfig
            // 
            this.btnConfig.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConfig.Location = new System.Drawing.Point(193, 69);
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.Size = new System.Drawing.Size(249, 23);
            this.btnConfig.TabIndex = 2;
            this.btnConfig.Text = "Configure Attributes of Active RunSet";
            this.btnConfig.UseVisualStyleBackColor = true;
            this.btnConfig.Click += new System.EventHandler(this.btnConfig_Click);
            // 
            // RecordedRunSetManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(496, 103);
            this.Controls.Add(this.btnConfig);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbRunSet);
            this.MaximizeBox = false;
            this.Name = "RecordedRunSetManager";
            this.Text = "RecordedRunSetManager";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Filled in the constructor and used as the combo's DataSource when it has at least one
        /// entry.
        /// </summary>
        private BELLATORRunSets _bellatorRunRecSets = new BELLATORRunSets();
        private BELLATORRunSet _activeRunSet = new BELLATORRunSet();

        private BELLATORApp _bellatorApp;
        private string svrname = "";
        private string user = "";
        private string pswd = "";
        private string connstr = "";
        private string sql = "";
        private SqlConnection recconn;
        private SqlConnection mainconn;

        private string mainsvrname = "";
        private string mainuser = "";
        private string mianpswd = "";
        private string mainconnstr = "";
        /// <summary>
        /// The form needs the application object under "AppObject" in the current AppDomain before
        /// it is created, because the run sets are loaded through it here.
        /// </summary>
        public RecordedRunSetManager()
        {
            InitializeComponent();
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            _bellatorApp.RecordingValuesManagerObj.PopulateCollection(_bellatorRunRecSets);
            // With no run sets, the combo stays unbound and its SelectedItem stays null. The
            // configure button then returns without doing anything.
            if (_bellatorRunRecSets.Count != 0)
            {
                cmbRunSet.DataSource = _bellatorRunRecSets;
                cmbRunSet.DisplayMember = "RunName";
                cmbRunSet.ValueMember = "RunID";
            }
        }

        private void ConfigureData(BELLATORRunSet activerunset)
        {
            List<string> compPropIDs = new List<string>();
            _bellatorRunRecords = new BELLATORRunRecords();
            _bellatorApp.RecordingValuesManagerObj.PopulateCollection(_bellatorRunRecords, " where RunSetID = '" + EscapeLiteral(activerunset.RunID) + "'");
            BELLATORSiteComponentPropertyValueChangeUserAndTimes valueChangedUserTimes = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();

            foreach (BELLATORRunRecord r in _bellatorRunRecords)
            {
                _bellatorApp.RecordingValuesManagerObj.PopulateCollection(valueChangedUserTimes, " Where RunID = '" + EscapeLiteral(r.RunID) + "'");
                foreach (BELLATORSiteComponentPropertyValueChangeUserAndTime d in valueChangedUserTimes)
                {
                    BELLATORSiteComponent s = BELLATORModel.SiteComponentsObj.GetSiteComponentByName(d.EquipmentTag);
                    if (s != null)
                    {
                        BELLATORSiteComponentProperties tempcollection = BELLATORModel.SiteComponentPropertiesObj.GetAllSiteComponentPropertiesByComponentID(s.SiteComponentID);
                        BELLATORSiteComponentProperty sp = tempcollection.GetSiteCompPropFromID(d.SiteComponentPropertyID);
                        if (sp != null && !compPropIDs.Contains(sp.ID))
                        {
                            compPropIDs.Add(sp.ID);
                            sp.IsTracked = true;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            BELLATORSiteComponentProperties parentCollection = BELLATORModel.SiteComponentPropertiesObj.GetChanges();
            _bellatorApp.DBManagerObj.CommitCollection(parentCollection);
        }
        /// <summary>
        /// configure clicked to update flag the component properties with the 
        /// record flag from the BELLATORSiteComponentPropertyValueChangeUserandTimes based on
        /// runid per record..
        /// </summary>
        private void btnConfig_Click(object sender, System.EventArgs e)
        {
            // This overwrites the default instance created at field initialisation. A null
            // selection stops the method before any database work.
            _activeRunSet = cmbRunSet.SelectedItem as BELLATORRunSet;
            if (_activeRunSet == null)
            {
                return;
            }
            //1.initialise run
            List<string> compPropIDs = new List<string>();
            _bellatorRunRecords = new BELLATORRunRecords();
            // The run set's RunID is matched against the records' RunSetID column. The value is
            // inserted into the filter as a quoted literal after EscapeLiteral.
            _bellatorApp.RecordingValuesManagerObj.PopulateCollection(_bellatorRunRecords, " where RunSetID = '" + EscapeLiteral(_activeRunSet.RunID) + "'");

            //2.Remote change tracked table.
            BELLATORRecordingValuesConnections connections = BELLATORModel.RecordingValueConnections;
            String strConnection = "";

            SqlCommand dbCommand = new SqlCommand();
            SqlCommand dbCommand1 = new SqlCommand();

            // Connections with IsActive false are skipped completely. If none is active, nothing
            // is flagged, but the closing message is still shown.
            foreach (BELLATORRecordingValuesConnection c in connections)
            {
                if (c.IsActive)
                {
                    IDataReader reader2 = null;
                    strConnection = "Server=" + c.ServerName + ";Database=" + c.DatabaseName + ";User ID=" + c.UserName + ";Password=" + c.Passwd + ";Trusted_Connection=False";
                    SqlConnection sqlConnection = new SqlConnection(strConnection);
                    sqlConnection.Open();
                    // dbCommand1 is re-pointed at each connection in turn, so the queries for a
                    // run record always go to the connection currently open.
                    dbCommand.Connection = sqlConnection;
                    dbCommand1.Connection = sqlConnection;

                    foreach (BELLATORRunRecord r in _bellatorRunRecords)
                    {
                        foreach (BELLATORSiteComponentProperty cp in BELLATORModel.SiteComponentPropertiesObj)
                        {
                            if (!compPropIDs.Contains(cp.ID))
                            {
                                BELLATORSiteComponent s = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(cp.ComponentID);
                                // The lookup is parameterised by equipment tag, run and property.
                                // A null value is sent as an empty string, which can only match
                                // rows stored with empty text.
                                dbCommand1.CommandText = "Select SiteComponentPropertyID from SiteComponentPropertyValueChangeUserAndTime Where EquipmentTag = @EquipmentTag And RunID = @RunID And SiteComponentPropertyID = @SiteComponentPropertyID";
                                dbCommand1.Parameters.Clear();
                                dbCommand1.Parameters.AddWithValue("@EquipmentTag", s.Name ?? string.Empty);
                                dbCommand1.Parameters.AddWithValue("@RunID", r.RunID ?? string.Empty);
                                dbCommand1.Parameters.AddWithValue("@SiteComponentPropertyID", cp.ID ?? string.Empty);
                                reader2 = dbCommand1.ExecuteReader();
                                // Each returned row adds the ID to compPropIDs. If several rows
                                // come back, the ID is added more than once, which does not change
                                // the Contains checks that follow.
                                while (reader2.Read())
                                {
                                    compPropIDs.Add(cp.ID);
                                    cp.IsTracked = true;

                                }
                                reader2.Close();

                            }
                        }
                        // A commit happens once per run record, not once at the end. Flags found
                        // for earlier runs are therefore already saved by the time later runs are
                        // queried.
                        BELLATORSiteComponentProperties parentCollection = BELLATORModel.SiteComponentPropertiesObj.GetChanges();
                        _bellatorApp.DBManagerObj.CommitCollection(parentCollection);
                    }
                    sqlConnection.Close();
                }
            }
            MessageBox.Show(" Recorded Attributes are flagged to Recording for Runset : " + _activeRunSet.RunName);
        }

        /// <summary>
        /// This doubles single quotes so the value can sit inside a quoted SQL literal. For
        /// example, a'b becomes a''b. A null value turns into an empty string through
        /// Convert.ToString.
        /// </summary>
        private static string EscapeLiteral(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        private void ConfigDataCompleted(IAsyncResult result)
        {
            BELLATORWaitWindowUtility.EndProgressIndicator();
            MessageBox.Show(" Recorded Attributes are flagged to Recording for Runset : " + _activeRunSet.RunName);
        }

        private void btnInitialise_Click(object sender, System.EventArgs e)
        {
        }

        private void btnMain_Click(object sender, System.EventArgs e)
        {
        }

    }
}
