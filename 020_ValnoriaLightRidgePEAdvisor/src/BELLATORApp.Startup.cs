namespace Valnoria.LightRidge.PEAdvisor
{
    using System;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using Valnoria.LightRidge.DashBoardControlsLibrary;
    using Valnoria.LightRidge.PEAdvisor.DataStore;
    using Valnoria.LightRidge.ExcelWrapper;
    using Valnoria.LightRidge.Options;
    using Valnoria.LightRidge.BusinessObjects;
    using Valnoria.Database;
    using Valnoria.Utils.Alert.Messages;
    using Valnoria.LightRidge.BusinessObjects.Utilities;
    using Valnoria.Utils.Cryptography;
    using Valnoria.LightRidge.ExecutionEngine;
    using Syncfusion.Windows.Forms.Grid;
    using System.Reflection;
    using System.Runtime.Remoting;
    using Valnoria.LightRidge.HistorianConnect;
    using Valnoria.Utils.TimerUtils;
    using Valnoria.Utils.XMLUtils;
    using Valnoria.Utils.MessageLogger;
    using Valnoria.Elronor.ScriptRunner;
    using Valnoria.LightRidge.ExecutionEngine.Model;
    using Valnoria.Utils.HeaderDispatcher;
    using Valnoria.LightRidge.Runcontrol;
    using MessagePanel = Valnoria.CCLibrary.Controls.MessagePanel;

    // class: BELLATORApp - launch program for the BELLATOR PE-Advisor application
	public partial class BELLATORApp
	{
		/// <summary>
		/// log in and load the PE-Advisor model
		/// </summary>
		public void Initialize()
		{
			//initizalize database manager
			int selectedDBIndex = _bellatorOptions.SelectedDBIndex;
			Valnoria.LightRidge.Options.DBOptions.DBInfo connInfo = _bellatorOptions.DataBaseConnectionInfosObj[selectedDBIndex];

			//check to see if the file path is .\ , then map to startup path
			if(connInfo.DatabaseFilePath.StartsWith(@".\"))
			{
				connInfo.DatabaseFilePath = connInfo.DatabaseFilePath.Replace(@".\",_appPath +"\\");
			}
			
			string header = BELLATORHeaderText.GetHeaderString("SID_INIT_DATABASE");
			loginForm.ShowProgress(header);
			try
			{
				_dbManager = new DBManager(connInfo, true);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"PE-Advisor login error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				loginForm.ErrorMessage=ex.Message;
				return;
			}

			string errorMessage;
			
			try
			{
				if(_dbManager.Login(loginForm.UserName,loginForm.PassW) == false)
				{					
					errorMessage = BELLATORHeaderText.GetHeaderString("SID_LOGIN_FAILED");
					loginForm.ErrorMessage = errorMessage;
					return;
				}
			}
			catch(Exception ex)
			{
				loginForm.ErrorMessage=ex.Message;
				return;
			}

			_bellatorLogin = new Valnoria.LightRidge.BusinessObjects.BELLATORLogin();
			string loginUserID = DBManagerObj.AccessControlModel.UserID;
			if (loginUserID != null) loginUserID = loginUserID.Replace("'", "''");
			DBManagerObj.PopulateObject(_bellatorLogin,typeof(Valnoria.LightRidge.BusinessObjects.BELLATORLogin)," where UserID = '" + loginUserID + "'");

			UID = _bellatorLogin.UserID;
			_bellatorLogin.LoginDateTime = DateTime.UtcNow;
						
			if(connInfo != null)
			{
                if (SessionDBManagerObj==null)
				{
					try{
                        SessionDBManagerObj = new DBManager(connInfo);
					}
					catch
					{
						return;
					}
				}
                SessionDBManagerObj.Login(loginForm.UserName, loginForm.PassW, true);
			}

			if(RememberPwd)
			{
				_bellatorOptions.RememberPwd = true;
				_bellatorOptions.LastLoggedInUserPwd = CryptographyUtils.EncryptedPassword(loginForm.PassW);
			}
			else
			{
				_bellatorOptions.RememberPwd = false;
				_bellatorOptions.LastLoggedInUserPwd = "";
			}

			if (ResetNamedRangesFile)
			{
				String[] tempFilesList;

				tempFilesList = Directory.GetFiles(Application.StartupPath,"*.temp");

				foreach (String tempFile in tempFilesList)
				{
					FileInfo fileDir = new FileInfo(tempFile);

					fileDir.Delete();
				}
			}

            UpdateSession();
		    _loginTimer = new System.Threading.Timer(new TimerCallback(loginTimer_Tick), null, 0, 30000);

		    _bindingManager = new BELLATORBindingManager();
			
			_cascadingBindingManager = new BELLATORBindingManager();

			_compPropHistPropBindingManager = new BELLATORBindingManager();
			
			//get model folder location from modelconfiguration
			BELLATORModelConfiguration modelConfig = new BELLATORModelConfiguration();
			_dbManager.PopulateObject(modelConfig, typeof(BELLATORModelConfiguration)," WHERE ParamName ='ModelFolder'");			
			string modeltFilePath = modelConfig.ParamValue;

			//Load tuning connection objects
			BELLATORTuningConnections tuningConnection = new BELLATORTuningConnections();
			_dbManager.PopulateCollection(tuningConnection);
			_bellatorOptions.TuningConnectionObj = tuningConnection;

            //Load Offline connection objects
            BELLATOROfflineConnections offlineConnection = new BELLATOROfflineConnections();
            _dbManager.PopulateCollection(offlineConnection);
            _bellatorOptions.OfflineConnectionObj = offlineConnection;

            //Load Recording Values connection objects
            BELLATORRecordingValuesConnections recordingconnection = new BELLATORRecordingValuesConnections();
            _dbManager.PopulateCollection(recordingconnection);
            _bellatorOptions.RecordingValuesConnectionObj = recordingconnection;
		
			//Load the messaging server info
			BELLATORMessagingServerInfo messagingConnection = new BELLATORMessagingServerInfo();
			_dbManager.PopulateObject(messagingConnection, typeof(BELLATORMessagingServerInfo), null);
			_bellatorOptions.MessagingServerInfoObj = messagingConnection;
			
			//load the bellator data store
			header = BELLATORHeaderText.GetHeaderString("SID_INIT_DATASTORE");
			loginForm.ShowProgress(header);
			_bellatorDataStore = new BELLATORDataStore(_dbManager);

			header = BELLATORHeaderText.GetHeaderString("SID_LOAD_EXCEL");
			loginForm.ShowProgress(header);
			_symExcelWrapper = new Valnoria.LightRidge.ExcelWrapper.SymExcelWrapper(modeltFilePath);
			_executionEngine.SymExcelWrapperObj = _symExcelWrapper;
			
			header = BELLATORHeaderText.GetHeaderString("SID_INIT_BELLATOR_MODEL");
			loginForm.ShowProgress(header);
			loginForm.SetControlEnabledState(false);
			Logger.LogMessage("Start of Model Loading:" + DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss",Valnoria.BusinessObjects.SymConverter.Culture), Logger.Level.INFO);
#if DEBUG
			HiPerfTimer modelTimer = new HiPerfTimer();
			modelTimer.Start();
#endif
			BELLATORModel.Initialize(_dbManager);
#if DEBUG			
			modelTimer.Stop();
			Logger.LogMessage("Total time taken in Model Loading:" + modelTimer.Duration.ToString(Valnoria.BusinessObjects.SymConverter.Culture), Logger.Level.INFO);			
#endif
			Logger.LogMessage("End of Model Loading:" + DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss", Valnoria.BusinessObjects.SymConverter.Culture), Logger.Level.INFO);
			header = BELLATORHeaderText.GetHeaderString("SID_INIT_EXCEL");
			loginForm.ShowProgress(header);
			LRREEModel.Initialize(_dbManager, _symExcelWrapper);
			
			header = BELLATORHeaderText.GetHeaderString("SID_LOAD_PROJECT_CONFIG");
			loginForm.ShowProgress(header);
			BELLATORProjectConfiguration projConfigObj = new BELLATORProjectConfiguration();
						
			header = BELLATORHeaderText.GetHeaderString("SID_INIT_MAIN_FRAME");
			loginForm.ShowProgress(header);
			BELLATORWaitWindowUtility.Initialize(_mainframe);

			header = BELLATORHeaderText.GetHeaderString("SID_POPULATE_PROJECT_CONFIG");
			loginForm.ShowProgress(header);
			_appLocaleID = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;
			GetOptions().EnablePET = BELLATORModel.ChildModel.BELLATORProjConfigObj.EnablePET;


		    RunOptionsObj = (RunOptions) SGTXmlSerializer.DeserializeXML(Application.StartupPath + "\\Runoptions.xml", typeof(RunOptions));
		    ActiveRunControlSet = RunOptionsObj.RunControlSetsObj[RunOptionsObj.SelectedRunControlIndex];

		    header = BELLATORHeaderText.GetHeaderString("SID_SET_HIST_BINDING");
			loginForm.ShowProgress(header);
			SetPropertyHistorianBinding();
			LRRUIManagerObj.InitializeDataQualityWindow();
			LRRUIManagerObj.RefreshDataQualityGrid(true);
			
			UpdateOverridePoints();

			header = BELLATORHeaderText.GetHeaderString("SID_LOAD_MAIN_FRAME");
			loginForm.ShowProgress(header);

			SetPEStatusBar(connInfo);
			ApplyOverrides();
			ApplyGroupOverrides();

			SetPropertyValueBinding();
			SetGroupPropertyValueBinding();
			
			loginForm.DialogResult = DialogResult.OK;
			
			_bellatorOptions.ShowRunStatus = true;

			BELLATORAlert.RollOverLimit = _bellatorOptions.GUIPreferencesObj.RollOverLimit;
            
			//initialize trend message panel
			InitializeMessagePanel();

			loginForm.SetControlEnabledState(true);

            //Hide Excel Window
            _symExcelWrapper.ShowWindow(false);

		}

		public void InitializeMessagePanel()
		{
			var messagePanel = new MessagePanel();
			messagePanel.Opacity = 0;
			BELLATORAlert.InitializeMessagePanel(messagePanel);
			messagePanel.Show();
			BELLATORAlert.Hide();
			messagePanel.Opacity = 1;		
		}


        public void InitializeReconnect()
        {
            int selectedDBIndex = _bellatorOptions.SelectedDBIndex;
            Valnoria.LightRidge.Options.DBOptions.DBInfo connInfo = _bellatorOptions.DataBaseConnectionInfosObj[selectedDBIndex];

            if (connInfo.DatabaseFilePath.StartsWith(@".\"))
                connInfo.DatabaseFilePath = connInfo.DatabaseFilePath.Replace(@".\", _appPath + "\\");

            string header = BELLATORHeaderText.GetHeaderString("SID_REINIT_DATABASE");

            try
            {
                _dbManager = new DBManager(connInfo);
            }
            catch
            {
                return;
            }
            if (connInfo != null)
            {
                if (SessionDBManagerObj != null)
                    TerminateSession();
                else
                {
                    try
                    {
                        SessionDBManagerObj = new DBManager(connInfo);
                    }
                    catch
                    {
                        return;
                    }
                }
            }
            else
            {
                Terminate();
            }

            string errorMessage;


            try
            {
                if (_dbManager.Login(loginForm.UserName, loginForm.PassW) == false)
                {
                    errorMessage = BELLATORHeaderText.GetHeaderString("SID_LOGIN_FAILED");

                    return;
                }
            }
            catch (Exception)
            {
                return;
            }

            _bellatorLogin = new BELLATORLogin();
            string loginUserID = DBManagerObj.AccessControlModel.UserID;
            if (loginUserID != null) loginUserID = loginUserID.Replace("'", "''");
            DBManagerObj.PopulateObject(_bellatorLogin, typeof(BELLATORLogin), " where UserID = '" + loginUserID + "'");
            _bellatorLogin.LoginDateTime = DateTime.UtcNow;

            if (connInfo != null)
            {
                SessionDBManagerObj.Login(loginForm.UserName, loginForm.PassW, true);
            }
			UpdateSession();
		    _loginTimer = new System.Threading.Timer(new TimerCallback(loginTimer_Tick), null, 0, 30000);

            _dataAdapter = new DataAdapter();
            _dataAdapter.Initialized(connInfo);
            _bindingManager = new BELLATORBindingManager();
            
            _cascadingBindingManager = new BELLATORBindingManager();
            
            _compPropHistPropBindingManager = new BELLATORBindingManager();
            //get model folder location from modelconfiguration
            BELLATORModelConfiguration modelConfig = new BELLATORModelConfiguration();
            _dbManager.PopulateObject(modelConfig, typeof(BELLATORModelConfiguration), " WHERE ParamName ='ModelFolder'");
            string modeltFilePath = modelConfig.ParamValue;

            BELLATORTuningConnections tuningConnection = new BELLATORTuningConnections();
            _dbManager.PopulateCollection(tuningConnection);
            _bellatorOptions.TuningConnectionObj = tuningConnection;

            BELLATOROfflineConnections offlineConnection = new BELLATOROfflineConnections();
            _dbManager.PopulateCollection(offlineConnection);
            _bellatorOptions.OfflineConnectionObj = offlineConnection;

            BELLATORRecordingValuesConnections recordingconnection = new BELLATORRecordingValuesConnections();
            _dbManager.PopulateCollection(recordingconnection);
            _bellatorOptions.RecordingValuesConnectionObj = recordingconnection;

            //load the bellator data store
            header = BELLATORHeaderText.GetHeaderString("SID_INIT_DATASTORE");			
			loginForm.ShowProgress(header);
		    _bellatorDataStore = new BELLATORDataStore(_dbManager);

            header = BELLATORHeaderText.GetHeaderString("SID_LOAD_EXCEL");
            _symExcelWrapper = new Valnoria.LightRidge.ExcelWrapper.SymExcelWrapper(modeltFilePath);
            _executionEngine.SymExcelWrapperObj = _symExcelWrapper;

            header = BELLATORHeaderText.GetHeaderString("SID_INIT_BELLATOR_MODEL");
            HiPerfTimer timer = new HiPerfTimer();
            timer.Start();
            Logger.LogMessage("Start of Model Loading:" + DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss", Valnoria.BusinessObjects.SymConverter.Culture), Logger.Level.INFO);
            BELLATORModel.Initialize(_dbManager);
            Logger.LogMessage("End of Model Loading:" + DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss", Valnoria.BusinessObjects.SymConverter.Culture), Logger.Level.INFO);
            timer.Stop();
            Logger.LogMessage("Total time taken in Model Loading:" + timer.Duration.ToString(Valnoria.BusinessObjects.SymConverter.Culture), Logger.Level.INFO);

            header = BELLATORHeaderText.GetHeaderString("SID_INIT_EXCEL");
            LRREEModel.Initialize(_dbManager, _symExcelWrapper);

            header = BELLATORHeaderText.GetHeaderString("SID_LOAD_PROJECT_CONFIG");

            header = BELLATORHeaderText.GetHeaderString("SID_INIT_MAIN_FRAME");
            BELLATORWaitWindowUtility.Initialize(_mainframe);

            header = BELLATORHeaderText.GetHeaderString("SID_POPULATE_PROJECT_CONFIG");
            _appLocaleID = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;
            GetOptions().EnablePET = BELLATORModel.ChildModel.BELLATORProjConfigObj.EnablePET;

            header = BELLATORHeaderText.GetHeaderString("SID_SET_HIST_BINDING");
            SetPropertyHistorianBinding();
            try
			{
                LRRUIManagerObj.InitializeModesDialog();
            }
			catch
			{
			}
            LRRUIManagerObj.RefreshDataQualityGrid(true);

            UpdateOverridePoints();

            header = BELLATORHeaderText.GetHeaderString("SID_LOAD_MAIN_FRAME");

            SetPEStatusBar(connInfo);
            ApplyOverrides();
            ApplyGroupOverrides();
            SetPropertyValueBinding();
            SetGroupPropertyValueBinding();

            loginForm.DialogResult = DialogResult.OK;
            BELLATORAlert.RollOverLimit = _bellatorOptions.GUIPreferencesObj.RollOverLimit;
            _symExcelWrapper.ShowWindow(false);
        }

        public void UnLoadScriptingAppDomain(AppDomain scriptingAppDomainToUnload)
		{
			AppDomain.Unload(scriptingAppDomainToUnload);
			_scriptingAppDomain = null;
            GC.Collect();
		}

		public void ReloadScriptingAppDomain()
		{
            _scriptingAppDomain = AppDomain.CreateDomain(Guid.NewGuid().ToString());
			AssemblyName scriptingAssemblyName = AssemblyName.GetAssemblyName(Application.StartupPath + @"\Valnoria.Elronor.ScriptRunner.dll");
			_scriptingAppDomain.Load(scriptingAssemblyName);
			ObjectHandle oh = _scriptingAppDomain.CreateInstance(scriptingAssemblyName.Name,"Valnoria.Elronor.ScriptRunner.BELLATORScriptRunner");
			_scriptRunner = (BELLATORScriptRunner)oh.Unwrap();
		}

		public void SetPropertyValueBinding()
		{
			Valnoria.BusinessObjects.TrackingController.SetTracking(false);
			foreach(Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty compProp in Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteComponentPropertiesObj)
			{
				try{
					AddPropertyValueBindings(compProp);
				}catch(Exception ex)
				{
					Logger.LogMessage(typeof(BELLATORApp), "Exception in Property Value Cascading Bindings of Property ID:- " + compProp.ID + ex.Message, Logger.Level.INFO);
				}
			}
			Valnoria.BusinessObjects.TrackingController.SetTracking(true);
		}
		

		public void SetPropertyValueBinding(Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValues bellatorSiteCompPropvalues)
		{
			Valnoria.BusinessObjects.TrackingController.SetTracking(false);
			if(bellatorSiteCompPropvalues != null)
			{
				AddPropertyValueBindings(bellatorSiteCompPropvalues);
			}
			Valnoria.BusinessObjects.TrackingController.SetTracking(true);
		}

		public void SetGroupPropertyValueBinding()
		{
			Valnoria.BusinessObjects.TrackingController.SetTracking(false);
			foreach( Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentGroupProperty siteCompGrpCol in Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteComponentGroupPropertiesObj)
			{
				string grpPropId = siteCompGrpCol.GroupPropertyID;
				List<IPropertyValue> bellatorGrpQfrequalValuesCol = Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValuesFromGroupPropID(grpPropId);
				
				if(bellatorGrpQfrequalValuesCol !=null)
				{
					foreach(IPropertyValue propVal in bellatorGrpQfrequalValuesCol)
					{
						Valnoria.LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValue bellatorSiteGrpQualifierValues = propVal as Valnoria.LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValue;
						try
						{
						    string qualifierId = bellatorSiteGrpQualifierValues.QualifierID;
						    string lookUpPropertiesId = bellatorSiteGrpQualifierValues.LookUpPropertiesID;
                            string modeID = bellatorSiteGrpQualifierValues.ModeID;

                            AddGroupPropertyValueBindings(grpPropId,qualifierId, lookUpPropertiesId, modeID);							

						}
						catch(Exception ex)
						{
							Logger.LogMessage(typeof(BELLATORApp), "Exception in GroupPropertyValue Cascading Bindings of Qualifier ID:- " + bellatorSiteGrpQualifierValues.QualifierID + ",LookUpPropertiesID:- " + bellatorSiteGrpQualifierValues.LookUpPropertiesID + ex.Message, Logger.Level.INFO);
						}
					}
				}	
			}
			Valnoria.BusinessObjects.TrackingController.SetTracking(true);
		}

		public void SetGroupPropertyValueBinding(Valnoria.LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValues bellatorSiteGrpQualifierValues)
		{
			Valnoria.BusinessObjects.TrackingController.SetTracking(false);
			foreach( Valnoria.LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValue siteCompGrpCol in bellatorSiteGrpQualifierValues)
			{
				try
				{
					string groupPropertyID = siteCompGrpCol.GroupPropertyID;
					string qualifierId = siteCompGrpCol.QualifierID;
					string lookUpPropertiesId = siteCompGrpCol.LookUpPropertiesID;
                    string modeID = siteCompGrpCol.ModeID;

                    AddGroupPropertyValueBindings(groupPropertyID, qualifierId, lookUpPropertiesId, modeID);	
				}
				catch(Exception ex)
				{
					Logger.LogMessage(typeof(BELLATORApp), "Exception in GroupPropertyValueBinding Cascading Bindings of Qualifier ID:- " + siteCompGrpCol.QualifierID + ",LookUpPropertiesID:- " + siteCompGrpCol.LookUpPropertiesID + ex.Message , Logger.Level.INFO);
				}
			}
			Valnoria.BusinessObjects.TrackingController.SetTracking(true);
		}
		

		private void SetPEStatusBar(Valnoria.LightRidge.Options.DBOptions.DBInfo dbinf)
		{
			string dbpath="";

			dbpath = dbinf.DatabaseFilePath;
			if(dbpath == "") dbpath = dbinf.ServerName;
			
			_mainframe.PanelUserName = loginForm.UserName;
			_mainframe.PanelDBName = dbinf.DatabaseName;
			_mainframe.PanelDBType = dbinf.DatabaseTypeStr;
			_mainframe.PanelDBPath = "Server: " + dbpath;
		}


		private void EnCryptyPassword(Valnoria.LightRidge.Options.BELLATOROptions bellatorOptionsObj)
		{
			int databaseInfoIndex = 0;
			int dbInfosCount = 0;						
			Valnoria.LightRidge.Options.DBOptions.DBConnectionInfos dbInfos = bellatorOptionsObj.DataBaseConnectionInfosObj;

			dbInfosCount = dbInfos.Count;

			for(databaseInfoIndex=0; databaseInfoIndex<dbInfosCount; databaseInfoIndex++)
			{
				string databasePassword = (dbInfos[databaseInfoIndex].DatabasePWD == null)?"":dbInfos[databaseInfoIndex].DatabasePWD.ToString(Valnoria.BusinessObjects.SymConverter.Culture);
				if(databasePassword != "")
				{
					databasePassword = CryptographyUtils.EncryptedPassword(databasePassword);
					dbInfos[databaseInfoIndex].DatabasePWD = databasePassword;
				}
			}
		}

		private void DecryptyPassword()
		{
			int databaseInfoIndex = 0;
			int dbInfosCount = 0;						
			Valnoria.LightRidge.Options.DBOptions.DBConnectionInfos dbInfos = _bellatorOptions.DataBaseConnectionInfosObj;

			dbInfosCount = dbInfos.Count;

			for(databaseInfoIndex=0; databaseInfoIndex<dbInfosCount; databaseInfoIndex++)
			{
				string databasePassword = (dbInfos[databaseInfoIndex].DatabasePWD == null)?"":dbInfos[databaseInfoIndex].DatabasePWD.ToString(Valnoria.BusinessObjects.SymConverter.Culture);
				if(databasePassword != "")
				{
					databasePassword = CryptographyUtils.DecryptPassword(databasePassword);
					dbInfos[databaseInfoIndex].DatabasePWD = databasePassword;
				}
			}
		}
		

		public void Terminate()
		{  
			EnCryptyPassword(GetOptions());
			SGTXmlSerializer.SerializeAsXML(GetOptionFileName(),typeof(Valnoria.LightRidge.Options.BELLATOROptions),GetOptions());
			if (SymExcelWrapperObj != null)
			{
				SymExcelWrapperObj.Terminate();
			}
			if(ActiveRunControlSet != null)
		    {
                string fileName = Application.StartupPath + "\\Runoptions.xml";
                SGTXmlSerializer.SerializeAsXML(fileName, typeof(Valnoria.LightRidge.Runcontrol.RunOptions), RunOptionsObj, false);
		    }
			
		    //Need to persist override points to teh databse
            this.OverridesWindow.ClearSavedCaseOverrides();

			BELLATOROverrides overrides = BELLATORModel.ChildModel.Overrides.GetChanges();
			
			if(overrides.Count > 0 )
			{				
				DBManagerObj.CommitCollection(overrides);
			}

			BELLATORGroupOverrides grpOverrides = BELLATORModel.ChildModel.GroupOverrides.GetChanges();
			if(grpOverrides.Count > 0)
			{				
				DBManagerObj.CommitCollection(grpOverrides);								
			}

			BELLATORAggregateOverrides aggregationOverrides = BELLATORModel.ChildModel.AggregateOverrides.GetChanges();
			if(aggregationOverrides.Count > 0 )
			{
				DBManagerObj.CommitCollection(aggregationOverrides);
			}

			BELLATORAggGroupOverrides aggGroupOverrides = BELLATORModel.ChildModel.GroupAggOverrides.GetChanges();
			if(aggGroupOverrides.Count > 0)
			{				
				DBManagerObj.CommitCollection(aggGroupOverrides);								
			}

			if (LoadedOffLineHistorianAssemblies.ContainsKey(OFFLINE))
			{
				LordaVexConnection offlineHistorianConnection = LoadedOffLineHistorianAssemblies[OFFLINE].HistorianConnectionObj;

				if(offlineHistorianConnection != null)
					DBManagerObj.CommitObject(offlineHistorianConnection);
			}		
			
		    TerminateSession();
		}


		[STAThread]
		static void Main(string[] args) 
		{				
			BELLATORApp bellatorApp = new BELLATORApp(args);			
		}
				
		public BELLATOROptions GetOptions()
		{
			return _bellatorOptions;
		}


		public string GetOptionFileName()
		{			
			return _appPath + optionsFile;
		}


		public void ApplyOverrides()
		{
			Valnoria.LightRidge.BusinessObjects.BELLATOROverrides overrides = Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.Overrides;
			foreach(Valnoria.LightRidge.BusinessObjects.BELLATOROverride aoverride in overrides)
			{
				string sitePropertyId = aoverride.SiteComponentPropertyID;
				string modeId = aoverride.ModeID;

				Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty siteCompProp = Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sitePropertyId);
				if(siteCompProp != null)
				{
					Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue siteCompPropertyValue =  siteCompProp.GetValueObjectForPropertyMode(modeId);
                    if (siteCompPropertyValue != null)
                    {
                        siteCompPropertyValue.IsOverrided = true;
                        siteCompPropertyValue.DataConfidenceLevelID = aoverride.DataConfidenceLevelID;
                        siteCompPropertyValue.PropertyValue = ConvertUOM(aoverride.UOM, siteCompPropertyValue.GetUOMID(), aoverride.PostOverrideValue);
                        siteCompPropertyValue.OverridedValue = ConvertUOM(aoverride.UOM, siteCompPropertyValue.GetUOMID(), aoverride.PreOverrideValue);
                    }
				}
			}
		}

		private string ConvertUOM(string oldUOMValue, string newUOMValue, string propVal)
		{
			string convertedVal = "";			
			if( propVal != null && propVal != "")
			{
				if(oldUOMValue == newUOMValue || String.IsNullOrEmpty(oldUOMValue) || String.IsNullOrEmpty(newUOMValue))
				{
					convertedVal = propVal;
					return convertedVal;
				}
                if (oldUOMValue != null && oldUOMValue != "" && newUOMValue != null && newUOMValue != "")
				{
					convertedVal = UOMConversionUtility.ConvertUOM(oldUOMValue, newUOMValue, propVal, null);
				}	
			}
			return convertedVal;
		}
	}
}
