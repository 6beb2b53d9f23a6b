/*
 * Writes a run's recorded attribute values to a pipe-separated text file, one line per distinct
 * attribute and time window, with one column per project mode. The header lists the fixed fields
 * and then each mode name from BELLATORModel.ProjectModes. Each data line gathers the matching
 * values through the collection's filter, resolves the attribute and its component by ID, and
 * groups the values by the mode ID found for each one. Mode columns are filled by position, so
 * header and data line up only while mode IDs are "1", "2" and so on in ProjectModes order.
 */
using System;
using System.Collections;
using System.IO;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.MessageLogger;

namespace Valnoria.LightRidge.PEAdvisor
{
	public class ExportRecordedValuesUtiility
	{
		public ExportRecordedValuesUtiility()
		{
					
		}
		/// <summary>
		/// The file is overwritten, or appended to without a header when <paramref name="append"/> is
		/// set. The writer is closed only on the normal path, so an exception outside the per-row
		/// try leaves it open.
		/// </summary>
		public static void writeToExcel(string filename, BELLATORSiteComponentPropertyValueChangeUserAndTimes bellatorSiteCompPropvalues, BELLATORRunRecord bellatorRunRecord, bool append) 
		{
			string l_strFullData = null;
			StreamWriter sw = new StreamWriter(filename, append);

			// write header
			l_strFullData = "RunName | RunDescription | StartTime | EndTime | SiteComponent | ";
			l_strFullData += "SiteComponentProperty | ";

			for( int iIndex = 0; iIndex < BELLATORModel.ProjectModes.Count; iIndex++)
			{  
				BELLATORMode modeObj = BELLATORModel.ProjectModes[iIndex];
				l_strFullData = l_strFullData + modeObj.ModeName + "|";
			}       
			if (!append)
				sw.WriteLine(l_strFullData);

			// Keys already written, each made by joining property ID, start time and end time as
			// strings; a row repeating a key is skipped.
			ArrayList propIds = new ArrayList();
			foreach(BELLATORSiteComponentPropertyValueChangeUserAndTime propValPartOfRun in bellatorSiteCompPropvalues)
			{
				try
				{
					l_strFullData =null;
					BELLATORSiteComponentPropertyValueChangeUserAndTimes
					filterObj = bellatorSiteCompPropvalues.FilterSiteComponentsBySiteComponentID(propValPartOfRun.SiteComponentPropertyID,
															propValPartOfRun.StartTime, propValPartOfRun.EndTime);
				
					l_strFullData = l_strFullData + bellatorRunRecord.RunName + "|" + bellatorRunRecord.RunDescription + "|";
					if (propIds.Contains(propValPartOfRun.SiteComponentPropertyID + propValPartOfRun.StartTime + propValPartOfRun.EndTime))
						continue;

					propIds.Add(propValPartOfRun.SiteComponentPropertyID + propValPartOfRun.StartTime + propValPartOfRun.EndTime);
					l_strFullData = l_strFullData + propValPartOfRun.StartTime + "|" + propValPartOfRun.EndTime + "|";

					BELLATORSiteComponentProperty siteComPropObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propValPartOfRun.SiteComponentPropertyID);
					// A row whose attribute ID names no attribute is none of the recorded ones (the
					// trend rows of a trending run in the same set hold the attribute's name).
					if (siteComPropObj == null)
						continue;
					{

						BELLATORSiteComponent siteCompObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteComPropObj.ComponentID);
						string l_strSiteComponentName = "";
						if (siteCompObj != null)
						{
							l_strSiteComponentName = siteCompObj.Name;
						}
						l_strFullData = l_strFullData + l_strSiteComponentName + "|";
											
                        l_strFullData = l_strFullData + siteComPropObj.Name + "|";
					}
								
					Hashtable forModeValues = new Hashtable();
					foreach (BELLATORSiteComponentPropertyValueChangeUserAndTime propValueObj in filterObj)
					{
						// A null result from FindBySiteComponentPropID throws on .ModeID, and the
						// catch below then logs the error and drops the whole row.
						string modeID = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(propValueObj.SiteComponentPropertyValueID).ModeID; 
					
						if (!forModeValues.ContainsKey(modeID))
						{
							ArrayList temp = new ArrayList();
							temp.Add(propValueObj.PropertyValue);
							forModeValues.Add(modeID, temp);
						}
						else
						{
							ArrayList temp = forModeValues[modeID] as ArrayList;
							temp.Add(propValueObj.PropertyValue);
						}

					}
				
                    string strTempData = null;
					for( int iIndex = 0; iIndex < BELLATORModel.ProjectModes.Count; iIndex++)
					{
						int num;
						num= iIndex + 1;
						// Column i reads mode ID i+1 formatted with SymConverter.Culture: with
						// three modes the keys read are "1", "2" and "3", and values stored under
						// any other ID are never written.
						string modeID = num.ToString(SymConverter.Culture);
						
						string propValues= "";
						if (forModeValues[modeID] != null)
						{
							ArrayList temp = forModeValues[modeID] as ArrayList;
							// Values are joined with ";" and no trailing separator, and a null
							// value leaves an empty slot: [5, null, 7] under mode "2" becomes
							// "5;;7", and a mode with no values leaves its column empty.
							for (int j=0; j<temp.Count; j++)
							{
								string singleVal = temp[j] == null ? "" : temp[j].ToString();
								if (j == temp.Count-1)
									propValues += singleVal ;
								else
									propValues = propValues + singleVal +";";
							}
						}
						strTempData = strTempData + propValues +"|";
					}
					l_strFullData += strTempData;
					// The row is written only after every column is built, so an exception partway
					// through writes nothing for that row.
					sw.WriteLine(l_strFullData);
				}
				catch(Exception ex)
					{Logger.LogMessage(typeof(ExportRecordedValuesUtiility),
						 "Exception in exporting recording values :- " + ex.Message,
						 Logger.Level.ALWAYS);}
			}
			sw.Close();
		}	 
	}
}
