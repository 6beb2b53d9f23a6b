using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
 

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// Description of UserControlBlank.
	/// </summary>
	public class UserControlBlank : System.Windows.Forms.UserControl, Valnoria.BusinessObjects.ILRRUIContainer
	{

		/// <summary>
		/// The label's text is left empty here; only its Tag holds a string ID, the same pattern as
		/// the Tag on the control itself.
		/// </summary>
		private System.Windows.Forms.Label label1;
		/// This is a blank page, it is merely a placeholder as all containers must show something
		private System.ComponentModel.Container components = null;

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankConstructor'/>
		public UserControlBlank()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer pattern: owned components are released only on an explicit Dispose, not
			// during finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankInitializeComponent'/>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(656, 16);
			this.label1.TabIndex = 0;
			this.label1.Tag = "SID_NOITEMS";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// UserControlBlank
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.label1);
			this.Name = "UserControlBlank";
			this.Size = new System.Drawing.Size(656, 464);
			this.Tag = "SID_BLANK";
			this.ResumeLayout(false);

		}
		#endregion

		#region ILRRUIContainer Members

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankRefresh'/>
		public void Refresh()
		{
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSave'/>
		public void Save()
		{
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankCopyMasterProperties'/>
		public void CopyMasterProperties()
		{
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankPaste'/>
		public void Paste()
		{
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankCopy'/>
		public void Copy()
		{
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankPrint'/>
		public void Print()
		{
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankDelete'/>
		public void Delete()
		{
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankArrangeColumns'/>
		public void ArrangeColumns()
		{
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankClearFilter'/>
		public void ClearFilter()
		{
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankInsertNewRows'/>
		public void InsertNewRows()
		{
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankImportToExcel'/>
		public void ImportToExcel()
		{
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankExport'/>
		public void Export()
		{
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSelectionPaste'/>
		public void SelectionPaste()
		{
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankRightLevel'/>
		public void RightLevel()
		{
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankLeftLevel'/>
		public void LeftLevel()
		{
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankUpLevel'/>
		public void UpLevel()
		{
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankDownLevel'/>
		public void DownLevel()
		{
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsMasterPropertiesCopy'/>
		public bool SupportsMasterPropertiesCopy()
		{
			// Blank User Control Always returns false
			return false;
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsCopy'/>
		public bool SupportsCopy()
		{
			// Blank User Control Always returns false
			return false;
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsPaste'/>
		public bool SupportsPaste()
		{
			// Blank User Control Always returns false
			return false;
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsExport'/>
		public bool SupportsExport()
		{
			// Blank User Control Always returns false
			return false;
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsSave'/>
		public bool SupportsSave()
		{
			// Blank User Control Always returns false
			return false;
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsRefresh'/>
		public bool SupportsRefresh()
		{
			// Blank User Control Always returns false
			return false;
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsDelete'/>
		public bool SupportsDelete()
		{
			// Blank User Control Always returns false
			return false;
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsPrint'/>
		public bool SupportsPrint()
		{
			// Blank User Control Always returns false
			return false;
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsArrangeColumns'/>
		public bool SupportsArrangeColumns()
		{
			// Blank User Control Always returns false
			return false;
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsClearFilter'/>
		public bool SupportsClearFilter()
		{
			// Blank User Control Always returns false
			return false;
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsInsertNewRows'/>
		public bool SupportsInsertNewRows()
		{
			// Blank User Control Always returns false
			return false;
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsImportToExcel'/>
		public bool SupportsImportToExcel()
		{
			// Blank User Control Always returns false
			return false;
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsSelectionPaste'/>
		public bool SupportsSelectionPaste()
		{
			// Blank User Control Always returns false
			return false;
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsLevel'/>
		public bool SupportsLevel()
		{
			// Blank User Control Always returns false
			return false;
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankParentTabControl'/>
		public System.Windows.Forms.TabControl ParentTabControl
		{
			// This control is never hosted with a tab control of its own, so the getter always
			// returns null and any value set is dropped. Callers must handle null.
			get
			{
				return null;
			}
			set
			{
			}
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankParentTabPage'/>
		public System.Windows.Forms.TabPage ParentTabPage
		{
			// Same rule as ParentTabControl: always null, and setting it has no effect.
			get
			{
				return null;
			}
			set
			{
			}
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankClearSort'/>
		public void ClearSort()
		{
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsClearSort'/>
		public bool SupportsClearSort()
		{
			// Like the other Supports* members, false tells the host to leave the matching command
			// disabled while this page is shown.
			return false;
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankCopyUOMTypes'/>
		public void CopyUOMTypes()
		{
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsCopyUOMTypes'/>
		public bool SupportsCopyUOMTypes()
		{
			return false;
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankPrintPreview'/>
		public void PrintPreview()
		{
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankShowPropertyList'/>
		public void ShowPropertyList()
		{
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankShowComponentList'/>
		public void ShowComponentList()
		{
		}

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsResultsFilter'/>
		public bool SupportsResultsFilter()
		{
			// Blank User control always returns false
			return false;
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankLeftColMovement'/>
		public void LeftColMovement()
		{
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankRightColMovement'/>
		public void RightColMovement()
		{
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankPageSetup'/>
		public void PageSetup()
		{
			// This is the one command with real behaviour on the blank page. Page setup goes to a
			// new GridGroupingPrint instance, so it works even with no grid shown.
			Valnoria.LightRidge.PEAdvisor.GridUtilities.GridGroupingPrint g = new Valnoria.LightRidge.PEAdvisor.GridUtilities.GridGroupingPrint();
			g.PageSetUp();
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankUndo'/>
		public void Undo()
		{
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsPageSetup'/>
		public bool SupportsPageSetup()
		{
			// This is the only Supports* member that returns true. It must stay in step with
			// PageSetup above, which is the only action here that does anything.
			return true;
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsUndo'/>
		public bool SupportsUndo()
		{
			// Blank User control always returns false
			return false;
		}
		#endregion
		#region View Members

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankOpenCompositeView'/>
		public void OpenCompositeView()
		{
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankTransposeView'/>
		public void TransposeView()
		{
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankOpenQuery'/>
		public void OpenQuery()
		{
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankOpenView'/>
		public void OpenView()
		{
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsOpenCompositeView'/>
		public bool SupportsOpenCompositeView()
		{
			return false;
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsTransposeView'/>
		public bool SupportsTransposeView()
		{
			return false;
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsOpenQuery'/>
		public bool SupportsOpenQuery()
		{
			return false;
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsOpenView'/>
		public bool SupportsOpenView()
		{
			return false;
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankSupportsCompositeView'/>
		public bool SupportsCompositeView()
		{
			return false;
		}
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/BlankUserControl/BlankPerformDirtyChk'/>
		public bool PerformDirtyChk
		{
			// There is no getter-backed state, and the value is fixed at true, so the host runs
			// its dirty check before leaving this page.
			get
			{
				// Make sure the Dirty-Chk always happens
				return true;
			}
		}
		#endregion
	}
}
