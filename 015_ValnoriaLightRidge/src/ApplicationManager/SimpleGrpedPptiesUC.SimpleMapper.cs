/*
 * Reads the direction and derivation settings for simple properties from an Excel mapper workbook.
 * With a validate box ticked, it writes fix-up SQL for each mismatch. With an update box ticked,
 * it changes the in-memory model objects, commits update SQL and saves that SQL to script files.
 * btnUpdate_Simple_Click makes two passes over the DBMapAttributes sheet, keyed by master property
 * ID and mode, then two over the DBMapCells sheet, keyed by site component property ID and mode:
 * the first pass of each pair merges the directions per key and the second applies them. The tick
 * boxes decide which writers are opened and which branches write to them, and the finally block
 * releases every writer through CloseWriter.
 */
using System;
using System.Collections;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;
using System.IO;
using System.Configuration.Install;

using System.Data;

using Valnoria.Utils.ExcelUtils;
using Valnoria.Utils.Validator;
using System.Collections.Generic;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.ExcelWrapper;
using Valnoria.Utils;

namespace Valnoria.LightRidge.ApplicationManager
{
	public partial class SimpleGrpedPptiesUC: System.Windows.Forms.UserControl		
	{		
		/// <summary>
		/// Closes a writer if it was opened. Most writers in the click handler are created only
		/// when their tick box is set and otherwise stay null, so the finally block can call this
		/// for all seven without tracking which exist. A writer already closed earlier in the
		/// handler is closed again here, which StreamWriter allows without error.
		/// </summary>
		private void CloseWriter(StreamWriter writer)
		{
			if(writer != null)
			{
				writer.Close();
			}
		}

