/*
 * Shows a text file read-only in a RichTextBox, finding the file path through a configuration row
 * for the id passed to the constructor. The file is read in the constructor and read again on
 * Refresh and on every RunCycleCompleted event of the application's run controller. The form
 * subscribes to that event on Load and unsubscribes on Closing. Of the ILRRUIContainer commands it
 * carries out only Refresh and PageSetup, which are also the only ones it reports as supported.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
// custom references
using Valnoria.BusinessObjects;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.ExecutionEngine.Model;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for Log.
	/// </summary>
    public class Log : Form, ILRRUIContainer
    {
        /// <summary>
        /// Set once in the constructor from the configuration value and read by ShowFile on every
        /// refresh.
        /// </summary>
        private string _filePath;
        private BELLATORApp _bellatorApp;
        private System.Windows.Forms.TabPage _parentTabPage;
        private System.Windows.Forms.RichTextBox richTextBoxLog;
        private System.Windows.Forms.TabControl _parentTabControl;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Needs an "AppObject" entry of type BELLATORApp in the AppDomain data; otherwise
        /// _bellatorApp is null and the PopulateObject call throws.
        /// </summary>
        public Log(string logId)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            richTextBoxLog.Dock = DockStyle.Fill;
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            // Doubles each single quote so the id stays inside the quoted literal of the where
            // clause: a'b becomes a''b. A null id concatenates as empty text, giving ID=''.
            string safeLogId = logId == null ? null : logId.Replace("'", "''");
            BELLATORModelConfiguration conf = new BELLATORModelConfiguration();
            _bellatorApp.DBManagerObj.PopulateObject(conf, typeof(BELLATORModelConfiguration)," where ID='" + safeLogId + "' and ParamName='Log'");
            // A null ParamValue makes the constructor throw, so no form is created for an id
            // without a configuration value.
            if (conf.ParamValue != null)
            {
                _filePath = conf.ParamValue;
                // The title uses the text after the last backslash: C:\logs\run.log gives "Log:
                // run.log", and a path with no backslash gives -1 + 1 = 0, so the whole path is
                // shown.
                this.Text = "Log: " + _filePath.Substring(_filePath.LastIndexOf(@"\") + 1);
                // Reading here means a missing file shows the message box and then throws
                // FileNotFoundException out of the constructor.
                ShowFile();
            }
            else
            {
                throw new Exception("Cannot populate chart object");
            }
        }

        /// <summary>
        /// Clean up any resources being used.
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.richTextBoxLog = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // richTextBoxLog
            // 
            this.richTextBoxLog.Location = new System.Drawing.Point(64, 48);
            this.richTextBoxLog.Name = "richTextBoxLog";
            this.richTextBoxLog.ReadOnly = true;
            this.richTextBoxLog.TabIndex = 0;
            this.richTextBoxLog.Text = "";
            // 
            // Log
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.richTextBoxLog);
            this.Name = "Log";
            this.Tag = "SID_LOG";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Log_Closing);
            this.Load += new System.EventHandler(this.Log_Load);
		
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// FileShare.ReadWrite lets the file be opened while another process still has it open for
        /// writing; Clear followed by AppendText replaces the whole text with the full file on
        /// every call.
        /// </summary>
        private void ShowFile()
		{
			if (File.Exists(_filePath) )
			{
				//Open the file and populate the task status form
				FileStream logfile = new FileStream(_filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);                
				StreamReader sr = new StreamReader(logfile);
                richTextBoxLog.Clear();
				richTextBoxLog.AppendText(sr.ReadToEnd());
				sr.Close();
				logfile.Close();
			}
			else
			{
				//Throw a error message.
				BELLATORMessagBox.ShowMessage(this,"SID_FILE_NOT_FOUND","SID_LABEL",new string[]{_filePath},
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
				// The throw also reaches the callers of Refresh and the run-cycle handler, not
				// only the constructor.
				throw new FileNotFoundException("Log file not found.");
			}
		}
        #region ILRRUIContainer Members

        /// <summary>
        /// Declared without override, so this hides Control.Refresh: it runs when called through
        /// ILRRUIContainer or a Log reference, while a call through a Control reference runs the
        /// base repaint.
        /// </summary>
        public void Refresh()
        {
            ShowFile();
        }

        public void Save()
        {
        }

        public void CopyMasterProperties()
        {
        }

        public void Paste()
        {
        }

        public void Copy()
        {
        }

        public void Print()
        {
        }

        public void PrintPreview()
        {
        }

        public void Delete()
        {
        }

        public void ArrangeColumns()
        {
        }

        public void ClearFilter()
        {
        }

        public void InsertNewRows()
        {
        }

        public void ImportToExcel()
        {
        }

        public void Export()
        {
        }

        public void SelectionPaste()
        {
        }

        public void RightLevel()
        {
        }

        public void LeftLevel()
        {
        }

        public void UpLevel()
        {
        }

        public void DownLevel()
        {
        }

        public void ClearSort()
        {
        }

        public void CopyUOMTypes()
        {
        }

        public void ShowPropertyList()
        {
        }

        public void ShowComponentList()
        {
        }

        public bool SupportsMasterPropertiesCopy()
        {
            return false;
        }

        public bool SupportsCopy()
        {
            return false;
        }

        public bool SupportsPaste()
        {
            return false;
        }

        public bool SupportsExport()
        {
            return false;
        }

        public bool SupportsSave()
        {
            return false;
        }

        /// <summary>
        /// Together with SupportsPageSetup this is one of the only two Supports* members here that
        /// return true.
        /// </summary>
        public bool SupportsRefresh()
        {
            return true;
        }

        public bool SupportsDelete()
        {
            return false;
        }

        public bool SupportsPrint()
        {
            return false;
        }

        public bool SupportsArrangeColumns()
        {
            return false;
        }

        public bool SupportsClearFilter()
        {
            return false;
        }

        public bool SupportsInsertNewRows()
        {
            return false;
        }

        public bool SupportsImportToExcel()
        {
            return false;
        }

        public bool SupportsSelectionPaste()
        {
            return false;
        }

        public bool SupportsLevel()
        {
            return false;
        }

        public bool SupportsClearSort()
        {
            return false;
        }

        public bool SupportsCopyUOMTypes()
        {
            return false;
        }

        public bool SupportsResultsFilter()
        {
            return false;
        }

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
            get { return _parentTabPage; }
            set { _parentTabPage = value; }
        }

        public void LeftColMovement()
        {
        }

        public void RightColMovement()
        {
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Subscribed on Load rather than in the constructor, so the form is only notified of run
        /// cycles once it is loaded.
        /// </summary>
        private void Log_Load(object sender, EventArgs e)
        {
            _bellatorApp.RunControllerObj.RunCycleCompleted += new EventHandler(RunControllerObj_RunCycleCompleted);
        }

        /// <summary>
        /// Re-reads the whole file after each completed run cycle.
        /// </summary>
        private void RunControllerObj_RunCycleCompleted(object sender, EventArgs e)
        {
            ShowFile();
        }

        private void Log_Closing(object sender, CancelEventArgs e)
        {
            // The new delegate has the same target and method as the one added on Load, so -=
            // removes that subscription.
            _bellatorApp.RunControllerObj.RunCycleCompleted -= new EventHandler(RunControllerObj_RunCycleCompleted);
        }
        #endregion

        #region ILRRUIContainer Members


        /// <summary>
        /// Creates a new GridGroupingPrint on every call and opens its page setup.
        /// </summary>
        public void PageSetup()
        {
            GridGroupingPrint gridPrint = new GridGroupingPrint();
            gridPrint.PageSetUp();
        }

        public void Undo()
        {
        }




        public bool SupportsPageSetup()
        {
            return true;
        }

        public bool SupportsUndo()
        {
            return false;
        }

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

        /// <summary>
        /// Returns true, unlike PlantItemSingleView, which returns false.
        /// </summary>
        public bool PerformDirtyChk
        {
            get { return true; }
        }

        #endregion
    }
}
