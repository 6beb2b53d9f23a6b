/*
 * Shows a collection of site component property value changes in a grid that can't be edited,
 * added to or removed from, with cell buttons hidden. The constructor that takes a collection
 * binds it as the data source and builds the columns from the collection's ItemType. It then
 * applies the shared look and feel and sets a caption with the record count. The parameterless
 * constructor only builds the layout and binds no data.
 */
using System; 
using System.Drawing;
using System.ComponentModel; 
using System.Windows.Forms; 
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Grouping;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils.HeaderDispatcher; 

namespace Valnoria.LightRidge.PEAdvisor
{
    public class SiteComponentPropertyValueOverrides : System.Windows.Forms.Form
    {
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridSiteComponentPropertyValueOverrides;
        /// <summary>
        /// Fetched from the AppDomain "AppObject" slot, the same way the other forms do.
        /// </summary>
        private BELLATORApp _app = null;
        private BELLATORSiteComponentPropertyValueChanges _objSPVCS = null;
        /// <summary>
        /// Holds a clone of the collection's first element, or null if the clone is not a
        /// BELLATORSiteComponentPropertyValueChange.
        /// </summary>
        private BELLATORSiteComponentPropertyValueChange _objSPVC = null;
       
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public SiteComponentPropertyValueOverrides()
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
            this.gridSiteComponentPropertyValueOverrides = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridSiteComponentPropertyValueOverrides)).BeginInit();
            this.SuspendLayout();
            // 
            // gridSiteComponentPropertyValueOverrides
            // 
            this.gridSiteComponentPropertyValueOverrides.BackColor = System.Drawing.SystemColors.Window;
            this.gridSiteComponentPropertyValueOverrides.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSiteComponentPropertyValueOverrides.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.gridSiteComponentPropertyValueOverrides.Location = new System.Drawing.Point(0, 0);
            this.gridSiteComponentPropertyValueOverrides.Name = "gridSiteComponentPropertyValueOverrides";
            this.gridSiteComponentPropertyValueOverrides.Size = new System.Drawing.Size(470, 164);
            this.gridSiteComponentPropertyValueOverrides.TabIndex = 0;
            this.gridSiteComponentPropertyValueOverrides.TableDescriptor.AllowEdit = false;
            this.gridSiteComponentPropertyValueOverrides.TableDescriptor.AllowNew = false;
            this.gridSiteComponentPropertyValueOverrides.TableDescriptor.AllowRemove = false;
            this.gridSiteComponentPropertyValueOverrides.TableDescriptor.Appearance.AnyCell.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Hide;
            this.gridSiteComponentPropertyValueOverrides.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridSiteComponentPropertyValueOverrides.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridSiteComponentPropertyValueOverrides.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridSiteComponentPropertyValueOverrides.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridSiteComponentPropertyValueOverrides.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridSiteComponentPropertyValueOverrides.VersionInfo = "3.301.0.0";
            // 
            // SiteComponentPropertyValueOverrides
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(470, 164);
            this.Controls.Add(this.gridSiteComponentPropertyValueOverrides);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "SiteComponentPropertyValueOverrides";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SID_PROPVALOVERRIDES";
            this.Load += new System.EventHandler(this.SiteComponentPropertyValueOverrides_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridSiteComponentPropertyValueOverrides)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        public SiteComponentPropertyValueOverrides( BELLATORSiteComponentPropertyValueChanges collectionBase ) 
        {
            InitializeComponent();
            // Null when the "AppObject" slot is unset or holds something other than an BELLATORApp.
            _app = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            _objSPVCS = collectionBase;
            // Reads element 0, so the collection is expected to hold at least one item, and that
            // item is cast to BaseObject before it is cloned.
            _objSPVC = ((BaseObject)collectionBase[0]).Clone() as BELLATORSiteComponentPropertyValueChange;
            
            gridSiteComponentPropertyValueOverrides.DataSource = _objSPVCS;
            // Builds the columns from the collection's declared item type, with null as the third
            // argument.
            SyncGridUtilities.InitializeGridColumns( gridSiteComponentPropertyValueOverrides, _objSPVCS.ItemType, null);
            SyncGridUtilities.InitializeGridLookAndFeel( gridSiteComponentPropertyValueOverrides);
            // The grid fills in "{RecordCount}", so three changes show as "Property Value Changes
            // : 3 Items". This caption is assigned after InitializeGridLookAndFeel runs.
            gridSiteComponentPropertyValueOverrides.TableDescriptor.TopLevelGroupOptions.CaptionText = "Property Value Changes : {RecordCount} Items";
        }

        private void SiteComponentPropertyValueOverrides_Load(object sender, System.EventArgs e)
        {

        }
    }
}