		/// <summary>
		/// Runs the Update button of the Derivations and Directions box. Validate derivations and
		/// Update derivations drive the DBMapAttributes passes; Validate directions and Update
		/// directions drive the DBMapCells passes. Where both the update and the validate box of a
		/// pair are set, each entry takes the update branch and no validation line is written for
		/// it. The workbook path comes from txtExcelFile, and all scripts and the log go to the
		/// application startup folder.
		/// </summary>
		private void btnUpdate_Simple_Click(object sender, System.EventArgs e)
		{
			// Disabled for the whole run. Each early exit below and the finally block enable it
			// again, so any new exit path must do the same or the button stays greyed out.
			btnUpdate_Simple.Enabled = false;
			// An empty path and a path with no file behind it are both rejected with a warning
			// before any writer is opened, so these exits have nothing to close.
			if(txtExcelFile.Text == "")
			{
								
				System.Windows.Forms.MessageBox.Show("Mapper file information not provided",
							"Mapper file information not provided", System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
				btnUpdate_Simple.Enabled = true;
			}
			else if(!File.Exists(txtExcelFile.Text))
			{
				System.Windows.Forms.MessageBox.Show("Invalid file path","Invalid file path",
							System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
				btnUpdate_Simple.Enabled = true;
			}
			else
			{
				string appPath = System.Windows.Forms.Application.StartupPath;

				// All writers and their paths are declared before the try so the finally block can
				// reach them. Each stays null unless its tick box causes it to be created.
				string validationSQLPath = null;
				StreamWriter vSQLWriter = null;

				string validationSQLPath_DM = null;
				StreamWriter vSQLWriter_DM = null;
				
				string updationSQLPath_MPMode = null;
				string updationSQLPath_SCPMode = null;
				string updationSQLPath_SCPDrv = null;
				string updationSQLPath_SCPMode_DM = null;

				StreamWriter uSQLWriter_MPMode = null;
				StreamWriter uSQLWriter_SCPMode = null;
				StreamWriter uSQLWriter_SCPDrv = null;

				StreamWriter uSQLWriter_SCPMode_DM = null;

				string logPath1 = null;
				
				StreamWriter logWriter1 = null;
				

				
				// Any exception from the workbook reads or the model lookups leaves this try. The
				// finally block still closes whatever writers were opened, so the script lines
				// written up to that point are flushed to disk.
				try
				{
				this.lblSimpleProgress.Text = "Opening DBMapAttributes Mapper File....";
				this.lblSimpleProgress.Refresh();
				
				// The DBMapAttributes fix script is opened only for Validate derivations, and
				// every later write to vSQLWriter sits under a check of that same box, so the
				// writer is never used while null. Passing false overwrites any earlier file, and
				// Encoding.Unicode makes the file UTF-16.
				if(cheBoxValidateSimple2.Checked)
				{
					validationSQLPath = System.Windows.Forms.Application.StartupPath+"\\SimplePropertiesDBMapAttributesFix02.sql";
					vSQLWriter = new StreamWriter(validationSQLPath,false,System.Text.Encoding.Unicode);
				}

				// Same pattern for the DBMapCells fix script: it is opened only for Validate
				// directions and written only under that box.
				if(cheBoxValidateSimple3.Checked)
				{
					validationSQLPath_DM = System.Windows.Forms.Application.StartupPath + "\\SimplePropertiesDBMapCellsFix03.sql";
					vSQLWriter_DM = new StreamWriter(validationSQLPath_DM,false,System.Text.Encoding.Unicode);
                    
				}


                
				// The chosen path is handed only to GetExcelSheetNames. GetTable here, and the
				// DBMapCells read later, receive nothing but a sheet name.
				string[] sheets = ExcelUtils.GetExcelSheetNames(txtExcelFile.Text);
									
                
				DataTable dataSet_DBMAttributes = ExcelUtils.GetTable("DBMapAttributes");


				string fileInPath = txtExcelFile.Text;
			
				// This row count bounds both DBMapAttributes loops and is passed on as the
				// progress range.
				int recordCount_DBMAttributes = dataSet_DBMAttributes.Rows.Count;
        
				progressBarInitialise(0,0,recordCount_DBMAttributes,"Simple");

				string appStartUpPath = System.Windows.Forms.Application.StartupPath;

				
				// The log is always created and overwritten on each run. Rows reach it only when
				// an update box is set, and only from the mode 2 direction update of the
				// DBMapAttributes pass.
				logPath1 = appStartUpPath+"\\D&DLog.log";
				logWriter1 = new StreamWriter(logPath1);
                
				// All four update scripts are opened when either update box is set. The
				// DBMapAttributes pass writes the master and value scripts, and the DBMapCells
				// pass writes its own direction script but shares
				// SitePropValueDerivationUpdate.sql with the first pass. The StreamWriter
				// constructor that takes only a path overwrites any existing file.
				if(cheBoxUpdateSimple2.Checked || cheBoxUpdateSimple3.Checked)
				{
					updationSQLPath_MPMode = appStartUpPath+@"\MasterPropDirectionUpdate.sql";
					updationSQLPath_SCPMode = appStartUpPath+@"\SitePropValueDirectionUpdate.sql";
					updationSQLPath_SCPDrv = appStartUpPath+@"\SitePropValueDerivationUpdate.sql";
					uSQLWriter_MPMode = new StreamWriter(updationSQLPath_MPMode);
					uSQLWriter_SCPMode = new StreamWriter(updationSQLPath_SCPMode);
					uSQLWriter_SCPDrv = new StreamWriter(updationSQLPath_SCPDrv);
					
					updationSQLPath_SCPMode_DM = appStartUpPath+@"\SitePropValueDirectionUpdateDBMappedCells.sql";
					uSQLWriter_SCPMode_DM = new StreamWriter(updationSQLPath_SCPMode_DM);
					
					// Header for the log lines written at the mode 2 direction update. Each such
					// line holds the value's SiteComponentPropertyID, the site component
					// property's ID and the value's ID, separated by pipes.
					logWriter1.WriteLine("MaterPropertyID|SiteComponetPropertyID|PropertyValueID");
				}
 
				// Statement templates: '#' or '*' marks the new value and '^' or '$' the key, both
				// filled in with string.Replace. For example, connDir "1" and PropID "57" turn the
				// first template into Update MasterProperties set DirectionType = '1' where
				// PropertyID = '57'. Each row works on a copy, so the templates themselves are
				// never changed.
				string updationSQL_MPMode = "Update MasterProperties set DirectionType = '#' where PropertyID = '^'" ;
				string updationSQL_SCPMode = "Update SiteComponentPropertyValue Set DirectionType = '#' where ID = '^'" ;
				string updationSQL_SCPDrv = "Update SiteComponentPropertyValue Set DerivationType = '*' where ID = '$'" ;
 
            
			

				// DBMapAttributes part. It runs for either derivation box and sets both the
				// direction and the derivation of master properties and of their site values.
				if(cheBoxValidateSimple2.Checked || cheBoxUpdateSimple2.Checked)
				{
					// Maps "propID|modeID" to the one direction that will be applied for that
					// pair. A pair that appears with two different directions gets "3" and keeps
					// it for the rest of the sheet.
					Hashtable conflation = new Hashtable();
		   
    
					this.lblSimpleProgress.Text = "Fetching Settings from DBMapAttributes.Please Wait....";
					this.lblSimpleProgress.Refresh();

					// Rows 0 to 2 are skipped, so data starts at row index 3. Column 1 gives the
					// property ID, column 10 the connector direction and column 12 the mode. Mode
					// and direction are upper-cased so that a lower-case i or o still matches.
					for (int i = 3; i < recordCount_DBMAttributes; i++)
					{
						progressBarSimple1.Value = i;
                        
						// A DBNull cell gives an empty string from ToString, so a blank cell
						// counts as empty in the test further down.
						string propID = dataSet_DBMAttributes.Rows[i][1].ToString();
						string modeID = dataSet_DBMAttributes.Rows[i][12].ToString().ToUpper();                   
                        
						string connDir = dataSet_DBMAttributes.Rows[i][10].ToString().ToUpper();

						// The ID text is replaced by the string form of whatever
						// Validator.CanConvertToDouble puts in d. If that call throws, the
						// exception is swallowed and the raw cell text is kept. The second pass
						// repeats this step exactly, so both passes build the same keys.
						try
						{
							object d = 0d;
							Validator.CanConvertToDouble(propID, out d);
							propID = d.ToString();
						}
						catch
						{}

						if (connDir == "I")
						{
							connDir = "1";
						}
						else if(connDir == "O")
						{
							connDir = "2";
						}

						// Single quotes are doubled because the value is later placed inside
						// quotes in SQL text. The table stores the escaped value, and the second
						// pass reads it from there without escaping it again.
						connDir = connDir.Replace("'", "''");

						// A row missing any of the three values is not entered, so the second pass
						// finds no key for it.
						if(propID != "" && modeID != "" && connDir != "")
						{

							if(conflation.ContainsKey(propID + "|" + modeID) == true)
							{
					
								string connDirRet = (string)conflation[propID + "|" + modeID];

								if(connDirRet == connDir || connDirRet== "3")
								{
									continue;
								}
								else
								{
                    		
									conflation[propID + "|" + modeID] = "3";
								}                                    
							}
							else
							{
								conflation.Add(propID + "|" + modeID ,connDir);
							}
						}          

					}
            

		   
                    
					// Records the master property IDs already handled in mode 2 during this pass,
					// so the master update and its value loop run once per property even when
					// several rows name it. Only the keys matter; the values are null.
					Hashtable updateSCPPropIDWrite = new Hashtable();
		   
					progressBarInitialise(0,0,recordCount_DBMAttributes,"Simple");
					if(cheBoxValidateSimple2.Checked)
					{
						this.lblSimpleProgress.Text = "Validating Settings from DBMapAttributes. Please Wait....";
						this.lblSimpleProgress.Refresh();
					}
					if(cheBoxUpdateSimple2.Checked)
					{
						this.lblSimpleProgress.Text = "Updating Settings from DBMapAttributes. Please Wait....";
						this.lblSimpleProgress.Refresh();
					}
			  
					// Second pass over the same rows. The row's own direction cell only decides
					// whether the row is blank or N; the direction applied is read from the merged
					// table built above.
					for (int i = 3; i < recordCount_DBMAttributes; i++)
					{
                        
						string propID = dataSet_DBMAttributes.Rows[i][1].ToString();
						string modeID = dataSet_DBMAttributes.Rows[i][12].ToString().ToUpper();
                        
						string connDir = dataSet_DBMAttributes.Rows[i][10].ToString().ToUpper();

						progressBarSimple1.Value = i;

						try
						{
							object d = 0d;
							Validator.CanConvertToDouble(propID, out d);
							propID = d.ToString();
						}
						catch
						{}

						// Fresh copies of the templates for this row, because the placeholders
						// must still be present when Replace runs.
						string updationSQL_MPMode_Temp = updationSQL_MPMode;
						string updationSQL_SCPMode_Temp = updationSQL_SCPMode;
						string validationSQL_MPMode_Temp = updationSQL_MPMode;

						// A row with no ID or no direction does nothing. An N row goes to the else
						// branch, which needs no mode; every other row needs a mode.
						if(propID != "" && connDir != "")
						{
							if(connDir != "N")
							{
								if(modeID != "")
								{
									connDir = (string)conflation[propID + "|" + modeID];

									// Mode 2 also writes the master property's own DirectionType
									// and chooses derivations from the history mapping. Mode 3
									// writes direction and derivation "22", and mode 0 writes
									// direction only. Rows with any other mode are ignored.
									if(modeID == "2")
									{
										// If no master property has this ID, the whole mode 2
										// handling is skipped for the row, including its site
										// values.
										BELLATORMasterProperty masterPropertyData = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(propID);

										if(masterPropertyData != null)
										{
											BELLATORMasterComponent masterPropertyComponent = BELLATORModel.Model.GetMasterComponentByID(masterPropertyData.ComponentID);
											
											// Keeps repeated rows for the same master property
											// from running the master update and the value loop
											// again.
											if(updateSCPPropIDWrite.ContainsKey(masterPropertyData.PropID) == false)
											{
                                            
												// Update wins over validate: when both boxes are
												// set, the model object and the database are changed
												// and no validation line is produced. The in-memory
												// Direction is assigned before the commit and stays
												// assigned whether or not the commit throws.
												if(cheBoxUpdateSimple2.Checked)
												{
													masterPropertyData.Direction = connDir;
													updationSQL_MPMode_Temp = updationSQL_MPMode_Temp.Replace("#",connDir);
													updationSQL_MPMode_Temp = updationSQL_MPMode_Temp.Replace("^" ,masterPropertyData.PropID);
													
													// Each statement is written to the script before it
													// is committed, so the script lists every attempt. A
													// failed commit adds an "ERROR in - " line after the
													// statement instead of stopping the run.
													uSQLWriter_MPMode.WriteLine(updationSQL_MPMode_Temp);

													try
													{
														_app.DBManagerObj.CommitSQL(updationSQL_MPMode_Temp);
													}
													catch(Exception ex)
													{
														uSQLWriter_MPMode.WriteLine("ERROR in - " + updationSQL_MPMode_Temp);
													}

												}
												else if(cheBoxValidateSimple2.Checked)
												{
													// Validation writes only where the model differs
													// from the merged direction: first a comment line
													// naming the property, the component and both
													// directions, then the SQL that would set it.
													if(masterPropertyData.Direction != connDir)
													{
														validationSQL_MPMode_Temp = validationSQL_MPMode_Temp.Replace("#",connDir);
														validationSQL_MPMode_Temp = validationSQL_MPMode_Temp.Replace("^" ,masterPropertyData.PropID);
														

														vSQLWriter.WriteLine("/*Using DBMapAttributes | Mode 2 | Master Property : " + masterPropertyData.Name + " : " + masterPropertyComponent.ComponentName + " Set Direction: " + masterPropertyData.Direction + " Connector Direction: " + connDir + " MasterPropertyID: " + masterPropertyData.PropID + "*/");
														vSQLWriter.WriteLine(validationSQL_MPMode_Temp);
													}
												}

												// Holds every property value recorded under this
												// master property ID. A null result skips the value
												// loop and also leaves the ID out of
												// updateSCPPropIDWrite, so a later row for the same
												// property is processed again.
												List<BELLATORSiteComponentPropertyValue> mpDict = BELLATORModel.MasterPropertyDictionaryObj.Get(propID);
											
												if(mpDict != null)
												{                    
													foreach(BELLATORSiteComponentPropertyValue val in mpDict)
													{
														BELLATORSiteComponentPropertyValue allModeVal = val;
														
														string updationSQL_SCPMode_Temp_1 = updationSQL_SCPMode;
														string updationSQL_SCPDrv_Temp = updationSQL_SCPDrv;
														
														string validationSQL_SCPMode_Temp = updationSQL_SCPMode;
														string validationSQL_SCPDrv_Temp = updationSQL_SCPDrv;

														BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(allModeVal.SiteComponentPropertyID);
														BELLATORSiteComponent sc = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(scp.ComponentID);

														// The mode "1" value of the same site component
														// property decides two things. Values with no mode
														// "1" value are skipped in this branch, and its
														// history mapping and Derivation choose the
														// derivation for the mode 2 value.
														BELLATORSiteComponentPropertyValue scpValMon = scp.GetValueObjectForPropertyMode("1");

														// The mapping is looked up only when a mode "1"
														// value exists. Otherwise the null is never read,
														// because the test below needs scpValMon.
														BELLATORHistPropCompPropMapping scpHisPropMap = scpValMon != null ? BELLATORModel.HistPropMaps.GetHistMapObjFromValID(scpValMon.SiteComponentPropertyID) : null;

														// Only values of the row's mode, here mode 2, are
														// changed; values of other modes in the same list
														// are passed over.
														if(allModeVal.ModeID == modeID && scpValMon != null)
														{
															if(cheBoxUpdateSimple2.Checked)
															{
																allModeVal.Direction = connDir;
															
																updationSQL_SCPMode_Temp_1 = updationSQL_SCPMode_Temp_1.Replace("#",connDir);
																updationSQL_SCPMode_Temp_1 = updationSQL_SCPMode_Temp_1.Replace("^" ,allModeVal.ID);
																
																uSQLWriter_SCPMode.WriteLine(updationSQL_SCPMode_Temp_1);

																try
																{
																	_app.DBManagerObj.CommitSQL(updationSQL_SCPMode_Temp_1);
																}
																catch(Exception ex)
																{
																	uSQLWriter_SCPMode.WriteLine("ERROR in - " + updationSQL_SCPMode_Temp_1);
																}

																// One log line for each value whose direction was
																// updated in mode 2.
																logWriter1.WriteLine(allModeVal.SiteComponentPropertyID + "|" + scp.ID + "|" + allModeVal.ID);														
															}
															else if(cheBoxValidateSimple2.Checked)
															{
																if(allModeVal.Direction != connDir)
																{
																	validationSQL_SCPMode_Temp = validationSQL_SCPMode_Temp.Replace("#",connDir);
																	validationSQL_SCPMode_Temp = validationSQL_SCPMode_Temp.Replace("^" ,allModeVal.ID);
																	
																	vSQLWriter.WriteLine("/*Using DBMapAttributes | Mode 2 | Property Value " + scp.Name + " : " + sc.Name + " Set Direction : " + allModeVal.Direction + " Connector Direction: " + connDir + " SiteComponentPropertyID: " + scp.ID + "*/");
																	vSQLWriter.WriteLine(validationSQL_SCPMode_Temp);
																}
															}

															// With a history mapping the derivation becomes
															// "11", and validation flags any value not already
															// "11". Without a mapping, "4" is used only when the
															// mode "1" value's Derivation is "1" or "4";
															// otherwise the derivation is left alone.
															if(scpHisPropMap != null)
															{    
																if(cheBoxUpdateSimple2.Checked)
																{												 
																	allModeVal.Derivation = "11";
																
																	updationSQL_SCPDrv_Temp = updationSQL_SCPDrv_Temp.Replace("*","11");
																	updationSQL_SCPDrv_Temp = updationSQL_SCPDrv_Temp.Replace("$" , allModeVal.ID);
																	
																	uSQLWriter_SCPDrv.WriteLine(updationSQL_SCPDrv_Temp);

																	try
																	{
																		_app.DBManagerObj.CommitSQL(updationSQL_SCPDrv_Temp);
																	}
																	catch(Exception ex)
																	{
																		uSQLWriter_SCPDrv.WriteLine("ERROR in - " + updationSQL_SCPDrv_Temp);
																	}

																}
																else if(cheBoxValidateSimple2.Checked)
																{
																	if(allModeVal.Derivation != "11")
																	{
																		validationSQL_SCPDrv_Temp = validationSQL_SCPDrv_Temp.Replace("*","11");
																		validationSQL_SCPDrv_Temp = validationSQL_SCPDrv_Temp.Replace("$" , allModeVal.ID);
																		vSQLWriter.WriteLine("/*SS Mode | Parent Mapped : " + sc.Name + " : " + scp.Name + " : Mode : " + allModeVal.ModeID + " is not having Derivation as MeasurementSupplied*/");
																		vSQLWriter.WriteLine(validationSQL_SCPDrv_Temp);
																	}
																}

															}
															else
															{
																if((scpValMon.Derivation == "1") || (scpValMon.Derivation == "4"))
																{
																	if(cheBoxUpdateSimple2.Checked)
																	{
																		allModeVal.Derivation = "4";
																	
																		updationSQL_SCPDrv_Temp = updationSQL_SCPDrv_Temp.Replace("*","4");
																		updationSQL_SCPDrv_Temp = updationSQL_SCPDrv_Temp.Replace("$" , allModeVal.ID);
																		
																		uSQLWriter_SCPDrv.WriteLine(updationSQL_SCPDrv_Temp);

																		try
																		{
																			_app.DBManagerObj.CommitSQL(updationSQL_SCPDrv_Temp);
																		}
																		catch(Exception ex)
																		{
																			uSQLWriter_SCPDrv.WriteLine("ERROR in - " + updationSQL_SCPDrv_Temp);
																		}

																	}
																	else if(cheBoxValidateSimple2.Checked)
																	{
																		// Validation here flags a value only when its
																		// current direction is "1" or "3", so values with
																		// direction "2" are not reported.
																		if((allModeVal.Derivation != "4") && ((allModeVal.Direction == "1") || (allModeVal.Direction == "3")))
																		{
																			validationSQL_SCPDrv_Temp = validationSQL_SCPDrv_Temp.Replace("*","4");
																			validationSQL_SCPDrv_Temp = validationSQL_SCPDrv_Temp.Replace("$" , allModeVal.ID);
																			vSQLWriter.WriteLine("/*SS Mode | Parent not Mapped : " + sc.Name + " : " + scp.Name + " : Mode : " + allModeVal.ModeID + " is not having Derivation as UserSupplied*/");
																			vSQLWriter.WriteLine(validationSQL_SCPDrv_Temp);
																		}
																	}															
																}
															}														
														
														}
														
													}

													// The ID is marked as done only after its whole
													// value list has been handled. Add can't meet a
													// duplicate here because the ContainsKey test above
													// already excluded it.
													updateSCPPropIDWrite.Add( masterPropertyData.PropID , null);
												}
												
											}
										}
									}
									else if(modeID == "3")
									{
										// Mode 3 reads the same value list but needs no master
										// property lookup and keeps no once-only record, so
										// repeated rows for the pair repeat their statements.
										List<BELLATORSiteComponentPropertyValue> mpDict = BELLATORModel.MasterPropertyDictionaryObj.Get(propID);
									
										if(mpDict != null)
										{                    
											foreach(BELLATORSiteComponentPropertyValue val in mpDict)
											{
												BELLATORSiteComponentPropertyValue allModeVal = val;
											
												BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(allModeVal.SiteComponentPropertyID);
												BELLATORSiteComponent sc = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(scp.ComponentID);

												string updationSQL_SCPMode_Temp_1 = updationSQL_SCPMode;
												string updationSQL_SCPDrv_Temp = updationSQL_SCPDrv;
												
												string validationSQL_SCPMode_Temp = updationSQL_SCPMode;
												string validationSQL_SCPDrv_Temp = updationSQL_SCPDrv;

												// In mode 3, both the direction and a derivation of
												// "22" are applied to each matching value.
												// Validation of the derivation is limited to values
												// whose current direction is "1" or "3".
												if(allModeVal.ModeID == modeID)
												{
													if(cheBoxUpdateSimple2.Checked)
													{
														allModeVal.Direction = connDir;
														updationSQL_SCPMode_Temp_1 = updationSQL_SCPMode_Temp_1.Replace("#",connDir);
														updationSQL_SCPMode_Temp_1 = updationSQL_SCPMode_Temp_1.Replace("^" ,allModeVal.ID);
														
														uSQLWriter_SCPMode.WriteLine(updationSQL_SCPMode_Temp_1);

														try
														{
															_app.DBManagerObj.CommitSQL(updationSQL_SCPMode_Temp_1);
														}
														catch(Exception ex)
														{
															uSQLWriter_SCPMode.WriteLine("ERROR in - " + updationSQL_SCPMode_Temp_1);
														}

													}
													else if(cheBoxValidateSimple2.Checked)
													{
														if(allModeVal.Direction != connDir)
														{
															validationSQL_SCPMode_Temp = validationSQL_SCPMode_Temp.Replace("#",connDir);
															validationSQL_SCPMode_Temp = validationSQL_SCPMode_Temp.Replace("^" ,allModeVal.ID);

															vSQLWriter.WriteLine("/*Using DBMapAttributes | Mode 3 | Property Value " + scp.Name + " : " + sc.Name + " Set Direction : " + allModeVal.Direction + " Connector Direction: " + connDir + " SiteComponentPropertyID: " + scp.ID + "*/");
															vSQLWriter.WriteLine(validationSQL_SCPMode_Temp);
														}
													}

													if(cheBoxUpdateSimple2.Checked)
													{
														allModeVal.Derivation = "22";
														updationSQL_SCPDrv_Temp = updationSQL_SCPDrv_Temp.Replace("*","22");
														updationSQL_SCPDrv_Temp = updationSQL_SCPDrv_Temp.Replace("$" , allModeVal.ID);
														
														uSQLWriter_SCPDrv.WriteLine(updationSQL_SCPDrv_Temp);

														try
														{
															_app.DBManagerObj.CommitSQL(updationSQL_SCPDrv_Temp);
														}
														catch(Exception ex)
														{
															uSQLWriter_SCPDrv.WriteLine("ERROR in - " + updationSQL_SCPDrv_Temp);
														}

													}
													else if(cheBoxValidateSimple2.Checked)
													{
														if((allModeVal.Derivation != "22") && ((allModeVal.Direction == "1") || (allModeVal.Direction == "3")))
														{
															validationSQL_SCPDrv_Temp = validationSQL_SCPDrv_Temp.Replace("*","22");
															validationSQL_SCPDrv_Temp = validationSQL_SCPDrv_Temp.Replace("$" , allModeVal.ID);
															vSQLWriter.WriteLine("/*Scen Mode |Using connector file : " + sc.Name + " : " + scp.Name + " : Mode : " + allModeVal.ModeID + " is not having Derivation as SystemStatusSupplied*/");
															vSQLWriter.WriteLine(validationSQL_SCPDrv_Temp);
														}
													}
												}
											}
										}
									}
									else if(modeID == "0")
									{
										// Mode 0 changes direction only; no derivation statement
										// is built for it.
										List<BELLATORSiteComponentPropertyValue> mpDict = BELLATORModel.MasterPropertyDictionaryObj.Get(propID);
									
										if(mpDict != null)
										{                    
											foreach(BELLATORSiteComponentPropertyValue val in mpDict)
											{
												BELLATORSiteComponentPropertyValue allModeVal = val;
											
												string updationSQL_SCPMode_Temp_1 = updationSQL_SCPMode;
												
												string validationSQL_SCPMode_Temp = updationSQL_SCPMode;

												BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(allModeVal.SiteComponentPropertyID);
												BELLATORSiteComponent sc = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(scp.ComponentID);

												if(allModeVal.ModeID == modeID)
												{
													if(cheBoxUpdateSimple2.Checked)
													{
														allModeVal.Direction = connDir;
													
														updationSQL_SCPMode_Temp_1 = updationSQL_SCPMode_Temp_1.Replace("#",connDir);
														updationSQL_SCPMode_Temp_1 = updationSQL_SCPMode_Temp_1.Replace("^" ,allModeVal.ID);
														
														uSQLWriter_SCPMode.WriteLine(updationSQL_SCPMode_Temp_1);

														try
														{
															_app.DBManagerObj.CommitSQL(updationSQL_SCPMode_Temp_1);
														}
														catch(Exception ex)
														{
															uSQLWriter_SCPMode.WriteLine("ERROR in - " + updationSQL_SCPMode_Temp_1);
														}

													}
													else if(cheBoxValidateSimple2.Checked)
													{
														if(allModeVal.Direction != connDir)
														{
															validationSQL_SCPMode_Temp = validationSQL_SCPMode_Temp.Replace("#",connDir);
															validationSQL_SCPMode_Temp = validationSQL_SCPMode_Temp.Replace("^" ,allModeVal.ID);
															
															vSQLWriter.WriteLine("/*Using DBMapAttributes | Mode 0 | Property Value " + scp.Name + " : " + sc.Name + " Set Direction : " + allModeVal.Direction + " Connector Direction: " + connDir + " SiteComponentPropertyID: " + scp.ID + "*/");
															vSQLWriter.WriteLine(validationSQL_SCPMode_Temp);
														}
													}
												}
											}
										}
									}
								}
							}
							else
							{
								// An N row is applied to every mode listed in
								// BELLATORModel.ProjectModes. Only modes 2 and 3 have branches
								// here, so a project mode 0 gets nothing from an N row.
								for(int count = 0; count < BELLATORModel.ProjectModes.Count; count++)
								{
									modeID = BELLATORModel.ProjectModes[count].ModeId;
														
									connDir = (string)conflation[propID + "|" + modeID];
									// The merged value read just above is replaced by "2" for
									// every mode, so the table's entry for an N row has no effect
									// on what is written.
									connDir = "2";

									if(modeID == "2")
									{
										BELLATORMasterProperty masterPropertyData = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(propID);
										if(masterPropertyData != null)
										{
											BELLATORMasterComponent masterPropertyComponent = BELLATORModel.Model.GetMasterComponentByID(masterPropertyData.ComponentID);
										
											// Shares updateSCPPropIDWrite with the non-N rows.
											// Once a master property has been handled in mode 2 by
											// either kind of row, later rows for it skip the
											// master update and its value loop.
											if(updateSCPPropIDWrite.ContainsKey(masterPropertyData.PropID) == false)
											{
                                            
												if(cheBoxUpdateSimple2.Checked)
												{
													masterPropertyData.Direction = connDir;
													updationSQL_MPMode_Temp = updationSQL_MPMode_Temp.Replace("#",connDir);
													updationSQL_MPMode_Temp = updationSQL_MPMode_Temp.Replace("^" ,masterPropertyData.PropID);
													
													uSQLWriter_MPMode.WriteLine(updationSQL_MPMode_Temp);

													try
													{
														_app.DBManagerObj.CommitSQL(updationSQL_MPMode_Temp);
													}
													catch(Exception ex)
													{
														uSQLWriter_MPMode.WriteLine("ERROR in - " + updationSQL_MPMode_Temp);
													}

												}
												else if(cheBoxValidateSimple2.Checked)
												{
													if(masterPropertyData.Direction != connDir)
													{
														validationSQL_MPMode_Temp = validationSQL_MPMode_Temp.Replace("#",connDir);
														validationSQL_MPMode_Temp = validationSQL_MPMode_Temp.Replace("^" ,masterPropertyData.PropID);
														
														vSQLWriter.WriteLine("/*Using DBMapAttributes | Mode 2(Direction N) | Master Property : " + masterPropertyData.Name + " : " + masterPropertyComponent.ComponentName + " Set Direction: " + masterPropertyData.Direction + " Connector Direction: " + connDir + " MasterPropertyID: " + masterPropertyData.PropID + "*/");
														vSQLWriter.WriteLine(validationSQL_MPMode_Temp);
													}
												}

												// Same value loop as the non-N mode 2 branch, using
												// direction "2". Each matching value needs a mode
												// "1" value, then gets derivation "11" when a
												// history mapping exists, or "4" when the mode "1"
												// Derivation is "1" or "4".
												List<BELLATORSiteComponentPropertyValue> mpDict = BELLATORModel.MasterPropertyDictionaryObj.Get(propID);                                          
											
												if(mpDict != null)
												{                    
													foreach(BELLATORSiteComponentPropertyValue val in mpDict)
													{
														BELLATORSiteComponentPropertyValue allModeVal = val;
														
														string spcID = allModeVal.SiteComponentPropertyID;
                                                        
														BELLATORSiteComponentProperty sitecompprop = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(spcID);
														BELLATORSiteComponentPropertyValue scpValMon = sitecompprop.GetValueObjectForPropertyMode("1");
														
														BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(allModeVal.SiteComponentPropertyID);
														BELLATORSiteComponent sc = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(scp.ComponentID);

														if(scpValMon != null)
														{															
															BELLATORHistPropCompPropMapping scpHisPropMap = BELLATORModel.HistPropMaps.GetHistMapObjFromValID(scpValMon.SiteComponentPropertyID);

															string updationSQL_SCPMode_Temp_1 = updationSQL_SCPMode;
															string updationSQL_SCPDrv_Temp = updationSQL_SCPDrv;
														
															string validationSQL_SCPMode_Temp = updationSQL_SCPMode;
															string validationSQL_SCPDrv_Temp = updationSQL_SCPDrv;

															if(allModeVal.ModeID == modeID)
															{
																if(cheBoxUpdateSimple2.Checked)
																{
																	allModeVal.Direction = connDir;
																
																	updationSQL_SCPMode_Temp_1 = updationSQL_SCPMode_Temp_1.Replace("#",connDir);
																	updationSQL_SCPMode_Temp_1 = updationSQL_SCPMode_Temp_1.Replace("^" ,allModeVal.ID);
																	
																	uSQLWriter_SCPMode.WriteLine(updationSQL_SCPMode_Temp_1);

																	try
																	{
																		_app.DBManagerObj.CommitSQL(updationSQL_SCPMode_Temp_1);
																	}
																	catch(Exception ex)
																	{
																		uSQLWriter_SCPMode.WriteLine("ERROR in - " + updationSQL_SCPMode_Temp_1);
																	}

																}
																else if(cheBoxValidateSimple2.Checked)
																{
																	if(allModeVal.Direction != connDir)
																	{
																		validationSQL_SCPMode_Temp = validationSQL_SCPMode_Temp.Replace("#",connDir);
																		validationSQL_SCPMode_Temp = validationSQL_SCPMode_Temp.Replace("^" ,allModeVal.ID);
																		
																		vSQLWriter.WriteLine("/*Using DBMapAttributes | Mode 2(Direction N) | Property Value " + scp.Name + " : " + sc.Name + " Set Direction : " + allModeVal.Direction + " Connector Direction: " + connDir + " SiteComponentPropertyID: " + scp.ID + "*/");
																		vSQLWriter.WriteLine(validationSQL_SCPMode_Temp);

																	}
																}

																if(scpHisPropMap != null)
																{
																	if(cheBoxUpdateSimple2.Checked)
																	{
																		allModeVal.Derivation = "11";
																		
																		updationSQL_SCPDrv_Temp = updationSQL_SCPDrv_Temp.Replace("*","11");
																		updationSQL_SCPDrv_Temp = updationSQL_SCPDrv_Temp.Replace("$" , allModeVal.ID);
																		
																		uSQLWriter_SCPDrv.WriteLine(updationSQL_SCPDrv_Temp);

																		try
																		{
																			_app.DBManagerObj.CommitSQL(updationSQL_SCPDrv_Temp);
																		}
																		catch(Exception ex)
																		{
																			uSQLWriter_SCPDrv.WriteLine("ERROR in - " + updationSQL_SCPDrv_Temp);
																		}

																	}
																	else if(cheBoxValidateSimple2.Checked)
																	{
																		// Unlike the non-N mode 2 branch, validation here
																		// also requires direction "1" or "3" before it flags
																		// a derivation other than "11".
																		if(allModeVal.Derivation != "11")
																		{
																			if((allModeVal.Direction == "1") || (allModeVal.Direction == "3"))
																			{
																				validationSQL_SCPDrv_Temp = validationSQL_SCPDrv_Temp.Replace("*","11");
																				validationSQL_SCPDrv_Temp = validationSQL_SCPDrv_Temp.Replace("$" , allModeVal.ID);
																				vSQLWriter.WriteLine("/*SS Mode | Parent Mapped : " + sc.Name + " : " + scp.Name + " : Mode : " + allModeVal.ModeID + " is not having Derivation as MeasurementSupplied*/");
																				vSQLWriter.WriteLine(validationSQL_SCPDrv_Temp);
																			}
																		}
																	}																	
																}
																else
																{
																	if((scpValMon.Derivation == "1") || (scpValMon.Derivation == "4"))
																	{
																		if(cheBoxUpdateSimple2.Checked)
																		{
																			allModeVal.Derivation = "4";
																		
																			updationSQL_SCPDrv_Temp = updationSQL_SCPDrv_Temp.Replace("*","4");
																			updationSQL_SCPDrv_Temp = updationSQL_SCPDrv_Temp.Replace("$" , allModeVal.ID);
																			
																			uSQLWriter_SCPDrv.WriteLine(updationSQL_SCPDrv_Temp);

																			try
																			{
																				_app.DBManagerObj.CommitSQL(updationSQL_SCPDrv_Temp);
																			}
																			catch(Exception ex)
																			{
																				uSQLWriter_SCPDrv.WriteLine("ERROR in - " + updationSQL_SCPDrv_Temp);
																			}

																		}
																		else if(cheBoxValidateSimple2.Checked)
																		{
																			if((allModeVal.Derivation != "4") && ((allModeVal.Direction == "1") || (allModeVal.Direction == "3")))
																			{
																				validationSQL_SCPDrv_Temp = validationSQL_SCPDrv_Temp.Replace("*","4");
																				validationSQL_SCPDrv_Temp = validationSQL_SCPDrv_Temp.Replace("$" , allModeVal.ID);
																				vSQLWriter.WriteLine("/*SS Mode | Parent not Mapped : " + sc.Name + " : " + scp.Name + " : Mode : " + allModeVal.ModeID + " is not having Derivation as UserSupplied*/");
																				vSQLWriter.WriteLine(validationSQL_SCPDrv_Temp);
																			}
																		}																	
																	}
																}															
															
															}
														}
														
													}

													updateSCPPropIDWrite.Add( masterPropertyData.PropID, null);
												}

											}
										}
									}
									else if(modeID == "3")
									{
										// Mode 3 for an N row first checks that the master
										// property exists, then reads its value list and writes
										// direction "2" and derivation "22" for each mode 3 value.
										BELLATORMasterProperty masterPropertyData = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(propID);
										if(masterPropertyData != null)
										{
											List<BELLATORSiteComponentPropertyValue> mpDict = BELLATORModel.MasterPropertyDictionaryObj.Get(propID);
											
											if(mpDict != null)
											{                    
												foreach(BELLATORSiteComponentPropertyValue val in mpDict)
												{
													BELLATORSiteComponentPropertyValue allModeVal = val;
														
													string spcID = allModeVal.SiteComponentPropertyID;
														
													BELLATORSiteComponentProperty sitecompprop = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(spcID);
													BELLATORSiteComponentPropertyValue scpValMon = sitecompprop.GetValueObjectForPropertyMode("1");
													
													BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(allModeVal.SiteComponentPropertyID);
													BELLATORSiteComponent sc = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(scp.ComponentID);

													if(sitecompprop != null)
													{
														string updationSQL_SCPMode_Temp_1 = updationSQL_SCPMode;
														string updationSQL_SCPDrv_Temp = updationSQL_SCPDrv;
														
														string validationSQL_SCPMode_Temp = updationSQL_SCPMode;
														string validationSQL_SCPDrv_Temp = updationSQL_SCPDrv;

														if(allModeVal.ModeID == modeID)
														{
															if(cheBoxUpdateSimple2.Checked)
															{
																allModeVal.Direction = connDir;
															
																updationSQL_SCPMode_Temp_1 = updationSQL_SCPMode_Temp_1.Replace("#",connDir);
																updationSQL_SCPMode_Temp_1 = updationSQL_SCPMode_Temp_1.Replace("^" ,allModeVal.ID);
																
																uSQLWriter_SCPMode.WriteLine(updationSQL_SCPMode_Temp_1);

																try
																{
																	_app.DBManagerObj.CommitSQL(updationSQL_SCPMode_Temp_1);
																}
																catch(Exception ex)
																{
																	uSQLWriter_SCPMode.WriteLine("ERROR in - " + updationSQL_SCPMode_Temp_1);
																}

															}
															else if(cheBoxValidateSimple2.Checked)
															{
																if(allModeVal.Direction != connDir)
																{
																	validationSQL_SCPMode_Temp = validationSQL_SCPMode_Temp.Replace("#",connDir);
																	validationSQL_SCPMode_Temp = validationSQL_SCPMode_Temp.Replace("^" ,allModeVal.ID);
																	vSQLWriter.WriteLine("/*Using DBMapAttributes | Mode 3(Direction N) | Property Value " + scp.Name + " : " + sc.Name + " Set Direction : " + allModeVal.Direction + " Connector Direction: " + connDir + " SiteComponentPropertyID: " + scp.ID + "*/");
																	vSQLWriter.WriteLine(validationSQL_SCPMode_Temp);
																}
															}

															if(cheBoxUpdateSimple2.Checked)
															{
																allModeVal.Derivation = "22";
																updationSQL_SCPDrv_Temp = updationSQL_SCPDrv_Temp.Replace("*","22");
																updationSQL_SCPDrv_Temp = updationSQL_SCPDrv_Temp.Replace("$" , allModeVal.ID);
																
																uSQLWriter_SCPDrv.WriteLine(updationSQL_SCPDrv_Temp);

																try
																{
																	_app.DBManagerObj.CommitSQL(updationSQL_SCPDrv_Temp);
																}
																catch(Exception ex)
																{
																	uSQLWriter_SCPDrv.WriteLine("ERROR in - " + updationSQL_SCPDrv_Temp);
																}

															}
															else if(cheBoxValidateSimple2.Checked)
															{
																if((allModeVal.Derivation != "22") && ((allModeVal.Direction == "1") || (allModeVal.Direction == "3")))
																{
																	validationSQL_SCPDrv_Temp = validationSQL_SCPDrv_Temp.Replace("*","22");
																	validationSQL_SCPDrv_Temp = validationSQL_SCPDrv_Temp.Replace("$" , allModeVal.ID);
																	vSQLWriter.WriteLine("/*Scen Mode |Using connector file : " + sc.Name + " : " + scp.Name + " : Mode : " + allModeVal.ModeID + " is not having Derivation as SystemStatusSupplied*/");
																	vSQLWriter.WriteLine(validationSQL_SCPDrv_Temp);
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
						}
                      
					}					
                   
				}
				
				// After all rows, two blanket statements run when derivations are updated. First
				// every value with DirectionType '2' gets DerivationType '7', then every value
				// with a non-empty Formula gets '5'. A value matching both therefore ends with
				// '5'. Either statement also overrides the per-row derivations written above, such
				// as a '4' on a direction 2 value.
				if(cheBoxUpdateSimple2.Checked)
				{
					// The statement is written to the site value direction script as well as
					// committed, so that script ends with it.
					uSQLWriter_SCPMode.WriteLine("Update SiteComponentPropertyValue set DerivationType = '7' where DirectionType = '2'");
					string updateDResiduals = "Update SiteComponentPropertyValue set DerivationType = '7' where DirectionType = '2'";
					try
					{
						_app.DBManagerObj.CommitSQL(updateDResiduals);
					}
					catch(Exception ex)
					{
						uSQLWriter_SCPMode.WriteLine("ERROR in - " + updateDResiduals);
					}

					uSQLWriter_SCPMode.WriteLine("Update SiteComponentPropertyValue set DerivationType = '5' where (Formula <> '' and Formula is not NULL)");
					string updateDForm = "Update SiteComponentPropertyValue set DerivationType = '5' where (Formula <> '' and Formula is not NULL)";
					try
					{
						_app.DBManagerObj.CommitSQL(updateDForm);
					}
					catch(Exception ex)
					{
						uSQLWriter_SCPMode.WriteLine("ERROR in - " + updateDForm);
					}

				}

				// DBMapCells part. The sheet is read even when neither direction box is set, but
				// the loops below only run when one of them is. Its rows are keyed by a site
				// component property ID.
				DataTable dataSet_DBMMapCells = ExcelUtils.GetTable("DBMapCells");
				
				int recordCount_DBMapCells = dataSet_DBMMapCells.Rows.Count;				

				if(cheBoxValidateSimple3.Checked || cheBoxUpdateSimple3.Checked)
				{
					progressBarInitialise(0,0,recordCount_DBMapCells,"Simple");
				}

				// Same template as the DBMapAttributes direction update, kept as its own string
				// for this pass.
				string updationSQL_SCPMode_DM = "Update SiteComponentPropertyValue Set DirectionType = '#' where ID = '^'" ;
                
				if(cheBoxValidateSimple3.Checked)
				{
					this.lblSimpleProgress.Text = "Validating Settings from DBMapCells. Please Wait....";
					this.lblSimpleProgress.Refresh();
				}
				if(cheBoxUpdateSimple3.Checked)
				{
					this.lblSimpleProgress.Text = "Updating Settings from DBMapCells. Please Wait....";
					this.lblSimpleProgress.Refresh();
				}

				Hashtable conflation_DM = new Hashtable();
		   
				if(cheBoxValidateSimple3.Checked || cheBoxUpdateSimple3.Checked)
				{
					this.lblSimpleProgress.Text = "Fetching Settings from DBMapCells. Please Wait....";
					this.lblSimpleProgress.Refresh();
					progressBarInitialise(0,0,recordCount_DBMapCells,"Simple");

					// Rows 0 and 1 are skipped here. Column 0 gives the ID, column 7 the mode and
					// column 8 the direction.
					for (int i = 2; i < recordCount_DBMapCells; i++)
					{
                        
						string propID = dataSet_DBMMapCells.Rows[i][0].ToString();
						string modeID = dataSet_DBMMapCells.Rows[i][7].ToString().ToUpper();                   
                        
						string connDir = dataSet_DBMMapCells.Rows[i][8].ToString().ToUpper();

						progressBarSimple1.Value = i;
                        
						if(connDir == "I")
						{
							connDir = "1";
						}
						else if(connDir == "O")
						{
							connDir = "2";
						}

						connDir = connDir.Replace("'", "''");

						if(propID != "" && modeID != "" && connDir != "")
						{

							if(conflation_DM.ContainsKey(propID + "|" + modeID) == true)
							{
					
								string connDirRet = (string)conflation_DM[propID + "|" + modeID];

								if(connDirRet == connDir || connDirRet== "3")
								{
									continue;
								}
								else
								{
                    		
									conflation_DM[propID + "|" + modeID] = "3";
								}                                    
							}
							else
							{
								conflation_DM.Add(propID + "|" + modeID ,connDir);
							}
						}          

					}

					Hashtable updateSCPPropIDWrite = new Hashtable();
		   
					if(cheBoxValidateSimple3.Checked)
					{
						this.lblSimpleProgress.Text = "Validating Settings from DBMapCells. Please Wait....";
						this.lblSimpleProgress.Refresh();
					}
					if(cheBoxUpdateSimple3.Checked)
					{
						this.lblSimpleProgress.Text = "Updating Settings from DBMapCells. Please Wait....";
						this.lblSimpleProgress.Refresh();
					}

					progressBarInitialise(0,0,recordCount_DBMapCells,"Simple");
					
					// Second DBMapCells pass. Each row holding all three values gets the merged
					// direction for its pair, applied to the value of that mode on the named site
					// component property.
					for (int i = 2; i < recordCount_DBMapCells; i++)
					{
                        
						string propID = dataSet_DBMMapCells.Rows[i][0].ToString();
						string modeID = dataSet_DBMMapCells.Rows[i][7].ToString().ToUpper();
                        
						string connDir = dataSet_DBMMapCells.Rows[i][8].ToString().ToUpper();

						progressBarSimple1.Value = i;

						string updationSQL_SCPMode_Temp = updationSQL_SCPMode_DM;
						string updationSQL_SCPDrv_Temp = updationSQL_SCPDrv;
												
						string validationSQL_SCPMode_Temp = updationSQL_SCPMode_DM;
						string validationSQL_SCPDrv_Temp = updationSQL_SCPDrv;

						// The first pass stored a key for every row that meets this same test, so
						// the lookup below always finds an entry.
						if(propID != "" && modeID != "" && connDir != "")
						{
									connDir = (string)conflation_DM[propID + "|" + modeID];

									if(modeID == "2" || modeID == "3" || modeID == "0")
									{
										// The ID is looked up directly as a site component
										// property. An ID with no such property is skipped, and so
										// is one with no value for this mode.
										BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propID);

										if(scp != null)
										{
											BELLATORSiteComponentPropertyValue scpValMon = scp.GetValueObjectForPropertyMode("1");
											BELLATORSiteComponent scpSite = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(scp.ComponentID);
										
											// Only the single value for the row's mode is fetched,
											// so each row changes at most one value. The
											// DBMapAttributes pass instead walks every value of a
											// master property.
											BELLATORSiteComponentPropertyValue allModeVal = scp.GetValueObjectForPropertyMode(modeID);

											if(allModeVal != null)
											{
												// Update again takes precedence over validate. The
												// direction statement goes to the DBMapCells script,
												// while the derivation statements below go to the
												// script shared with the DBMapAttributes pass.
												if(cheBoxUpdateSimple3.Checked)
												{
													updationSQL_SCPMode_Temp = updationSQL_SCPMode_Temp.Replace("#",connDir);
													updationSQL_SCPMode_Temp = updationSQL_SCPMode_Temp.Replace("^" ,allModeVal.ID);
													
													uSQLWriter_SCPMode_DM.WriteLine(updationSQL_SCPMode_Temp);

													try
													{
														_app.DBManagerObj.CommitSQL(updationSQL_SCPMode_Temp);
													}
													catch(Exception ex)
													{
														uSQLWriter_SCPMode_DM.WriteLine("ERROR in -" + updationSQL_SCPMode_Temp);
													}

												}
												else if(cheBoxValidateSimple3.Checked)
												{
													if(allModeVal.Direction != connDir)
													{
														validationSQL_SCPMode_Temp = validationSQL_SCPMode_Temp.Replace("#",connDir);
														validationSQL_SCPMode_Temp = validationSQL_SCPMode_Temp.Replace("^" ,allModeVal.ID);
														vSQLWriter_DM.WriteLine("/*Using DBMapCells | Property Value " + scp.Name + " : " + scpSite.Name + " Set Direction : " + allModeVal.Direction + " Connector Direction: " + connDir + " SiteComponentPropertyID: " + scp.ID + " ModeID: " + modeID + "*/");
														vSQLWriter_DM.WriteLine(validationSQL_SCPMode_Temp);
													}
												}

												// Derivation follows the value's mode. Mode 2 uses
												// the history mapping test on the mode "1" value:
												// "11" with a mapping, "4" when the mode "1"
												// Derivation is "1" or "4". Mode 3 gets "22", and
												// mode 0 keeps its derivation. A mode 2 value whose
												// property has no mode "1" value gets no derivation
												// change.
												if(allModeVal.ModeID == "2")
												{
													if(scpValMon != null)
													{
														BELLATORHistPropCompPropMapping scpHisPropMap = BELLATORModel.HistPropMaps.GetHistMapObjFromValID(scpValMon.SiteComponentPropertyID);

														if(scpHisPropMap != null)
														{
															if(cheBoxUpdateSimple3.Checked)
															{
																allModeVal.Derivation = "11";
												             
																updationSQL_SCPDrv_Temp = updationSQL_SCPDrv_Temp.Replace("*","11");
																updationSQL_SCPDrv_Temp = updationSQL_SCPDrv_Temp.Replace("$" , allModeVal.ID);
																
																uSQLWriter_SCPDrv.WriteLine(updationSQL_SCPDrv_Temp);

																try
																{
																	_app.DBManagerObj.CommitSQL(updationSQL_SCPDrv_Temp);
																}
																catch(Exception ex)
																{
																	uSQLWriter_SCPDrv.WriteLine("ERROR in - " + updationSQL_SCPDrv_Temp);
																}

															}
															else if(cheBoxValidateSimple3.Checked)
															{
																if(allModeVal.Derivation != "11")
																{
																	if((allModeVal.Direction == "1") || (allModeVal.Direction == "3"))
																	{
																		validationSQL_SCPDrv_Temp = validationSQL_SCPDrv_Temp.Replace("*","11");
																		validationSQL_SCPDrv_Temp = validationSQL_SCPDrv_Temp.Replace("$" , allModeVal.ID);
																		vSQLWriter_DM.WriteLine("/*SS Mode | Parent Mapped : " + scpSite.Name + " : " + scp.Name + " : Mode : " + allModeVal.ModeID + " is not having Derivation as MeasurementSupplied*/");
																		vSQLWriter_DM.WriteLine(validationSQL_SCPDrv_Temp);
																	}
																}
															}
														}
														else
														{
															if((scpValMon.Derivation == "1") || (scpValMon.Derivation == "4"))
															{
																if(cheBoxUpdateSimple3.Checked)
																{
																	allModeVal.Derivation = "4";
																
																	updationSQL_SCPDrv_Temp = updationSQL_SCPDrv_Temp.Replace("*","4");
																	updationSQL_SCPDrv_Temp = updationSQL_SCPDrv_Temp.Replace("$" , allModeVal.ID);
																	
																	uSQLWriter_SCPDrv.WriteLine(updationSQL_SCPDrv_Temp);

																	try
																	{
																		_app.DBManagerObj.CommitSQL(updationSQL_SCPDrv_Temp);
																	}
																	catch(Exception ex)
																	{
																		uSQLWriter_SCPDrv.WriteLine("ERROR in - " + updationSQL_SCPDrv_Temp);
																	}

																}
																else if(cheBoxValidateSimple3.Checked)
																{
																	if((allModeVal.Derivation != "4") && ((allModeVal.Direction == "1") || (allModeVal.Direction == "3")))
																	{
																		validationSQL_SCPDrv_Temp = validationSQL_SCPDrv_Temp.Replace("*","4");
																		validationSQL_SCPDrv_Temp = validationSQL_SCPDrv_Temp.Replace("$" , allModeVal.ID);
																		vSQLWriter_DM.WriteLine("/*SS Mode | Parent not Mapped : " + scpSite.Name + " : " + scp.Name + " : Mode : " + allModeVal.ModeID + " is not having Derivation as UserSupplied*/");
																		vSQLWriter_DM.WriteLine(validationSQL_SCPDrv_Temp);
																	}
																}															
															}
														}
													}
												}
												else if(allModeVal.ModeID == "3")
												{
													if(cheBoxUpdateSimple3.Checked)
													{
														allModeVal.Derivation = "22";
														
														updationSQL_SCPDrv_Temp = updationSQL_SCPDrv_Temp.Replace("*","22");
														updationSQL_SCPDrv_Temp = updationSQL_SCPDrv_Temp.Replace("$" , allModeVal.ID);
														
														uSQLWriter_SCPDrv.WriteLine(updationSQL_SCPDrv_Temp);

														try
														{
															_app.DBManagerObj.CommitSQL(updationSQL_SCPDrv_Temp);
														}
														catch(Exception ex)
														{
															uSQLWriter_SCPDrv.WriteLine("ERROR in - " + updationSQL_SCPDrv_Temp);
														}

													}
													else if(cheBoxValidateSimple3.Checked)
													{
														if((allModeVal.Derivation != "22") && ((allModeVal.Direction == "1") || (allModeVal.Direction == "3")))
														{
															validationSQL_SCPDrv_Temp = validationSQL_SCPDrv_Temp.Replace("*","22");
															validationSQL_SCPDrv_Temp = validationSQL_SCPDrv_Temp.Replace("$" , allModeVal.ID);
															vSQLWriter_DM.WriteLine("/*Scen Mode |Using connector file : " + scpSite.Name + " : " + scp.Name + " : Mode : " + allModeVal.ModeID + " is not having Derivation as SystemStatusSupplied*/");
															vSQLWriter_DM.WriteLine(validationSQL_SCPDrv_Temp);
														}
													}
												}												
											
											}
										}
									}							           
						}
					}					
				}				
                
				// Each fix script ends with the same blanket direction 2 statement that the update
				// runs and is then closed. The finally block closes it again, which StreamWriter
				// permits.
				if(cheBoxValidateSimple2.Checked)
				{
					vSQLWriter.WriteLine("Update SiteComponentPropertyValue set DerivationType = '7' where DirectionType = '2'");
					vSQLWriter.Close();
				}
				if(cheBoxValidateSimple3.Checked)
				{
					vSQLWriter_DM.WriteLine("Update SiteComponentPropertyValue set DerivationType = '7' where DirectionType = '2'");
					vSQLWriter_DM.Close();
				}

				

				// For the DBMapCells update, the blanket statements are committed again in the
				// same order but are not written to a script. Only their failures are recorded, in
				// the DBMapCells script.
				if(cheBoxUpdateSimple3.Checked)
				{
					string updateDResiduals = "Update SiteComponentPropertyValue set DerivationType = '7' where DirectionType = '2'";
					try
						
					{
						_app.DBManagerObj.CommitSQL(updateDResiduals);
					}
					catch(Exception ex)
					{
						uSQLWriter_SCPMode_DM.WriteLine("ERROR in - " + updateDResiduals);
					}

					string updateDForm = "Update SiteComponentPropertyValue set DerivationType = '5' where (Formula <> '' and Formula is not NULL)";
					try
					{
						_app.DBManagerObj.CommitSQL(updateDForm);
					}
					catch(Exception ex)
					{
						uSQLWriter_SCPMode_DM.WriteLine("ERROR in - " + updateDForm);
					}




					uSQLWriter_SCPMode_DM.Close();

					uSQLWriter_SCPDrv.Close();

					string[] fileNames = new string[] {updationSQLPath_MPMode + "\r\n" + updationSQLPath_SCPMode + "\r\n" + updationSQLPath_SCPMode_DM + "\r\n"};

					System.Windows.Forms.MessageBox.Show("Done Saved Files " + updationSQLPath_MPMode + "\r\n" + updationSQLPath_SCPMode + "\r\n" + updationSQLPath_SCPMode_DM + "\r\n");
				} 

				// Closing here flushes the update scripts before the message reports their paths.
				// SitePropValueDerivationUpdate.sql is also written, but the message does not name
				// it.
				if(cheBoxUpdateSimple2.Checked || cheBoxUpdateSimple3.Checked)
				{
					uSQLWriter_SCPMode_DM.Close();
					uSQLWriter_SCPDrv.Close();
					uSQLWriter_SCPMode.Close();
					uSQLWriter_MPMode.Close();

					string[] fileNames = new string[] {updationSQLPath_MPMode + "\r\n" + updationSQLPath_SCPMode + "\r\n" + updationSQLPath_SCPMode_DM + "\r\n"};

					System.Windows.Forms.MessageBox.Show("Done Saved Files " + updationSQLPath_MPMode + "\r\n" + updationSQLPath_SCPMode + "\r\n" + updationSQLPath_SCPMode_DM + "\r\n");
					
					lblSimpleProgress.Text = "Updating Settings Completed";
					lblSimpleProgress.Refresh();
				}
				else if(cheBoxValidateSimple2.Checked || cheBoxValidateSimple3.Checked)
				{
					lblSimpleProgress.Text = "Validating Settings Completed";
					lblSimpleProgress.Refresh();
					System.Windows.Forms.MessageBox.Show("Vaidation Completed");
				}
				
				// Resets the progress display once the selected parts have finished.
				progressBarInitialise(0,0,100,"Simple");

				// On success the log is closed here; after an exception the finally block closes
				// it.
				logWriter1.Close();
				}
				finally
				{
					// Runs on success and on failure. CloseWriter skips the writers left null by
					// unticked boxes and closes already closed ones again without error.
					CloseWriter(vSQLWriter);
					CloseWriter(vSQLWriter_DM);
					CloseWriter(uSQLWriter_MPMode);
					CloseWriter(uSQLWriter_SCPMode);
					CloseWriter(uSQLWriter_SCPDrv);
					CloseWriter(uSQLWriter_SCPMode_DM);
					CloseWriter(logWriter1);
					btnUpdate_Simple.Enabled = true;
				}
                
				btnUpdate_Simple.Enabled = true;
				

			}
		}       
	}
}
