/*
 * Rewrites the Derivation column of SiteGroupPropertyQualifierValue rows for a single mode, one
 * routine working from a lookup property and the other from a lookup qualifier. Both gather the
 * site component properties of a master property, walk from them to group properties and then to
 * qualifier values, and choose a derivation code from the row's mode, the history mapping of its
 * mode "1" counterpart and that counterpart's Derivation. Each chosen code goes out as its own
 * UPDATE through _app.DBManagerObj, and statements that throw are appended to a .sql file under
 * the startup path. After the loop, a blanket UPDATE sets '7' on rows with DirectionType '2',
 * which overrides any code set earlier on those rows. The cached qualifier-value collection is
 * refreshed last, so it reads the committed values.
 */
using System;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.ExecutionEngine;
using Valnoria.LightRidge.ExcelWrapper;
using System.Collections.Generic;
using System.IO;


namespace Valnoria.LightRidge.ApplicationManager
{
	public partial class SimpleGrpedPptiesUC : System.Windows.Forms.UserControl
	{

		/// <summary>
		/// Handles only group properties tied to lookUpPropObj's LookUpPropertiesID, and only their
		/// qualifier values whose ModeID equals modeID.
		/// </summary>
		private void RunDerivationRoutineForDBMapDataArrays(BELLATORMasterProperty masterPropertyObj,BELLATORLookUpProperty lookUpPropObj,string modeID)
		{
			BELLATORSiteComponentProperties siteCompPropsObj;
			BELLATORSiteComponentGroupProperty siteCompGrpPropObj;
			BELLATORSiteGroupPropertyQualifierValue grpQualValObj;
			BELLATORSiteGroupPropertyQualifierValue grpQualValObjOuter,qualValueObjForDM;
			BELLATORHistPropCompPropMapping histCompObj;
			string siteGrpPropID;
			List<IPropertyValue> cpgQualValObjs;
			StreamWriter errorFile;
			string fileName,query,query2;

				//Get all evaluation mode associated props
				siteCompPropsObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(masterPropertyObj.PropID);

				// The writer is opened in append mode, so logged statements build up across runs;
				// the file is created if it does not exist.
				fileName = Application.StartupPath + "\\DataArrayUpdate.sql";
				errorFile = new StreamWriter(fileName,true);

            // Template with two placeholders: % takes a fixed derivation code and ^ takes the row
            // ID after it passes through EscapeSqlLiteral.
            query = "Update SiteGroupPropertyQualifierValue Set Derivation = '%' where SiteGroupPropertyQualifierValueID = '^' "; 

			foreach(BELLATORSiteComponentProperty siteCompPropTObj in siteCompPropsObj)
			{
				//Get the corresponding group prop for the component prop
				siteGrpPropID = null;
				// A null ID means this component property has no group property for the lookup
				// property, and it is skipped.
				siteGrpPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(siteCompPropTObj.ID,lookUpPropObj.LookUpPropertiesID);
				if(siteGrpPropID != null)
				{
					siteCompGrpPropObj  = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(siteGrpPropID);
						//Get all associated Qualifier Values
						cpgQualValObjs = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValuesFromGroupPropID(siteCompGrpPropObj.GroupPropertyID);
						if(cpgQualValObjs != null)
						{
						
                         foreach(IPropertyValue val in cpgQualValObjs)
						{
							grpQualValObjOuter = (BELLATORSiteGroupPropertyQualifierValue)val;
							if(grpQualValObjOuter.ModeID == modeID)
							{
                                // The row is fetched again by ID, and every later check and update
                                // reads this fetched object rather than the enumerated one.
                                grpQualValObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(grpQualValObjOuter.SiteGroupPropertyQualifierValueID);
							
								// Replace returns a new string, so copying the template here gives
								// each row fresh placeholders and leaves query itself unchanged.
								query2 = query;
								// Looks up the mode "1" row that shares this row's group property,
								// lookup property and qualifier; the mode "2" branch uses that
								// row's ID and Derivation.
								qualValueObjForDM = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(grpQualValObj.GroupPropertyID,grpQualValObj.LookUpPropertiesID,grpQualValObj.QualifierID,"1");

								// Mode "2" picks 11 when the mode "1" counterpart has a history
								// mapping, picks 4 when it has none but its Derivation is "1" or
								// "4", and otherwise sends no statement. Example: the counterpart
								// has no mapping and Derivation "4", so the row with ID X gets Set
								// Derivation = '4' where the ID equals the escaped X.
								if(grpQualValObj.ModeID == "2")
								{
								//check for the hist mappings

								histCompObj = BELLATORModel.HistPropMaps.GetHistMapObjFromGrpValID(qualValueObjForDM.SiteGroupPropertyQualifierValueID);
								if(histCompObj != null)
								{
                                    query2 = query2.Replace("%","11");
                                    query2 = query2.Replace("^",EscapeSqlLiteral(grpQualValObj.SiteGroupPropertyQualifierValueID));
                                    try
                                    {
                                        // A failure is caught and logged with its full statement,
                                        // and the loop goes on to the next row.
                                        _app.DBManagerObj.CommitSQL(query2);
                                    }
                                    catch(Exception _PDE)
                                    {
                                        errorFile.WriteLine("ERROR in - " + query2);
                                    }
								}
								else
								{
									if(qualValueObjForDM.Derivation == "1" || qualValueObjForDM.Derivation == "4")
									{
										query2 = query2.Replace("%","4");
										query2 = query2.Replace("^",EscapeSqlLiteral(grpQualValObj.SiteGroupPropertyQualifierValueID));
                                        try
                                        {
                                            _app.DBManagerObj.CommitSQL(query2);
                                        }
                                        catch(Exception _PDE)
                                        {
                                            errorFile.WriteLine("ERROR in - " + query2);
                                        }
									}
								}
								}
								
								//Empty Screen Derivations - Set the derivation to 22 to retain on screen value.
								if(grpQualValObj.ModeID == "3")
								{
										// Mode "3" rows always get 22. A row has only one ModeID,
										// so query2 still holds both placeholders here; rows in
										// any other mode send nothing.
										query2 = query2.Replace("%","22");
										query2 = query2.Replace("^",EscapeSqlLiteral(grpQualValObj.SiteGroupPropertyQualifierValueID));
                                        try
                                        {
                                            _app.DBManagerObj.CommitSQL(query2);
                                        }
                                        catch(Exception _PDE)
                                        {
                                            errorFile.WriteLine("ERROR in - " + query2);
                                        }
								}
							}				
						}//Group Val Objs 
						}//Cpg Val Objs
				}
			}

			// The blanket statement is written to the file every time before it runs, and it is
			// written again with an ERROR prefix if it fails.
			errorFile.WriteLine("Update SiteGroupPropertyQualifierValue set Derivation = '7' where DirectionType = '2'");
			query = "Update SiteGroupPropertyQualifierValue set Derivation = '7' where DirectionType = '2'";
            try
            {
                _app.DBManagerObj.CommitSQL(query);
            }
            catch(Exception _PDE)
            {
                errorFile.WriteLine("ERROR in - " + query);
            }
		
			// Closing flushes the buffered lines to the file.
			errorFile.Close();
			// Reloads the collection so later reads match what was committed above.
			BELLATORModel.SiteGroupPropertyQualifierValuesObj.RefreshCollection();
		}

