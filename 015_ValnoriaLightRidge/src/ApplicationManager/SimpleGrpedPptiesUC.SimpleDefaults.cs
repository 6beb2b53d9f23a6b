/*
 * Applies default direction and derivation codes to site component property values, or instead
 * writes a SQL script of corrections for values that differ from those defaults. The OK handler
 * sorts the model's value collection by mode and walks it, advancing the shared _progressValue on
 * the simple progress bar. For each value it picks the expected codes from the mode, any hist-tag
 * mapping, any formula and the stored value. With the validate box checked it only writes
 * corrective UPDATE statements to a script. Otherwise it fills in empty codes on the model
 * objects, then commits the changed rows and two bulk updates to the database, logging each
 * statement to a second script.
 */
using System;
using System.IO;
using System.Text;
using Valnoria.LightRidge.BusinessObjects;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;


namespace Valnoria.LightRidge.ApplicationManager
{
	public partial class SimpleGrpedPptiesUC : System.Windows.Forms.UserControl
	{

		/// <summary>
		/// Copies the chosen path into txtExcelFile only when the dialog returns OK, so cancelling
		/// keeps the previous text.
		/// </summary>
		private void cmdBrowse_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog fileDialog1 = new OpenFileDialog();
			if(fileDialog1.ShowDialog() == DialogResult.OK)
			{
				txtExcelFile.Text = fileDialog1.FileName;
			}
		}

