/*
 * Shows a dialog that saves the active run control set's current values as a named case, and shows
 * which of the selected modes fill each comparison role. The constructor reads the start and end
 * times and the selected mode IDs from the application object to fill the labels. Pressing OK
 * checks the name and, once the user agrees to overwrite, deletes any case with the same name. It
 * then inserts the case row and batch-inserts copies of three model value collections that carry
 * the new case's ID. The case row must be committed before the copies are built, because each copy
 * takes the case's ID.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Valnoria.Utils;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using MessageLogger = Valnoria.Utils.MessageLogger;
using TimerUtils = Valnoria.Utils.TimerUtils;

namespace Valnoria.LightRidge.PEAdvisor.SavedViews
{
	/// <summary>
	/// Summary description for SaveSetForm.
	/// </summary>
	public class SaveSetForm : Form
	{
		private Button btnOK;
		private Button btnCancel;
		private TextBox txtDescription;
		private Label lblDescription;
		private Label lblName;
		private Label lblStartTime;
		private Label lblEndRunTime;
		private Label lblStartRunTimeValue;
		private Label lblEndRunTimeValue;
		private Label lblCmp1;
		private Label lblCmp2;
		private Label lblRef;
		private Label lblCmp1Mode;
		private Label lblCmp2Mode;
		private Label lblRefMode;
		private RadioButton rdbPrivate;
		private RadioButton rdbPublic;
		private GroupBox gpPublish;
		private GroupBox savedCaseType;
		private RadioButton rdbStatic;
		private RadioButton rdbDynamic;
		private TextBox txtName;

		/// <summary>
		/// Hold the trimmed name and the raw description captured when OK passes validation.
		/// </summary>
		private string name;
		private string desc;
		
		/// <summary>
		/// Application object read from the AppDomain data slot "AppObject"; the run control set,
		/// the database manager and the logger calls below all go through it.
		/// </summary>
		private BELLATORApp _bellatorApp;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SaveSetForm()
		{
			InitializeComponent();
			// Must run after InitializeComponent so that the controls, whose Tag values hold SID_
			// keys, already exist.
			InternationalizationUtils.GetControlText(this,null);

			// The as-cast yields null if the slot holds another type, and the next lines then
			// dereference it.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			// These same two values are copied into the saved case's StartTime and EndTime when OK
			// is pressed.
			lblStartRunTimeValue.Text = _bellatorApp.ActiveRunControlSet.DataWindowObj.StartTimeValue;
			lblEndRunTimeValue.Text = _bellatorApp.ActiveRunControlSet.DataWindowObj.EndTimeValue;

			// SelectedModes holds mode ID strings, hence the cast inside the loop.
			System.Collections.ArrayList modes = _bellatorApp.ActiveRunControlSet.SelectedModes;

            for(int i=0;i<modes.Count;i++)
            {
                
                string modeID = (string)modes[i];
                LightRidge.BusinessObjects.BELLATORMode mode = LightRidge.BusinessObjects.BELLATORModel.ProjectModes.GetModeByID(modeID);

                // Mode type "1" fills the first compare label, "2" the reference label and "3" the
                // second compare label. If two selected modes share a type, the later one in the
                // list wins, and a label stays empty when no mode has that type.
                if ((mode.ModeTypeID)=="1")
                    lblCmp1Mode.Text=mode.ModeName;

                if ((mode.ModeTypeID)=="2")
                    lblRefMode.Text=mode.ModeName;

                if ((mode.ModeTypeID)=="3")
                    lblCmp2Mode.Text=mode.ModeName;
            }
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when called from Dispose; the base class always
			// runs.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SaveSetForm));
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.lblStartTime = new System.Windows.Forms.Label();
			this.lblStartRunTimeValue = new System.Windows.Forms.Label();
			this.lblEndRunTime = new System.Windows.Forms.Label();
			this.lblEndRunTimeValue = new System.Windows.Forms.Label();
			this.lblCmp1 = new System.Windows.Forms.Label();
			this.lblCmp2 = new System.Windows.Forms.Label();
			this.lblRef = new System.Windows.Forms.Label();
			this.lblCmp1Mode = new System.Windows.Forms.Label();
			this.lblCmp2Mode = new System.Windows.Forms.Label();
			this.lblRefMode = new System.Windows.Forms.Label();
			this.rdbPrivate = new System.Windows.Forms.RadioButton();
			this.rdbPublic = new System.Windows.Forms.RadioButton();
			this.gpPublish = new System.Windows.Forms.GroupBox();
			this.savedCaseType = new System.Windows.Forms.GroupBox();
			this.rdbDynamic = new System.Windows.Forms.RadioButton();
			this.rdbStatic = new System.Windows.Forms.RadioButton();
			this.gpPublish.SuspendLayout();
			this.savedCaseType.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblName.Location = new System.Drawing.Point(8, 8);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(88, 16);
			this.lblName.TabIndex = 0;
			this.lblName.Tag = "SID_NAME";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(104, 8);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(208, 20);
			this.txtName.TabIndex = 1;
			this.txtName.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(304, 168);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 3;
			this.btnOK.Tag = "SID_OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(392, 168);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Tag = "SID_CANCEL";
			// 
			// txtDescription
			// 
			this.txtDescription.Location = new System.Drawing.Point(104, 32);
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Size = new System.Drawing.Size(312, 20);
			this.txtDescription.TabIndex = 2;
			this.txtDescription.Text = "";
			// 
			// lblDescription
			// 
			this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDescription.Location = new System.Drawing.Point(8, 32);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(88, 16);
			this.lblDescription.TabIndex = 4;
			this.lblDescription.Tag = "SID_DESCRIPTION";
			// 
			// lblStartTime
			// 
			this.lblStartTime.Location = new System.Drawing.Point(8, 64);
			this.lblStartTime.Name = "lblStartTime";
			this.lblStartTime.Size = new System.Drawing.Size(88, 16);
			this.lblStartTime.TabIndex = 5;
			this.lblStartTime.Tag = "SID_START_RUN_TIME";
			// 
			// lblStartRunTimeValue
			// 
			this.lblStartRunTimeValue.Location = new System.Drawing.Point(104, 64);
			this.lblStartRunTimeValue.Name = "lblStartRunTimeValue";
			this.lblStartRunTimeValue.Size = new System.Drawing.Size(112, 16);
			this.lblStartRunTimeValue.TabIndex = 6;
			// 
			// lblEndRunTime
			// 
			this.lblEndRunTime.Location = new System.Drawing.Point(248, 64);
			this.lblEndRunTime.Name = "lblEndRunTime";
			this.lblEndRunTime.Size = new System.Drawing.Size(88, 16);
			this.lblEndRunTime.TabIndex = 7;
			this.lblEndRunTime.Tag = "SID_END_RUN_TIME";
			// 
			// lblEndRunTimeValue
			// 
			this.lblEndRunTimeValue.Location = new System.Drawing.Point(344, 64);
			this.lblEndRunTimeValue.Name = "lblEndRunTimeValue";
			this.lblEndRunTimeValue.Size = new System.Drawing.Size(112, 16);
			this.lblEndRunTimeValue.TabIndex = 8;
			// 
			// lblCmp1
			// 
			this.lblCmp1.Location = new System.Drawing.Point(8, 88);
			this.lblCmp1.Name = "lblCmp1";
			this.lblCmp1.Size = new System.Drawing.Size(104, 16);
			this.lblCmp1.TabIndex = 9;
			this.lblCmp1.Tag = "SID_COMAPARE1_MODE";
			// 
			// lblCmp2
			// 
			this.lblCmp2.Location = new System.Drawing.Point(8, 120);
			this.lblCmp2.Name = "lblCmp2";
			this.lblCmp2.Size = new System.Drawing.Size(112, 16);
			this.lblCmp2.TabIndex = 10;
			this.lblCmp2.Tag = "SID_COMAPARE2_MODE";
			// 
			// lblRef
			// 
			this.lblRef.Location = new System.Drawing.Point(8, 152);
			this.lblRef.Name = "lblRef";
			this.lblRef.Size = new System.Drawing.Size(112, 16);
			this.lblRef.TabIndex = 11;
			this.lblRef.Tag = "SID_REFERENCE_MODE";
			// 
			// lblCmp1Mode
			// 
			this.lblCmp1Mode.Location = new System.Drawing.Point(104, 88);
			this.lblCmp1Mode.Name = "lblCmp1Mode";
			this.lblCmp1Mode.Size = new System.Drawing.Size(104, 16);
			this.lblCmp1Mode.TabIndex = 12;
			// 
			// lblCmp2Mode
			// 
			this.lblCmp2Mode.Location = new System.Drawing.Point(104, 120);
			this.lblCmp2Mode.Name = "lblCmp2Mode";
			this.lblCmp2Mode.Size = new System.Drawing.Size(112, 16);
			this.lblCmp2Mode.TabIndex = 13;
			// 
			// lblRefMode
			// 
			this.lblRefMode.Location = new System.Drawing.Point(104, 152);
			this.lblRefMode.Name = "lblRefMode";
			this.lblRefMode.Size = new System.Drawing.Size(104, 16);
			this.lblRefMode.TabIndex = 14;
			// 
			// rdbPrivate
			// 
			this.rdbPrivate.Checked = true;
			this.rdbPrivate.Location = new System.Drawing.Point(8, 16);
			this.rdbPrivate.Name = "rdbPrivate";
			this.rdbPrivate.Size = new System.Drawing.Size(64, 24);
			this.rdbPrivate.TabIndex = 15;
			this.rdbPrivate.TabStop = true;
			this.rdbPrivate.Tag = "SID_PRIVATE";
			// 
			// rdbPublic
			// 
			this.rdbPublic.Location = new System.Drawing.Point(8, 40);
			this.rdbPublic.Name = "rdbPublic";
			this.rdbPublic.Size = new System.Drawing.Size(56, 24);
			this.rdbPublic.TabIndex = 16;
			this.rdbPublic.Tag = "SID_PUBLIC";
			// 
			// gpPublish
			// 
			this.gpPublish.Controls.Add(this.rdbPublic);
			this.gpPublish.Controls.Add(this.rdbPrivate);
			this.gpPublish.Location = new System.Drawing.Point(368, 88);
			this.gpPublish.Name = "gpPublish";
			this.gpPublish.Size = new System.Drawing.Size(96, 72);
			this.gpPublish.TabIndex = 17;
			this.gpPublish.TabStop = false;
			this.gpPublish.Tag = "SID_PUBLIC_PRIVATE";
			// 
			// savedCaseType
			// 
			this.savedCaseType.Controls.Add(this.rdbDynamic);
			this.savedCaseType.Controls.Add(this.rdbStatic);
			this.savedCaseType.Location = new System.Drawing.Point(248, 88);
			this.savedCaseType.Name = "savedCaseType";
			this.savedCaseType.Size = new System.Drawing.Size(104, 72);
			this.savedCaseType.TabIndex = 18;
			this.savedCaseType.TabStop = false;
			this.savedCaseType.Tag = "SID_STATIC_DYNAMIC";
			// 
			// rdbDynamic
			// 
			this.rdbDynamic.Location = new System.Drawing.Point(8, 40);
			this.rdbDynamic.Name = "rdbDynamic";
			this.rdbDynamic.Size = new System.Drawing.Size(80, 24);
			this.rdbDynamic.TabIndex = 1;
			this.rdbDynamic.Tag = "SID_DYNAMIC";
			// 
			// rdbStatic
			// 
			this.rdbStatic.Checked = true;
			this.rdbStatic.Location = new System.Drawing.Point(8, 16);
			this.rdbStatic.Name = "rdbStatic";
			this.rdbStatic.Size = new System.Drawing.Size(64, 24);
			this.rdbStatic.TabIndex = 0;
			this.rdbStatic.TabStop = true;
			this.rdbStatic.Tag = "SID_STATIC";
			// 
			// SaveSetForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(474, 200);
			this.Controls.Add(this.savedCaseType);
			this.Controls.Add(this.gpPublish);
			this.Controls.Add(this.lblRefMode);
			this.Controls.Add(this.lblCmp2Mode);
			this.Controls.Add(this.lblCmp1Mode);
			this.Controls.Add(this.lblRef);
			this.Controls.Add(this.lblCmp2);
			this.Controls.Add(this.lblCmp1);
			this.Controls.Add(this.lblEndRunTimeValue);
			this.Controls.Add(this.lblEndRunTime);
			this.Controls.Add(this.lblStartRunTimeValue);
			this.Controls.Add(this.lblStartTime);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveSetForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "SID_SAVEAS";
			this.gpPublish.ResumeLayout(false);
			this.savedCaseType.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Validates the name and resolves a name clash, then writes the case and its three value
		/// copies.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult to None cancels the close that the button's DialogResult.OK
			// would otherwise cause, so the user can retry.
			if(txtName.Text.Trim()=="")
			{
				MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_VALID_RUNCONTROLSET", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtName.Focus();
				this.DialogResult = DialogResult.None;
			}
			else
			{
				name = txtName.Text.Trim();
				desc = txtDescription.Text;

				LightRidge.BusinessObjects.BELLATORSavedCase saveSet = new LightRidge.BusinessObjects.BELLATORSavedCase();
				
				// Single quotes are doubled so the name can sit inside an SQL string literal, for
				// example O'Hara becomes O''Hara.
				_bellatorApp.DBManagerObj.PopulateObject(saveSet,typeof(LightRidge.BusinessObjects.BELLATORSavedCase)," where Name = '"+name.Replace("'","''")+"'");
			
				// A loaded Name equal to the typed name means a case already exists under that
				// name.
				if(saveSet.Name == name)
				{
					DialogResult ovrWrite = MessageBox.Show(this,"Saved Case already exists? Do you want to overwrite?","Question",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
					if(ovrWrite==DialogResult.No)
					{
						this.DialogResult = DialogResult.None;
						return;
					}
					// Overwrite is done as a delete followed by a fresh insert, not an update of
					// the existing row.
					saveSet.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
					_bellatorApp.DBManagerObj.CommitObject(saveSet);
				}

				// The wait cursor, timer and start log bracket the whole save; the matching end
				// log and duration appear after the last batch.
				Cursor.Current = Cursors.WaitCursor;
				Cursor.Show();
				TimerUtils.HiPerfTimer timer = new TimerUtils.HiPerfTimer();
				timer.Start();
				MessageLogger.Logger.LogMessage("Saved Case Save Start Time:" + DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss", Valnoria.BusinessObjects.SymConverter.Culture), MessageLogger.Logger.Level.Info);
			
				LightRidge.BusinessObjects.BELLATORSavedCase sCase = new LightRidge.BusinessObjects.BELLATORSavedCase();
				sCase.ObjectState = Valnoria.Globals.Enums.DBOperation.Insert;
				sCase.Name = name;
				sCase.Description = desc;
				sCase.StartTime = _bellatorApp.ActiveRunControlSet.DataWindowObj.StartTimeValue;
				sCase.EndTime = _bellatorApp.ActiveRunControlSet.DataWindowObj.EndTimeValue;
				// The radio buttons come in pairs, so unchecked Public means private and unchecked
				// Dynamic means static.
				sCase.IsPublished = rdbPublic.Checked;
				sCase.IsDynamic = rdbDynamic.Checked;

                System.Collections.ArrayList modes = _bellatorApp.ActiveRunControlSet.SelectedModes;

                for(int i=0;i<modes.Count;i++)
                {
                    string modeID = (string)modes[i];
                    LightRidge.BusinessObjects.BELLATORMode mode = LightRidge.BusinessObjects.BELLATORModel.ProjectModes.GetModeByID(modeID);

                    // A dynamic case sets role flags only from the selected mode whose ModeId is
                    // "3", while a static case sets a flag for every selected mode's type. For
                    // example, selected modes of types 1 and 2 give Compare1 and Reference in a
                    // static case; in a dynamic case, if the ModeId "3" mode is of type 2, only
                    // Reference is set.
                    if (sCase.IsDynamic)
                    {
                        if (mode.ModeId=="3")
                        {
                            if ((mode.ModeTypeID)=="1")
                                sCase.Compare1=true;

                            if ((mode.ModeTypeID)=="2")
                                sCase.Reference=true;

                            if ((mode.ModeTypeID)=="3")
                                sCase.Compare2=true;
                        }
                    }
                    else
                    {
                        if ((mode.ModeTypeID)=="1")
                            sCase.Compare1=true;

                        if ((mode.ModeTypeID)=="2")
                            sCase.Reference=true;

                        if ((mode.ModeTypeID)=="3")
                            sCase.Compare2=true;
                    }
                }

				// The child records built below read sCase.ID after this commit, so the insert
				// must come before them.
				_bellatorApp.DBManagerObj.CommitObject(sCase);
				// Keeps the in-memory saved case list in step with the database.
				LightRidge.BusinessObjects.BELLATORModel.ChildModel.SavedCases.Add(sCase);

				LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValueSavedCases sspvsCases = new LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValueSavedCases();
				System.Collections.IEnumerator enumPropVal =  LightRidge.BusinessObjects.BELLATORModel.PropertyValuesObj.GetEnumerator();
				LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue aSCPropVal;
				LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValueSavedCase savedCasePropVal;
                // A value is copied only if its mode is among the selected modes, and for a
                // dynamic case only if its ModeID is "3". Each copy also records the mode's type,
                // looked up by ID.
                while(enumPropVal.MoveNext())
                {
                    aSCPropVal = enumPropVal.Current as LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue;
                    if(sCase.IsDynamic && aSCPropVal.ModeID != "3")
                        continue;


                    if (_bellatorApp.ActiveRunControlSet.SelectedModes.Contains(aSCPropVal.ModeID))
                    {
                        savedCasePropVal = new LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValueSavedCase();
                        savedCasePropVal.SavedCaseID=sCase.ID;
                        savedCasePropVal.SiteComponentPropertyID = aSCPropVal.SiteComponentPropertyID;
                        savedCasePropVal.PropertyValue = aSCPropVal.PropertyValue;
                        savedCasePropVal.ModeID = aSCPropVal.ModeID;

                        LightRidge.BusinessObjects.BELLATORMode mode = LightRidge.BusinessObjects.BELLATORModel.ProjectModes.GetModeByID(aSCPropVal.ModeID);
                        savedCasePropVal.ModeTypeID = mode.ModeTypeID;
                        sspvsCases.Add(savedCasePropVal);
                    }
                }
				// Each of the three child collections is written in its own transaction, so the
				// inserts are not grouped as one unit with the case row or with each other.
				_bellatorApp.DBManagerObj.BeginTransaction();
				_bellatorApp.DBManagerObj.ExecuteBatchInsert(sspvsCases);
				_bellatorApp.DBManagerObj.CommitTransaction();

				// Aggregate values use the same dynamic and selected-mode filter as the property
				// values above.
				LightRidge.BusinessObjects.BELLATORAggregatePropertyValueSavedCases savedCasesAggrProp = new LightRidge.BusinessObjects.BELLATORAggregatePropertyValueSavedCases();
				System.Collections.IEnumerator enumPropAggrVal =  LightRidge.BusinessObjects.BELLATORModel.AggregatePropertyValuesObj.GetEnumerator();
				LightRidge.BusinessObjects.BELLATORAggregatePropertyValue aAggrProp;
				LightRidge.BusinessObjects.BELLATORAggregatePropertyValueSavedCase saveCasePropAggrVal;
				while(enumPropAggrVal.MoveNext())
				{
					aAggrProp = enumPropAggrVal.Current as LightRidge.BusinessObjects.BELLATORAggregatePropertyValue;
					if(sCase.IsDynamic && aAggrProp.ModeID != "3")
						continue;

                    if (_bellatorApp.ActiveRunControlSet.SelectedModes.Contains(aAggrProp.ModeID))
                    {
						saveCasePropAggrVal = new LightRidge.BusinessObjects.BELLATORAggregatePropertyValueSavedCase();
						saveCasePropAggrVal.SavedCaseID = sCase.ID;
						saveCasePropAggrVal.AggregateID = aAggrProp.AggregateID;
						saveCasePropAggrVal.PropertyValue = aAggrProp.PropertyValue;
						saveCasePropAggrVal.ModeID = aAggrProp.ModeID;

						LightRidge.BusinessObjects.BELLATORMode mode = LightRidge.BusinessObjects.BELLATORModel.ProjectModes.GetModeByID(aAggrProp.ModeID);
						saveCasePropAggrVal.ModeTypeID = mode.ModeTypeID;
						
						savedCasesAggrProp.Add(saveCasePropAggrVal);
					}
                }
				_bellatorApp.DBManagerObj.BeginTransaction();
				_bellatorApp.DBManagerObj.ExecuteBatchInsert(savedCasesAggrProp);
				_bellatorApp.DBManagerObj.CommitTransaction();

				// Qualifier values use the same filter and carry the full set of lookup, group,
				// qualifier, property, master and site component IDs.
				LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValueSavedCases savedCasesSiteGrpQual = new LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValueSavedCases();
				System.Collections.IEnumerator enumPropQual =  LightRidge.BusinessObjects.BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetEnumerator();
				LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValue aSGPropQual;
				LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValueSavedCase saveCasePropQual;
				while(enumPropQual.MoveNext())
				{
					aSGPropQual = enumPropQual.Current as LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValue;
					if(sCase.IsDynamic && aSGPropQual.ModeID != "3")
						continue;

                    if (_bellatorApp.ActiveRunControlSet.SelectedModes.Contains(aSGPropQual.ModeID))
                    {
						saveCasePropQual = new LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValueSavedCase();
						saveCasePropQual.SavedCaseID=sCase.ID;
						saveCasePropQual.LookUpPropertiesID = aSGPropQual.LookUpPropertiesID;
						saveCasePropQual.GroupPropertyID = aSGPropQual.GroupPropertyID;
						saveCasePropQual.LookUpQualifierID = aSGPropQual.LookUpQualifierID;
						saveCasePropQual.QualifierID = aSGPropQual.QualifierID;
						saveCasePropQual.PropertyID = aSGPropQual.PropertyID;
						saveCasePropQual.ModeID = aSGPropQual.ModeID;
						saveCasePropQual.PropertyValue = aSGPropQual.PropertyValue;

						LightRidge.BusinessObjects.BELLATORMode mode = LightRidge.BusinessObjects.BELLATORModel.ProjectModes.GetModeByID(aSGPropQual.ModeID);
						saveCasePropQual.ModeTypeID = mode.ModeTypeID;

						saveCasePropQual.MasterPropID = aSGPropQual.MasterPropID;
						saveCasePropQual.SiteComponentPropID = aSGPropQual.SiteComponentPropID;

						savedCasesSiteGrpQual.Add(saveCasePropQual);
					}
                }
				_bellatorApp.DBManagerObj.BeginTransaction();
				_bellatorApp.DBManagerObj.ExecuteBatchInsert(savedCasesSiteGrpQual);
				_bellatorApp.DBManagerObj.CommitTransaction();

				MessageLogger.Logger.LogMessage("Saved Case Save End Time:" + DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss", Valnoria.BusinessObjects.SymConverter.Culture), MessageLogger.Logger.Level.Info);
				timer.Stop();
				// The duration comes from the timer started before the case row was built, so it
				// covers all four writes.
				MessageLogger.Logger.LogMessage("Saved Case Save Difference:" + timer.Duration.ToString(Valnoria.BusinessObjects.SymConverter.Culture), MessageLogger.Logger.Level.Info);
				// Matches the Cursor.Show call made before the save began.
				Cursor.Hide();
			}
		}
	}
}
