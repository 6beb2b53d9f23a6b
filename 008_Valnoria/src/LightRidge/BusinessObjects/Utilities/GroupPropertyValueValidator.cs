/*
 * Works out display flags and colours for a group property qualifier value, decides whether that
 * value may be edited, and formats how its number is shown. GetInstance builds one shared instance
 * and loads the active colour scheme on first use. Validate gathers ErrorCode flags from the trust
 * or override state, the history tag importance, the deviation rule and the read-only state. A
 * ColourCodes object then turns those flags into colours, which are written back onto the value
 * along with ErrCode. AssignIsEditableFlag sets the IsEditable that Validate reads, and the two
 * precision methods format values by a numeric data type name.
 */
using System;
using System.Windows.Forms;
using Valnoria.ColorSchemes;
using Valnoria.Utils.Validator;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects.Utilities
{
	public class GroupPropertyValueValidator:IValidator
	{
		#region Singleton
		/// <summary>
		/// Holds the single instance created by the first GetInstance call; later calls return it
		/// unchanged.
		/// </summary>
		private static GroupPropertyValueValidator grpPropValueValidator = null;
		public static GroupPropertyValueValidator GetInstance()
		{
			if (grpPropValueValidator == null)
			{
				grpPropValueValidator = new GroupPropertyValueValidator();
            	 // The scheme file is read only when the instance is first built, from
            	 // config\ColorSchemes.xml under the application's startup folder, and is kept in
            	 // the static _colorScheme.
            	 _colorScheme = Schemes.GetActiveColorScheme(Application.StartupPath+"\\config"+@"\"+"ColorSchemes.xml");
				// ColourCodes colours the values from PropertyValueValidator's scheme, which is not loaded yet where no plain attribute value was validated first.
				if (PropertyValueValidator.ClScheme == null) PropertyValueValidator.ClScheme = _colorScheme;
			}

			return grpPropValueValidator;
		}
		#endregion

		#region IValidator implementation
		/// <summary>
		/// obj must be a BELLATORSiteGroupPropertyQualifierValue, because the as cast yields null
		/// for anything else and the first property read then throws. Every path past the group
		/// property lookup overwrites the value's colours, border and ErrCode, even when the flags
		/// stay NONE.
		/// </summary>
		public void Validate(object obj)
		{
		   #region Determination of color scheme based on a app's codes and extreme min max

		  BELLATORSiteGroupPropertyQualifierValue bellatorSiteGrpPropQualifierValue = obj as BELLATORSiteGroupPropertyQualifierValue;
		  ErrorCode eCode = ErrorCode.NONE;

		  string grpPropID=bellatorSiteGrpPropQualifierValue.GroupPropertyID;					
		  BELLATORSiteComponentGroupProperty bellatorSiteCompGrpProp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(grpPropID);
		  if(bellatorSiteCompGrpProp==null) return; // For the crossed out column in groups

		  if(!bellatorSiteCompGrpProp.ModeID)//ModeID in siteGrpProp is false, then it is Other Modes Value
		  {
			 // In this branch only a user-supplied derivation ("4") is flagged; any other value
			 // keeps NONE and receives the NONE colours.
			 if(bellatorSiteGrpPropQualifierValue.Derivation=="4")
			 {
				eCode=ErrorCode.USER_SUPPLIED;
			 }
			 //else values dont exists in DB so no formatting required.

		      ColourCodes clrCode= new ColourCodes();				
			  clrCode.SetColor(eCode);
			
			  bellatorSiteGrpPropQualifierValue.GraphicsBackGroundColor = clrCode.GraphicsBackGroundColor;
			  bellatorSiteGrpPropQualifierValue.BackColor = clrCode.BackColor; 
			  bellatorSiteGrpPropQualifierValue.ForeColor= clrCode.ForeColor;
			  bellatorSiteGrpPropQualifierValue.BorderColor = clrCode.BorderColor;
			  bellatorSiteGrpPropQualifierValue.BorderThickness =clrCode.BorderThickness;
			  bellatorSiteGrpPropQualifierValue.ErrCode = eCode;
		   }
		   else // if modeID is true, then it is measured value.
		   {
				// Without an override, the trust state decides the flag: "0", "1" and "2" give
				// UNCERTAIN, TRUSTED and TEMPTRUSTED. USER_SUPPLIED needs Derivation "4" together
				// with TrustedState "-1". UnderLine is turned off here and turned on for
				// overridden values.
				if(bellatorSiteGrpPropQualifierValue.GetOverrideState() == false)
				{
					if(bellatorSiteGrpPropQualifierValue.TrustedState=="0")
					  eCode=ErrorCode.UNCERTAIN;
					else if(bellatorSiteGrpPropQualifierValue.TrustedState=="1")
					  eCode=ErrorCode.TRUSTED;
					else if(bellatorSiteGrpPropQualifierValue.TrustedState=="2")
					  eCode=ErrorCode.TEMPTRUSTED;
					else if(bellatorSiteGrpPropQualifierValue.Derivation=="4" &&
							bellatorSiteGrpPropQualifierValue.TrustedState=="-1")
					{
					   eCode=ErrorCode.USER_SUPPLIED;
					}
					else//for no values, no formatting is required.
					{
						// General rule: for no Values display, no formatting is required.
					}
					
					bellatorSiteGrpPropQualifierValue.UnderLine = false;
				}
				else
				{
					// An overridden value takes its confidence level instead: "1", "2" and "3"
					// give OVERRIDED combined with TRUSTED, TEMPTRUSTED or UNCERTAIN. A null or
					// other level leaves NONE.
					if(bellatorSiteGrpPropQualifierValue.DataConfidenceLevelID!=null)
					{
						if(bellatorSiteGrpPropQualifierValue.DataConfidenceLevelID=="1")
							eCode = ErrorCode.OVERRIDED | ErrorCode.TRUSTED;

						if(bellatorSiteGrpPropQualifierValue.DataConfidenceLevelID=="2")
							eCode = ErrorCode.OVERRIDED | ErrorCode.TEMPTRUSTED;

						if(bellatorSiteGrpPropQualifierValue.DataConfidenceLevelID=="3")
							eCode = ErrorCode.OVERRIDED | ErrorCode.UNCERTAIN;

					}
					
					bellatorSiteGrpPropQualifierValue.UnderLine = true;
				}
				
				// Mode "1" values also take history tag flags. For a non-overridden value the
				// trust bits are cleared first, so the tag flags replace them: TRUSTED with
				// GOOD|HIGH becomes GOOD|HIGH. An overridden value keeps OVERRIDED and its
				// confidence bit beside the tag flags.
				if(bellatorSiteGrpPropQualifierValue.ModeID == "1")
				{
					ErrorCode eCode2 = setCodeBasedOnDHTagImportance(bellatorSiteGrpPropQualifierValue);
					if (eCode2!=ErrorCode.NONE) 
					{
						if(!bellatorSiteGrpPropQualifierValue.GetOverrideState())
						{
							// Each bit is tested before the XOR, because XOR on an unset bit would
							// set it instead of clearing it.
							if((eCode & ErrorCode.TEMPTRUSTED) == ErrorCode.TEMPTRUSTED)
								eCode^=ErrorCode.TEMPTRUSTED;

							if((eCode & ErrorCode.UNCERTAIN) == ErrorCode.UNCERTAIN)
								eCode^=ErrorCode.UNCERTAIN;

							if((eCode & ErrorCode.TRUSTED) == ErrorCode.TRUSTED)
								eCode^=ErrorCode.TRUSTED;
						}
						 
						eCode |= eCode2;
					}
					
					// MEAS_BACK_COLOR is added to every mode "1" value, even when no tag flags
					// were found.
					eCode |= ErrorCode.MEAS_BACK_COLOR;
				}
			   			 
			  //Dev Rule
			  ErrorCode eCode3 = ApplyDevationRule(bellatorSiteGrpPropQualifierValue);
			  // A deviation flag is added on top of the trust flags. For a reference-mode value it
			  // is always NONE, but the call still revalidates the other modes' values.
			  if (eCode3!=ErrorCode.NONE) 
				 eCode|=eCode3;
				
				// IsEditable is read as last set, for example by AssignIsEditableFlag, so
				// READ_ONLY reflects the role and direction only if that call ran first.
				if(!bellatorSiteGrpPropQualifierValue.IsEditable) eCode |=ErrorCode.READ_ONLY;

			  ColourCodes clrCode= new ColourCodes();
			  clrCode.SetColor(eCode);
			
			  bellatorSiteGrpPropQualifierValue.GraphicsBackGroundColor = clrCode.GraphicsBackGroundColor;
			  bellatorSiteGrpPropQualifierValue.BackColor = clrCode.BackColor; 
			  bellatorSiteGrpPropQualifierValue.ForeColor= clrCode.ForeColor;
			  bellatorSiteGrpPropQualifierValue.BorderColor = clrCode.BorderColor;
			  bellatorSiteGrpPropQualifierValue.BorderThickness =clrCode.BorderThickness;
			  bellatorSiteGrpPropQualifierValue.ErrCode = eCode;
			 }//ModeID
		   #endregion
		}
		#endregion

		#region Private functions for determination of color scheme
		/// <summary>
		/// Finds the history mapping by the value's SiteGroupPropertyQualifierValueID and the
		/// history data by the mapped HistPropID. Tag importance "0" to "3" maps to VERY_HIGH,
		/// HIGH, MEDIUM and LOW, and data quality "0"/"1" maps to BAD/GOOD. For example, importance
		/// "2" with quality "1" gives GOOD|MEDIUM. A missing mapping, missing data, or any other
		/// code pair gives NONE.
		/// </summary>
		private ErrorCode setCodeBasedOnDHTagImportance(BELLATORSiteGroupPropertyQualifierValue bellatorSiteGrpPropQualifierValue)
		{				
			ErrorCode eCode=ErrorCode.NONE;
			
			string grpPropID = bellatorSiteGrpPropQualifierValue.GroupPropertyID;

			BELLATORHistPropCompPropMapping bellatorHPCPMap = BELLATORModel.ChildModel.HistPropCompPropMappings.GetHistMapObjFromGrpValID(
				bellatorSiteGrpPropQualifierValue.SiteGroupPropertyQualifierValueID);

			String histDataUID = null;

			if(bellatorHPCPMap!=null) histDataUID=bellatorHPCPMap.HistPropID;

			if(histDataUID!=null)
			{
				// A mapping whose tag has no history data gives NONE.
				BELLATORHistData bellatorHistData =BELLATORModel.HistDatas.GetHistDataFromHistTagUID(histDataUID);
				if(bellatorHistData == null) return ErrorCode.NONE;

				String tagImpID=bellatorHistData.TagImportanceID;
				String datQuality = bellatorHistData.DataQuality;
					
				if(tagImpID=="0" && datQuality=="0") eCode = ErrorCode.BAD | ErrorCode.VERY_HIGH;
				if(tagImpID=="0" && datQuality=="1") eCode = ErrorCode.GOOD | ErrorCode.VERY_HIGH;

				if(tagImpID=="1" && datQuality=="0") eCode = ErrorCode.BAD | ErrorCode.HIGH;
				if(tagImpID=="1" && datQuality=="1") eCode = ErrorCode.GOOD | ErrorCode.HIGH;

				if(tagImpID=="2" && datQuality=="0") eCode = ErrorCode.BAD | ErrorCode.MEDIUM;
				if(tagImpID=="2" && datQuality=="1") eCode = ErrorCode.GOOD | ErrorCode.MEDIUM;

				if(tagImpID=="3" && datQuality=="0") eCode = ErrorCode.BAD | ErrorCode.LOW;
				if(tagImpID=="3" && datQuality=="1") eCode = ErrorCode.GOOD | ErrorCode.LOW;

				return eCode;
			}
			else
			{
				return ErrorCode.NONE;			
			}
		}

		/// <summary>
		/// Returns a deviation flag when the value lies outside the reference mode's value widened
		/// by the UOM type's tolerance. Any exception inside, including one from revalidating other
		/// modes, is caught and gives NONE, since eCode is set only as the last step.
		/// </summary>
		public ErrorCode ApplyDevationRule(BELLATORSiteGroupPropertyQualifierValue bellatorSiteGrpPropQualifierValue)
		{
			ErrorCode eCode=ErrorCode.NONE;
            try
            {
                #region Dev implementation
                string grpPropID = bellatorSiteGrpPropQualifierValue.GroupPropertyID;
                string uomID = bellatorSiteGrpPropQualifierValue.GetUOMID();
                
                // A value without a UOM, or whose UOM has no UOM type, cannot be compared and
                // gives NONE.
                if (uomID == null || uomID.Trim() == "") return eCode;
                string uomTypeID = BELLATORModel.ChildModel.UOMTypeXRefs.GetUOMTypeIDFromUOMID(uomID);
                
                if (uomTypeID == null || uomTypeID.Trim() == "") return eCode;
                LRRUOMType currentUOMTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomTypeID);
                double minValue = 0;
                double maxValue = 0;
                double currentPropValue = 0;

                // GetReferenceMode returns null when no project mode has the reference type; the
                // ModeId read below then throws and the catch returns NONE.
                BELLATORMode referenceModeObj = GetReferenceMode();
                BELLATORModes bellatorProjectModes = BELLATORModel.ProjectModes;
                string grpPropId = bellatorSiteGrpPropQualifierValue.GroupPropertyID;
                string lkupQualifierId = bellatorSiteGrpPropQualifierValue.LookUpPropertiesID;
                string qualifierId = bellatorSiteGrpPropQualifierValue.QualifierID;

                // No dev in refmode
                if (bellatorSiteGrpPropQualifierValue.ModeID == referenceModeObj.ModeId)
                {

                    // Instead of being flagged itself, a reference-mode value has every other
                    // mode's value for the same group property, lookup properties ID and qualifier
                    // revalidated, because their deviation is measured against it. Mode "0" is
                    // skipped. Those values take the else branch when their own deviation rule
                    // runs, so the recursion stops after one level.
                    for (int i = 0; i < bellatorProjectModes.Count; i++)
                    {

                        BELLATORMode tempModeObj = bellatorProjectModes[i];

                        if (tempModeObj.ModeId != "0" && tempModeObj.ModeId != referenceModeObj.ModeId)
                        {
                            BELLATORSiteGroupPropertyQualifierValue bellatorSGQPVal = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(grpPropId, lkupQualifierId, qualifierId, tempModeObj.ModeId);

                            if (bellatorSGQPVal != null)
                                Validate(bellatorSGQPVal);

                        }
                    }

                }
                else
                {
                    // No dev for schedule props
                    BELLATORSiteGroupPropertyQualifierValue bellatorRefSiteGroupPropVal
                        = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(grpPropId, lkupQualifierId, qualifierId, referenceModeObj.ModeId);


                    // Without a reference-mode counterpart, or with one whose Direction is null,
                    // there is nothing to compare against.
                    if (bellatorRefSiteGroupPropVal == null || bellatorRefSiteGroupPropVal.Direction == null)
                        return eCode;

                    // No dev if ref val is absent
                    if (bellatorRefSiteGroupPropVal.ActualPropertyValue == null || bellatorRefSiteGroupPropVal.ActualPropertyValue.Trim() == "")
                        return eCode;


                    string strCurrentPropValue = bellatorSiteGrpPropQualifierValue.ActualPropertyValue;

                    if (strCurrentPropValue == null || strCurrentPropValue.Trim() == "")
                        return eCode;


                    // The band is reference × (1 ± tolerance). A negative reference reverses it,
                    // so the bounds are put in order: reference -10 with tolerance 0.1 gives -9
                    // and -11, which are reordered to -11..-9.
                    GetReferenceValues(currentUOMTypeObj, bellatorRefSiteGroupPropVal, out minValue, out maxValue);

                    double temp = Math.Min(minValue, maxValue);
                    maxValue = Math.Max(minValue, maxValue);
                    minValue = temp;

                    if (strCurrentPropValue != null && strCurrentPropValue.Trim() != "")
                        currentPropValue = (double)SymExcelConverter.Convert(typeof(string), strCurrentPropValue, typeof(double));

                    // A band collapsed to a single point equal to the current value, such as
                    // reference 0 and current 0, is not a deviation.
                    if (minValue == maxValue && minValue == currentPropValue)
                        return eCode;

                    // Both bounds count as deviating: reference 100 with tolerance 0.05 gives
                    // 95..105, so 105 or 95 is flagged and 100.2 is not. The value's ModeID picks
                    // the flag: "1" MEAS_DEVIATION_FLAG, "2" SS_DEVIATION_FLAG, "3"
                    // SCEN_DEVIATION_FLAG, and anything else OTHER_MODES_DEVIATION_FLAG.
                    if (currentPropValue >= maxValue || currentPropValue <= minValue)
                    {
                        if (bellatorSiteGrpPropQualifierValue.ModeID == "1")
                            eCode = ErrorCode.MEAS_DEVIATION_FLAG;
                        else if (bellatorSiteGrpPropQualifierValue.ModeID == "2")
                            eCode = ErrorCode.SS_DEVIATION_FLAG;
                        else if (bellatorSiteGrpPropQualifierValue.ModeID == "3")
                            eCode = ErrorCode.SCEN_DEVIATION_FLAG;
                        else
                            eCode = ErrorCode.OTHER_MODES_DEVIATION_FLAG;
                    }
                }
                #endregion
            }
            catch
            {

            }
			return eCode;
		}

		
		
		/// <summary>
		/// In case of Measured mode, the basis on which the deviation is calculated is the refference reference mode. It takes care of ccase of multiple ref modes as well!
		/// </summary>
		private BELLATORMode GetReferenceMode()
		{
			BELLATORMode refModeObj = null;
			BELLATORModes bellatorProjectModes = BELLATORModel.ProjectModes;

			// The first mode in list order with ModeTypeID "2" wins, and null is returned when
			// none matches.
			for(int i=0;i<bellatorProjectModes.Count;i++)			
			{
				BELLATORMode modeObj = bellatorProjectModes[i];
				if(modeObj.ModeTypeID != null && modeObj.ModeTypeID=="2") //2 - RefModeTypeID
				{
					refModeObj = modeObj;
					break;
				}
			}
			
			return refModeObj;
		}	
		
		/// <summary>
		/// Both outputs default to 0 and are widened only for a non-EVV UOM type with a tolerance.
		/// The tolerance is a fraction of the reference value, so reference 200 with tolerance
		/// "0.1" gives 180 and 220. A blank reference value leaves the measured value at 0, which
		/// gives a 0..0 band.
		/// </summary>
		private void GetReferenceValues(LRRUOMType currentUOMTypeObj,BELLATORSiteGroupPropertyQualifierValue siteCompPropValue,out double minValue,out double maxValue)
		{
			double bellatorMeasuredValue=0;
			double bellatorTolerance=0;
			maxValue=0;
			minValue=0;
	
			if(currentUOMTypeObj!=null && currentUOMTypeObj.IsEVV == false)
			 {
				if(siteCompPropValue!=null)
				{
				   if(siteCompPropValue.ActualPropertyValue !=null && siteCompPropValue.ActualPropertyValue.Trim()!="")
				   {
					bellatorMeasuredValue= (double) SymExcelConverter.Convert(typeof(string), siteCompPropValue.ActualPropertyValue, typeof(double));  
					bellatorTolerance= (double) SymExcelConverter.Convert(typeof(string), currentUOMTypeObj.Tolerance, typeof(double));
				   }
				}
			 }

			if(currentUOMTypeObj!=null && currentUOMTypeObj.Tolerance != null && currentUOMTypeObj.IsEVV == false)
			 {
			   bellatorTolerance = (double)SymExcelConverter.Convert(typeof(string), currentUOMTypeObj.Tolerance, typeof(double));
			   minValue  = bellatorMeasuredValue - (bellatorMeasuredValue * bellatorTolerance);
			   maxValue  = bellatorMeasuredValue + (bellatorMeasuredValue * bellatorTolerance);	
			 }
		}
		#endregion

		#region SetEditableState for editing done from App

		/// <summary>
		/// The rules run in order, and the first one that decides wins. ReadOnlyAccess makes the
		/// value read-only, and so does a blank Direction or Direction "2". For any role other than
		/// "1", a master property marked not overridable also makes it read-only. Every remaining
		/// case ends editable.
		/// </summary>
		public void AssignIsEditableFlag(BELLATORSiteGroupPropertyQualifierValue bellatorSiteGrpPropQualifierValue)
		{
			if(bellatorSiteGrpPropQualifierValue != null)
			{
				if(bellatorSiteGrpPropQualifierValue.ReadOnlyAccess)
				 {
					bellatorSiteGrpPropQualifierValue.IsEditable = false;
					return;
				 }
				else
				{
					// This provisional true can still be turned back to false by the Direction and
					// master property rules below.
					bellatorSiteGrpPropQualifierValue.IsEditable = true;
				}
			}

			if(bellatorSiteGrpPropQualifierValue != null && 
				(bellatorSiteGrpPropQualifierValue.Direction == null || bellatorSiteGrpPropQualifierValue.Direction.Trim()==""))
			{
			    	bellatorSiteGrpPropQualifierValue.IsEditable = false;
			}
			else if(bellatorSiteGrpPropQualifierValue != null && (bellatorSiteGrpPropQualifierValue.Direction=="2"))
			{
				bellatorSiteGrpPropQualifierValue.IsEditable = false;
			}
			else
			{
				// With no GroupPropertyID the master property check is skipped, and the value ends
				// editable.
				if(bellatorSiteGrpPropQualifierValue != null && bellatorSiteGrpPropQualifierValue.GroupPropertyID!=null)
				{
					string masterPropID = bellatorSiteGrpPropQualifierValue.MasterPropID;
			
					BELLATORMasterProperty bellatorMProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(masterPropID);
					
					if(BELLATORModel.CurrentRoleID!="1") //For Analyst
					{	
						if(bellatorMProp != null && bellatorMProp.Overridable==false)
						{
							 bellatorSiteGrpPropQualifierValue.IsEditable = false;
							 return;
						}
					}
					else // for Admin
					{
						 // For role "1" nothing turns editing off here, and the final step sets
						 // true as well.
						 bellatorSiteGrpPropQualifierValue.IsEditable = true;
					}
				}

				bellatorSiteGrpPropQualifierValue.IsEditable = true;
			}
		}
		#endregion

		#region UI Precision
		/// <summary>
		/// Formats the value by a data type name "BELLATORNumber&lt;total&gt;,&lt;decimals&gt;". For
		/// example, "BELLATORNumber10,2" shows 3.14159 as "3.14". Text, unknown or decimal-less types,
		/// and any failure give PropertyValue back unchanged.
		/// </summary>
		public string SetUIPrecision(BELLATORSiteGroupPropertyQualifierValue bellatorSiteGrpPropQualifierValue,string dataTypeID)
		{

			try
			{
				#region Get Datatype
				// The data type name comes from dataTypeID when it resolves. Otherwise it comes
				// from the UOM type of the lookup qualifier, or, when there is no lookup
				// qualifier, from the UOM type of the group property's property type.
				string dataType=null;
				if( dataTypeID != null && dataTypeID.Trim() != "")
				{
					BELLATORDataType bellatorDataTypeObj = BELLATORModel.ChildModel.DataTypes.GetDataTypeObjByID(dataTypeID);
					if(bellatorDataTypeObj != null)
						dataType = bellatorDataTypeObj.Name;
				}

				if (dataType==null || dataType.Trim()=="")
				{
					string uomtypeID = null;

					//Check If Look uuppt
					string lookupQualifierID = bellatorSiteGrpPropQualifierValue.LookUpQualifierID;
					if(lookupQualifierID != null && lookupQualifierID.Trim() != "")
					{
						BELLATORLookUpQualifier lrrlookupQualifierObj = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lookupQualifierID);
						if(lrrlookupQualifierObj != null)
						{
							uomtypeID = lrrlookupQualifierObj.UOMTypeID;
						}
					}
					else // No looup..
					{
						string groupPropID =bellatorSiteGrpPropQualifierValue.GroupPropertyID;
						BELLATORSiteComponentGroupProperty bellatorCompGroupPropObj = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(groupPropID);
						if(bellatorCompGroupPropObj != null)
						{
							string propertyID = bellatorCompGroupPropObj.PropertyID;
							BELLATORPropertyType bellatorPropertyTypeObj = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(propertyID);
							if(bellatorPropertyTypeObj != null)
							{
								uomtypeID = bellatorPropertyTypeObj.UOMTypeID;
							}
						}
					}

					if(uomtypeID != null && uomtypeID.Trim() != "")
					{
						LRRUOMType bellatorUOMTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomtypeID);
						if(bellatorUOMTypeObj != null)
						{	
							string dataTypeObjID = bellatorUOMTypeObj.DataType;
							if(dataTypeObjID != null && dataTypeObjID.Trim() != "")
							{
								BELLATORDataType bellatorDataTypeObj = BELLATORModel.ChildModel.DataTypes.GetDataTypeObjByID(dataTypeObjID);
								if(bellatorDataTypeObj != null)
									dataType = bellatorDataTypeObj.Name;
							}
						}
					}
				}

				// With no data type found, the raw PropertyValue is shown.
				if(dataType == null || dataType.Trim()=="")
					return bellatorSiteGrpPropQualifierValue.PropertyValue;
				#endregion

				bool isText = dataType.StartsWith("BELLATORText");
				bool isNumber = dataType.StartsWith("BELLATORNumber");
				if(isText)
				{
					return bellatorSiteGrpPropQualifierValue.PropertyValue;
				}
				else if(isNumber)
				{
					// The suffix after the prefix is split at its first comma, so
					// "BELLATORNumber10,2" gives 10 and 2. A suffix without a comma, or a
					// non-numeric part that makes int.Parse throw, ends in PropertyValue.
					string remainder = dataType.Remove(0,"BELLATORNumber".Length);

					string[] vals = remainder.Split(new char[]{','},2);
					if(vals.Length >1) // we have decimals
					{
						int totalPlaces = int.Parse(vals[0],SymConverter.Culture);
						int decimalPlaces = int.Parse(vals[1],SymConverter.Culture);

						// Rounding works on ActualPropertyValue, while each fallback returns
						// PropertyValue; a blank ActualPropertyValue also ends in PropertyValue.
						string csvValue = bellatorSiteGrpPropQualifierValue.ActualPropertyValue;

						if(csvValue !=null && csvValue.Trim()!= "")
						{
							// The value is split at its first '.'. A fraction containing E, as in
							// "1.0032E-06", is returned as written.
							string[] valDecimals = csvValue.Split(new char[]{'.'},2);

							#region Decimal Precision
							if(valDecimals.Length > 1)
							{
								int expIndex = valDecimals[1].ToUpper().IndexOf("E");

								// Check for E-6
								if(expIndex == -1)
								{
									if(valDecimals[1].Length > decimalPlaces)
									{
										string roundedValue = csvValue;
										
										// Creating CultureInfo
										int oldDecimalDigit=SymConverter.Culture.NumberFormat.NumberDecimalDigits;
										// NumberDecimalDigits on the shared SymConverter.Culture
										// is changed so that the bare "N" format prints
										// decimalPlaces digits, and it is set back afterwards.
										// With 2 places, "3.14159" becomes "3.14". Math.Round
										// rounds halves to even, so with 0 places "2.5" becomes
										// "2". Text that CanConvertToDouble rejects is returned as
										// it came.
										SymConverter.Culture.NumberFormat.NumberDecimalDigits = decimalPlaces;
				
										// Parsing to convert to double
										try
										{
											object numVal=0d;
											if(Validator.CanConvertToDouble(roundedValue,out numVal))
											{
												double doubleVal = Math.Round((double)numVal,decimalPlaces);
												roundedValue = doubleVal.ToString(@"N",SymConverter.Culture);
											}

											// Reverting CultureInfo to old
											SymConverter.Culture.NumberFormat.NumberDecimalDigits = oldDecimalDigit;
										}
										catch{}
										return roundedValue;
									}
								else
								{
									// Fractions already within precision are reformatted with "N"
									// using the type's decimal places.
									double doubleVal = Convert.ToDouble(csvValue, SymConverter.Culture);
									// With 2 places, "3.1" becomes "3.10". A conversion failure
									// falls to the outer catch and returns PropertyValue.
									csvValue = doubleVal.ToString(@"N" + decimalPlaces, SymConverter.Culture);
									return csvValue;
								}
							}
							else // Handing for 1.0032E-06
							{
								return csvValue;
							} 
							#endregion
							}
							else // (valDecimals != 2) ie. no decimals exist
							{
								// Values without a '.' are rounded to whole numbers and printed
								// with "N" and no decimals, which adds the culture's group
								// separators. For example, "12345" becomes "12,345" under a
								// culture that groups with commas.
								string sourceVal = csvValue;
								object numVal=0d;
								if(Validator.CanConvertToDouble(sourceVal,out numVal))
								{
									int oldSigDigits = SymConverter.Culture.NumberFormat.NumberDecimalDigits;
									SymConverter.Culture.NumberFormat.NumberDecimalDigits = 0;

									double doubleVal = Math.Round((double)numVal,0);
									sourceVal = doubleVal.ToString(@"N",SymConverter.Culture);
																		
									SymConverter.Culture.NumberFormat.NumberDecimalDigits = oldSigDigits;
								}
								return sourceVal;
							}
						}
					} // End of check for decimal
				}
			}
			catch{}
			return bellatorSiteGrpPropQualifierValue.PropertyValue;
		}



		/// <summary>
		/// Formats OverridedValue with the same data type resolution, rounding and culture handling
		/// as SetUIPrecision. One case differs: a fraction already within the decimal places, or
		/// written with an exponent, comes back unchanged instead of being padded, so "3.1" with 2
		/// places stays "3.1".
		/// </summary>
		public string SetOverridedValueUIPrecision(BELLATORSiteGroupPropertyQualifierValue bellatorSiteGrpPropQualifierValue,string dataTypeID)
		{

			try
			{
				#region Get Datatype
				string dataType=null;
				if( dataTypeID != null && dataTypeID.Trim() != "")
				{
					BELLATORDataType bellatorDataTypeObj = BELLATORModel.ChildModel.DataTypes.GetDataTypeObjByID(dataTypeID);
					if(bellatorDataTypeObj != null)
						dataType = bellatorDataTypeObj.Name;
				}

				if (dataType==null || dataType.Trim()=="")
				{
					string uomtypeID = null;

					//Check If Look uuppt
					string lookupQualifierID = bellatorSiteGrpPropQualifierValue.LookUpQualifierID;
					if(lookupQualifierID != null && lookupQualifierID.Trim() != "")
					{
						BELLATORLookUpQualifier lrrlookupQualifierObj = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lookupQualifierID);
						if(lrrlookupQualifierObj != null)
						{
							uomtypeID = lrrlookupQualifierObj.UOMTypeID;
						}
					}
					else // No looup..
					{
						string groupPropID =bellatorSiteGrpPropQualifierValue.GroupPropertyID;
						BELLATORSiteComponentGroupProperty bellatorCompGroupPropObj = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(groupPropID);
						if(bellatorCompGroupPropObj != null)
						{
							string propertyID = bellatorCompGroupPropObj.PropertyID;
							BELLATORPropertyType bellatorPropertyTypeObj = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(propertyID);
							if(bellatorPropertyTypeObj != null)
							{
								uomtypeID = bellatorPropertyTypeObj.UOMTypeID;
							}
						}
					}

					if(uomtypeID != null && uomtypeID.Trim() != "")
					{
						LRRUOMType bellatorUOMTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomtypeID);
						if(bellatorUOMTypeObj != null)
						{	
							string dataTypeObjID = bellatorUOMTypeObj.DataType;
							if(dataTypeObjID != null && dataTypeObjID.Trim() != "")
							{
								BELLATORDataType bellatorDataTypeObj = BELLATORModel.ChildModel.DataTypes.GetDataTypeObjByID(dataTypeObjID);
								if(bellatorDataTypeObj != null)
									dataType = bellatorDataTypeObj.Name;
							}
						}
					}
				}

				if(dataType == null || dataType.Trim()=="")
					return bellatorSiteGrpPropQualifierValue.OverridedValue;
				#endregion

				bool isText = dataType.StartsWith("BELLATORText");
				bool isNumber = dataType.StartsWith("BELLATORNumber");
				if(isText)
				{
					return bellatorSiteGrpPropQualifierValue.OverridedValue;
				}
				else if(isNumber)
				{
					string remainder = dataType.Remove(0,"BELLATORNumber".Length);

					string[] vals = remainder.Split(new char[]{','},2);
					if(vals.Length >1) // we have decimals
					{
						int totalPlaces = int.Parse(vals[0],SymConverter.Culture);
						int decimalPlaces = int.Parse(vals[1],SymConverter.Culture);

						string orignCsvValue = bellatorSiteGrpPropQualifierValue.OverridedValue;

						if(orignCsvValue !=null && orignCsvValue.Trim()!= "")
						{
							string[] valDecimals = orignCsvValue.Split(new char[]{'.'},2);

							#region Decimal Precision
							if(valDecimals.Length > 1)
							{
								int expIndex = valDecimals[1].ToUpper().IndexOf("E");

								// Check for E-6
								if(expIndex == -1)
								{
									if(valDecimals[1].Length > decimalPlaces)
									{
										string roundedCsvValue = orignCsvValue;
										
										// Creating CultureInfo
										int oldDecimalDigit=SymConverter.Culture.NumberFormat.NumberDecimalDigits;
										SymConverter.Culture.NumberFormat.NumberDecimalDigits = decimalPlaces;
				
										// Parsing to convert to double
										try
										{
											object numVal=0d;
											if(Validator.CanConvertToDouble(roundedCsvValue,out numVal))
											{
												double doubleVal = Math.Round((double)numVal,decimalPlaces);
												roundedCsvValue = doubleVal.ToString(@"N",SymConverter.Culture);
											}

											// Reverting CultureInfo to old
											SymConverter.Culture.NumberFormat.NumberDecimalDigits = oldDecimalDigit;
										}
										catch{}
										return roundedCsvValue;
									}
								}
								else
								{
									return orignCsvValue;
								}
							}
							else // (valDecimals != 2) ie. no decimals exist
							{
								string sourceVal = orignCsvValue;
								object numVal=0d;
								if(Validator.CanConvertToDouble(sourceVal,out numVal))
								{
									int oldSigDigits = SymConverter.Culture.NumberFormat.NumberDecimalDigits;
									SymConverter.Culture.NumberFormat.NumberDecimalDigits = 0;

									double doubleVal = Math.Round((double)numVal,0);
									sourceVal = doubleVal.ToString(@"N",SymConverter.Culture);
																		
									SymConverter.Culture.NumberFormat.NumberDecimalDigits = oldSigDigits;
								}
								return sourceVal;
							}
							#endregion
						}
					} // End of check for decimal
				}
			}
			catch{}
			return bellatorSiteGrpPropQualifierValue.OverridedValue;
		}
		#endregion SetUIPrecision

		#region Private Member Variables
		/// <summary>
		/// Set once by GetInstance and static, so all callers share it; it is also handed to
		/// PropertyValueValidator when that has no scheme.
		/// </summary>
		private static ColorScheme _colorScheme=null;
		#endregion
	}
}
