/*
 * Modal dialog that lets the user pick a measurement system and returns copies of that system's
 * measurement-system definitions. On Load the list is bound to a freshly populated
 * measurement-system collection, showing Locale and keyed by ID. The OK button sets DialogResult
 * to OK and closes the form. The caller then calls CopyMSDefinitions, which returns null unless
 * the dialog ended with OK and an item is selected.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using Valnoria.Utils;

namespace Valnoria.LightRidge.PEAdvisor
{
	public class CopyUOMTypes : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listUOMSetDefinition;
		private System.Windows.Forms.Panel panel2;
		private BELLATORApp _bellatorApp;
		private BELLATORMeasurementSystems  _bellatorMeasurementSystems = null;
		/// <summary>
		/// Holds the cloned definitions last built by CopyMSDefinitions; the collection that method
		/// returns is this same object.
		/// </summary>
		private BELLATORMeasurementSystemDefinitions _bellatorMeasurementSystemsDefinitionsClone = null;

		private System.Windows.Forms.Button btnOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.Container components = null;

		public CopyUOMTypes()
		{
			InitializeComponent();
			// Needs an BELLATORApp stored under "AppObject" in the AppDomain. Without it, _bellatorApp is
			// null and the next call throws.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_bellatorMeasurementSystems = new BELLATORMeasurementSystems();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorMeasurementSystems, false);
			InternationalizationUtils.GetControlText(this, null);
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.listUOMSetDefinition = new System.Windows.Forms.ListBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // listUOMSetDefinition
            // 
            this.listUOMSetDefinition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listUOMSetDefinition.Location = new System.Drawing.Point(0, 0);
            this.listUOMSetDefinition.Name = "listUOMSetDefinition";
            this.listUOMSetDefinition.Size = new System.Drawing.Size(474, 121);
            this.listUOMSetDefinition.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.listUOMSetDefinition);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(474, 128);
            this.panel2.TabIndex = 5;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(392, 136);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 2;
            this.btnOK.Tag = "SID_OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // CopyUOMTypes
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(474, 168);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CopyUOMTypes";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "SID_COPYFRMUOMSET";
            this.Load += new System.EventHandler(this.CopyUOMTypes_Load);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Builds a new collection instead of reusing the one filled in the constructor, then binds
		/// it to the list with Locale as the shown text and ID as the value member.
		/// </summary>
		private void CopyUOMTypes_Load(object sender, System.EventArgs e)
		{
			_bellatorMeasurementSystems = new BELLATORMeasurementSystems();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorMeasurementSystems, false);
			listUOMSetDefinition.DataSource = _bellatorMeasurementSystems;
			listUOMSetDefinition.DisplayMember = "Locale";
			listUOMSetDefinition.ValueMember = "ID";						
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Closing the dialog any other way leaves DialogResult other than OK, so
			// CopyMSDefinitions then yields null.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Call this after the dialog has closed. It loads every definition, narrows them to the
		/// selected system's ID and clones the result. It then gives each clone a new GUID string
		/// as its ID, so the returned entries do not share IDs with the source system's rows.
		/// </summary>
		public BELLATORMeasurementSystemDefinitions CopyMSDefinitions()
		{
			if (this.DialogResult == DialogResult.OK)
			{
				BELLATORMeasurementSystem bellatorMSystem = listUOMSetDefinition.SelectedItem as BELLATORMeasurementSystem;
				if(bellatorMSystem != null)
				{
					BELLATORMeasurementSystemDefinitions bellatorMSystemDefinitions = null;

					bellatorMSystemDefinitions = new BELLATORMeasurementSystemDefinitions();
					_bellatorApp.DBManagerObj.PopulateCollection(bellatorMSystemDefinitions, false);
					bellatorMSystemDefinitions = bellatorMSystemDefinitions.GetUOMTypesForMSID(bellatorMSystem.ID);
					_bellatorMeasurementSystemsDefinitionsClone = bellatorMSystemDefinitions.Clone() as BELLATORMeasurementSystemDefinitions;																				

					IEnumerator objEnum = _bellatorMeasurementSystemsDefinitionsClone.GetEnumerator();
					while (objEnum.MoveNext())
					{
						/* Get an object from system CustomCollection. */
						BELLATORMeasurementSystemDefinition bellatorMSdefinition = (BELLATORMeasurementSystemDefinition) objEnum.Current;
						if(bellatorMSdefinition != null)
						{
							bellatorMSdefinition.ID = Guid.NewGuid().ToString();
						}
					}

					return _bellatorMeasurementSystemsDefinitionsClone;
				}
				else
					return null;
			}
			else
				return null;
		}
	}
}
