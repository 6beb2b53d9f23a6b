/*
 * Shows the log file BELLATORLog.log from the startup folder, read-only, in a rich text box that
 * fills the window, loading it when the form is built and again on Refresh. As an ILRRUIContainer
 * child, the form answers the host's command queries. Only Refresh and PageSetup have bodies and
 * answer true; the other command methods are empty and their Supports checks return false. A
 * missing log file produces a message box instead of content.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using System.Resources;
using Valnoria.BusinessObjects;
using System.ComponentModel.Design;
using System.IO;
using Valnoria.Utils.MessageDispatcher;
namespace Valnoria.LightRidge.PEAdvisor
{
    public class LoggerLog : System.Windows.Forms.Form, ILRRUIContainer
    {
        private System.Windows.Forms.RichTextBox richTextLog;


		private TabPage  _parentTabPage;
		private TabControl _parentTabControl;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Built once per instance from the startup folder; the log is looked for only there.
		/// </summary>
		private string _filePath = System.Windows.Forms.Application.StartupPath + "\\BELLATORLog.log";

		public LoggerLog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Loads the log during construction, so a missing file shows its message box before
			// the form is displayed.
			ShowFiles();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is never assigned in this class, so base.Dispose is what releases the
			// rich text box.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// TO show the user log file
		/// </summary>		
		private void ShowFiles()
		{
			if (System.IO.File.Exists(_filePath))
			{
                // ReadWrite sharing lets the file be opened while another writer still holds it
                // open for writing.
                System.IO.FileStream logFS = new System.IO.FileStream(_filePath, System.IO.FileMode.Open,System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);        
				System.IO.StreamReader sr = new System.IO.StreamReader(logFS);
				// Cleared first so each Refresh replaces the text with the file's current contents
				// instead of adding to it.
				richTextLog.Clear();
				richTextLog.AppendText(sr.ReadToEnd());
				sr.Close();
				logFS.Close();
			}
			else
			{
                string[] _strArr = new string[1];
				_strArr[0] = _filePath;
                // The path is the message's single argument; the text box is left untouched, so a
                // Refresh after the file disappears keeps the previous text.
                BELLATORMessagBox.ShowMessage(this, "SID_FILE_NOT_FOUND", "SID_LABEL", _strArr, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
    

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.richTextLog = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // richTextLog
            // 
            this.richTextLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextLog.Location = new System.Drawing.Point(0, 0);
            this.richTextLog.Name = "richTextLog";
            this.richTextLog.ReadOnly = true;
            this.richTextLog.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.richTextLog.Size = new System.Drawing.Size(292, 273);
            this.richTextLog.TabIndex = 0;
            this.richTextLog.Text = "";
            // 
            // LoggerLog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.richTextLog);
            this.Name = "LoggerLog";
            this.Tag = "SID_APPLLOG";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

		}
		#endregion

		#region ILRRUIContainer Member
		/// <summary>
		/// Declared without override, so it hides Control.Refresh: through ILRRUIContainer it
		/// rereads the file, but a call through a Form or Control reference only repaints.
		/// </summary>
		public void Refresh()
		{
			ShowFiles();		
		}

		/// <summary>
		/// Empty, in step with SupportsSave returning false, like the other empty commands here.
		/// </summary>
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

		#region Support info overrides

		/// <summary>
		/// Each answer is paired with the command of the same name; changing one without the other
		/// leaves them out of step.
		/// </summary>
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

		#endregion Support info overrides

		/// <summary>
		/// Stored for whoever places the form in a tab; nothing in this class reads it or
		/// ParentTabPage.
		/// </summary>
		public TabControl ParentTabControl
		{
			get  
			{
				return  _parentTabControl;
			}
			set  
			{
				_parentTabControl = value;
			}
		}
		public TabPage ParentTabPage
		{
			get  
			{
				return  _parentTabPage;
			}
			set  
			{
				_parentTabPage = value;
			}
		}

		public void LeftColMovement()
		{
		}

		public void RightColMovement()
		{
		}

		/// <summary>
		/// Opens page setup on a fresh GridGroupingPrint; nothing from this form, the log text
		/// included, is passed to it.
		/// </summary>
		public void PageSetup()
		{
            GridUtilities.GridGroupingPrint GridGroupingPrintObj = new GridUtilities.GridGroupingPrint();
            GridGroupingPrintObj.PageSetUp();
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
		/// Fixed true for every instance, even though the read-only log has nothing to save.
		/// </summary>
		public bool PerformDirtyChk
		{
			get { return true; }
		}
		#endregion
	}
}