		/// <summary>
		/// Same pattern as cmdBrowse_Click, but the chosen path goes into textBox2.
		/// </summary>
		private void btnGPBrowse_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog fileDialog1 = new OpenFileDialog();
			if(fileDialog1.ShowDialog() == DialogResult.OK)
			{
				textBox2.Text = fileDialog1.FileName;
			}
		}

		/// <summary>
		/// Picks one of three progress bars by the caller string, and any other string, including
		/// null, changes nothing. Maximum is set before Value, so a value up to the new maximum is
		/// accepted. For example, (0, 0, 100) resets the bar to empty on a 0–100 range.
		/// </summary>
		private void progressBarInitialise(int minvalue, int progressvalue, int maxvalue, string caller)
		{
			if(caller == "Simple")
			{
				this.progressBarSimple1.Minimum = minvalue;
				this.progressBarSimple1.Maximum = maxvalue;
				this.progressBarSimple1.Value = progressvalue;
			}
			else
				if (caller == "Grouped")
			{
				this.progressBarGrouped.Minimum = minvalue;
				this.progressBarGrouped.Maximum = maxvalue;
				this.progressBarGrouped.Value = progressvalue;
			} 
			else if(caller == "DataArray")
			{
				this.progressBarDataArray.Minimum = minvalue;
				this.progressBarDataArray.Maximum = maxvalue;
				this.progressBarDataArray.Value = progressvalue;
			}
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a '...' SQL literal, for example
		/// O'Neil becomes O''Neil. Null returns null, and String.Replace with a null replacement
		/// removes the placeholder, which leaves an empty '' literal in the statement.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		private void btnOK_Simple_Click(object sender, System.EventArgs e)
		{
            // The button stays disabled until the last line of the handler, so a second click
            // cannot start another run over the same collection.
            btnOK_Simple.Enabled = false;

			string VPinstallPath = System.Windows.Forms.Application.StartupPath;
			StreamWriter sw2=null;
            // The fix-up script is opened only in validate mode, and each sw2 write sits in a
            // branch guarded by the same checkbox. The file is overwritten on each run and written
            // as UTF-16.
            if (cheBoxValidateSimple1.Checked)
            {
                string file = System.Windows.Forms.Application.StartupPath + @"\SimplePropertiesFix01.sql";
                sw2 = new StreamWriter(file, false, Encoding.Unicode);
            }

			// '#' stands for the direction, '%' for the derivation and '^' for the row ID. Each
			// row copies these templates into strUpdSD and strUpdSED before replacing, so the
			// placeholders survive for the next row.
			string UpdSD = "Update SiteComponentPropertyValue Set DirectionType ='#' where ID = '^'";
			string UpdSED = "Update SiteComponentPropertyValue Set DerivationType = '%' where ID = '^'";
			BELLATORSiteComponent SC = new BELLATORSiteComponent();
			BELLATORSiteComponentProperty SCP = new BELLATORSiteComponentProperty();
			// Sorting by ModeID in ascending order puts mode "1" values ahead of modes "2" and
			// "3". In an apply run, the mode-1 Derivation read later for the parent check has
			// therefore already been defaulted in this same loop.
			BELLATORModel.PropertyValuesObj.SortColumn = "ModeID";
			BELLATORModel.PropertyValuesObj.SortingOrder = Valnoria.BusinessObjects.GenericComparer.SortOrder.Ascending;
			BELLATORModel.PropertyValuesObj.Sort();
			// The bar's maximum is the number of values, and each iteration adds one, so the bar
			// is full when the loop ends.
			progressBarInitialise(0,0,BELLATORModel.PropertyValuesObj.Count, "Simple");
			this.lblSimpleProgress.Visible = true;
			lblSimpleProgress.Text ="Updating the Site Attribute Values. Please wait..";
			this.lblSimpleProgress.Refresh();
			_progressValue = 0;
			
            foreach (BELLATORSiteComponentPropertyValue OSPV in BELLATORModel.PropertyValuesObj)
				
			{
				// SC and SCP are used only for the names in the validation comments written to the
				// script.
				SCP = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(OSPV.SiteComponentPropertyID);
				SC = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(SCP.ComponentID);
				string strUpdSD = UpdSD;
				string strUpdSED = UpdSED;
				_progressValue++;
				progressBarSimple1.Value = _progressValue;
				// Mode "0" expects direction 1 and derivation 4. Apply mode fills only null or
				// empty codes and keeps existing ones. Validate mode writes an UPDATE, preceded by
				// a comment, for any differing value, including an empty one.
				if(OSPV.ModeID == "0")
				{
					if(!cheBoxValidateSimple1.Checked)
					{
                        if (OSPV.Direction == null || OSPV.Direction == "")
                    {
                        OSPV.Direction = "1";
                    }
					if(OSPV.Derivation == null || OSPV.Derivation == "")
                    {
                        OSPV.Derivation = "4";
                    }
					}
					else
					{
						if(OSPV.Direction != "1")
						{
                        strUpdSD = strUpdSD.Replace("#","1");
							strUpdSD = strUpdSD.Replace("^",OSPV.ID);
							sw2.WriteLine("/*Default Mode(0) : " + SC.Name + " : " + SCP.Name + " Mode " + OSPV.ModeID + " is not having having Direction as INPUT*/");
							sw2.WriteLine(strUpdSD);
						}
						if(OSPV.Derivation != "4")
						{
							strUpdSED = strUpdSED.Replace("%","4");
							strUpdSED = strUpdSED.Replace("^",OSPV.ID);
							sw2.WriteLine("/*Default Mode(0) : " + SC.Name + " : " + SCP.Name + " Mode " + OSPV.ModeID + " is not having having Derivation as UserSupplied*/");
							sw2.WriteLine(strUpdSED);
						}
					}
				}
				else if(OSPV.ModeID == "1")
				{
					// For mode "1", a mapped property expects direction 1. Its derivation is 3
					// when the mapped hist data has a formula or custom formula, else 2. An
					// unmapped property expects direction 1, with derivation 4 when PropertyValue
					// is present, or 1 when it is empty.
					BELLATORHistPropCompPropMapping Objmap = BELLATORModel.HistPropMaps.GetHistMapObjFromValID(OSPV.SiteComponentPropertyID);
					if(Objmap != null)
					{
						if(!cheBoxValidateSimple1.Checked)
						{
							if(OSPV.Direction == null || OSPV.Direction == "")
							{
								OSPV.Direction = "1";
							}
						}
						else
						{
							if(OSPV.Direction != "1")
							{
								strUpdSD = strUpdSD.Replace("#","1");
								strUpdSD = strUpdSD.Replace("^",OSPV.ID);
								sw2.WriteLine("/*Meas Mode|Mapped to HistTag| : " + SC.Name + " : " + SCP.Name + " Mode " + OSPV.ModeID + " is not having Direction as INPUT*/");
								sw2.WriteLine(strUpdSD);
							}
						}
						BELLATORHistData oHD = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(Objmap.HistPropID);
						// A missing hist data record (oHD null) falls to the else branch, which
						// expects derivation 2.
						if((oHD != null) && ((oHD.FormulaID != null && oHD.FormulaID != "") || (oHD.CustomFormulaID != null && oHD.CustomFormulaID != "")))
						{
							if(!cheBoxValidateSimple1.Checked)
							{
								if(OSPV.Derivation == null || OSPV.Derivation == "")
								{
									OSPV.Derivation = "3";
								}
							}
							else
							{
								if(OSPV.Derivation != "3")
								{
									strUpdSED = strUpdSED.Replace("%","3");
									strUpdSED = strUpdSED.Replace("^",OSPV.ID);
									sw2.WriteLine("/*Meas Mode | Mapped to HistTag | Derrived :" + SC.Name + " : " + SCP.Name + " Mode " + OSPV.ModeID + " is not having Derivation as MeasuredDerived*/");
									sw2.WriteLine(strUpdSED);
								}
							}
						}
						else
						{
							if(!cheBoxValidateSimple1.Checked)
							{
								if(OSPV.Derivation == null || OSPV.Derivation == "")
								{
									OSPV.Derivation = "2";
								}
							}
							else
							{
								if(OSPV.Derivation != "2")
								{
									strUpdSED = strUpdSED.Replace("%","2");
									strUpdSED = strUpdSED.Replace("^",OSPV.ID);
									sw2.WriteLine("/*Meas Mode | Mapped to HistTag | Direct : " + SC.Name + " : " + SCP.Name + " Mode " + OSPV.ModeID + " is not having Derivation as MeasuredDirect*/");
									sw2.WriteLine(strUpdSED);
								}
							}
						}
					}
					else
					{
						if(OSPV.PropertyValue != null && OSPV.PropertyValue != "")
						{
							if(!cheBoxValidateSimple1.Checked)
							{
								if(OSPV.Direction == null || OSPV.Direction == "")
								{
									OSPV.Direction = "1";
								}
								if(OSPV.Derivation == null || OSPV.Derivation == "")
								{
									OSPV.Derivation = "4";
								}
							}
							else
							{
								if(OSPV.Direction != "1")
								{
									strUpdSD = strUpdSD.Replace("#","1");
									strUpdSD = strUpdSD.Replace("^",OSPV.ID);
									sw2.WriteLine("/*Meas Mode |Not Mapped | PropertyValue not null :" + SC.Name + " : " + SCP.Name + " Mode " + OSPV.ModeID + " is not having Direction as INPUT*/");
									sw2.WriteLine(strUpdSD);
								}
								if(OSPV.Derivation != "4")
								{
									strUpdSED = strUpdSED.Replace("%","4");
									strUpdSED = strUpdSED.Replace("^",OSPV.ID);
									sw2.WriteLine("/*Meas Mode | Not Mapped | PropertyValue not null : " + SC.Name + " : " + SCP.Name + " Mode " + OSPV.ModeID + " is not having Derivation as UserSupplied*/");
									sw2.WriteLine(strUpdSED);
								}
							}
						}
						else
						{
							if(!cheBoxValidateSimple1.Checked)
							{
								if(OSPV.Direction == null || OSPV.Direction == "")
								{
									OSPV.Direction = "1";
								}
								if(OSPV.Derivation == null || OSPV.Derivation == "")
								{
									OSPV.Derivation = "1";
								}
							}
							else
							{
								if(OSPV.Direction != "1")
								{
									strUpdSD = strUpdSD.Replace("#","1");
									strUpdSD = strUpdSD.Replace("^",OSPV.ID);
									sw2.WriteLine("/*Meas Mode | Not Mapped | PropertyValue is null : " + SC.Name + " : " + SCP.Name + " Mode " + OSPV.ModeID + " is not having Direction as INPUT*/");
									sw2.WriteLine(strUpdSD);
								}
								if(OSPV.Derivation != "1")
								{
									strUpdSED = strUpdSED.Replace("%","1");
									strUpdSED = strUpdSED.Replace("^",OSPV.ID);
									sw2.WriteLine("/*Meas Mode | Not Mapped | PropertyValue not null :" + SC.Name + " : " + SCP.Name + " Mode " + OSPV.ModeID + " is not having Derivation as NotMeasured*/");
									sw2.WriteLine(strUpdSED);
								}
							}
						}
					}
                   
				}
				else
				{
					// The other modes look up the mode "1" value of the same property, whose
					// mapping and derivation drive the mode "2" rules.
					string sitecomppropertyid = OSPV.SiteComponentPropertyID;
					BELLATORSiteComponentProperty Obj_SC_CompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sitecomppropertyid);
					BELLATORSiteComponentPropertyValue SComp_PropVal_Obj = Obj_SC_CompProp.GetValueObjectForPropertyMode("1");
					if(OSPV.ModeID == "2")
					{
                        BELLATORHistPropCompPropMapping Objmap = BELLATORModel.HistPropMaps.GetHistMapObjFromValID(SComp_PropVal_Obj.SiteComponentPropertyID);
						if(Objmap != null)
						{
							if(!cheBoxValidateSimple1.Checked)
							{
								// Because && binds tighter than ||, a null Derivation becomes "11"
								// even when a formula is set. An empty one becomes "11" only
								// without a formula. Otherwise any non-empty FormulaID overwrites
								// the derivation with "5", so Derivation "4" with FormulaID "F1"
								// becomes "5".
								if(OSPV.Derivation == null || OSPV.Derivation == "" && (OSPV.FormulaID == null || OSPV.FormulaID == ""))
								{
									OSPV.Derivation = "11";
								}
                            else if (OSPV.FormulaID != null && OSPV.FormulaID != "")
                            {
                                OSPV.Derivation = "5";
                            }
								if(OSPV.Direction == null || OSPV.Direction == "")
                            {
                                OSPV.Direction = "1";
                            }
							}
							else
							{
								// Validate mode expects "11" here whatever the formula, so a row
								// defaulted to "5" in apply mode is still reported.
								if(OSPV.Derivation != "11")
								{
									strUpdSED = strUpdSED.Replace("%","11");
									strUpdSED = strUpdSED.Replace("^",OSPV.ID);
									sw2.WriteLine("/*SS Mode | Parent Mapped : " + SC.Name + " : " + SCP.Name + " : Mode : " + OSPV.ModeID + " is not having Derivation as MeasurementSupplied*/");
									sw2.WriteLine(strUpdSED);
								}
								if(OSPV.Direction != "1")
								{
									strUpdSD = strUpdSD.Replace("#","1");
									strUpdSD = strUpdSD.Replace("^",OSPV.ID);
									sw2.WriteLine("/*SS Mode | Parent Mapped : " + SC.Name + " : " + SCP.Name + " : Mode : " + OSPV.ModeID + " is not having Direction as INPUT*/");
									sw2.WriteLine(strUpdSD);
								}
							}
						}	
						else
						{
							// An unmapped mode-2 row is handled only when the parent's mode-1
							// derivation is "1" or "4". Any other parent value leaves the row
							// untouched in both modes.
							if( SComp_PropVal_Obj.Derivation == "1" || SComp_PropVal_Obj.Derivation == "4")
							{
								if(!cheBoxValidateSimple1.Checked)
								{
									if(OSPV.Direction == null || OSPV.Direction == "")
									{
										OSPV.Direction = "1";
									}
									// Same precedence as the mapped case, with "4" in place of
									// "11".
									if(OSPV.Derivation == null || OSPV.Derivation == "" && (OSPV.FormulaID == null || OSPV.FormulaID == ""))
									{
										OSPV.Derivation = "4";
									}
                                else if (OSPV.FormulaID != null && OSPV.FormulaID != "")
                                {
                                    OSPV.Derivation = "5";
                                }
								}
								else
								{
									if(OSPV.Direction != "1")
									{
										strUpdSD = strUpdSD.Replace("#","1");
										strUpdSD = strUpdSD.Replace("^",OSPV.ID);
										sw2.WriteLine("/*SS Mode | Parent Not Mapped : " + SC.Name + " : " + SCP.Name + " : Mode : " + OSPV.ModeID + " is not having Direction as INPUT*/");
										sw2.WriteLine(strUpdSD);
									}
									if(OSPV.Derivation != "4")
									{
										strUpdSED = strUpdSED.Replace("%","4");
										strUpdSED = strUpdSED.Replace("^",OSPV.ID);
										sw2.WriteLine("/*SS Mode | Parent Not Mapped : " + SC.Name + " : " + SCP.Name + " : Mode : " + OSPV.ModeID + " is not having Derivation as UserSupplied*/");
										sw2.WriteLine(strUpdSED);
									}

								}
							}
						}
					}
					// This is a separate if rather than an else-if. A mode-2 row cannot match it,
					// and mode "3" does not depend on the mode-1 mapping. Defaults are direction 1
					// and derivation "22", or "5" with a formula, under the same precedence as
					// above.
					if(OSPV.ModeID == "3")
					{
							if(!cheBoxValidateSimple1.Checked)
							{
								if(OSPV.Direction == null || OSPV.Direction == "")
								{
									OSPV.Direction = "1";
								}
								if(OSPV.Derivation == null || OSPV.Derivation == "" && (OSPV.FormulaID == null || OSPV.FormulaID == ""))
								{
									OSPV.Derivation = "22";
								}
                            else if (OSPV.FormulaID != null && OSPV.FormulaID != "")
                            {
                                OSPV.Derivation = "5";
                            }
							}
							else
							{
								if(OSPV.Direction != "1")
								{
									strUpdSD = strUpdSD.Replace("#","1");
									strUpdSD = strUpdSD.Replace("^",OSPV.ID);
									sw2.WriteLine("/*Scen Mode | Default Direction without using connector file : " + SC.Name + " : " + SCP.Name + " : Mode : " + OSPV.ModeID + " is not having Direction as INPUT*/");
									sw2.WriteLine(strUpdSD);
								}
								if(OSPV.Derivation != "22")
								{
									strUpdSED = strUpdSED.Replace("%","22");
									strUpdSED = strUpdSED.Replace("^",OSPV.ID);
									sw2.WriteLine("/*Scen Mode | Default Derivation without using connector file : " + SC.Name + " : " + SCP.Name + " : Mode : " + OSPV.ModeID + " is not having Derivation as SystemStatusSupplied*/");
									sw2.WriteLine(strUpdSED);
								}

							}
					}

				}

			}

            if (!cheBoxValidateSimple1.Checked)
            {

                // Only the collection returned by GetChanges is committed, and its count sets the
                // new progress range.
                BELLATORSiteComponentPropertyValues modOSPV = BELLATORModel.PropertyValuesObj.GetChanges();
                IEnumerator modEnum = modOSPV.GetEnumerator();
                string VPinstallPath1 = System.Windows.Forms.Application.StartupPath;
                string SQLFilePath = @"" + VPinstallPath1 + @"\SimplePropertyUpdate.sql";
                lblSimpleProgress.Text = "";
                this.lblSimpleProgress.Refresh();
                lblSimpleProgress.Text = "Commiting Changes. Please wait..";
                this.lblSimpleProgress.Refresh();
                progressBarInitialise(0, 0, modOSPV.Count, "Simple");
                _progressValue = 0;
                StreamWriter myFile = new StreamWriter(SQLFilePath);
                // This single template sets both columns, and each inserted value is escaped. For
                // example, Direction "1", Derivation "4" and ID "7" give ... DirectionType ='1',
                // DerivationType = '4' where ID = '7'.
                string strUpdSED = "Update SiteComponentPropertyValue Set DirectionType ='#', DerivationType = '%' where ID = '^'";
                while (modEnum.MoveNext())
                {
                    _progressValue++;
                    progressBarSimple1.Value = _progressValue;
                    BELLATORSiteComponentPropertyValue updOSPV = (BELLATORSiteComponentPropertyValue)modEnum.Current;
                    string updSrd = updOSPV.Direction;
                    string updSed = updOSPV.Derivation;
                    string strUpdSED1 = strUpdSED;
                    strUpdSED1 = strUpdSED1.Replace("#", EscapeSqlLiteral(updSrd));
                    strUpdSED1 = strUpdSED1.Replace("%", EscapeSqlLiteral(updSed));
                    strUpdSED1 = strUpdSED1.Replace("^", EscapeSqlLiteral(updOSPV.ID));

                    // Each statement is written to the script before it runs, so the script also
                    // holds statements that fail. An ERROR line follows each failed one.
                    myFile.WriteLine(strUpdSED1);
                    myFile.WriteLine("");

                    // A failing statement is only logged and the loop moves on. Statements already
                    // committed stay in the database.
                    try
                    {

                        _app.DBManagerObj.CommitSQL(strUpdSED1);
                    }
                    catch (Exception dbe)
                    {
                        string errmesg = dbe.ToString();
                        myFile.WriteLine("ERROR in - " + strUpdSED1);
                    }

                }

                // After the per-row updates, rows with DirectionType 2 get derivation 7, then rows
                // with a non-empty Formula get 5. The formula update runs last, so a row that
                // matches both ends with 5.
                myFile.WriteLine("Update SiteComponentPropertyValue set DerivationType = '7' where DirectionType = '2'");

                string updConstProptyMtrSrcTypes = "Update SiteComponentPropertyValue set DerivationType = '7' where DirectionType = '2'";

                try
                {

                    _app.DBManagerObj.CommitSQL(updConstProptyMtrSrcTypes);

                }
                catch (Exception E)
                {

                    myFile.WriteLine("ERROR in - " + updConstProptyMtrSrcTypes);

                }

                myFile.WriteLine("Update SiteComponentPropertyValue set DerivationType = '5' where (Formula <> '' and Formula is not NULL)");
                string updProptyMtrSrcTypes = "Update SiteComponentPropertyValue set DerivationType = '5' where (Formula <> '' and Formula is not NULL)";
                try
                {

                    _app.DBManagerObj.CommitSQL(updProptyMtrSrcTypes);

                }
                catch (Exception E)
                {

                    myFile.WriteLine("ERROR in - " + updProptyMtrSrcTypes);

                }

                // Closing flushes the buffered script to disk before the message names its path.
                myFile.Close();
                lblSimpleProgress.Text = "Value Updating Completed.";
                this.lblSimpleProgress.Refresh();
                MessageBox.Show("The updates have been comited to the Database." + "The SQL Script file is saved as " + SQLFilePath + ".");
            }
            else
            {
                // The validation script ends with the direction-2 bulk statement only, not the
                // formula one.
                sw2.WriteLine("Update SiteComponentPropertyValue set DerivationType = '7' where DirectionType = '2'");
                sw2.Close();
                MessageBox.Show("Validation Completed");
            }
			// Both branches end by resetting the simple bar to empty on a 0–100 range.
			progressBarInitialise(0,0,100, "Simple");
            btnOK_Simple.Enabled = true;
        }
		
		
	}
}
