/*
 * Shows and edits historian connection settings for two database-backed adapters and for the
 * general historian provider. The constructor reads two DBInfo settings files into two groups of
 * text boxes. Each Connect button writes its group back to the same file, loads an adapter
 * assembly from the startup folder by reflection, initializes it, and stores it in the app
 * object's dictionary of loaded historians, keyed by assembly file name. Every method fetches that
 * app object from AppDomain data under "AppObject", so it is the state they all share. On Load,
 * the upper controls are bound to the connection of the "Valnoria.LightRidge.HistorianConnect.dll"
 * entry, and Save commits every loaded connection that has changed columns. Apart from Save,
 * PageSetup and SupportsPageSetup, the ILRRUIContainer members are empty or return false or null.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using System.Data;
using Valnoria.Database;
using System.Collections.Generic;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.Options.DBOptions;
using Valnoria.LightRidge.HistorianConnect;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
    /// <summary>
    /// Server Information User Control
    /// </summary>
    public class UserControlHistorianConnectionDetails : System.Windows.Forms.UserControl, Valnoria.BusinessObjects.ILRRUIContainer
    {
        
       
        #region ILRRUIContainer Members

       /// <summary>
       /// Empty, so a call through ILRRUIContainer does nothing. It has no override keyword, so it
       /// hides Control.Refresh, and a call through a Control reference still repaints.
       /// </summary>
       public void Refresh()
        {
          
            
        }
        #endregion
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// InitializeComponent must run first because both Initialize methods write into the text
        /// boxes it creates. The BravoTix load runs after GetControlText, so the label6 text set by
        /// the combo handler replaces whatever text the localization step gave it.
        /// </summary>
        public UserControlHistorianConnectionDetails()
        {
            
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Used to initialize the component in the local language.
            InternationalizationUtils.GetControlText(this, null);
            // Both loads replace the field defaults with the deserialized DBInfo. A field becomes
            // null when the result is not a DBInfo, and the connect methods then create a fresh
            // one.
            InitializeSquareDInfo();
            InitializeWestingDBInfo();
        }

        /// <summary>
        /// Copies SquareDConfig.xml into the SquareD group. When the file yields no DBInfo, the
        /// boxes keep their designer defaults, which are empty.
        /// </summary>
        private void InitializeSquareDInfo()
        {
            // The 'as' cast turns any non-DBInfo result into null rather than throwing.
            _squareDBoptions = Valnoria.Utils.XMLUtils.SGTXmlSerializer.DeserializeXML("SquareDConfig.xml", typeof(Valnoria.LightRidge.Options.DBOptions.DBInfo)) as Valnoria.LightRidge.Options.DBOptions.DBInfo;

            if( _squareDBoptions != null )
            {
                txtSquareDBName.Text = _squareDBoptions.DatabaseName;
                txtSquareDServer.Text = _squareDBoptions.ServerName;
                // The type box is read-only and neither connect method reads it back, so
                // DatabaseType keeps whatever value it had when the settings were loaded or
                // created.
                txtSquareDDbType.Text = _squareDBoptions.DatabaseType.ToString();
                // The port is shown as formatted text and parsed back with TryParse on connect.
                txtSquareDPortNumber.Text = _squareDBoptions.PortNumber.ToString();
                txtSquareDUserName.Text = _squareDBoptions.DatabaseUser;
                txtSquareDdbPassword.Text = _squareDBoptions.DatabasePWD;
                // txtInterval carries DatabaseFilePath, and InitalizeSquareDBConnection writes it
                // back to the same property, so the value survives a round trip.
                txtInterval.Text = _squareDBoptions.DatabaseFilePath;
            }
        }
        /// <summary>
        /// The BravoTix counterpart of the SquareD load. It reads BravoTixConfig.xml, has no file
        /// path field, and also picks the historian mode.
        /// </summary>
        private void InitializeWestingDBInfo()
        {
            _wstngDBoptions = Valnoria.Utils.XMLUtils.SGTXmlSerializer.DeserializeXML("BravoTixConfig.xml", typeof(Valnoria.LightRidge.Options.DBOptions.DBInfo)) as Valnoria.LightRidge.Options.DBOptions.DBInfo;

            if (_wstngDBoptions != null)
            {
                txtBravoTixDBName.Text = _wstngDBoptions.DatabaseName;
                txtBravotixServer.Text = _wstngDBoptions.ServerName;
                txtBravoTixDbType.Text = _wstngDBoptions.DatabaseType.ToString();
                txtBravoTixPortNumber.Text = _wstngDBoptions.PortNumber.ToString();
                txtBravotixUserName.Text = _wstngDBoptions.DatabaseUser;
                txtBravotixdbPassword.Text = _wstngDBoptions.DatabasePWD;
                // Index 1 is "Online" in the combo's item list. Setting it fires
                // cmbHistorianOption_SelectedIndexChanged, which stores the type on the app object
                // and switches the panel to the DSN-only layout. This runs only when
                // BravoTixConfig.xml loads; otherwise nothing is selected.
                cmbHistorianOption.SelectedIndex =1;
                // A missing "AppObject" entry gives null here, and the next line then throws from
                // the constructor.
                BELLATORApp bellatorObj = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
                // Repeats the value the SelectedIndexChanged handler has just stored, so both
                // paths leave "Online" on the app object.
                bellatorObj.BravotixHistorianType = cmbHistorianOption.SelectedItem.ToString();
            }
        }
        /// <summary>
        /// Copies the SquareD boxes into _squareDBoptions and saves them to SquareDConfig.xml. It
        /// then loads tag source "2"'s assembly, or reloads it after the user confirms a reset. It
        /// returns true only when the new adapter reports Initialized. Declining the reset returns
        /// true without touching the existing adapter, so the click handler reports success.
        /// </summary>
        private bool InitalizeSquareDBConnection()
        {
            bool success = false;
                // Recreates the settings when the load left the field null, so the assignments
                // below have an object to fill.
                if (_squareDBoptions == null)
                    _squareDBoptions = new DBInfo();
                _squareDBoptions.DatabaseName = txtSquareDBName.Text;
                _squareDBoptions.ServerName = txtSquareDServer.Text;
                // TryParse leaves port at 0 on bad input. For example, "abc" gives 0 and "5000"
                // gives 5000.
                int port = 0;
                int.TryParse(txtSquareDPortNumber.Text, out port);
                _squareDBoptions.PortNumber = port;
                _squareDBoptions.DatabaseUser = txtSquareDUserName.Text;
                _squareDBoptions.DatabasePWD = txtSquareDdbPassword.Text;
                _squareDBoptions.DatabaseFilePath = txtInterval.Text ;

                // The file is written before any connection attempt, so the entered values persist
                // even when the adapter later fails to initialize.
                Valnoria.Utils.XMLUtils.SGTXmlSerializer.SerializeAsXML("SquareDConfig.xml", typeof(Valnoria.LightRidge.Options.DBOptions.DBInfo), _squareDBoptions, false);
                
                // The dictionary is the app object's own instance, so adding or replacing entries
                // here is visible to Save and to the radio button handlers.
                BELLATORApp bellatorObj = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
                Dictionary<string, IHistorian> loadedAssemblies = bellatorObj.LoadedOnLineHistorianAssemblies;
                // The source's AssemblyName serves both as the file name under the startup folder
                // and as the dictionary key.
                BELLATORHistTagSourceInfo sourceInfo = BELLATORModel.ChildModel.TagSourceInfos.GetSourceInfoByID("2");
                if (loadedAssemblies.ContainsKey(sourceInfo.AssemblyName))
                {
                    // The question is asked only when an adapter is already stored under this
                    // assembly name.
                    DialogResult result = MessageBox.Show(this, "Do You wish to Reset Previous Connection", "Connection Already Exists", MessageBoxButtons.YesNo);
                    if (!(DialogResult.Yes == result))
                    {
                        return true;
                    }
                    // LoadFrom on a path that is already loaded returns the same assembly, so a
                    // reset creates a new adapter instance from it rather than reloading the code.
                    System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom( Application.StartupPath + "\\" + sourceInfo.AssemblyName);

                    // The reset path creates the fixed type name
                    // "Valnoria.LightRidge.SquareDAdapter", while the first-load path below uses
                    // sourceInfo.TypeName. If the type is not found, GetType returns null,
                    // CreateInstance throws, and the click handler shows the failure message.
                    IHistorian historian = (IHistorian)Activator.CreateInstance
                                                                       (assembly.GetType
                                                                        ("Valnoria.LightRidge.SquareDAdapter"));
                    // The entry is replaced only when the new instance reports itself initialized;
                    // otherwise the previous one stays.
                    historian.Initialize(bellatorObj.AppPath, bellatorObj.DBManagerObj);
                    if (historian.Initialized == true)
                    {
                        loadedAssemblies[sourceInfo.AssemblyName] = historian;
                        success = true;
                    }
                }
                else
                {
                    // First load for this source. The dictionary changes only if Initialize
                    // succeeds; otherwise the method returns false and no entry is left behind.
                    System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom( Application.StartupPath + "\\" + sourceInfo.AssemblyName);

                    IHistorian historian = (IHistorian)Activator.CreateInstance
                                                                   (assembly.GetType
                                                                    (sourceInfo.TypeName));
                    historian.Initialize(bellatorObj.AppPath, bellatorObj.DBManagerObj);
                    if (historian.Initialized == true)
                    {
                        success = true;
                        // Add cannot meet a duplicate key here because this branch runs only when
                        // ContainsKey was false.
                        loadedAssemblies.Add(sourceInfo.AssemblyName, historian);                       
                    }
                }

                return success;
        }

        /// <summary>
        /// This is the Bravotix counterpart for tag source "1". The adapter type depends on the
        /// Historical/Online choice rather than on the source's TypeName.
        /// </summary>
        private bool InitalizeBravoTixConnection()
        {
            // Follows the same save, load and initialize flow as the SquareD method, without the
            // file path field.
            bool success = false;
            if (_wstngDBoptions == null)
                _wstngDBoptions = new DBInfo();
            _wstngDBoptions.DatabaseName = txtBravoTixDBName.Text;
            _wstngDBoptions.ServerName = txtBravotixServer.Text;
            int port = 0;
            int.TryParse(txtBravoTixPortNumber.Text, out port);
            _wstngDBoptions.PortNumber = port;
            _wstngDBoptions.DatabaseUser = txtBravotixUserName.Text;
            _wstngDBoptions.DatabasePWD = txtBravotixdbPassword.Text;

            Valnoria.Utils.XMLUtils.SGTXmlSerializer.SerializeAsXML("BravoTixConfig.xml", typeof(Valnoria.LightRidge.Options.DBOptions.DBInfo), _wstngDBoptions, false);
            
            BELLATORApp bellatorObj = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            // SelectedItem is null when no mode has been picked, for example when
            // BravoTixConfig.xml did not load. ToString then throws, and the click handler reports
            // the failure.
            bellatorObj.BravotixHistorianType = cmbHistorianOption.SelectedItem.ToString();
            Dictionary<string, IHistorian> loadedAssemblies = bellatorObj.LoadedOnLineHistorianAssemblies;
            // Stays empty when the assembly name differs from the expected file or the mode is
            // neither "Historical" nor "Online". Then no adapter type resolves, and the attempt
            // ends in an exception that the click handler reports as a failed connection.
            string assemblyType = "";
            // Tag source "1" supplies the assembly file name and dictionary key, but its TypeName
            // is not used.
            BELLATORHistTagSourceInfo sourceInfo = BELLATORModel.ChildModel.TagSourceInfos.GetSourceInfoByID("1");
            if (loadedAssemblies.ContainsKey(sourceInfo.AssemblyName))
            {
                DialogResult result = MessageBox.Show(this, "Do You wish to Reset Previous Connection", "Connection Already Exists", MessageBoxButtons.YesNo);
                if (!(DialogResult.Yes == result))
                {
                    // Unlike the SquareD method, declining returns false, so the caller also shows
                    // the failure message after this notice.
                    MessageBox.Show(this, "Your Previous connection settings will be Retained \n Incase you wish to apply current settings, please click on connect again");
                    return false;
                }

                // The mode chooses between two adapter types inside the same assembly:
                // "Historical" maps to BravoTixAdapter and "Online" maps to OnlineBravoTixAdapter.
                if (sourceInfo.AssemblyName == "Valnoria.LightRidge.BravoTixAdapter.dll")
                {
                    if (bellatorObj.BravotixHistorianType == "Historical")
                    {
                        assemblyType = "Valnoria.LightRidge.BravoTixAdapter";
                    }
                    else if (bellatorObj.BravotixHistorianType == "Online")
                    {
                        assemblyType = "Valnoria.LightRidge.OnlineBravoTixAdapter";
                    }
                }
                System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom(Application.StartupPath + "\\" + sourceInfo.AssemblyName);

                IHistorian historian = (IHistorian)Activator.CreateInstance
                                                                   (assembly.GetType
                                                                    (assemblyType));
                historian.Initialize(bellatorObj.AppPath, bellatorObj.DBManagerObj);
                if (historian.Initialized == true)
                {
                    // The new adapter replaces the stored one only when it reports Initialized;
                    // otherwise the previous adapter stays and the method returns false.
                    loadedAssemblies[sourceInfo.AssemblyName] = historian;                   
                    success = true;
                }
            }
            else
            {
                // First load for this source. The type is mapped the same way as in the reset
                // branch above.
                if (sourceInfo.AssemblyName == "Valnoria.LightRidge.BravoTixAdapter.dll")
                {
                    if (bellatorObj.BravotixHistorianType == "Historical")
                    {
                        assemblyType = "Valnoria.LightRidge.BravoTixAdapter";
                    }
                    else if (bellatorObj.BravotixHistorianType == "Online")
                    {
                        assemblyType = "Valnoria.LightRidge.OnlineBravoTixAdapter";
                    }
                }
                System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom(Application.StartupPath + "\\" + sourceInfo.AssemblyName);

                IHistorian historian = (IHistorian)Activator.CreateInstance
                                                               (assembly.GetType
                                                                (assemblyType));
                historian.Initialize(bellatorObj.AppPath, bellatorObj.DBManagerObj);
                if (historian.Initialized == true)
                {
                    success = true;
                     // Add cannot meet a duplicate key here because this branch runs only when
                     // ContainsKey was false.
                     loadedAssemblies.Add(sourceInfo.AssemblyName, historian);  
                }
            }

            return success;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here, and it is null in this control.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// The constructor overwrites this default with the deserialized settings, which may be
        /// null.
        /// </summary>
        Valnoria.LightRidge.Options.DBOptions.DBInfo _squareDBoptions = new DBInfo();
        /// <summary>
        /// Like _squareDBoptions, this default is overwritten in the constructor, and it is also
        /// recreated on connect when null.
        /// </summary>
        Valnoria.LightRidge.Options.DBOptions.DBInfo _wstngDBoptions = new DBInfo();
        private TextBox txtServiceName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtHistProviderName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rbRemoteProvider;
        private System.Windows.Forms.ComboBox cmbHistType;
        private System.Windows.Forms.Label lblHistorianType;
        private System.Windows.Forms.RadioButton rbProviderLocal;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbProtocol;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox chkUseSimulator;
        private System.Windows.Forms.GroupBox grpSquareDConnectionInfo;
        private System.Windows.Forms.Label lblSquareDDBPassword;
        private System.Windows.Forms.Label lblSquareDDBUserName;
        private System.Windows.Forms.Label lblSquareDPortNumber;
        private System.Windows.Forms.Label lblSquareDDatabaseType;
        private System.Windows.Forms.Label lblSquareDServerName;
        private System.Windows.Forms.Label lblSquareDDBName;
        private System.Windows.Forms.Button btnConnectSquareD;
        private System.Windows.Forms.TextBox txtSquareDdbPassword;
        private System.Windows.Forms.TextBox txtSquareDUserName;
        private System.Windows.Forms.TextBox txtSquareDPortNumber;
        private System.Windows.Forms.TextBox txtSquareDDbType;
        private System.Windows.Forms.TextBox txtSquareDServer;
        private System.Windows.Forms.TextBox txtSquareDBName;
        private System.Windows.Forms.GroupBox grpWestingConnectInfo;
        private System.Windows.Forms.Button btnWstngConnect;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtBravoTixDBName;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtBravotixServer;
        private System.Windows.Forms.TextBox txtBravoTixDbType;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtBravoTixPortNumber;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtBravotixdbPassword;
        private System.Windows.Forms.TextBox txtBravotixUserName;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        /// <summary>
        /// Holds the SquareD DatabaseFilePath in both directions, on load and on connect.
        /// </summary>
        private System.Windows.Forms.TextBox txtInterval;
        private System.Windows.Forms.Label lblInterval;
        /// <summary>
        /// Items are "Historical" at index 0 and "Online" at index 1. Its handler stores the
        /// selection on the app object and rearranges the BravoTix fields.
        /// </summary>
        private ComboBox cmbHistorianOption;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtServiceName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtHistProviderName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.rbRemoteProvider = new System.Windows.Forms.RadioButton();
            this.cmbHistType = new System.Windows.Forms.ComboBox();
            this.lblHistorianType = new System.Windows.Forms.Label();
            this.rbProviderLocal = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbProtocol = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.chkUseSimulator = new System.Windows.Forms.CheckBox();
            this.grpSquareDConnectionInfo = new System.Windows.Forms.GroupBox();
            this.lblInterval = new System.Windows.Forms.Label();
            this.txtInterval = new System.Windows.Forms.TextBox();
            this.btnConnectSquareD = new System.Windows.Forms.Button();
            this.txtSquareDdbPassword = new System.Windows.Forms.TextBox();
            this.txtSquareDUserName = new System.Windows.Forms.TextBox();
            this.txtSquareDPortNumber = new System.Windows.Forms.TextBox();
            this.txtSquareDDbType = new System.Windows.Forms.TextBox();
            this.txtSquareDServer = new System.Windows.Forms.TextBox();
            this.txtSquareDBName = new System.Windows.Forms.TextBox();
            this.lblSquareDDBPassword = new System.Windows.Forms.Label();
            this.lblSquareDDBUserName = new System.Windows.Forms.Label();
            this.lblSquareDPortNumber = new System.Windows.Forms.Label();
            this.lblSquareDDatabaseType = new System.Windows.Forms.Label();
            this.lblSquareDServerName = new System.Windows.Forms.Label();
            this.lblSquareDDBName = new System.Windows.Forms.Label();
            this.grpWestingConnectInfo = new System.Windows.Forms.GroupBox();
            this.cmbHistorianOption = new System.Windows.Forms.ComboBox();
            this.txtBravotixdbPassword = new System.Windows.Forms.TextBox();
            this.txtBravotixUserName = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.txtBravoTixPortNumber = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtBravoTixDbType = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtBravotixServer = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtBravoTixDBName = new System.Windows.Forms.TextBox();
            this.btnWstngConnect = new System.Windows.Forms.Button();
            this.grpSquareDConnectionInfo.SuspendLayout();
            this.grpWestingConnectInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtServiceName
            // 
            this.txtServiceName.Location = new System.Drawing.Point(384, 205);
            this.txtServiceName.Name = "txtServiceName";
            this.txtServiceName.Size = new System.Drawing.Size(224, 20);
            this.txtServiceName.TabIndex = 13;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(256, 207);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 16);
            this.label4.TabIndex = 12;
            this.label4.Tag = "SID_SERVICE_NAME";
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(144, 203);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(80, 20);
            this.txtPort.TabIndex = 11;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 205);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 16);
            this.label3.TabIndex = 10;
            this.label3.Tag = "SID_PORT";
            // 
            // txtHistProviderName
            // 
            this.txtHistProviderName.Location = new System.Drawing.Point(384, 168);
            this.txtHistProviderName.Name = "txtHistProviderName";
            this.txtHistProviderName.Size = new System.Drawing.Size(224, 20);
            this.txtHistProviderName.TabIndex = 9;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(256, 170);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 16);
            this.label2.TabIndex = 8;
            this.label2.Tag = "SID_SERV_NAME";
            // 
            // rbRemoteProvider
            // 
            this.rbRemoteProvider.Location = new System.Drawing.Point(16, 128);
            this.rbRemoteProvider.Name = "rbRemoteProvider";
            this.rbRemoteProvider.Size = new System.Drawing.Size(256, 24);
            this.rbRemoteProvider.TabIndex = 5;
            this.rbRemoteProvider.Tag = "SID_REMOTE_PROVIDER";
            this.rbRemoteProvider.MouseEnter += new System.EventHandler(this.rbRemoteProvider_MouseEnter);
            this.rbRemoteProvider.CheckedChanged += new System.EventHandler(this.rbRemoteProvider_CheckedChanged);
            this.rbRemoteProvider.MouseHover += new System.EventHandler(this.rbRemoteProvider_MouseHover);
            // 
            // cmbHistType
            // 
            this.cmbHistType.Items.AddRange(new object[] {
            "PI"});
            this.cmbHistType.Location = new System.Drawing.Point(184, 52);
            this.cmbHistType.Name = "cmbHistType";
            this.cmbHistType.Size = new System.Drawing.Size(121, 21);
            this.cmbHistType.TabIndex = 3;
            // 
            // lblHistorianType
            // 
            this.lblHistorianType.Location = new System.Drawing.Point(16, 54);
            this.lblHistorianType.Name = "lblHistorianType";
            this.lblHistorianType.Size = new System.Drawing.Size(168, 16);
            this.lblHistorianType.TabIndex = 2;
            this.lblHistorianType.Tag = "SID_HISTORIAN_TYPE";
            this.lblHistorianType.Click += new System.EventHandler(this.lblHistorianType_Click);
            // 
            // rbProviderLocal
            // 
            this.rbProviderLocal.Checked = true;
            this.rbProviderLocal.Location = new System.Drawing.Point(16, 96);
            this.rbProviderLocal.Name = "rbProviderLocal";
            this.rbProviderLocal.Size = new System.Drawing.Size(256, 24);
            this.rbProviderLocal.TabIndex = 4;
            this.rbProviderLocal.TabStop = true;
            this.rbProviderLocal.Tag = "SID_LOCAL_PROVIDER";
            this.rbProviderLocal.CheckedChanged += new System.EventHandler(this.rbProviderLocal_CheckedChanged);
            this.rbProviderLocal.MouseHover += new System.EventHandler(this.rbProviderLocal_MouseHover);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(328, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(280, 23);
            this.label1.TabIndex = 25;
            this.label1.Tag = "SID_PLEASE_SELECT_HIST_TYPE";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // cmbProtocol
            // 
            this.cmbProtocol.Items.AddRange(new object[] {
            "http",
            "tcp"});
            this.cmbProtocol.Location = new System.Drawing.Point(144, 166);
            this.cmbProtocol.Name = "cmbProtocol";
            this.cmbProtocol.Size = new System.Drawing.Size(72, 21);
            this.cmbProtocol.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 168);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 16);
            this.label5.TabIndex = 6;
            this.label5.Tag = "SID_PROTOCOL";
            // 
            // chkUseSimulator
            // 
            this.chkUseSimulator.Location = new System.Drawing.Point(16, 16);
            this.chkUseSimulator.Name = "chkUseSimulator";
            this.chkUseSimulator.Size = new System.Drawing.Size(320, 24);
            this.chkUseSimulator.TabIndex = 1;
            this.chkUseSimulator.Tag = "SID_USES_SIMULATOR";
            this.chkUseSimulator.CheckedChanged += new System.EventHandler(this.chkUseSimulator_CheckedChanged);
            this.chkUseSimulator.MouseHover += new System.EventHandler(this.chkUseSimulator_MouseHover);
            // 
            // grpSquareDConnectionInfo
            // 
            this.grpSquareDConnectionInfo.Controls.Add(this.lblInterval);
            this.grpSquareDConnectionInfo.Controls.Add(this.txtInterval);
            this.grpSquareDConnectionInfo.Controls.Add(this.btnConnectSquareD);
            this.grpSquareDConnectionInfo.Controls.Add(this.txtSquareDdbPassword);
            this.grpSquareDConnectionInfo.Controls.Add(this.txtSquareDUserName);
            this.grpSquareDConnectionInfo.Controls.Add(this.txtSquareDPortNumber);
            this.grpSquareDConnectionInfo.Controls.Add(this.txtSquareDDbType);
            this.grpSquareDConnectionInfo.Controls.Add(this.txtSquareDServer);
            this.grpSquareDConnectionInfo.Controls.Add(this.txtSquareDBName);
            this.grpSquareDConnectionInfo.Controls.Add(this.lblSquareDDBPassword);
            this.grpSquareDConnectionInfo.Controls.Add(this.lblSquareDDBUserName);
            this.grpSquareDConnectionInfo.Controls.Add(this.lblSquareDPortNumber);
            this.grpSquareDConnectionInfo.Controls.Add(this.lblSquareDDatabaseType);
            this.grpSquareDConnectionInfo.Controls.Add(this.lblSquareDServerName);
            this.grpSquareDConnectionInfo.Controls.Add(this.lblSquareDDBName);
            this.grpSquareDConnectionInfo.Location = new System.Drawing.Point(3, 252);
            this.grpSquareDConnectionInfo.Name = "grpSquareDConnectionInfo";
            this.grpSquareDConnectionInfo.Size = new System.Drawing.Size(650, 124);
            this.grpSquareDConnectionInfo.TabIndex = 26;
            this.grpSquareDConnectionInfo.TabStop = false;
            this.grpSquareDConnectionInfo.Tag = "SID_SQUARED_INFO";
            // 
            // lblInterval
            // 
            this.lblInterval.AutoSize = true;
            this.lblInterval.Location = new System.Drawing.Point(368, 74);
            this.lblInterval.Name = "lblInterval";
            this.lblInterval.Size = new System.Drawing.Size(0, 13);
            this.lblInterval.TabIndex = 15;
            this.lblInterval.Tag = "SID_INTERAL_MINS";
            // 
            // txtInterval
            // 
            this.txtInterval.Location = new System.Drawing.Point(365, 94);
            this.txtInterval.Name = "txtInterval";
            this.txtInterval.Size = new System.Drawing.Size(100, 20);
            this.txtInterval.TabIndex = 14;
            // 
            // btnConnectSquareD
            // 
            this.btnConnectSquareD.Location = new System.Drawing.Point(530, 95);
            this.btnConnectSquareD.Name = "btnConnectSquareD";
            this.btnConnectSquareD.Size = new System.Drawing.Size(75, 23);
            this.btnConnectSquareD.TabIndex = 12;
            this.btnConnectSquareD.Tag = "SID_CONNECT";
            this.btnConnectSquareD.UseVisualStyleBackColor = true;
            this.btnConnectSquareD.Click += new System.EventHandler(this.btnConnectSquareD_Click);
            // 
            // txtSquareDdbPassword
            // 
            this.txtSquareDdbPassword.Location = new System.Drawing.Point(186, 95);
            this.txtSquareDdbPassword.Name = "txtSquareDdbPassword";
            this.txtSquareDdbPassword.Size = new System.Drawing.Size(100, 20);
            this.txtSquareDdbPassword.TabIndex = 11;
            // 
            // txtSquareDUserName
            // 
            this.txtSquareDUserName.Location = new System.Drawing.Point(16, 95);
            this.txtSquareDUserName.Name = "txtSquareDUserName";
            this.txtSquareDUserName.Size = new System.Drawing.Size(100, 20);
            this.txtSquareDUserName.TabIndex = 10;
            // 
            // txtSquareDPortNumber
            // 
            this.txtSquareDPortNumber.Location = new System.Drawing.Point(504, 46);
            this.txtSquareDPortNumber.Name = "txtSquareDPortNumber";
            this.txtSquareDPortNumber.Size = new System.Drawing.Size(100, 20);
            this.txtSquareDPortNumber.TabIndex = 9;
            // 
            // txtSquareDDbType
            // 
            this.txtSquareDDbType.Location = new System.Drawing.Point(365, 46);
            this.txtSquareDDbType.Name = "txtSquareDDbType";
            this.txtSquareDDbType.ReadOnly = true;
            this.txtSquareDDbType.Size = new System.Drawing.Size(100, 20);
            this.txtSquareDDbType.TabIndex = 8;
            // 
            // txtSquareDServer
            // 
            this.txtSquareDServer.Location = new System.Drawing.Point(186, 46);
            this.txtSquareDServer.Name = "txtSquareDServer";
            this.txtSquareDServer.Size = new System.Drawing.Size(137, 20);
            this.txtSquareDServer.TabIndex = 7;
            // 
            // txtSquareDBName
            // 
            this.txtSquareDBName.Location = new System.Drawing.Point(16, 46);
            this.txtSquareDBName.Name = "txtSquareDBName";
            this.txtSquareDBName.Size = new System.Drawing.Size(134, 20);
            this.txtSquareDBName.TabIndex = 6;
            // 
            // lblSquareDDBPassword
            // 
            this.lblSquareDDBPassword.AutoSize = true;
            this.lblSquareDDBPassword.Location = new System.Drawing.Point(186, 74);
            this.lblSquareDDBPassword.Name = "lblSquareDDBPassword";
            this.lblSquareDDBPassword.Size = new System.Drawing.Size(0, 13);
            this.lblSquareDDBPassword.TabIndex = 5;
            this.lblSquareDDBPassword.Tag = "SID_DB_PASSWORD";
            // 
            // lblSquareDDBUserName
            // 
            this.lblSquareDDBUserName.AutoSize = true;
            this.lblSquareDDBUserName.Location = new System.Drawing.Point(16, 74);
            this.lblSquareDDBUserName.Name = "lblSquareDDBUserName";
            this.lblSquareDDBUserName.Size = new System.Drawing.Size(0, 13);
            this.lblSquareDDBUserName.TabIndex = 4;
            this.lblSquareDDBUserName.Tag = "SID_DB_USER_NAME";
            // 
            // lblSquareDPortNumber
            // 
            this.lblSquareDPortNumber.AutoSize = true;
            this.lblSquareDPortNumber.Location = new System.Drawing.Point(504, 25);
            this.lblSquareDPortNumber.Name = "lblSquareDPortNumber";
            this.lblSquareDPortNumber.Size = new System.Drawing.Size(0, 13);
            this.lblSquareDPortNumber.TabIndex = 3;
            this.lblSquareDPortNumber.Tag = "SID_PORTNO";
            // 
            // lblSquareDDatabaseType
            // 
            this.lblSquareDDatabaseType.AutoSize = true;
            this.lblSquareDDatabaseType.Location = new System.Drawing.Point(365, 25);
            this.lblSquareDDatabaseType.Name = "lblSquareDDatabaseType";
            this.lblSquareDDatabaseType.Size = new System.Drawing.Size(0, 13);
            this.lblSquareDDatabaseType.TabIndex = 2;
            this.lblSquareDDatabaseType.Tag = "SID_DBTYPE";
            // 
            // lblSquareDServerName
            // 
            this.lblSquareDServerName.AutoSize = true;
            this.lblSquareDServerName.Location = new System.Drawing.Point(186, 25);
            this.lblSquareDServerName.Name = "lblSquareDServerName";
            this.lblSquareDServerName.Size = new System.Drawing.Size(0, 13);
            this.lblSquareDServerName.TabIndex = 1;
            this.lblSquareDServerName.Tag = "SID_SERVERNAME";
            // 
            // lblSquareDDBName
            // 
            this.lblSquareDDBName.AutoSize = true;
            this.lblSquareDDBName.Location = new System.Drawing.Point(16, 25);
            this.lblSquareDDBName.Name = "lblSquareDDBName";
            this.lblSquareDDBName.Size = new System.Drawing.Size(0, 13);
            this.lblSquareDDBName.TabIndex = 0;
            this.lblSquareDDBName.Tag = "SID_DBENAME";
            // 
            // grpWestingConnectInfo
            // 
            this.grpWestingConnectInfo.Controls.Add(this.cmbHistorianOption);
            this.grpWestingConnectInfo.Controls.Add(this.txtBravotixdbPassword);
            this.grpWestingConnectInfo.Controls.Add(this.txtBravotixUserName);
            this.grpWestingConnectInfo.Controls.Add(this.label10);
            this.grpWestingConnectInfo.Controls.Add(this.label11);
            this.grpWestingConnectInfo.Controls.Add(this.txtBravoTixPortNumber);
            this.grpWestingConnectInfo.Controls.Add(this.label9);
            this.grpWestingConnectInfo.Controls.Add(this.txtBravoTixDbType);
            this.grpWestingConnectInfo.Controls.Add(this.label8);
            this.grpWestingConnectInfo.Controls.Add(this.label7);
            this.grpWestingConnectInfo.Controls.Add(this.txtBravotixServer);
            this.grpWestingConnectInfo.Controls.Add(this.label6);
            this.grpWestingConnectInfo.Controls.Add(this.txtBravoTixDBName);
            this.grpWestingConnectInfo.Controls.Add(this.btnWstngConnect);
            this.grpWestingConnectInfo.Location = new System.Drawing.Point(3, 398);
            this.grpWestingConnectInfo.Name = "grpWestingConnectInfo";
            this.grpWestingConnectInfo.Size = new System.Drawing.Size(650, 149);
            this.grpWestingConnectInfo.TabIndex = 27;
            this.grpWestingConnectInfo.TabStop = false;
            this.grpWestingConnectInfo.Tag = "SID_WEASTING_HOUSE_INFO";
            this.grpWestingConnectInfo.Enter += new System.EventHandler(this.grpWestingConnectInfo_Enter);
            // 
            // cmbHistorianOption
            // 
            this.cmbHistorianOption.FormattingEnabled = true;
            this.cmbHistorianOption.Items.AddRange(new object[] {
            "Historical",
            "Online"});
            this.cmbHistorianOption.Location = new System.Drawing.Point(16, 19);
            this.cmbHistorianOption.Name = "cmbHistorianOption";
            this.cmbHistorianOption.Size = new System.Drawing.Size(121, 21);
            this.cmbHistorianOption.TabIndex = 19;
            this.cmbHistorianOption.SelectedIndexChanged += new System.EventHandler(this.cmbHistorianOption_SelectedIndexChanged);
            // 
            // txtBravotixdbPassword
            // 
            this.txtBravotixdbPassword.Location = new System.Drawing.Point(186, 120);
            this.txtBravotixdbPassword.Name = "txtBravotixdbPassword";
            this.txtBravotixdbPassword.Size = new System.Drawing.Size(100, 20);
            this.txtBravotixdbPassword.TabIndex = 18;
            // 
            // txtBravotixUserName
            // 
            this.txtBravotixUserName.Location = new System.Drawing.Point(16, 120);
            this.txtBravotixUserName.Name = "txtBravotixUserName";
            this.txtBravotixUserName.Size = new System.Drawing.Size(100, 20);
            this.txtBravotixUserName.TabIndex = 17;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(186, 99);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(0, 13);
            this.label10.TabIndex = 16;
            this.label10.Tag = "SID_DB_PASSWORD";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(16, 99);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(0, 13);
            this.label11.TabIndex = 15;
            this.label11.Tag = "SID_DB_USER_NAME";
            // 
            // txtBravoTixPortNumber
            // 
            this.txtBravoTixPortNumber.Location = new System.Drawing.Point(504, 69);
            this.txtBravoTixPortNumber.Name = "txtBravoTixPortNumber";
            this.txtBravoTixPortNumber.Size = new System.Drawing.Size(100, 20);
            this.txtBravoTixPortNumber.TabIndex = 14;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(504, 48);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(0, 13);
            this.label9.TabIndex = 13;
            this.label9.Tag = "SID_PORTNO";
            // 
            // txtBravoTixDbType
            // 
            this.txtBravoTixDbType.Location = new System.Drawing.Point(365, 69);
            this.txtBravoTixDbType.Name = "txtBravoTixDbType";
            this.txtBravoTixDbType.ReadOnly = true;
            this.txtBravoTixDbType.Size = new System.Drawing.Size(100, 20);
            this.txtBravoTixDbType.TabIndex = 12;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(365, 48);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(0, 13);
            this.label8.TabIndex = 11;
            this.label8.Tag = "SID_DBTYPE";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(186, 48);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(0, 13);
            this.label7.TabIndex = 10;
            this.label7.Tag = "SID_SERVERNAME";
            // 
            // txtBravotixServer
            // 
            this.txtBravotixServer.Location = new System.Drawing.Point(186, 69);
            this.txtBravotixServer.Name = "txtBravotixServer";
            this.txtBravotixServer.Size = new System.Drawing.Size(137, 20);
            this.txtBravotixServer.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(0, 13);
            this.label6.TabIndex = 8;
            this.label6.Tag = "SID_DBENAME";
            // 
            // txtBravoTixDBName
            // 
            this.txtBravoTixDBName.Location = new System.Drawing.Point(16, 69);
            this.txtBravoTixDBName.Name = "txtBravoTixDBName";
            this.txtBravoTixDBName.Size = new System.Drawing.Size(100, 20);
            this.txtBravoTixDBName.TabIndex = 7;
            // 
            // btnWstngConnect
            // 
            this.btnWstngConnect.Location = new System.Drawing.Point(520, 117);
            this.btnWstngConnect.Name = "btnWstngConnect";
            this.btnWstngConnect.Size = new System.Drawing.Size(75, 23);
            this.btnWstngConnect.TabIndex = 6;
            this.btnWstngConnect.Tag = "SID_CONNECT";
            this.btnWstngConnect.UseVisualStyleBackColor = true;
            this.btnWstngConnect.Click += new System.EventHandler(this.btnWstngConnect_Click);
            // 
            // UserControlHistorianConnectionDetails
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.grpWestingConnectInfo);
            this.Controls.Add(this.grpSquareDConnectionInfo);
            this.Controls.Add(this.chkUseSimulator);
            this.Controls.Add(this.cmbProtocol);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtServiceName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtPort);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtHistProviderName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.rbRemoteProvider);
            this.Controls.Add(this.cmbHistType);
            this.Controls.Add(this.lblHistorianType);
            this.Controls.Add(this.rbProviderLocal);
            this.Name = "UserControlHistorianConnectionDetails";
            this.Size = new System.Drawing.Size(656, 587);
            this.Load += new System.EventHandler(this.UserControlHistorianConnectionDetails_Load);
            this.grpSquareDConnectionInfo.ResumeLayout(false);
            this.grpSquareDConnectionInfo.PerformLayout();
            this.grpWestingConnectInfo.ResumeLayout(false);
            this.grpWestingConnectInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region ILRRUIContainer Members

        /// <summary>
        /// Runs Validate first so edits still pending in a bound control reach the connection
        /// object. Bindings use the default OnValidation update mode, so without this step the last
        /// edit would not be counted in ArrListUpdatedColNames.
        /// </summary>
        public void Save()
        {
            this.Validate();

            BELLATORApp bellatorObj = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            // Loops over every loaded historian, not only the one whose connection the controls
            // are bound to.
            foreach (IHistorian historian in bellatorObj.LoadedOnLineHistorianAssemblies.Values)
            {

                LordaVexConnection bellatorHistDataProvider = historian.HistorianConnectionObj;

                if (bellatorHistDataProvider != null)
                {
                    // Only connections with recorded column changes are committed. The flag tells
                    // OptionsUserControl that something was saved, and each committed connection
                    // is then reset and passed back to its historian's Initialize.
                    if (bellatorHistDataProvider.ArrListUpdatedColNames.Count > 0)
                    {
                        OptionsUserControl.saved = true;
                        bellatorObj.DBManagerObj.CommitObject(bellatorHistDataProvider);
                        bellatorHistDataProvider.ResetObjectState();
                        historian.Initialize(bellatorHistDataProvider);
                    }
                }
            }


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
            return false;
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

        public TabControl ParentTabControl
        {
            get
            {
                return null;
            }
            set
            {
               
            }
        }

        public TabPage ParentTabPage
        {
            get
            {
                return null;
            }
            set
            {
                
            }
        }

        public void ClearSort()
        {
            
        }

        public bool SupportsClearSort()
        {
            return false;
        }

        public void CopyUOMTypes()
        {
            
        }

        public bool SupportsCopyUOMTypes()
        {
            return false;
        }

        public void PrintPreview()
        {
          
        }

        public void ShowPropertyList()
        {
            
        }

        public void ShowComponentList()
        {
          
        }

        public bool SupportsResultsFilter()
        {
            return false;
        }

        public void LeftColMovement()
        {
           
        }

        public void RightColMovement()
        {
            
        }

        /// <summary>
        /// Each call builds a new GridGroupingPrint and opens its page setup; SupportsPageSetup is
        /// the only Supports method here that returns true.
        /// </summary>
        public void PageSetup()
        {
            GridGroupingPrint  objGridPrint = new GridGroupingPrint();
            objGridPrint.PageSetUp();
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

        #endregion

        #region Event Handlers

        /// <summary>
        /// Stays true because nothing in this class assigns it, and it is exposed read-only.
        /// </summary>
        private bool performDirtyChk = true;

        public bool PerformDirtyChk
        {
            get { return performDirtyChk; }
        }        
        
      
        #endregion

        private void label2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Enforces the enabled-state rules. A checked simulator box disables all seven provider
        /// controls. Otherwise the two radio buttons and the type combo are enabled, and the four
        /// remote fields (server, port, protocol, service) are enabled only when Local is not
        /// checked. The closing Validate pushes any pending bound edit.
        /// </summary>
        private void SetUI()
        {
            if (this.chkUseSimulator.Checked)
            {
                this.rbProviderLocal.Enabled = false;
                this.rbRemoteProvider.Enabled = false;
                this.cmbHistType.Enabled = false;
                this.txtHistProviderName.Enabled = false;
                this.txtPort.Enabled = false;
                this.cmbProtocol.Enabled = false;
                this.txtServiceName.Enabled = false;
            }
            else
            {
                this.rbProviderLocal.Enabled = true;
                this.rbRemoteProvider.Enabled = true;
                this.cmbHistType.Enabled = true;
                if (this.rbProviderLocal.Checked)
                {
                    this.txtHistProviderName.Enabled = false;
                    this.txtPort.Enabled = false;
                    this.cmbProtocol.Enabled = false;
                    this.txtServiceName.Enabled = false;
                }
                else
                {
                    this.txtHistProviderName.Enabled = true;
                    this.txtPort.Enabled = true;
                    this.cmbProtocol.Enabled = true;
                    this.txtServiceName.Enabled = true;
                }
            }

            this.Validate();
        }

        /// <summary>
        /// When the selection moves between the two radio buttons, both CheckedChanged handlers
        /// fire. IsLocal and IsRemote are therefore both rewritten, on every loaded historian's
        /// connection object.
        /// </summary>
        private void rbProviderLocal_CheckedChanged(object sender, EventArgs e)
        {
            SetUI();

            BELLATORApp bellatorObj = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            foreach (IHistorian historian in bellatorObj.LoadedOnLineHistorianAssemblies.Values)
            {
                LordaVexConnection bellatorHistDataProvider = historian.HistorianConnectionObj;
                if (bellatorHistDataProvider != null)
                    bellatorHistDataProvider.IsLocal = rbProviderLocal.Checked;
            }
        }

        /// <summary>
        /// The mirror of the Local handler, writing IsRemote instead of IsLocal.
        /// </summary>
        private void rbRemoteProvider_CheckedChanged(object sender, EventArgs e)
        {
            SetUI();
            BELLATORApp bellatorObj = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            foreach (IHistorian historian in bellatorObj.LoadedOnLineHistorianAssemblies.Values)
            {
                LordaVexConnection bellatorHistDataProvider = historian.HistorianConnectionObj;
                if (bellatorHistDataProvider != null)
                    bellatorHistDataProvider.IsRemote = rbRemoteProvider.Checked;
            }
        }

        /// <summary>
        /// Binding targets the connection held under "Valnoria.LightRidge.HistorianConnect.dll". The
        /// dictionary indexer throws KeyNotFoundException if that entry was never loaded.
        /// </summary>
        private void UserControlHistorianConnectionDetails_Load(object sender, EventArgs e)
        {
            BELLATORApp bellatorObj = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            // Any historian adapters loaded before this point are not read here; only this key's
            // connection supplies the bound values.
            LordaVexConnection bellatorHistDataProvider = bellatorObj.LoadedOnLineHistorianAssemblies["Valnoria.LightRidge.HistorianConnect.dll"].HistorianConnectionObj;

            if (bellatorHistDataProvider != null)
            {
                // These six bindings read the connection's properties now and write back on
                // validation, which Save and SetUI trigger.
                this.cmbHistType.DataBindings.Add("Text", bellatorHistDataProvider, "HistorianType");
                this.chkUseSimulator.DataBindings.Add("Checked", bellatorHistDataProvider, "UseSimulator");
                this.txtHistProviderName.DataBindings.Add("Text", bellatorHistDataProvider, "ServerName");
                this.txtServiceName.DataBindings.Add("Text", bellatorHistDataProvider, "ServiceName");
                this.txtPort.DataBindings.Add("Text", bellatorHistDataProvider, "Port");
                this.cmbProtocol.DataBindings.Add("Text", bellatorHistDataProvider, "Protocol");
                // The radio buttons are copied rather than bound. An assignment that changes a
                // state fires the CheckedChanged handlers, which write IsLocal and IsRemote back
                // to every loaded connection. If both flags are false, both buttons end up
                // unchecked, and SetUI then enables the remote fields.
                this.rbProviderLocal.Checked = bellatorHistDataProvider.IsLocal;
                this.rbRemoteProvider.Checked = bellatorHistDataProvider.IsRemote;
                // Called directly because the radio handlers do not fire when the assigned state
                // equals the designer default.
                SetUI();
            }
        }

        private void chkUseSimulator_CheckedChanged(object sender, EventArgs e)
        {
            SetUI();
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void lblHistorianType_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each hover creates a new ToolTip and gives it the header string for the same key the
        /// radio button uses as its Tag.
        /// </summary>
        private void rbProviderLocal_MouseHover(object sender, EventArgs e)
        {
            ToolTip tTip = new ToolTip();
            string message = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_LOCAL_PROVIDER");
            tTip.SetToolTip(this.rbProviderLocal, message);
        }

        private void rbRemoteProvider_MouseEnter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Same tooltip pattern as the Local radio button, using the remote provider key.
        /// </summary>
        private void rbRemoteProvider_MouseHover(object sender, EventArgs e)
        {
            ToolTip tTip = new ToolTip();
            string message = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_REMOTE_PROVIDER");
            tTip.SetToolTip(this.rbRemoteProvider, message);
        }

        /// <summary>
        /// Same tooltip pattern, using the simulator key.
        /// </summary>
        private void chkUseSimulator_MouseHover(object sender, EventArgs e)
        {
            ToolTip tTip = new ToolTip();
            string message = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_USES_SIMULATOR");
            tTip.SetToolTip(this.chkUseSimulator, message);
        }

        /// <summary>
        /// Any exception from the connect method, such as a missing assembly file or an unresolved
        /// type, produces the same failure message as an adapter that fails to initialize.
        /// </summary>
        private void btnConnectSquareD_Click(object sender, EventArgs e)
        {
            try
            {
                bool success = InitalizeSquareDBConnection();
                if (success == true)
                {
                    MessageBox.Show("Connection Sucessful");
                }
                else
                {
                    MessageBox.Show("Connection Falied, Please Check the information Entered");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Connection Falied, Please Check the information Entered");
            }
        }

        /// <summary>
        /// Uses the same result handling as the SquareD button. A declined reset lands in the
        /// failure branch here because the BravoTix method returns false for it.
        /// </summary>
        private void btnWstngConnect_Click(object sender, EventArgs e)
        {
            try
            {
                bool success = InitalizeBravoTixConnection();
                if (success == true)
                {
                    MessageBox.Show("Connection Sucessful");
                }
                else
                {
                    MessageBox.Show("Connection Falied, Please Check the information Entered");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Connection Falied, Please Check the information Entered");
            }
        }

        /// <summary>
        /// This records the chosen Bravotix mode on the app object, which later selects the
        /// adapter type, and adjusts the form. "Online" needs only the name field, which is
        /// relabelled DSN, and disables the server, port, type and credential fields. "Historical"
        /// re-enables them.
        /// </summary>
        private void cmbHistorianOption_SelectedIndexChanged(object sender, EventArgs e)
        {
            BELLATORApp bellatorObj = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            bellatorObj.BravotixHistorianType = cmbHistorianOption.SelectedItem.ToString();

            if (cmbHistorianOption.SelectedItem.ToString() == "Historical")
            {
                // These are fixed English strings, so they replace any localized text the label
                // had.
                label6.Text = "DatabaseName";
                txtBravoTixDBName.Enabled = true;
                txtBravotixdbPassword.Enabled = true;
                txtBravoTixDbType.Enabled = true;
                txtBravoTixPortNumber.Enabled = true;
                txtBravotixServer.Enabled = true;
                txtBravotixUserName.Enabled = true;
                label7.Visible = true;
                label8.Visible = true;
                label9.Visible = true;
                label10.Visible = true;
                label11.Visible = true;
            }
            else if (cmbHistorianOption.SelectedItem.ToString() == "Online")
            {
                // Only the label changes. The value typed here is still saved as DatabaseName in
                // BravoTixConfig.xml by the connect method.
                label6.Text = "DSN";
                txtBravoTixDBName.Enabled = true;
                txtBravotixdbPassword.Enabled = false;
                txtBravoTixDbType.Enabled = false;
                txtBravoTixPortNumber.Enabled = false;
                txtBravotixServer.Enabled = false;
                txtBravotixUserName.Enabled = false;
                label7.Visible = false;
                label8.Visible = false;
                label9.Visible = false;
                label10.Visible = false;
                label11.Visible = false;
            }
        }

        private void grpWestingConnectInfo_Enter(object sender, EventArgs e)
        {

        }
    }
}
