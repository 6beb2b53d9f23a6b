/*
 * Fills in or checks the Direction and Derivation codes of grouped site property qualifier values,
 * choosing the expected codes from each row's ModeID and related mapping data. A single button
 * handler does the work in two modes selected by cheBoxValidateGP1. In update mode it fills only
 * empty codes on the in-memory objects, then sends one UPDATE per changed row plus two set-based
 * UPDATEs to the database and logs every statement to a script file. In validation mode it leaves
 * the objects and database alone and writes an UPDATE, with a descriptive SQL comment, for each
 * code that differs from the expected value. EscapeSqlValue prepares values for the quoted
 * literals of the update-mode statements.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;



namespace Valnoria.LightRidge.ApplicationManager
{
	public partial class SimpleGrpedPptiesUC : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil; null is returned as null. Only the commit loop of the button
        /// handler calls it, and the validation script's statements do not pass through it.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Runs synchronously on the UI thread, so the button is disabled for the whole run and
        /// re-enabled at the end, and labels are repainted with Refresh because the loop blocks
        /// normal painting. The checkbox state is read repeatedly and decides, per row, between
        /// filling values and writing correction statements.
        /// </summary>
        private void btnGPDerivations_Click(object sender, EventArgs e)
        {
            btnGPDerivations.Enabled = false;
            string path;
            System.IO.StreamWriter sw = null;
            // In validation mode the script goes to GroupedProperties1Fix04.sql in the startup
            // directory, overwritten rather than appended and written as UTF-16. In update mode sw
            // stays null, and every sw write below sits inside a branch that runs only when the
            // checkbox is checked.
            if (cheBoxValidateGP1.Checked)
            {
                path = System.Windows.Forms.Application.StartupPath + "\\GroupedProperties1Fix04.sql";
                sw = new System.IO.StreamWriter(path, false, System.Text.Encoding.Unicode);
                lblGroupedProgress.Text = "Validating Site Grouped Attribute Values. Please wait..";
                lblGroupedProgress.Refresh();
            }
            else
            {
                lblGroupedProgress.Text = "Updating Site Grouped Attribute Values. Please wait..";
                lblGroupedProgress.Refresh();
            }
            // Rows are visited in ascending ModeID order as GenericComparer sorts them, so script
            // entries and progress follow the mode grouping.
            BELLATORModel.SiteGroupPropertyQualifierValuesObj.SortColumn = "ModeID";
            BELLATORModel.SiteGroupPropertyQualifierValuesObj.SortingOrder = GenericComparer.SortOrder.Ascending;
            BELLATORModel.SiteGroupPropertyQualifierValuesObj.Sort();


            // These six holders are reassigned for each qualifying row; the values read from them
            // only feed the text of the SQL comments in the validation script.
            BELLATORSiteComponent tmpSiteCompObj = new BELLATORSiteComponent();
            BELLATORSiteComponentProperty tmpSCPptyObj = new BELLATORSiteComponentProperty();
            BELLATORLookUpQualifier tmpLkUpObj = new BELLATORLookUpQualifier();
            BELLATORQualifier tmpQualObj = new BELLATORQualifier();
            BELLATORPropertyType tmpBPPptyObj = new BELLATORPropertyType();  
            BELLATORLookUpProperty tmpLkUpPptyObj = new BELLATORLookUpProperty();
            
            // The bar runs from 0 to the row count; the counter is incremented before it is
            // assigned, so after the last row the bar holds exactly Count. Rows skipped by the
            // LookUpQualifierID check still advance it.
            progressBarInitialise(0, 0, BELLATORModel.SiteGroupPropertyQualifierValuesObj.Count, "Grouped");  
            // Templates with placeholders: # takes the direction code, % the derivation code and ^
            // the row ID. Each row copies them into tmpDirQuery and tmpDerivQuery so substitutions
            // never carry over from a previous row.
            string dirSQLUpdateTxt = "Update SiteGroupPropertyQualifierValue Set DirectionType ='#' where SiteGroupPropertyQualifierValueID = '^'";
            string derivationSQLUpdateTxt = "Update SiteGroupPropertyQualifierValue Set Derivation = '%' where SiteGroupPropertyQualifierValueID = '^'";
            _progressValue = 0;
            foreach (BELLATORSiteGroupPropertyQualifierValue loopSiteGrpQualVal in BELLATORModel.SiteGroupPropertyQualifierValuesObj)
            {
                _progressValue++; 
                progressBarGrouped.Value = _progressValue;  
                
                // Rows with a null or empty LookUpQualifierID are skipped entirely, matching the
                // LookupQualifierID is not NULL filter used by the commit statements.
                if(loopSiteGrpQualVal.LookUpQualifierID != null && loopSiteGrpQualVal.LookUpQualifierID != "" )
                {
                    // Related component, property, qualifier, property type and lookup property
                    // are fetched for every qualifying row, in both modes, even though only the
                    // validation script comments use them.
                    tmpSCPptyObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(loopSiteGrpQualVal.SiteComponentPropID);
                    tmpSiteCompObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(tmpSCPptyObj.ComponentID);
                    tmpQualObj = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(loopSiteGrpQualVal.QualifierID);
                    tmpBPPptyObj = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(loopSiteGrpQualVal.PropertyID);
                    tmpLkUpPptyObj = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(loopSiteGrpQualVal.LookUpPropertiesID);
                    string tmpDirQuery = dirSQLUpdateTxt;
                    string tmpDerivQuery = derivationSQLUpdateTxt;
                    
                    // Every branch below follows one rule. In update mode a code is set only when
                    // it is null or empty, so an existing value such as Direction "2" is kept. In
                    // validation mode any value other than the expected one, empty included,
                    // produces a correction line. ModeID "0" expects Direction "1" and Derivation
                    // "4".
                    if (loopSiteGrpQualVal.ModeID == "0")
                    {
                        if (!cheBoxValidateGP1.Checked)
                        {
                            if (loopSiteGrpQualVal.Direction == null || loopSiteGrpQualVal.Direction == "")
                            {
                                loopSiteGrpQualVal.Direction = "1";
                            }
                            if (loopSiteGrpQualVal.Derivation == null || loopSiteGrpQualVal.Derivation == "")
                            {
                                loopSiteGrpQualVal.Derivation = "4";
                            }
                            
                        }
                        else
                        {
                            if (loopSiteGrpQualVal.Direction != "1")
                            {
                                // Placeholder # is replaced before ^; for a row ID ABC the line
                                // becomes Update SiteGroupPropertyQualifierValue Set DirectionType
                                // ='1' where SiteGroupPropertyQualifierValueID = 'ABC'. The
                                // descriptive comment is written first, then the statement.
                                tmpDirQuery = tmpDirQuery.Replace("#", "1");
                                tmpDirQuery = tmpDirQuery.Replace("^", loopSiteGrpQualVal.SiteGroupPropertyQualifierValueID);
                                sw.WriteLine("/*Default Mode(0) : " + tmpSiteCompObj.Name + " : " + tmpSCPptyObj.Name 
                                    + " Qualifier " + tmpQualObj.QualifierID + " Property Type: " + tmpBPPptyObj.PropertyType + " Constituent : " + tmpLkUpPptyObj.Name + " is not having having Direction as INPUT*/");
                                sw.WriteLine(tmpDirQuery);
                            }
                            // Checked separately from Direction, so a row can yield none, one or
                            // both statements.
                            if (loopSiteGrpQualVal.Derivation != "4")
                            {
                                tmpDerivQuery = tmpDerivQuery.Replace("%", "4");
                                tmpDerivQuery = tmpDerivQuery.Replace("^", loopSiteGrpQualVal.SiteGroupPropertyQualifierValueID);
                                sw.WriteLine("/*Default Mode(0) : " + tmpSiteCompObj.Name + " : " + tmpSCPptyObj.Name 
                                    + " Qualifier " + tmpQualObj.QualifierID + " Property Type: " + tmpBPPptyObj.PropertyType + " Constituent : " + tmpLkUpPptyObj.Name + " is not having having Derivation as UserSupplied*/");
                                sw.WriteLine(tmpDerivQuery);
                            }
                             
                        
                        }
                        
                    }
                    else if (loopSiteGrpQualVal.ModeID == "1")
                    {
                        // For ModeID "1", the branch depends on whether a historian mapping exists
                        // for this row's own ID. When it exists, Direction is expected to be "1"
                        // and Derivation depends on the mapped historian data.
                        BELLATORHistPropCompPropMapping tmpHistPropObj = BELLATORModel.HistPropMaps.GetHistMapObjFromGrpValID(loopSiteGrpQualVal.SiteGroupPropertyQualifierValueID);
                        if (tmpHistPropObj != null)
                        {
                            if (!cheBoxValidateGP1.Checked)
                            {
                                if (loopSiteGrpQualVal.Direction == null || loopSiteGrpQualVal.Direction == "")
                                {
                                    loopSiteGrpQualVal.Direction = "1";
                                }
                            }
                            else
                            {
                                 if (loopSiteGrpQualVal.Direction != "1")
                                 {
                                       tmpDirQuery = tmpDirQuery.Replace("#", "1");
                                       tmpDirQuery = tmpDirQuery.Replace("^", loopSiteGrpQualVal.SiteGroupPropertyQualifierValueID);
                                       sw.WriteLine("/*Meas Mode|Mapped to HistTag| : " + tmpSiteCompObj.Name + " : " + tmpSCPptyObj.Name 
                                        + " Qualifier " + tmpQualObj.QualifierID + " Property Type: " + tmpBPPptyObj.PropertyType + " Constituent : " + tmpLkUpPptyObj.Name + " is not having having Direction as INPUT*/");
                                       sw.WriteLine(tmpDirQuery);
                                 }
                            }
                            // Derivation "3" is expected when the mapped historian data has a
                            // non-empty FormulaID or CustomFormulaID. Otherwise "2" is expected,
                            // and that also applies when no historian data is found for the tag.
                            BELLATORHistData tmpHistDObj = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(tmpHistPropObj.HistPropID);
                            if(tmpHistDObj != null && ((tmpHistDObj.FormulaID != null && tmpHistDObj.FormulaID != "") || (tmpHistDObj.CustomFormulaID != null && tmpHistDObj.CustomFormulaID != "")) )
                            {
                                if (!cheBoxValidateGP1.Checked)
                                {
                                    if (loopSiteGrpQualVal.Derivation == null || loopSiteGrpQualVal.Derivation == "")
                                    {
                                        loopSiteGrpQualVal.Derivation = "3";
                                    }
                                }
                                else
                                {
                                    if (loopSiteGrpQualVal.Derivation != "3")
                                    {
                                        tmpDerivQuery = tmpDerivQuery.Replace("%", "3");
                                        tmpDerivQuery = tmpDerivQuery.Replace("^", loopSiteGrpQualVal.SiteGroupPropertyQualifierValueID);
                                        sw.WriteLine("/*Meas Mode|Mapped to HistTag(Derrived)| : " + tmpSiteCompObj.Name + " : " + tmpSCPptyObj.Name 
                                                        + " Qualifier " + tmpQualObj.QualifierID + " Property Type: " + tmpBPPptyObj.PropertyType + " Constituent : " + tmpLkUpPptyObj.Name + " is not having Derivation as MeasuredDerived*/");
                                        sw.WriteLine(tmpDerivQuery);
                                    }
                                }
                                      
                            }
                            else
                            {
                                if (!cheBoxValidateGP1.Checked)
                                {
                                    if (loopSiteGrpQualVal.Derivation == null || loopSiteGrpQualVal.Derivation == "")
                                    {
                                        loopSiteGrpQualVal.Derivation = "2";
                                    }
                                }
                                else
                                {
                                    if (loopSiteGrpQualVal.Derivation != "2")
                                    {
                                        tmpDerivQuery = tmpDerivQuery.Replace("%", "2");
                                        tmpDerivQuery = tmpDerivQuery.Replace("^", loopSiteGrpQualVal.SiteGroupPropertyQualifierValueID);
                                        sw.WriteLine("/*Meas Mode|Mapped to HistTag(Direct)| : " + tmpSiteCompObj.Name + " : " + tmpSCPptyObj.Name 
                                                        + " Qualifier " + tmpQualObj.QualifierID + " Property Type: " + tmpBPPptyObj.PropertyType + " Constituent : " + tmpLkUpPptyObj.Name + " is not having Derivation as MeasuredDirect*/");
                                        sw.WriteLine(tmpDerivQuery);
                                    }
                                }
                                      

                            }
                        }
                        else
                        {
                            // Model is Mapped as Measured. But modeling owner has not mapped the properties to any Histtag
                            if (loopSiteGrpQualVal.PropertyValue != null && loopSiteGrpQualVal.PropertyValue != "" )
                            {
                                 // With no historian mapping, the row's own PropertyValue decides
                                 // the expected Derivation. A non-empty value expects "4" and an
                                 // empty one expects "1"; Direction is "1" either way.
                                 if (!cheBoxValidateGP1.Checked)
                                 {
                                    if (loopSiteGrpQualVal.Direction == null || loopSiteGrpQualVal.Direction == "")
                                    {
                                        loopSiteGrpQualVal.Direction = "1";
                                    }
                                    
                                    if (loopSiteGrpQualVal.Derivation == null || loopSiteGrpQualVal.Derivation == "")
                                    {
                                          loopSiteGrpQualVal.Derivation = "4";
                                    }
                                 }
                                 else
                                 {
                                       if (loopSiteGrpQualVal.Direction != "1")
                                       {
                                          tmpDirQuery = tmpDirQuery.Replace("#", "1");
                                          tmpDirQuery = tmpDirQuery.Replace("^", loopSiteGrpQualVal.SiteGroupPropertyQualifierValueID);
                                          sw.WriteLine("/*Meas Mode |Not Mapped | PropertyValue not null : " + tmpSiteCompObj.Name + " : " + tmpSCPptyObj.Name
                                             + " Qualifier " + tmpQualObj.QualifierID + " Property Type: " + tmpBPPptyObj.PropertyType + " Constituent : " + tmpLkUpPptyObj.Name + " is not having having Direction as INPUT*/");
                                          sw.WriteLine(tmpDirQuery);
                                       }
                                      if (loopSiteGrpQualVal.Derivation != "4")
                                      {
                                          tmpDerivQuery = tmpDerivQuery.Replace("%", "4");
                                          tmpDerivQuery = tmpDerivQuery.Replace("^", loopSiteGrpQualVal.SiteGroupPropertyQualifierValueID);
                                          sw.WriteLine("/*Meas Mode |Not Mapped | PropertyValue not null : " + tmpSiteCompObj.Name + " : " + tmpSCPptyObj.Name
                                    + " Qualifier " + tmpQualObj.QualifierID + " Property Type: " + tmpBPPptyObj.PropertyType + " Constituent : " + tmpLkUpPptyObj.Name + " is not having having Derivation as UserSupplied*/");
                                          sw.WriteLine(tmpDerivQuery);
                                      }
                                     
                                 }
                            }
                            else
                            {
                                // Here PropertyValue is null or empty, so Derivation "1" is
                                // expected, the code the script comment calls NotMeasured.
                                if (!cheBoxValidateGP1.Checked)
                                {
                                    if (loopSiteGrpQualVal.Direction == null || loopSiteGrpQualVal.Direction == "")
                                    {
                                        loopSiteGrpQualVal.Direction = "1";
                                    }
                                    if (loopSiteGrpQualVal.Derivation == null || loopSiteGrpQualVal.Derivation == "")
                                    {
                                        loopSiteGrpQualVal.Derivation = "1";
                                    }
                                }
                                else
                                {
                                    if (loopSiteGrpQualVal.Direction != "1")
                                      {
                                          tmpDirQuery = tmpDirQuery.Replace("#", "1");
                                          tmpDirQuery = tmpDirQuery.Replace("^", loopSiteGrpQualVal.SiteGroupPropertyQualifierValueID);
                                          sw.WriteLine("/*Meas Mode |Not Mapped | PropertyValue null : " + tmpSiteCompObj.Name + " : " + tmpSCPptyObj.Name
                                   + " Qualifier " + tmpQualObj.QualifierID + " Property Type: " + tmpBPPptyObj.PropertyType + " Constituent : " + tmpLkUpPptyObj.Name + " is not having having Direction as INPUT*/");
                                         
                                          sw.WriteLine(tmpDirQuery);
                                      }
                                    if (loopSiteGrpQualVal.Derivation != "1")
                                      {
                                          tmpDerivQuery = tmpDerivQuery.Replace("%", "1");
                                          tmpDerivQuery = tmpDerivQuery.Replace("^", loopSiteGrpQualVal.SiteGroupPropertyQualifierValueID);
                                          sw.WriteLine("/*Meas Mode |Not Mapped | PropertyValue null : " + tmpSiteCompObj.Name + " : " + tmpSCPptyObj.Name
                                   + " Qualifier " + tmpQualObj.QualifierID + " Property Type: " + tmpBPPptyObj.PropertyType + " Constituent : " + tmpLkUpPptyObj.Name + " is not having having Derivation as NotMeasured*/");
                                         sw.WriteLine(tmpDerivQuery);
                                      }
                                }
                            }


                        }
                    }
                    else
                    {
                        // For any other ModeID, the ModeID "1" row sharing the same group
                        // property, lookup property and qualifier is located through the group
                        // property's qualifier value collection. Only the ModeID "2" branch reads
                        // it. Rows whose ModeID is not "2" or "3" fall through with no change and
                        // no script line.
                        string tmpGrpPropID = loopSiteGrpQualVal.GroupPropertyID;
                        string tmpQualId = loopSiteGrpQualVal.QualifierID;
                        string tmpLkUpPropId = loopSiteGrpQualVal.LookUpPropertiesID;
                        BELLATORSiteComponentGroupProperty tmpGrpPropObj = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(tmpGrpPropID);
                        BELLATORSiteGroupPropertyQualifierValue tmpMMObj = tmpGrpPropObj.GroupPptiesQualifierValues.GetQualifierValueObjectForPropertyMode(tmpGrpPropID, tmpLkUpPropId, tmpQualId, "1");

                        if (loopSiteGrpQualVal.ModeID == "2"  )
                        {
                            // ModeID "2" checks the historian mapping of the ModeID "1" sibling,
                            // not of this row. If the sibling is mapped, Direction "1" and
                            // Derivation "11" are expected.
                            BELLATORHistPropCompPropMapping tmpHistPropObj = BELLATORModel.HistPropMaps.GetHistMapObjFromGrpValID(tmpMMObj.SiteGroupPropertyQualifierValueID);
                            if (tmpHistPropObj != null)
                            {
                                if (!cheBoxValidateGP1.Checked)
                                {
                                    if (loopSiteGrpQualVal.Direction == null || loopSiteGrpQualVal.Direction == "")
                                    {
                                        loopSiteGrpQualVal.Direction = "1";
                                    }
                                    
                                    if (loopSiteGrpQualVal.Derivation == null || loopSiteGrpQualVal.Derivation == "")
                                    {
                                        loopSiteGrpQualVal.Derivation = "11";
                                    }
                                }
                                else
                                {
                                    if (loopSiteGrpQualVal.Direction != "1")
                                      {
                                          tmpDirQuery = tmpDirQuery.Replace("#", "1");
                                          tmpDirQuery = tmpDirQuery.Replace("^", loopSiteGrpQualVal.SiteGroupPropertyQualifierValueID);
                                          sw.WriteLine("/*SS Mode |Parent Mapped :" + tmpSiteCompObj.Name + " : " + tmpSCPptyObj.Name + " Qualifier " + tmpQualObj.QualifierID + " Property Type: " + tmpBPPptyObj.PropertyType + " Constituent : " + tmpLkUpPptyObj.Name + " is not having having Direction as INPUT*/");
                                          sw.WriteLine(tmpDirQuery);
                                      }
                                      if (loopSiteGrpQualVal.Derivation != "11")
                                      {
                                          tmpDerivQuery = tmpDerivQuery.Replace("%", "11");
                                          tmpDerivQuery = tmpDerivQuery.Replace("^", loopSiteGrpQualVal.SiteGroupPropertyQualifierValueID);
                                          sw.WriteLine("/*SS Mode |Parent Mapped :" + tmpSiteCompObj.Name + " : " + tmpSCPptyObj.Name + " Qualifier " + tmpQualObj.QualifierID + " Property Type: " + tmpBPPptyObj.PropertyType + " Constituent : " + tmpLkUpPptyObj.Name + " is not having having Derivation as MeasurementSupplied*/");
                                          sw.WriteLine(tmpDerivQuery);
                                      }
                                    
                                }
                            }
                            else
                            {
                                // With the sibling unmapped, defaults apply only when the
                                // sibling's Derivation is "1" or "4", and then "1"/"4" are
                                // expected. For any other sibling derivation, including an empty
                                // one, this row is neither filled nor reported.
                                if (tmpMMObj.Derivation == "1" || tmpMMObj.Derivation == "4")
                                {
                                    if (!cheBoxValidateGP1.Checked)
                                    {
                                        if (loopSiteGrpQualVal.Direction == null || loopSiteGrpQualVal.Direction == "")
                                        {
                                            loopSiteGrpQualVal.Direction = "1";
                                        }
                                        if (loopSiteGrpQualVal.Derivation == null || loopSiteGrpQualVal.Derivation == "")
                                        {
                                            loopSiteGrpQualVal.Derivation = "4";
                                        }
                                    }
                                    else
                                    {
                                        if (loopSiteGrpQualVal.Direction != "1")
                                          {
                                              tmpDirQuery = tmpDirQuery.Replace("#", "1");
                                              tmpDirQuery = tmpDirQuery.Replace("^", loopSiteGrpQualVal.SiteGroupPropertyQualifierValueID);
                                              sw.WriteLine("/*SS Mode |Parent Not Mapped : " + tmpSiteCompObj.Name + " : " + tmpSCPptyObj.Name + " Qualifier " + tmpQualObj.QualifierID + " Property Type: " + tmpBPPptyObj.PropertyType + " Constituent : " + tmpLkUpPptyObj.Name + " is not having having Direction as INPUT*/");
                                              sw.WriteLine(tmpDirQuery);
                                          }
                                          if (loopSiteGrpQualVal.Derivation != "4")
                                          {
                                              tmpDerivQuery = tmpDerivQuery.Replace("%", "4");
                                              tmpDerivQuery = tmpDerivQuery.Replace("^", loopSiteGrpQualVal.SiteGroupPropertyQualifierValueID);
                                              sw.WriteLine("/*SS Mode |Parent Not Mapped : " + tmpSiteCompObj.Name + " : " + tmpSCPptyObj.Name + " Qualifier " + tmpQualObj.QualifierID + " Property Type: " + tmpBPPptyObj.PropertyType + " Constituent : " + tmpLkUpPptyObj.Name + " is not having having Derivation as UserSupplied*/");
                                              sw.WriteLine(tmpDerivQuery);
                                          }
                                    }
                                }
                            }
                        }
                        else if (loopSiteGrpQualVal.ModeID == "3")
                    {
                        // ModeID "3" needs no lookups: Direction "1" and Derivation "22" are
                        // always expected.
                        if (!cheBoxValidateGP1.Checked)
                        {
                            if (loopSiteGrpQualVal.Direction == null || loopSiteGrpQualVal.Direction == "")
                            {
                                loopSiteGrpQualVal.Direction = "1";
                            }
                            if (loopSiteGrpQualVal.Derivation == null || loopSiteGrpQualVal.Derivation == "")
                            {
                                loopSiteGrpQualVal.Derivation = "22";
                            }
                        }
                        else
                        {
                            if (loopSiteGrpQualVal.Direction != "1")
                              {
                                  tmpDirQuery = tmpDirQuery.Replace("#", "1");
                                  tmpDirQuery = tmpDirQuery.Replace("^", loopSiteGrpQualVal.SiteGroupPropertyQualifierValueID);
                                  sw.WriteLine("/*Scen Mode | Default Direction without using connector file : " + tmpSiteCompObj.Name + " : " + tmpSCPptyObj.Name + " Qualifier " + tmpQualObj.QualifierID + " Property Type: " + tmpBPPptyObj.PropertyType + " Constituent : " + tmpLkUpPptyObj.Name + " is not having having Direction as INPUT*/");
                                  sw.WriteLine(tmpDirQuery);
                              }
                              if (loopSiteGrpQualVal.Derivation != "22")
                              {
                                  tmpDerivQuery = tmpDerivQuery.Replace("%", "22");
                                  tmpDerivQuery = tmpDerivQuery.Replace("^", loopSiteGrpQualVal.SiteGroupPropertyQualifierValueID);
                                  sw.WriteLine("/*Scen Mode | Default Derivation without using connector file : " + tmpSiteCompObj.Name + " : " + tmpSCPptyObj.Name + " Qualifier " + tmpQualObj.QualifierID + " Property Type: " + tmpBPPptyObj.PropertyType + " Constituent : " + tmpLkUpPptyObj.Name + " is not having having Derivation as SystemStatusSupplied*/");
                                  sw.WriteLine(tmpDerivQuery);
                              }
                            
                        }
                     }
                      
                 }
                }
            }
             

            // Commit phase, update mode only. GetChanges supplies the rows altered above; it is
            // called a second time only to size the progress bar.
            if (!cheBoxValidateGP1.Checked)
            {
                BELLATORSiteGroupPropertyQualifierValues tmpSGPQValArr = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges();
                lblGroupedProgress.Text = "Commiting Site Grouped Attribute Value changes. Please wait..";
                lblGroupedProgress.Refresh(); 
                progressBarInitialise(0, 0, BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges().Count, "Grouped");  
                _progressValue = 0;
                System.Collections.IEnumerator SGRPQualValEnum = tmpSGPQValArr.GetEnumerator();
                
                string tmpPath = System.Windows.Forms.Application.StartupPath;
                path = tmpPath + "\\GroupedPropertyUpdate.sql";
                // The log overwrites GroupedPropertyUpdate.sql in the startup directory. Each
                // statement is written, followed by a blank line, before it is executed, so the
                // file also records statements that fail.
                System.IO.StreamWriter log = new System.IO.StreamWriter(path);
                // One statement sets both codes, and the LookupQualifierID filter keeps rows
                // without a lookup qualifier untouched even if they appear among the changes.
                string tmpDBSQLTxt = "Update SiteGroupPropertyQualifierValue Set DirectionType ='#', Derivation = '%' where SiteGroupPropertyQualifierValueID = '^' and LookupQualifierID is not NULL";
                 
                while (SGRPQualValEnum.MoveNext())
                {
                    _progressValue++;
                    progressBarGrouped.Value = _progressValue;
                    BELLATORSiteGroupPropertyQualifierValue tmpSGRPQualValObj = (BELLATORSiteGroupPropertyQualifierValue)SGRPQualValEnum.Current;
                    string tmpDir = tmpSGRPQualValObj.Direction;
                    string tmpDerv = tmpSGRPQualValObj.Derivation;
                    string tmpDBSQL = tmpDBSQLTxt;
                    // Values are escaped before substitution. For Direction "1", Derivation "4"
                    // and ID X'1 this gives DirectionType ='1', Derivation = '4' … = 'X''1'. A
                    // null value removes the placeholder because String.Replace deletes matches
                    // when the replacement is null, leaving ''.
                    tmpDBSQL = tmpDBSQL.Replace("#", EscapeSqlValue(tmpDir));                   
                    tmpDBSQL = tmpDBSQL.Replace("%", EscapeSqlValue(tmpDerv));
                    tmpDBSQL = tmpDBSQL.Replace("^", EscapeSqlValue(tmpSGRPQualValObj.SiteGroupPropertyQualifierValueID));
                    log.WriteLine(tmpDBSQL);
                    log.WriteLine("");
                    // Each statement has its own try/catch, so one failing row is logged with an
                    // ERROR in - prefix and the loop moves on to the next row; the exception
                    // details are not recorded.
                    try
                    {
                        _app.DBManagerObj.CommitSQL(tmpDBSQL);
                    }
                    catch (Exception Ex)
                    {
                        log.WriteLine("ERROR in - " + tmpDBSQL);
                    }
                    
                }
                // Two set-based statements follow the per-row updates and run in this order. Every
                // row with DirectionType '2' gets Derivation '7', then every row with a non-empty
                // Formula gets '5'. A row matching both ends with '5' because the second statement
                // overwrites the first.
                log.WriteLine("Update SiteGroupPropertyQualifierValue set Derivation = '7' where DirectionType = '2' and LookupQualifierID is not NULL");
              
                string tmpQury1 = "Update SiteGroupPropertyQualifierValue set Derivation = '7' where DirectionType = '2' and LookupQualifierID is not NULL";
                try
                {
                    _app.DBManagerObj.CommitSQL(tmpQury1);
                }
                catch (Exception Ex)
                {
                    log.WriteLine("ERROR in - " + tmpQury1);
                }
                
                // The logged text differs from the executed statement only in whitespace; both
                // have the same filters.
                log.WriteLine("Update SiteGroupPropertyQualifierValue set Derivation = '5' where (Formula <> '' and Formula is not NULL) and ( LookupQualifierID is not NULL) ");
                string tmpQury2 = "Update SiteGroupPropertyQualifierValue set Derivation = '5' where (Formula <> '' and Formula is not NULL) and (LookupQualifierID is not NULL)";
                try
                {
                    _app.DBManagerObj.CommitSQL(tmpQury2);
                }
                catch (Exception Ex)
                {
                    log.WriteLine("ERROR in - " + tmpQury2);
                }

                lblGroupedProgress.Text = "Updating Site Grouped Attribute Value completed.";
                lblGroupedProgress.Refresh();
                // The log is closed before RefreshCollection is called and before the message box
                // reports the script path, so the file is complete once the user sees the message.
                log.Close();  
                BELLATORModel.SiteGroupPropertyQualifierValuesObj.RefreshCollection(); 
                MessageBox.Show("The updates have been commited to the Database.The SQL Script file is saved as " + path + ".");
            }
            else
            {
                lblGroupedProgress.Text = "Validating Site Grouped Attribute Value completed.";
                lblGroupedProgress.Refresh(); 
                // The validation script ends with the Derivation '7' statement, here without the
                // LookupQualifierID filter, and it holds no counterpart of the Formula statement.
                // Closing sw flushes the script to disk before the completion message.
                sw.WriteLine("Update SiteGroupPropertyQualifierValue set Derivation = '7' where DirectionType = '2'");
                sw.Close(); 
                MessageBox.Show("Validation Completed"); 
            }
            // The bar is reset to a 0–100 range in both modes, and the button is re-enabled only
            // when the handler reaches this point.
            progressBarInitialise(0, 0, 100, "Grouped");
            btnGPDerivations.Enabled = true;
        }
	}
}