		/// <summary>
		/// Scans every group property of each component property instead of those for one lookup
		/// property, and keeps only qualifier values for lookUpQuaObj's LookUpQualifierID. Each
		/// statement also requires a non-null LookupQualifierID.
		/// </summary>
		private void RunDerivationRoutineForDBMapGroupedProps(BELLATORMasterProperty masterPropertyObj,BELLATORLookUpQualifier lookUpQuaObj,BELLATORPropertyType propertyTypeObj,string modeID)
		{
			BELLATORSiteComponentProperties siteCompPropsObj;
			BELLATORGroupProperties grpPropsObj;

			BELLATORSiteComponentGroupProperties siteCompGrpPropObjs;
			BELLATORSiteGroupPropertyQualifierValues grpQualValObjs;
			BELLATORSiteGroupPropertyQualifierValue grpQualValObj,qualValueObjForDM;
			BELLATORHistPropCompPropMapping histCompObj;
			StreamWriter errorFile;
			string fileName,query,query2;

				// This routine logs to its own appended file, separate from the data-array log.
				fileName = Application.StartupPath + "\\GroupedPropertyUpdate.sql";
				errorFile = new StreamWriter(fileName,true);
				
				//Get all evaluation mode associated props
				siteCompPropsObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(masterPropertyObj.PropID);

				//Get the group props for all the above site component props
			
			query  = "Update SiteGroupPropertyQualifierValue Set Derivation = '%' where SiteGroupPropertyQualifierValueID = '^' and LookupQualifierID is not NULL"; 

			grpPropsObj = BELLATORModel.MasterGroupPropertiesObj.GetGroupPropertiesForPropTypeAndPropertyID(propertyTypeObj.ID,masterPropertyObj.PropID);
			
			foreach(BELLATORSiteComponentProperty siteCompPropTObj in siteCompPropsObj)
			{
				//Get the corresponding group prop for the component prop
				siteCompGrpPropObjs = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromSiteCompPropID(siteCompPropTObj.ID);
			
				foreach(BELLATORSiteComponentGroupProperty siteCompGrpPropObjTemp in siteCompGrpPropObjs)
				{
			
					// Filters in two steps: first by the group property's lookup property and
					// group property, then by the qualifier's LookUpQualifierID.
					grpQualValObjs = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValuesFromLkupPropIDAndGrpPropID(siteCompGrpPropObjTemp.LookUpPropertiesID,siteCompGrpPropObjTemp.GroupPropertyID).GetGroupQualifierValuesFromLkupQualID(lookUpQuaObj.LookUpQualifierID);

					foreach(BELLATORSiteGroupPropertyQualifierValue grpQualValObjOuter in grpQualValObjs)
					{
						if(grpQualValObjOuter.ModeID == modeID)
						{
							grpQualValObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(grpQualValObjOuter.SiteGroupPropertyQualifierValueID);
						
						qualValueObjForDM = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(grpQualValObj.GroupPropertyID,grpQualValObj.LookUpPropertiesID,grpQualValObj.QualifierID,"1");
							
						// Resets query2 from the template so placeholders replaced for an earlier
						// row are not carried over.
						query2 = query;
						
						//Check only for past data -
						if(grpQualValObj.ModeID == "2")
						{
							//check for the hist mappings
							histCompObj = BELLATORModel.HistPropMaps.GetHistMapObjFromGrpValID(qualValueObjForDM.SiteGroupPropertyQualifierValueID);
						
							// Uses the same choice as the data-array routine: 11 with a history
							// mapping, otherwise 4 only when the mode "1" Derivation is "1" or
							// "4".
							if(histCompObj != null)
							{
                                query2 = query2.Replace("%","11");
                                query2 = query2.Replace("^",EscapeSqlLiteral(grpQualValObj.SiteGroupPropertyQualifierValueID));
                                try
                                {
								    _app.DBManagerObj.CommitSQL(query2);
                                }
                                catch(Exception _PDE)
                                {
                                    // Logs the failed statement and goes on with the remaining
                                    // rows.
                                    errorFile.WriteLine("ERROR in - " + query2);
                                }
							}
							else
							{
								if(qualValueObjForDM.Derivation == "1" || qualValueObjForDM.Derivation == "4")
								{
									query2 = query2.Replace("%","4");
									query2 = query2.Replace("^",EscapeSqlLiteral(grpQualValObj.SiteGroupPropertyQualifierValueID));
                                    try
                                    {
									    _app.DBManagerObj.CommitSQL(query2);
                                    }
                                    catch(Exception _PDE)
                                    {
                                        errorFile.WriteLine("ERROR in - " + query2);
                                    }
								}
							}
						}
							
						//Setting derivation to 22 to retain on screen values (if any)
						if(grpQualValObj.ModeID == "3")
						{
						// Mode "3" rows get 22; the added LookupQualifierID condition can still
						// leave a row unchanged even when the statement succeeds.
						query2 = query2.Replace("%","22");
						query2 = query2.Replace("^",EscapeSqlLiteral(grpQualValObj.SiteGroupPropertyQualifierValueID));
                        try
                        {
						    _app.DBManagerObj.CommitSQL(query2);
                        }
                        catch(Exception _PDE)
                        {
                            errorFile.WriteLine("ERROR in - " + query2);
                        }
						}
					}
				}
				}
			}
			// The blanket override touches only DirectionType '2' rows that carry a lookup
			// qualifier, matching the narrower per-row template.
			errorFile.WriteLine("Update SiteGroupPropertyQualifierValue set Derivation = '7' where DirectionType = '2' and LookupQualifierID is not NULL");
			query = "Update SiteGroupPropertyQualifierValue set Derivation = '7' where DirectionType = '2' and LookupQualifierID is not NULL";
            try
            {
			    _app.DBManagerObj.CommitSQL(query);
            }
            catch(Exception _PDE)
            {
                errorFile.WriteLine("ERROR in - " + query);
            }
		
			// Flushes and releases the log before the collection reload.
			errorFile.Close();
			BELLATORModel.SiteGroupPropertyQualifierValuesObj.RefreshCollection();
		
		}

        /// <summary>
        /// Enter handler with an empty body; entering the group box triggers no action.
        /// </summary>
        private void groupBox1_Enter(object sender, System.EventArgs e)
        {
        
        }

        /// <summary>
        /// Also empty; entering this group box does nothing.
        /// </summary>
        private void groupBox3_Enter(object sender, System.EventArgs e)
        {
        
        }

	}
}
