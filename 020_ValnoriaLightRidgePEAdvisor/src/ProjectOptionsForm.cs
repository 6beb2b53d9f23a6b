/*
 * Runs a dialog for choosing the active project option set. On construction it reads the options
 * file named by the application object stored under "AppObject" in the AppDomain data, and binds
 * the grid to that file's ProjectInfosObj list. Editing any record makes that record the only
 * active entry and stores its position as SelectedIndex. OK writes the whole object back to the
 * same file and then asks the application to reload its options. The AppDomain slot must hold a
 * BELLATORApp before the form is constructed.
 */
using System; 
using System.Drawing;
using System.Collections;
using System.ComponentModel; 
using System.Windows.Forms; 
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.Utils;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.XMLUtils;
using XMLUtils = Valnoria.Utils.XMLUtils;
using Valnoria.LightRidge.ProjectOptions;
using Valnoria.LightRidge.ProjectOptions.ProjectInfo;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
 
namespace Valnoria.LightRidge.PEAdvisor
{
	public class ProjectOptionsForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Panel panel1;

        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridProjectOptions;
        private BELLATORApp _app = null;
        private ArrayList _objProjectOptions = null;
        private System.Windows.Forms.Button cmdOk;
        /// <summary>
        /// This is the deserialized options object. The grid is bound straight to its list, so grid
        /// edits and the active-flag changes both land here, and it stays in memory until OK
        /// serializes it.
        /// </summary>
        private BELLATORProjectOptions _bellatorProjOptions = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ProjectOptionsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Must resolve to an BELLATORApp, because the next line reads its ProjectOptionsFile.
            _app = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            // If the file does not yield a BELLATORProjectOptions, the "as" cast gives null and
            // the next line throws a NullReferenceException.
            _bellatorProjOptions = XMLUtils.SGTXmlSerializer.DeserializeXML(_app.ProjectOptionsFile,typeof(BELLATORProjectOptions)) as BELLATORProjectOptions;

            gridProjectOptions.DataSource = _bellatorProjOptions.ProjectInfosObj;
            gridProjectOptions.Engine.RecordAsDisplayElements = true;

