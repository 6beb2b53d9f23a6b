/*
 * Dialog that lists the TestCase nodes of SourceXML in a grid with a check column, so the user can
 * pick test cases for a batch run. Load fills the grid through CreateDataSource and pre-checks
 * rows whose names appear in BatchTestCases. OK collects the checked rows into a new two-column
 * table, stores it in BatchTestCases and closes the dialog. Callers set SourceXML, and optionally
 * BatchTestCases, before showing the dialog, and read BatchTestCases afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Data;
using System.Collections;
namespace Valnoria.LightRidge.PEAdvisor.TestAutomation
{
    /// <summary>
    /// Summary description for BatchTestCase.
    /// </summary>
    public class BatchTestCase : System.Windows.Forms.Form
    {
        #region Local Variables

        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlGrid;
        private System.Windows.Forms.Splitter splitter1;
        /// <summary>
        /// Set through SourceXML. If it is set to null, Load returns early and the grid stays
        /// empty.
        /// </summary>
        XmlDocument oXML=new XmlDocument();
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.DataGrid dgTestCases;
        XmlDocument oBatchXML=new XmlDocument();
        /// <summary>
        /// Grid source with the columns Select, Test Case and Execution Order, built by
        /// CreateDataSource.
        /// </summary>
        DataTable _dt=new DataTable();
        /// <summary>
        /// Starts as an empty table with no columns. Load reads column 0 of each row as a test case
        /// name.
        /// </summary>
        DataTable _dtSelected=new DataTable();
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion

        public BatchTestCase()
        {
            InitializeComponent();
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
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnCreate = new System.Windows.Forms.Button();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlGrid = new System.Windows.Forms.Panel();
            this.dgTestCases = new System.Windows.Forms.DataGrid();
            this.pnlMain.SuspendLayout();
            this.pnlGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgTestCases)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.btnCreate);
            this.pnlMain.Controls.Add(this.splitter1);
            this.pnlMain.Controls.Add(this.pnlGrid);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(492, 266);
            this.pnlMain.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(368, 232);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(288, 232);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.TabIndex = 3;
            this.btnCreate.Text = "&Ok";
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 216);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(492, 3);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // pnlGrid
            // 
            this.pnlGrid.Controls.Add(this.dgTestCases);
            this.pnlGrid.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlGrid.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.pnlGrid.Location = new System.Drawing.Point(0, 0);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Size = new System.Drawing.Size(492, 216);
            this.pnlGrid.TabIndex = 1;
            // 
            // dgTestCases
            // 
            this.dgTestCases.AlternatingBackColor = System.Drawing.Color.WhiteSmoke;
            this.dgTestCases.BackColor = System.Drawing.Color.Gainsboro;
            this.dgTestCases.BackgroundColor = System.Drawing.Color.DarkGray;
            this.dgTestCases.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dgTestCases.CaptionBackColor = System.Drawing.Color.DarkKhaki;
            this.dgTestCases.CaptionFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.dgTestCases.CaptionForeColor = System.Drawing.Color.Black;
            this.dgTestCases.CaptionVisible = false;
            this.dgTestCases.DataMember = "";
            this.dgTestCases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgTestCases.FlatMode = true;
            this.dgTestCases.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.dgTestCases.ForeColor = System.Drawing.Color.Black;
            this.dgTestCases.GridLineColor = System.Drawing.Color.Silver;
            this.dgTestCases.HeaderBackColor = System.Drawing.Color.Black;
            this.dgTestCases.HeaderFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.dgTestCases.HeaderForeColor = System.Drawing.Color.White;
            this.dgTestCases.LinkColor = System.Drawing.Color.DarkSlateBlue;
            this.dgTestCases.Location = new System.Drawing.Point(0, 0);
            this.dgTestCases.Name = "dgTestCases";
            this.dgTestCases.ParentRowsBackColor = System.Drawing.Color.LightGray;
            this.dgTestCases.ParentRowsForeColor = System.Drawing.Color.Black;
            this.dgTestCases.PreferredColumnWidth = 150;
            this.dgTestCases.SelectionBackColor = System.Drawing.Color.Beige;
            this.dgTestCases.SelectionForeColor = System.Drawing.Color.Black;
            this.dgTestCases.Size = new System.Drawing.Size(492, 216);
            this.dgTestCases.TabIndex = 1;
            // 
            // BatchTestCase
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(492, 266);
            this.Controls.Add(this.pnlMain);
            this.Name = "BatchTestCase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BatchTestCase";
            this.Load += new System.EventHandler(this.BatchTestCase_Load);
            this.pnlMain.ResumeLayout(false);
            this.pnlGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgTestCases)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        private void btnCreate_Click(object sender, System.EventArgs e)
        {
            DataTable dtBatch=new DataTable("TestCases");
            dtBatch.Columns.Add(new DataColumn("Test Case",typeof(System.String)));
            dtBatch.Columns.Add(new DataColumn("Execution Order",typeof(System.String)));
            DataRow dr;
            DialogResult drResult;
            foreach (DataRow drResults in _dt.Rows)
            {
                // Only checked rows are copied. Boolean true prints as "True", which the
                // upper-case test matches.
                if(drResults[0].ToString().ToUpper()=="TRUE")
                {
                    // An empty order prompts the user. No leaves BatchTestCases unchanged and the
                    // dialog open, while Yes keeps the row with an empty order.
                    if(drResults[2].ToString().ToUpper()=="")
                    {
                        drResult=MessageBox.Show("Sequence of running the test case has not been specified. \n Current Sequence will be used for running batch test. \n Do you want to continue?","QA Automation",MessageBoxButtons.YesNo);
                        if(drResult==DialogResult.No) return;
                    }
                    // Rows keep their grid order, not their execution order.
                    dr=dtBatch.NewRow();
                    dr[0]=drResults[1];
                    dr[1]=drResults[2];
                    dtBatch.Rows.Add(dr);
                }
            }
            _dtSelected=dtBatch;
            this.Close();  
        }
        private void BatchTestCase_Load(object sender, System.EventArgs e)
        {
            if(oXML==null)
                return;
            CreateDataSource();
            string strTestCase="";
            string strFromDt="";
            // Names are compared case-insensitively, and only the first matching grid row is
            // checked.
            foreach(DataRow dr1 in _dtSelected.Rows)
            {
                strTestCase=dr1[0].ToString().ToUpper(); // test case name
                foreach(DataRow dr1From in _dt.Rows)
                {
                    strFromDt=dr1From[1].ToString().ToUpper();
                    if(strFromDt==strTestCase)
                    {
                        dr1From[0]=true; // marking selected test cases as true
                        break;
                    }
                }
            }
            // Only the name column is read-only, so the check and order columns stay editable.
            _dt.Columns[1].ReadOnly=true;
            dgTestCases.DataSource=_dt;
            dgTestCases.Focus();
        }
        public void CreateDataSource()
        {
            _dt.Columns.Add(new DataColumn("Select",typeof(System.Boolean)));
            _dt.Columns.Add(new DataColumn("Test Case",typeof(System.String)));
            _dt.Columns.Add(new DataColumn("Execution Order",typeof(System.String)));
            DataRow datarow;
            // Each TestCase needs ID and SequenceNumber children, since their InnerText is read
            // without a null check.
            XmlNodeList oNodeList=oXML.SelectNodes("//TestCase");
            // i is a 1-based counter. For the n-th TestCase node, the row is filled from the node
            // whose SequenceNumber equals n if there is one not yet used, and otherwise from the
            // first node not yet used. Example: with nodes numbered 2 and 1, the rows come out in order 1, 2.
            int i=1;
            // Holds the nodes not yet placed, so each node fills exactly one row. With two nodes
            // both numbered 1, the first fills row 1; for row 2 no node is numbered 2, so the
            // other node is used.
            ArrayList remaining=new ArrayList();
            foreach(XmlNode oRemNode in oNodeList)
                remaining.Add(oRemNode);
            foreach(XmlNode oNode in oNodeList)
            {
                datarow=_dt.NewRow();
                // XPath compares the text, so a SequenceNumber of "01" does not match 1.
                XmlNode oNodeAvailable=oXML.SelectSingleNode("//TestCase[SequenceNumber = '"+i+"']");
                if(oNodeAvailable!=null && !remaining.Contains(oNodeAvailable))
                    oNodeAvailable=null;
                // The fallback is the earliest unused node in document order.
                XmlNode oNodeUsed=(oNodeAvailable!=null)?oNodeAvailable:(XmlNode)remaining[0];
                remaining.Remove(oNodeUsed);
  
                datarow[0]=false;
                // oNodeUsed equals oNodeAvailable whenever the latter is set, so both branches
                // read the same node.
                if(oNodeAvailable!=null)
                {
                    datarow[1]=oNodeAvailable.SelectSingleNode("ID").InnerText;
                    datarow[2]=oNodeAvailable.SelectSingleNode("SequenceNumber").InnerText;
                }
                else
                {
                    datarow[1]=oNodeUsed.SelectSingleNode("ID").InnerText;
                    datarow[2]=oNodeUsed.SelectSingleNode("SequenceNumber").InnerText;
                }
                _dt.Rows.Add(datarow);
                i++;
            }
        }

        #region Properties
        public System.Xml.XmlDocument SourceXML
        {
            set{ oXML=value;}
        }
        public DataTable BatchTestCases
        {
            get{ return _dtSelected;}
            set{ _dtSelected=value;}
        }
        #endregion
    }
}
