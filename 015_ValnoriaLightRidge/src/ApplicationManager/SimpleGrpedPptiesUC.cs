/*
 * Holds the controls of a Windows Forms user control: group boxes, check boxes, buttons, text
 * boxes, progress bars, labels, splitters and a picture box. Construction first builds these
 * controls, then fetches a shared BELLATORApp object stored under the "AppObject" key of the
 * current application domain, and finally calls simpleUpdateButtonActivitae. Disposal releases the
 * designer component container before handing off to the base control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.ExcelWrapper;

namespace Valnoria.LightRidge.ApplicationManager {
	public partial class SimpleGrpedPptiesUC : System.Windows.Forms.UserControl {
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Splitter splitter3;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button btnGPDerivations;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnOK_Simple;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button cmdBrowse;
		private System.Windows.Forms.Button btnUpdate_Simple;
		private System.Windows.Forms.TextBox txtExcelFile;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnGPBrowse;
		private System.Windows.Forms.Button btnGPDirectionExcelMapper;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button btnDABrowse;
		private System.Windows.Forms.Button btnDADirectionExcelMapper;
		private System.Windows.Forms.Button btnDADerivations;
		private System.Windows.Forms.TextBox txtDAexcelmapper;
		private System.Windows.Forms.Splitter splitter4;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.CheckBox chkboxsimple;
		private System.Windows.Forms.CheckBox chkboxGrouped;
		private System.Windows.Forms.CheckBox chkboxDataArrays;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.Button btnValueClear;
		private System.Windows.Forms.CheckBox chkboxPV;
		private System.Windows.Forms.CheckBox chkboxDD;
		private System.Windows.Forms.CheckBox chkboxAggValue;
		private System.Windows.Forms.CheckBox chkboxAggGropProp;
		private System.Windows.Forms.CheckBox cheBoxValidateSimple1;
		private System.Windows.Forms.CheckBox cheBoxValidateSimple2;
		private System.Windows.Forms.CheckBox cheBoxValidateSimple3;
		private System.Windows.Forms.CheckBox cheBoxUpdateSimple3;
		private System.Windows.Forms.CheckBox cheBoxUpdateSimple2;
		private System.Windows.Forms.CheckBox cheBoxValidateGP1;
		private System.Windows.Forms.CheckBox cheBoxValidateGP2;
		private System.Windows.Forms.CheckBox cheBoxValidateDA1;
		private System.Windows.Forms.CheckBox cheBoxValidateDA2;
		/// <summary>
		/// Set once in the constructor from application-domain data; it stays null when nothing, or
		/// something other than a BELLATORApp, is stored under that key.
		/// </summary>
		private BELLATORApp _app ;
		private System.Windows.Forms.CheckBox chkboxOutputClear;
		private System.Windows.Forms.Button btnOutputValueClear;
		private System.Windows.Forms.ProgressBar progressBarSimple1;
		private System.Windows.Forms.Label lblSimpleProgress;
		private System.Windows.Forms.ProgressBar progressBarGrouped;
		private System.Windows.Forms.Label lblGroupedProgress;
		private System.Windows.Forms.ProgressBar progressBarDataArray;
		private System.Windows.Forms.Label lblDataArrayProgress;
		private System.Windows.Forms.Button buttonSeeding;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Progress counter that starts at zero for each new control instance.
        /// </summary>
        int _progressValue = 0 ;

		/// <summary>
		/// Built by joining the application's startup directory, a backslash and the script file
		/// name, so the file is looked up beside the executable. Field initializers run before the
		/// constructor body.
		/// </summary>
		private string fvalidationfixGP1Path =  Application.StartupPath + "\\GP2DBMapGroupedPropertiesFix05.sql";
		private string fvalidationfixDA1Path = Application.StartupPath + "\\DA2DBMapDataArraysFix07.sql";



        public SimpleGrpedPptiesUC() 
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// The "as" cast yields null instead of throwing when the stored object is missing or
			// of another type, so code reading _app must allow for null.
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            // Called last, so the controls created by InitializeComponent and the _app value
            // already exist when it runs.
            simpleUpdateButtonActivitae();
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Managed components are released only on an explicit Dispose call; when disposing is
			// false, the container is left alone.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			// Always reached, whichever branch ran, so the base control frees its own resources in
			// both cases.
			base.Dispose( disposing );
		}
	}
}