            GridUtilities.SyncGridUtilities.InitializeGridLookAndFeel(gridProjectOptions);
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
   System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( ProjectOptionsForm ) );
   this.cmdOk = new System.Windows.Forms.Button();
   this.panel1 = new System.Windows.Forms.Panel();
   this.gridProjectOptions = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
   this.panel1.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)( this.gridProjectOptions ) ).BeginInit();
   this.SuspendLayout();
   // 
   // cmdOk
   // 
   this.cmdOk.Anchor = ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) );
   this.cmdOk.DialogResult = System.Windows.Forms.DialogResult.OK;
   this.cmdOk.Location = new System.Drawing.Point( 96, 232 );
   this.cmdOk.Name = "cmdOk";
   this.cmdOk.Size = new System.Drawing.Size( 80, 24 );
   this.cmdOk.TabIndex = 3;
   this.cmdOk.Tag = "SID_OK";
   this.cmdOk.Click += new System.EventHandler( this.cmdOk_Click );
   // 
   // panel1
   // 
   this.panel1.Controls.Add( this.gridProjectOptions );
   this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
   this.panel1.Location = new System.Drawing.Point( 0, 0 );
   this.panel1.Name = "panel1";
   this.panel1.Size = new System.Drawing.Size( 310, 224 );
   this.panel1.TabIndex = 0;
   // 
   // gridProjectOptions
   // 
   this.gridProjectOptions.BackColor = System.Drawing.SystemColors.Window;
   this.gridProjectOptions.Dock = System.Windows.Forms.DockStyle.Fill;
   this.gridProjectOptions.Location = new System.Drawing.Point( 0, 0 );
   this.gridProjectOptions.Name = "gridProjectOptions";
   this.gridProjectOptions.Size = new System.Drawing.Size( 310, 224 );
   this.gridProjectOptions.TabIndex = 1;
   this.gridProjectOptions.TableDescriptor.Appearance.AddNewRecordRowHeaderCell.AllowEnter = false;
   this.gridProjectOptions.TableDescriptor.TopLevelGroupOptions.IsExpandedInitialValue = true;
   this.gridProjectOptions.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
   this.gridProjectOptions.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
   this.gridProjectOptions.TableDescriptor.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
   this.gridProjectOptions.TableDescriptor.TopLevelGroupOptions.ShowColumnHeaders = true;
   this.gridProjectOptions.TableDescriptor.TopLevelGroupOptions.ShowFilterBar = true;
   this.gridProjectOptions.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any;
   this.gridProjectOptions.TableOptions.ListBoxSelectionColorOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionColorOptions.None;
   this.gridProjectOptions.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
   this.gridProjectOptions.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.None;
   this.gridProjectOptions.Text = "gridProjectOptions";
   this.gridProjectOptions.ThemesEnabled = false;
   this.gridProjectOptions.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString( "SID_HIST_DATA_PROP_MAPPED" ) + " {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString( "SID_ITEMS" );
   this.gridProjectOptions.TopLevelGroupOptions.IsExpandedInitialValue = true;
   this.gridProjectOptions.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
   this.gridProjectOptions.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
   this.gridProjectOptions.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
   this.gridProjectOptions.TopLevelGroupOptions.ShowColumnHeaders = true;
   this.gridProjectOptions.TopLevelGroupOptions.ShowFilterBar = true;
   this.gridProjectOptions.VersionInfo = "3.301.0.0";
   this.gridProjectOptions.RecordValueChanged += new Syncfusion.Grouping.RecordValueChangedEventHandler( this.gridProjectOptions_RecordValueChanged );
   // 
   // ProjectOptionsForm
   // 
   this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
   this.ClientSize = new System.Drawing.Size( 310, 267 );
   this.Controls.Add( this.panel1 );
   this.Controls.Add( this.cmdOk );
   this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
   this.Icon = ( ( System.Drawing.Icon )( resources.GetObject( "$this.Icon" ) ) );
   this.MaximizeBox = false;
   this.MinimizeBox = false;
   this.Name = "ProjectOptionsForm";
   this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
   this.Tag = "SID_PJCTOPTIONS";
   this.panel1.ResumeLayout( false );
   ((System.ComponentModel.ISupportInitialize)( this.gridProjectOptions ) ).EndInit();
   this.ResumeLayout( false );

		}
		#endregion

        private void cmdOk_Click(object sender, System.EventArgs e)
        {
			// The option set marked active is written back to the project options file first.
			// Returning from this handler lets the button's DialogResult.OK close the dialog.
			XMLUtils.SGTXmlSerializer.SerializeAsXML(_app.ProjectOptionsFile, typeof(BELLATORProjectOptions), _bellatorProjOptions);
			// Runs only after the file has been written, so the reload follows the save.
			_app.ReloadOptions();
        }

        /// <summary>
        /// Fires for a change in any column, not only the Active flag. For example, with entries A,
        /// B and C where B is edited, A raises _cnt to 1, B sets _found, and C is skipped, so
        /// SelectedIndex becomes 1. If no entry matches, _cnt ends equal to the list's count.
        /// </summary>
        private void gridProjectOptions_RecordValueChanged(object sender, Syncfusion.Grouping.RecordValueChangedEventArgs e)
        {
            // Counts entries that come before the one whose OptionFileName matches the edited one,
            // giving the edited entry's position.
            int _cnt = 0;
            bool _found = false;
            ProjectInfo _prj = e.Record.GetData() as ProjectInfo;
            foreach ( ProjectInfo _prjInfo in _bellatorProjOptions.ProjectInfosObj )
            {
                // Clears the flag on every entry, including the edited one, which is set again
                // after the loop so that exactly one entry stays active.
                if (_prjInfo.Active)
                    _prjInfo.Active = false;
                // Entries match on OptionFileName, so if two entries share a name, the first one
                // gives the index.
                if ( _prj.OptionFileName == _prjInfo.OptionFileName )
                    _found = true;
                else if ( !_found )
                    _cnt++;
            }
            _prj.Active = true;
            _bellatorProjOptions.SelectedIndex = _cnt;
        }
    }
}
