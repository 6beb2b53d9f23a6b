/*
 * Holds the parts of the main application object that re-apply overrides after a rollback, ask
 * about unsaved screen edits before a run, load options, record run sets and keep the login
 * session row up to date. The save check walks a form's control tree recursively. It reads and
 * clears static change flags owned by each view type, so each form is asked about at most once per
 * walk. Session methods and the run-completed handler write through shared manager and historian
 * objects. Run completion then hands UI updates to the main frame's thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Resources;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using System.Security.Principal;
using System.Security.Permissions;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using Valnoria.LightRidge.Options;
using Valnoria.LightRidge.Options.VersionInfo;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.PEAdvisor.CommonViews;
using Valnoria.LightRidge.PEAdvisor.GroupProperties;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Valnoria.LightRidge.Runcontrol;
using Valnoria.LightRidge.HistorianConnect;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.Database;
using Valnoria.Globals.Enums;
using Valnoria.Utils;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;
using Valnoria.BusinessObjects;
using Valnoria.Lightridge.LRRUI.Controls;
using Valnoria.Lightridge.LRRUI;
using MessageLogger = Valnoria.Utils.MessageLogger;
using DBOptions = Valnoria.LightRidge.Options.DBOptions;
using XMLUtils = Valnoria.Utils.XMLUtils;

namespace Valnoria.LightRidge.PEAdvisor
{
	public partial class BELLATORApp
	{
		/// <summary>
		/// Re-applies each override in the given list to the live model. The override is looked up
		/// by ID, then its property value is looked up by site component property and mode. That
		/// value gets the post-override value, is flagged as overridden and is validated. An
		/// override that is not found, or whose property value is missing, is skipped without
		/// error.
		/// </summary>
		public void ProcessRollbackforPVOverrides(BELLATOROverrides pvoverrides)
		{
			foreach(BELLATOROverride ovrd in pvoverrides)
			{
				BELLATOROverride overrideObj =BELLATORModel.ChildModel.Overrides.GetOverrideObjByID(ovrd.ID);

				if(overrideObj != null)
				{
					BELLATORSiteComponentPropertyValue propvalue=BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(overrideObj.SiteComponentPropertyID,overrideObj.ModeID);

					if(propvalue != null)
					{
						propvalue.SetOverrideState(true);
						propvalue.PropertyValue =overrideObj.PostOverrideValue;
						propvalue.IsOverrided = true;
						propvalue.Validate();

						// Re-adds the override only when it is absent, so repeated rollbacks do
						// not add duplicates.
						if (!BELLATORModel.ChildModel.Overrides.Contains(overrideObj))
							BELLATORModel.ChildModel.Overrides.Add(overrideObj);
					}
				}
			}
		}
		/// <summary>
		/// Same steps as the property-value version, but for group qualifier values. Both the
		/// override and the value are found by the qualifier value ID rather than by a separate
		/// override ID.
		/// </summary>
		public void ProcessRollBackforQVOverrides(BELLATORGroupOverrides qvOverrides)
		{
			foreach(BELLATORGroupOverride ovrd in qvOverrides)
			{
				BELLATORGroupOverride overrideObj =BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(ovrd.SiteGroupPropertyQualifierValueID);
				if(overrideObj != null)
				{
					BELLATORSiteGroupPropertyQualifierValue QualVal = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(overrideObj.SiteGroupPropertyQualifierValueID);
					if(QualVal != null)
					{
						QualVal.SetOverrideState(true);
						QualVal.PropertyValue =overrideObj.PostOverrideValue;
						QualVal.IsOverrided = true;
                        QualVal.Validate();

                        if (!BELLATORModel.ChildModel.GroupOverrides.Contains(overrideObj))
							BELLATORModel.ChildModel.GroupOverrides.Add(overrideObj);
					}
				}
			}
		}

		# region private methods
		/// <summary>
		/// Recursive walk over a form's controls. The container branches test the exact runtime
		/// type, so a subclass of a listed view falls through to the grid branch. Every recursive
		/// call passes the same form, so it reaches the same branch again. Clearing each static
		/// flag after the first prompt is what stops the user being asked once per child control.
		/// </summary>
		private void CheckForSaveBeforRun(Control ctl, ILRRUIContainer container, Form frm)
		{
			// Children receive the form itself as their container, not the caller's container
			// argument.
			ILRRUIContainer _container = frm as ILRRUIContainer;

			try
			{

				string strScreenName = frm.Text;
				string strFormName = frm.GetType().ToString();

				string[] strArgs;

				if(container.GetType() == typeof(SavedViewForm))
				{
					strArgs = new string[]{strScreenName};
					SavedViewForm svObj = frm as SavedViewForm;
					if(SavedViewForm.BPropertyValChanged)
					{
						svObj.CheckForChanges(frm,true);
						SavedViewForm.BPropertyValChanged = false;
					}
				}
				else if (container.GetType() == typeof(GroupedPlantPropertiesView))
				{
					strArgs = new string[]{strScreenName};
					GroupedPlantPropertiesView sgvpObj = frm as GroupedPlantPropertiesView;
					if(GroupedPlantPropertiesView.BPropertyValChanged)
					{
						GridCheckForViewChanges.CheckForViewChanges(sgvpObj.IsChanged,null,sgvpObj.gridView,frm,null,null,false,null,null,null,null,true);
						GroupedPlantPropertiesView.BPropertyValChanged = false;
					}
				}
				else if(container.GetType() == typeof(GroupedPlantDataArrayView))
				{
					strArgs = new string[]{strScreenName};
					GroupedPlantDataArrayView sgvDataArrayObj = frm as GroupedPlantDataArrayView;
					if(GroupedPlantDataArrayView.BPropertyValChanged)
					{
						GridCheckForViewChanges.CheckForViewChanges(sgvDataArrayObj.IsChanged,null,sgvDataArrayObj.gridView,frm,null,null,false,null,null,null,null,true);
						GroupedPlantDataArrayView.BPropertyValChanged = false;
					}
				}
				else if(container.GetType() == typeof(InputOutputViews))
				{
					strArgs = new string[]{strScreenName};
					InputOutputViews ioView = frm as InputOutputViews;
					if(InputOutputViews.BPropertyValChanged)
					{
						ioView.CheckForIOViewsChanges(frm, true);
						InputOutputViews.BPropertyValChanged = false;
					}
				}
				else if(container.GetType() == typeof(UnifiedViewResultForm))
				{
					strArgs = new string[]{strScreenName};
					UnifiedViewResultForm uf = frm as UnifiedViewResultForm;
					if(UnifiedViewResultForm.BUnifiedResultFormChange)
					{
						DialogResult result = BELLATORMessagBox.ShowMessage("SID_UNSAVED_FORM","SID_LABEL",strArgs,MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button3);
						if(result == DialogResult.Yes)
						{
							uf.Save();
						}
						UnifiedViewResultForm.BUnifiedResultFormChange = false;
					}
				}
				else if(container.GetType() == typeof(ResultForm))
				{
					strArgs = new string[]{strScreenName};
					if(ResultForm.BIOViewsResultFormChange)
					{
						ResultForm rf = frm as ResultForm;
						DialogResult result = BELLATORMessagBox.ShowMessage("SID_UNSAVED_FORM","SID_LABEL",strArgs,MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button3);
						if(result == DialogResult.Yes)
						{
							rf.Save();
						}
						ResultForm.BIOViewsResultFormChange = false;
					}
				}
				else if(container.GetType() == typeof(GroupedPlantPropertiesResultForm))
				{
					strArgs = new string[]{strScreenName};
					GroupedPlantPropertiesResultForm  gpf = frm as GroupedPlantPropertiesResultForm;

					// A grouped result form tracks two separate flags, and the grid controller's
					// exact type decides which one applies. A controller of any other type leaves
					// both flags untouched.
					if(gpf.GridView.GetType() == typeof(GridQualifierViewController)&&GroupedPlantPropertiesResultForm.BGroupedPlantPropertiesResultFormChange )
					{
						DialogResult result = BELLATORMessagBox.ShowMessage("SID_UNSAVED_FORM","SID_LABEL",strArgs,MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button3);

						if(result == DialogResult.Yes)
						{
							gpf.Save();
						}
						GroupedPlantPropertiesResultForm.BGroupedPlantPropertiesResultFormChange = false;
					}
					else if(gpf.GridView.GetType() == typeof(GridDataArrayViewController)&& GroupedPlantPropertiesResultForm.BGroupedPlantPropertiesDataArrayResultFormChange)
					{
						DialogResult result = BELLATORMessagBox.ShowMessage("SID_UNSAVED_FORM","SID_LABEL",strArgs,MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button3);
						if(result == DialogResult.Yes)
						{
							gpf.Save();
						}
						GroupedPlantPropertiesResultForm.BGroupedPlantPropertiesDataArrayResultFormChange = false;
					}
				}
				else
				{
					// Only a control whose type is exactly GridGroupingControl is checked here.
					// Its changes are matched to this form by comparing each changed-record
					// entry's screen name with the form's caption.
					if(ctl.GetType() == typeof(GridGroupingControl))
					{
						GridGroupingControl grd = ctl as GridGroupingControl;
						if(GridChangedRecordLists.GetInstance().Count > 0)
						{

							IEnumerator ienum=GridChangedRecordLists.GetInstance().GetEnumerator();
							while(ienum .MoveNext())
							{
								string strFormName1 = ((GridChangedRecord)ienum.Current).ScreenName.ToString();

								if (frm.Text == strFormName1)
								{
									if(((GridChangedRecord)ienum.Current).ChangedRecordList!=null)
									{
										if(((GridChangedRecord)ienum.Current).ChangedRecordList.Count !=0)
										{
											strArgs = new string[]{strFormName1};
											if(((GridChangedRecord)ienum.Current).ChangedRecordList.Count > 0)
											{
												// The flag is cleared whichever answer is given. Yes
												// saves through the container and drops the entry;
												// No rolls the grid back.
												DialogResult result = BELLATORMessagBox.ShowMessage("SID_UNSAVED_FORM","SID_LABEL",strArgs,MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button3);

												if(result == DialogResult.Yes)
												{
													container.Save();
													GridChangedRecordLists.GetInstance().Remove(strFormName1);
												}
												else
												{
													// The rollback runs on a delegate's asynchronous
													// call. This thread pumps window messages every 10
													// ms until it finishes, so the UI keeps painting.
													// EndInvoke comes after the refresh and surfaces any
													// exception thrown by the rollback, which the outer
													// catch then absorbs.
													RollBackChangesDel rollBackDel = new RollBackChangesDel(this.RollBackAllChanges);
													IAsyncResult iAR = rollBackDel.BeginInvoke(grd,null,null);
													while(!iAR.IsCompleted)
													{
														Application.DoEvents();
														Thread.Sleep(10);
													}
													grd.Refresh();
													rollBackDel.EndInvoke(iAR);
													// strScreenName is the form caption, which equals
													// strFormName1 here, so the same entry is removed as
													// in the Yes path.
													GridChangedRecordLists.GetInstance().Remove(strScreenName);

												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}
			// Runs even if the block above threw, so one failing control does not stop the walk of
			// its siblings and children.
			if(ctl.Controls !=null)
			{
				foreach (Control c in ctl.Controls)
				{
					CheckForSaveBeforRun(c, _container,frm);
				}
			}

		}
		private void RollBackAllChanges(GridGroupingControl ggc)
		{
			SyncGridUtilities.RollBackChanges(ggc,true);
		}
		# endregion 
		
		# region Events
		/// <summary>
		/// Forwards subscriptions straight to the gk delegate field that Reconnect raises.
		/// </summary>
		public event EventHandler ReconnectCompleted
		{
			add
			{
				gk += value;
			}
			remove
			{
				gk -= value;
			}
		}
		/// <summary>
		/// Session heartbeat: each tick rewrites the login row with a fresh timestamp.
		/// </summary>
		private void  loginTimer_Tick(object sender)
		{
			try
			{
				UpdateSession();
			}
			catch (Exception)
			{
				// The next tick tries the update again.
			}
		}
		# endregion

		    
		/// <summary>
		/// Returns true only when the version file loads. A missing or unreadable options file
		/// instead falls back to new BELLATOROptions(true), but a missing version file makes
		/// startup fail.
		/// </summary>
		private bool LoadOptions()
		{
			try
			{
				_bellatorOptions = XMLUtils.SGTXmlSerializer.DeserializeXML(_appPath+optionsFile, typeof(BELLATOROptions)) as BELLATOROptions;

				if (_bellatorOptions == null)
				{
					_bellatorOptions = new BELLATOROptions(true);
				}

				_bellatorOptions.LoadDefaultFormats();

                _bellatorVersionInfo =XMLUtils.SGTXmlSerializer.DeserializeXML(_appPath+versionFile, typeof(BELLATORVersionInfo)) as BELLATORVersionInfo;
				if (_bellatorVersionInfo == null)
				{
					return false;
				}				
								
				// If SelectedDBIndex is outside the connection list, the indexer throws and the
				// catch returns false.
				int selIndex = _bellatorOptions.SelectedDBIndex;
				if (_bellatorOptions.DataBaseConnectionInfosObj.Count > 0)
				{
					DBOptions.DBInfo dbInfo = _bellatorOptions.DataBaseConnectionInfosObj[selIndex];
					// Expands a leading relative marker against the app folder. Example:
					// ".\data\lr.db" with _appPath "C:\App" becomes "C:\App\data\lr.db". Replace
					// swaps every ".\" in the path, not only the first.
					if (dbInfo.DatabaseFilePath.StartsWith(@".\"))
						dbInfo.DatabaseFilePath = dbInfo.DatabaseFilePath.Replace(@".\",(_appPath+@"\"));
					// The password is decrypted only when at least one connection entry exists.
					DecryptyPassword();
				}
				if (_bellatorOptions.HistTextCollection != null)
				{   
					string[] histTextArray = _bellatorOptions.HistTextCollection;
					// A fresh list replaces any texts from an earlier load instead of adding to
					// them.
					HistorianUtilities.ArrHistTexts = new ArrayList();

					foreach (string histText in histTextArray)
						HistorianUtilities.ArrHistTexts.Add(histText);	
			
				}
				return true;
			}
			catch(Exception ex)
			{
                // Any exception is logged at INFO level and reported to the caller as false.
                MessageLogger.Logger.LogMessage(typeof(LRRUIManager),"ShowWindow:"+ex.Message, MessageLogger.Logger.Level.INFO);
				return false;
			}
		}

		/// <summary>
		/// Returns null when the selected run control set does not record values. Otherwise it
		/// returns the ID of the run set named by RunRecordName, creating that run set if it does
		/// not exist yet.
		/// </summary>
		public string SaveRunset()
		{
			string runSetID = null;
			if(_runOptionsObj.RunControlSetsObj[_runOptionsObj.SelectedRunControlIndex].RecordValues)
			{
				BELLATORRunSets runSets = new BELLATORRunSets();
				BELLATORRunSet runSet = new BELLATORRunSet();
				// Single quotes are doubled for the SQL literal, so O'Neil becomes 'O''Neil'. A
				// null name is searched for as an empty string.
				this.RecordingValuesManagerObj.PopulateCollection(runSets," where RunName = '"+(RecordingValuesManagerObj.RunRecordName ?? "").Replace("'", "''")+"'");
				if(runSets.Count == 0)
				{
					// A preset RunRecordID is returned as is and no row is inserted for it. Only
					// when it is null is a GUID generated and a new run set saved under the
					// current user.
					runSetID = RecordingValuesManagerObj.RunRecordID;
					if(runSetID == null)
					{
						runSetID = System.Guid.NewGuid().ToString();
						BELLATORRunSet runSetObj = new BELLATORRunSet();
						runSetObj.RunID = runSetID;
						runSetObj.UserID = this._bellatorLogin.UserID;
						runSetObj.RunName = RecordingValuesManagerObj.RunRecordName;
						runSetObj.ObjectState = DBOperation.Insert;
						RecordingValuesManagerObj.CommitObject(runSetObj);
					}
				}
				else
				{
					runSet = runSets[0];					
					return runSet.RunID;
				}
			}
			return runSetID;
		}		

		
		/// <summary>
		/// Returns false only when reading inputs from the engine is enabled and the user answers
		/// No; in every other case it returns true.
		/// </summary>
		private bool CheckReadIputsFromEngine()
		{			
			if(GetOptions().ReadInputsFromEngine)
			{
				DialogResult result = BELLATORMessagBox.ShowMessage ("SID_FLAG","SID_ENGINERUN",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
				if(result == DialogResult.No)
				{
					return false;
				}
				else
				{						
					return true;
				}
			}
			else
			{
				return true;
			}
		}
		
		/// <summary>
		/// Writes the UTC time and IsLoggedIn = true to the same login object that TerminateSession
		/// later marks as logged out.
		/// </summary>
		private void UpdateSession()
		{
			_bellatorLogin.CurrentDateTime = System.DateTime.UtcNow;
			_bellatorLogin.IsLoggedIn = true;
			
			SessionDBManagerObj.CommitObject(_bellatorLogin);
		}

		private void TerminateSession()
		{
			_bellatorLogin.CurrentDateTime = System.DateTime.UtcNow;
			_bellatorLogin.IsLoggedIn = false;
			SessionDBManagerObj.CommitObject(_bellatorLogin);
		}

		/// <summary>
		/// Subscribers are notified only after InitializeReconnect returns. An exception thrown
		/// there skips the event.
		/// </summary>
		public void Reconnect()
		{
			InitializeReconnect();
			if (this.gk != null)
				this.gk(this,new EventArgs());
		}

		public String BravotixHistorianType
		{
			get { return _bravotixHistorianType; }
			set { _bravotixHistorianType = value; }
		}

		private void _runController_ReceivedPoint(BELLATORHistData point,string startTime,string endTime)
		{ 
		}

		/// <summary>
		/// When SaveDataSets is set and the tuning historian is loaded, data may be back filled
		/// into the offline historian. That offline historian can be null if it was not loaded.
		/// Every other path updates the UI synchronously on the main frame's thread through Invoke.
		/// </summary>
		private void _runController_RunCompleted(object sender, EventArgs e)
		{
			MessageLogger.Logger.LogMessage("RUN COMPLETED", Valnoria.Utils.MessageLogger.Logger.Level.INFO);
			IHistorian onlinehistorian = null;
			IHistorian backFillHistorian = null;
			if(ActiveRunControlSet.SaveDataSets)
			{
				if (LoadedOffLineHistorianAssemblies.ContainsKey(TUNNING))
					onlinehistorian = LoadedOffLineHistorianAssemblies[TUNNING];

				if(onlinehistorian !=null)
				{
					if(ActiveRunControlSet.BackFillDatasets)
					{
						if (LoadedOffLineHistorianAssemblies.ContainsKey(OFFLINE))
							backFillHistorian = LoadedOffLineHistorianAssemblies[OFFLINE];
						onlinehistorian.BackFill(backFillHistorian,new AsyncCallback(BackFillingCompleted));
					}
					else
					{
						SetUIOnRunCompleteDel del = new SetUIOnRunCompleteDel(this.SetUIOnRunComplete);
						MainFrame.Invoke(del);
					}
				}
				else
				{
					SetUIOnRunCompleteDel del = new SetUIOnRunCompleteDel(this.SetUIOnRunComplete);
					MainFrame.Invoke(del);
				}
			}
			// This check is separate from the SaveDataSets check above, so with both flags set,
			// each block does its own back fill or UI update.
			if(ActiveRunControlSet.SaveToOfflineHistorian)
			{
				if (LoadedOffLineHistorianAssemblies.ContainsKey(OFFLINE))
					backFillHistorian = LoadedOffLineHistorianAssemblies[OFFLINE];
				if(backFillHistorian !=null)
				{
					if(ActiveRunControlSet.BackFillDatasets)
					{
						backFillHistorian = LoadedOffLineHistorianAssemblies[OFFLINE];
						// Starts a back fill on the offline historian with the same completion
						// callback as the tuning path.
						backFillHistorian.BackFill(backFillHistorian,new AsyncCallback(BackFillingCompleted));
					}
					else
					{
					SetUIOnRunCompleteDel del = new SetUIOnRunCompleteDel(this.SetUIOnRunComplete);
					MainFrame.Invoke(del);
					}
				}
				else
				{
					SetUIOnRunCompleteDel del = new SetUIOnRunCompleteDel(this.SetUIOnRunComplete);
					MainFrame.Invoke(del);
				}
			}
			else if(!ActiveRunControlSet.SaveDataSets)
			{
				SetUIOnRunCompleteDel del = new SetUIOnRunCompleteDel(this.SetUIOnRunComplete);
				MainFrame.Invoke(del);
			}
			// Runs on every path, after any synchronous UI update has returned. A back fill
			// started above may still be running at this point.
			CalculateRollUpValues();
		}
	}
}
