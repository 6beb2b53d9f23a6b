/*
 * Runs one write cycle of the execution engine with the option that makes it read all input values
 * from the engine. It then asks the user whether to store the changed property values and
 * site-group qualifier values in the database. The form closes after the prompt whichever answer
 * is given. The app object passed to the constructor supplies the engine inputs, the options and
 * the database manager.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.ExecutionEngine;
using Valnoria.Utils.MessageDispatcher;



namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for EngineValueExtractor.
	/// </summary>
	public class EngineValueExtractor : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnStart;

        private BELLATORApp _app;
		private System.ComponentModel.Container components = null;
        private bool _isRunning = false;

		public EngineValueExtractor(BELLATORApp app)
		{
			InitializeComponent();
            _app = app;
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
            this.label1 = new System.Windows.Forms.Label();
            this.btnStart = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(520, 56);
            this.label1.TabIndex = 0;
            this.label1.Text = "This utility will extract the values from the engine and store it in to database." +
                " To Start the extraction process please click on the start button.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(248, 72);
            this.btnStart.Name = "btnStart";
            this.btnStart.TabIndex = 2;
            this.btnStart.Text = "&Start";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // EngineValueExtractor
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(544, 104);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "EngineValueExtractor";
            this.Text = "Engine Value Extractor";
            this.ResumeLayout(false);

		}
		#endregion

		private void btnStart_Click(object sender, System.EventArgs e)
		{
			BELLATORExecutionEngine executionEngine = new BELLATORExecutionEngine(_app.SymExcelWrapperObj,_app.GetOptions(),_app.ActiveRunControlSet) ;
			btnStart.Text = "Working";
			// The flag is on only while internalExecuteWriteCycle runs; it is set back to false
			// before the user is prompted.
			_app.GetOptions().ReadInputsFromEngine = true; //This flag tells the engine to get all the values from engine
			_isRunning = true;
			executionEngine.internalExecuteWriteCycle();
			_app.GetOptions().ReadInputsFromEngine = false;
			_isRunning = false;
			DialogResult collChk = BELLATORMessagBox.ShowMessage("SID_EXTRACT_VALUES","SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
			if(collChk == DialogResult.Yes)
			{
				// Only the pending changes of each collection are committed, property values
				// before qualifier values; answering No commits neither.
				_app.DBManagerObj.CommitCollection(BELLATORModel.PropertyValuesObj.GetChanges());
				_app.DBManagerObj.CommitCollection(BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges());
				this.Close();
			}
			else
			{
				this.Close();
			}
			btnStart.Text = "Completed";			
		}
	}
}
