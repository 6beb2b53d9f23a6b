/*
 * Works out display colours, border, editability and display precision for aggregate property
 * values. Validate first tries the property's conditional formats; only if none of them matched
 * does it build an ErrorCode from trust or override state, historian tag importance, deviation
 * from the reference mode, editability and tracking. It then passes that code to a fresh
 * ColourCodes and copies the resulting colours onto the value. ApplyDevationRule checks a value
 * against the reference mode's value widened by the unit type's tolerance; when it is called for
 * the reference value itself, it validates each other mode's value instead. The instance and
 * colour scheme are static and shared, and the two precision methods format numbers through the
 * shared SymConverter culture, changing its decimal digits for a moment.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Valnoria.LightRidge;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.ColorSchemes;
using Valnoria.Utils.Validator;

namespace Valnoria.LightRidge.BusinessObjects.Utilities
{
	public class AggregatePropertyValueValidator : IValidator
	{
		public AggregatePropertyValueValidator() { }

		/// <summary>
		/// Created lazily by GetInstance. The constructor is public, so other instances can exist,
		/// and they all share the static colour scheme.
		/// </summary>
		private static AggregatePropertyValueValidator aggPropValueValidator = null;
		/// <summary>
		/// Null until GetInstance first creates the instance or ClScheme is set. The first
		/// GetInstance call replaces any scheme assigned earlier through ClScheme.
		/// </summary>
		private static ColorScheme _colorScheme = null;
		
		/// <summary>
		/// Raised only on the rule path of Validate, with the aggregate property and the text
		/// "AggregateProperty". A value whose conditional format matched, or whose property's
		/// ModeID flag is false, raises neither event.
		/// </summary>
		public event PropertyChanged DeviationCodeChanged;
        public event PropertyChanged DeviationCodeUnChanged;

        
		public static AggregatePropertyValueValidator GetInstance()
		{
			if(aggPropValueValidator == null)
			{
				aggPropValueValidator = new AggregatePropertyValueValidator();
				// The scheme is loaded only on the call that creates the instance, from the config
				// folder under the application's startup path.
				_colorScheme = Schemes.GetActiveColorScheme(Application.StartupPath + "\\config\\ColorSchemes.xml");
			}
			return aggPropValueValidator;
		}


		public static ColorScheme ClScheme
		{
			get
			{
				return _colorScheme;
			}
			set
			{
				_colorScheme = value;
			}
		}


        /// <summary>
        /// Expects an BELLATORAggregatePropertyValue. A matching conditional format takes priority over
        /// every rule below, and the rules are skipped completely when one applies.
        /// </summary>
        public void Validate(object obj)
        {           

			// Precondition: obj must be a BELLATORAggregatePropertyValue whose property ID the
			// model knows, because both this cast and the lookup below are used without null
			// checks.
			BELLATORAggregatePropertyValue bellatorAggregatePropValue = obj as BELLATORAggregatePropertyValue;			
			BELLATORAggregateProperty bellatorAggprop = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(bellatorAggregatePropValue.GetPropertyID());
			
			//first check for conditional formating                 
			bool condFormatApplied = false;
			// ApplyConditionalFormat colours the matching values of any mode of this property, not
			// only obj. If any of them matches, obj's rules are skipped even when the match was
			// for another mode.
			if(bellatorAggprop.ConditionalFormatXML != null)			
            	condFormatApplied = ApplyConditionalFormat(bellatorAggprop);
            
			
			//If no conditional formating was applied, apply the rules
			if(!condFormatApplied)			
			{
				ErrorCode errCode = ErrorCode.NONE;
				string id = bellatorAggregatePropValue.AggregateID; ;

				// When the property's ModeID flag is false, only Derivation "4" matters: it gives
				// USER_SUPPLIED, and anything else gives NONE. This branch sets no border,
				// deviation code or events.
				if(!bellatorAggprop.ModeID)
				{
					if(bellatorAggregatePropValue.Derivation == "4")
						errCode = ErrorCode.USER_SUPPLIED;
					ColourCodes cc2 = new ColourCodes();
					cc2.SetColor(errCode);
					bellatorAggregatePropValue.BackColor = cc2.BackColor;
					bellatorAggregatePropValue.GraphicsBackGroundColor = cc2.GraphicsBackGroundColor;
					bellatorAggregatePropValue.ForeColor = cc2.ForeColor;
					bellatorAggregatePropValue.ErrCode = errCode;
				}
				else
				{
					// Values that are not overridden map TrustedState to a single trust flag.
					// Overridden values map DataConfidenceLevelID to OVERRIDED plus a trust flag
					// and are underlined. At most one of the comparisons in each chain can match.
					if(!bellatorAggregatePropValue.GetOverrideState())
					{
						if(bellatorAggregatePropValue.TrustedState == "0")
							errCode = ErrorCode.UNCERTAIN;
						else if(bellatorAggregatePropValue.TrustedState == "1")
							errCode = ErrorCode.TRUSTED;
						else if(bellatorAggregatePropValue.TrustedState == "2")
							errCode = ErrorCode.TEMPTRUSTED;
						else if(bellatorAggregatePropValue.Derivation == "4" && bellatorAggregatePropValue.TrustedState == "-1")
							errCode = ErrorCode.USER_SUPPLIED;
						
						bellatorAggregatePropValue.UnderLine = false;
					}
					else
					{
						if(bellatorAggregatePropValue.DataConfidenceLevelID == "1")
							errCode = ErrorCode.OVERRIDED | ErrorCode.TRUSTED;
						if(bellatorAggregatePropValue.DataConfidenceLevelID == "2")
							errCode = ErrorCode.OVERRIDED | ErrorCode.TEMPTRUSTED;
						if(bellatorAggregatePropValue.DataConfidenceLevelID == "3")
							errCode = ErrorCode.OVERRIDED | ErrorCode.UNCERTAIN;						

						bellatorAggregatePropValue.UnderLine = true;
					}

					ErrorCode errorCodeFromDHTag;
					// For example, TrustedState "1" gives TRUSTED; tag importance "1" with quality
					// "0" gives BAD | HIGH, which clears TRUSTED and leaves BAD | HIGH |
					// MEAS_BACK_COLOR. SetColor then draws a border of thickness 2 in the high-bad
					// colour on the measurement back colour.
					if(bellatorAggregatePropValue.ModeID == "1")//Check only for Measurement mode					
					{	
						errorCodeFromDHTag = setCodeBasedOnDHTagImportance(bellatorAggregatePropValue);  
						if(!(errorCodeFromDHTag == ErrorCode.NONE))
						{
							if(!bellatorAggregatePropValue.GetOverrideState())
							{
								// Each flag is XORed only after the test shows it is set, so the
								// XOR clears it and never adds it. Overridden values keep their
								// trust flags next to the tag code.
								if((errCode & ErrorCode.TEMPTRUSTED) == ErrorCode.TEMPTRUSTED)
								{				
									errCode ^=  ErrorCode.TEMPTRUSTED; 
								}

								if((errCode & ErrorCode.UNCERTAIN) == ErrorCode.UNCERTAIN)
								{
									errCode ^=  ErrorCode.UNCERTAIN; 
								}

								if((errCode & ErrorCode.TRUSTED) == ErrorCode.TRUSTED)
								{
									errCode ^=  ErrorCode.TRUSTED; 
								}
							}
							errCode |= errorCodeFromDHTag;
						}
						// Added whether or not the tag lookup found anything, so every mode "1"
						// value gets the measurement back colour unless a deviation flag replaces
						// it.
						errCode |= ErrorCode.MEAS_BACK_COLOR;
					}	

					// For the reference mode's own value, this validates the other modes' values
					// and returns NONE. The result is both ORed into the code and stored on its
					// own as DeviationCode.
					ErrorCode tempErrCode = ApplyDevationRule(bellatorAggregatePropValue);
					if(!(tempErrCode ==ErrorCode.NONE))						
						errCode |= tempErrCode;	

					if(!bellatorAggregatePropValue.IsEditable)
						errCode |= ErrorCode.READ_ONLY;
					// SetColor has no branch for IS_RECORDED, so this flag shows only in ErrCode.
					if(bellatorAggprop.IsTracked)
						errCode |= ErrorCode.IS_RECORDED;

					//for difficulty search dependant properties....					
					Color evvForeColor = Color.Empty;
					// For units with enumerated values, every EVV entry whose EVVValue equals
					// PropertyValue and has a nonzero colour overwrites evvForeColor, so the last
					// match wins. The int is read as a packed ARGB value with alpha in the top
					// byte.
					string uomTypeID = bellatorAggprop.UOMTypeID;
					if(uomTypeID != null && uomTypeID.Trim() != "")
					{//search for EVVs...
						LRRUOMType uomType = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomTypeID);
						if(uomType != null && uomType.IsEVV)
						{
							ArrayList evvObjectsForCurrentUOMType = BELLATORModel.ChildModel.EvvDictionary.Get(uomType.UOMTypeID);
							if(evvObjectsForCurrentUOMType != null)
							{
								for(int i = 0; i < evvObjectsForCurrentUOMType.Count; i++)
								{
									EVVsObject currentEVVsObject = evvObjectsForCurrentUOMType[i] as EVVsObject;
									if(currentEVVsObject.EVVValue == bellatorAggregatePropValue.PropertyValue)
									{
										LRREVV currrentEvvObject = BELLATORModel.ChildModel.EVVs.GetEVVObjectFromID(currentEVVsObject.EVVID);
										int colourCode = currrentEvvObject.Color;
										if(colourCode != 0)
										{
											Color colourCodeColor = Color.FromArgb(colourCode);
											evvForeColor = colourCodeColor;
										}
									}
								}		
							}
						}
					}
					ColourCodes cc3 = new ColourCodes();
					cc3.SetColor(errCode);
					bellatorAggregatePropValue.BackColor = cc3.BackColor;
					bellatorAggregatePropValue.GraphicsBackGroundColor = cc3.GraphicsBackGroundColor;
					// Color.Empty marks that no EVV colour was found, so the SetColor fore colour
					// is used.
					bellatorAggregatePropValue.ForeColor = evvForeColor.IsEmpty ? cc3.ForeColor : evvForeColor;
					bellatorAggregatePropValue.BorderColor = cc3.BorderColor;
					bellatorAggregatePropValue.BorderThickness = cc3.BorderThickness;
					bellatorAggregatePropValue.ErrCode = errCode;
                    bellatorAggregatePropValue.DeviationCode = tempErrCode; 

                    // Which event fires depends only on whether this call found a deviation, not
                    // on the previous DeviationCode.
                    if(!(tempErrCode == ErrorCode.NONE))
                    {
                        if (DeviationCodeChanged != null)
                            this.DeviationCodeChanged(bellatorAggprop, "AggregateProperty");

                    }
                    else
                    {
                        if(DeviationCodeUnChanged !=null)
                            this.DeviationCodeUnChanged(bellatorAggprop, "AggregateProperty");

                    }


				}
			}


        }

        #region Private Methods
		
		/// <summary>
		/// Returns true if at least one format matched. A blank UOMTypeID or an unknown unit type
		/// returns false, so Validate applies its rules. The format colours must parse as int,
		/// because int.Parse throws otherwise and Validate has no catch.
		/// </summary>
		private bool ApplyConditionalFormat(BELLATORAggregateProperty bellatorAggprop)		
		{
			string uomTypeID = bellatorAggprop.UOMTypeID;
			bool condFormatyApplied = false;
			ConditionalFormats conditionalFormats = bellatorAggprop.ConditionalFormatsObj;

			if(uomTypeID != null && uomTypeID.Trim() != "")
			{//search for EVVs...
				LRRUOMType uomType = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomTypeID);
				if(uomType != null && uomType.IsEVV)
				{
					// Unit types with enumerated values match on exact string equality between the
					// mode's PropertyValue and Condition. A later matching format for the same
					// mode overwrites the colours of an earlier one.
					foreach(ConditionalFormat conditionalFormat in conditionalFormats.CondFormats)
					{
						BELLATORAggregatePropertyValue bellatorAggPropVal= bellatorAggprop.GetPropertyValueForMode(conditionalFormat.ModeID) as BELLATORAggregatePropertyValue; 
						if(bellatorAggPropVal.PropertyValue == conditionalFormat.Condition)							
						{
							bellatorAggPropVal.ForeColor = Color.FromArgb(int.Parse(conditionalFormat.ForeColor));
							bellatorAggPropVal.BackColor = Color.FromArgb(int.Parse(conditionalFormat.BackColor));
							bellatorAggPropVal.GraphicsBackGroundColor = Color.FromArgb(int.Parse(conditionalFormat.BackColor));
                            bellatorAggPropVal.BackColor = Color.FromArgb(int.Parse(conditionalFormat.BackColor));
							condFormatyApplied = true;							
						}					
					}
				}
				else
				{//search for numbers...
					foreach(ConditionalFormat conditionalFormat in conditionalFormats.CondFormats)
					{
						BELLATORAggregatePropertyValue bellatorAggPropVal= bellatorAggprop.GetPropertyValueForMode(conditionalFormat.ModeID) as BELLATORAggregatePropertyValue; 
						//need to get the number into number format for comparing...
						
						double currentPropValue;
                        // When parsing fails, currentPropValue stays 0, so a value such as "abc"
                        // matches any format whose range includes 0, for example 0 to 10. Both
                        // bounds are inclusive.
                        double.TryParse(bellatorAggPropVal.PropertyValue, out currentPropValue);
						if(currentPropValue >= conditionalFormat.MinValue && currentPropValue <= conditionalFormat.MaxValue)							                    
						{
							bellatorAggPropVal.ForeColor = Color.FromArgb(int.Parse(conditionalFormat.ForeColor));
							bellatorAggPropVal.BackColor = Color.FromArgb(int.Parse(conditionalFormat.BackColor));
							bellatorAggPropVal.GraphicsBackGroundColor = Color.FromArgb(int.Parse(conditionalFormat.BackColor));
                            bellatorAggPropVal.BackColor = Color.FromArgb(int.Parse(conditionalFormat.BackColor));
							condFormatyApplied = true;							
						}											
					}
				}
			}		
			return condFormatyApplied;
		}

		/// <summary>
		/// Finds the historian tag mapped to AggregateID and combines its importance "0" to "3"
		/// (VERY_HIGH to LOW) with its quality "0" (BAD) or "1" (GOOD). For example, "2" and "1"
		/// give GOOD | MEDIUM. An unmapped tag or any other pair returns NONE. A mapped UID must
		/// have hist data, because the result is used without a null check.
		/// </summary>
		private ErrorCode setCodeBasedOnDHTagImportance(BELLATORAggregatePropertyValue bellatorAggregatePropValue)
		{
			ErrorCode errorCode = ErrorCode.NONE;
			string siteCompPropID = bellatorAggregatePropValue.AggregateID;			
			string histTagIDFromSiteCompPropTable = BELLATORModel.ChildModel.HistPropCompPropMappings.GetHistTagUIDFromSiteComponentPropertyID(siteCompPropID);
			if(histTagIDFromSiteCompPropTable != null)
			{
				BELLATORHistData childHistTagObj = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(histTagIDFromSiteCompPropTable);

				{					
					string tagImportanceID = childHistTagObj.TagImportanceID;					
					string dataQuality = childHistTagObj.DataQuality;
					
					if(tagImportanceID == "0" && dataQuality== "0")													
						errorCode = ErrorCode.BAD | ErrorCode.VERY_HIGH;					
					if(tagImportanceID == "0" && dataQuality== "1")							
						errorCode = ErrorCode.GOOD | ErrorCode.VERY_HIGH;					

					if(tagImportanceID == "1" && dataQuality== "0")													
						errorCode = ErrorCode.BAD | ErrorCode.HIGH;
					if(tagImportanceID == "1" && dataQuality== "1")												
						errorCode = ErrorCode.GOOD | ErrorCode.HIGH;
					
					if(tagImportanceID == "2" && dataQuality== "0")													
						errorCode = ErrorCode.BAD | ErrorCode.MEDIUM;
					if(tagImportanceID == "2" && dataQuality== "1")												
						errorCode = ErrorCode.GOOD | ErrorCode.MEDIUM;
					
					if(tagImportanceID == "3" && dataQuality== "0")													
						errorCode = ErrorCode.BAD | ErrorCode.LOW;
					if(tagImportanceID == "3" && dataQuality== "1")												
						errorCode = ErrorCode.GOOD | ErrorCode.LOW;
				}	
			}			
			return errorCode;			
		}

		/// <summary>
		/// Any exception, including the one thrown when no mode has ModeTypeID "2" and the
		/// reference mode is null, ends in the catch and returns NONE.
		/// </summary>
		public ErrorCode ApplyDevationRule(BELLATORAggregatePropertyValue bellatorAggregatePropValue)
		{
			ErrorCode errorCode = ErrorCode.NONE;
			try
			{
				string siteCompPropID = bellatorAggregatePropValue.AggregateID;

				/* Get UOMTYPE */
				BELLATORAggregateProperty aggregateProperty = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(siteCompPropID);
				
				LRRUOMType uomType = null;
				if(aggregateProperty != null)
				{
					uomType = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(aggregateProperty.UOMTypeID);
					// If the aggregate property is missing, uomType stays null and the code goes
					// on; GetReferenceValues then gives a range of 0 to 0.
					if(uomType == null) return errorCode;
				}

				/* Get Modes */
				double minVal = 0;
				double maxVal = 0;
				double currentPropValue = 0;

				BELLATORMode referenceMode = GetReferenceMode();
				BELLATORModes modes = BELLATORModel.Modes;

				// Recursion goes only one level deep: the Validate calls below are for
				// non-reference values, which take the else branch and never come back here. Mode
				// "0" is skipped.
				if(bellatorAggregatePropValue.ModeID == referenceMode.ModeId) // bellatorAggregatePropValue is of the reference mode
				{
					
					for(int i = 0; i < modes.Count; i++)
					{
						BELLATORMode mode = modes[i];
						if( (mode.ModeId != "0") && (mode.ModeId != referenceMode.ModeId) )
						{								
							BELLATORAggregatePropertyValue nonMeasModeAggPropVal = aggregateProperty.GetValueObjectForPropertyMode(mode.ModeId); 	
							
							if(nonMeasModeAggPropVal != null)
							{
								
								Validate(nonMeasModeAggPropVal);
							}
							
						}
					}
				}
				else
				{				 
					BELLATORAggregatePropertyValue measModeAggPropVal = BELLATORModel.AggregatePropertyValuesObj.GetAggregateValueObjectForPropertyMode(referenceMode.ModeId, aggregateProperty.ID);
					
					// NONE is returned when the reference value has no Direction or either actual
					// value is blank, so these values are never flagged.
					if(measModeAggPropVal == null || measModeAggPropVal.Direction == null)
						return errorCode;
					
					if(measModeAggPropVal.ActualPropertyValue == null || measModeAggPropVal.ActualPropertyValue.Trim() == "")
						return errorCode;

					String currentValue = bellatorAggregatePropValue.ActualPropertyValue;

					if(currentValue == null || currentValue.Trim() == "")
						return errorCode;

					GetReferenceValues(uomType, measModeAggPropVal, out minVal, out maxVal);
								
					// The swap is needed because a negative reference inverts the range. For
					// example, -10 with tolerance 0.1 gives min -9 and max -11, which becomes -11
					// to -9.
					double tempMinVal = Math.Min(minVal, maxVal);
					maxVal = Math.Max(minVal, maxVal);
					minVal = tempMinVal;					

					if(currentValue != null && currentValue.Trim() != "")
						currentPropValue = (double) Valnoria.BusinessObjects.SymExcelConverter.Convert(typeof(string), currentValue, typeof(double));				

					// Equal bounds that also equal the value are not flagged. Otherwise both
					// bounds count as deviations: a reference of 100 with tolerance 0.05 gives 95
					// to 105, so 105 is flagged and 104.9 is not. With a reference of 0, every
					// value except 0 is flagged.
					if(minVal == maxVal && minVal == currentPropValue)
					{
					}
					else if(currentPropValue >= maxVal || currentPropValue <= minVal)
					{
						// The flag depends on this value's own ModeID, not on the reference mode.
						if(bellatorAggregatePropValue.ModeID == "1")
							errorCode = ErrorCode.MEAS_DEVIATION_FLAG;
						else if(bellatorAggregatePropValue.ModeID == "2")
							errorCode = ErrorCode.SS_DEVIATION_FLAG;
						else if(bellatorAggregatePropValue.ModeID == "3")
							errorCode = ErrorCode.SCEN_DEVIATION_FLAG;
						else
							errorCode = ErrorCode.OTHER_MODES_DEVIATION_FLAG;
					}
				}
			}
			catch
			{				
			}
			
			return errorCode;
		}

		//Returns the mode which has modeTypeId 2, i.e. the reference mode
		private BELLATORMode GetReferenceMode()
		{
			BELLATORMode referenceMode = null;
			BELLATORModes modes = BELLATORModel.Modes;
			// The first match wins, and the result is null when no mode has ModeTypeID "2".
			for(int i = 0; i < modes.Count; i++)
			{
				BELLATORMode mode = modes[i];
				if(mode.ModeTypeID != null && mode.ModeTypeID == "2")
				{
					referenceMode = mode;
					break;
				}
			}
			return referenceMode;
		}
		
		/// <summary>
		/// Treats the tolerance as a fraction of the reference value: min = v − v·t and max = v +
		/// v·t, so v 200 with t 0.1 gives 180 to 220. Units with enumerated values, a null unit
		/// type or a blank reference value give v = 0, and so a range of 0 to 0.
		/// </summary>
		private void GetReferenceValues(LRRUOMType currentUOMTypeObj, BELLATORAggregatePropertyValue aggPropValue,out double minValue, out double maxValue)
		{			
			double currentPropValue = 0;
			double tolerance = 0;
			maxValue = 0;
			minValue = 0;

			if(currentUOMTypeObj != null &&  !currentUOMTypeObj.IsEVV)
			{//calculate min and max only for numeric properties....				
				if(aggPropValue != null)
				{				
					if(aggPropValue.ActualPropertyValue != null && aggPropValue.ActualPropertyValue.Trim() != "")
					{
						currentPropValue =  (double) Valnoria.BusinessObjects.SymExcelConverter.Convert(typeof(string), aggPropValue.ActualPropertyValue, typeof(double));
						tolerance =  (double) Valnoria.BusinessObjects.SymExcelConverter.Convert(typeof(string), currentUOMTypeObj.Tolerance, typeof(double));
					}
				}
			}

			if(currentUOMTypeObj!= null && currentUOMTypeObj.Tolerance !=null && !currentUOMTypeObj.IsEVV)
			{
				// Runs whenever Tolerance is set on a numeric unit, even if the block above
				// skipped a blank reference value.
				tolerance =  (double) Valnoria.BusinessObjects.SymExcelConverter.Convert(typeof(string), currentUOMTypeObj.Tolerance, typeof(double));
				minValue = currentPropValue - currentPropValue * tolerance ;
				maxValue = currentPropValue + currentPropValue * tolerance; 
			}			
		}
		
		/// <summary>
		/// Takes the data type from dataTypeID, or else from the property's UOM type, which it also
		/// stores in BELLATORDataType. A name "BELLATORNumber&lt;a&gt;,&lt;b&gt;" rounds to b decimals. For
		/// example, "BELLATORNumber10,2" with "3.14159" gives "3.14", with culture group separators.
		/// Text types, unknown types and any failure return PropertyValue unchanged.
		/// </summary>
		public string SetUIPrecision(BELLATORAggregatePropertyValue bellaTorAggregatePropertyValue, string dataTypeID)
		{
			try
			{
				string dataTypeName = null;
				BELLATORDataType dataTypeObj ;

				// An explicit dataTypeID takes priority. The UOM type is used only when that ID is
				// blank, unknown or has a blank name.
				if(dataTypeID != null && dataTypeID.Trim() != "")
				{
					dataTypeObj = BELLATORModel.ChildModel.DataTypes.GetDataTypeObjByID(dataTypeID);
					if(dataTypeObj != null)
						dataTypeName = dataTypeObj.Name;
				}
				
				if(dataTypeName == null || dataTypeName.Trim() == "")
				{//get the data type from the uom type
					string aggregateIdOrvarSiteCompPropID = bellaTorAggregatePropertyValue.AggregateID;

					BELLATORAggregateProperty bellaTorAggregateProperty = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(aggregateIdOrvarSiteCompPropID);
					
					if(bellaTorAggregateProperty != null)
					{
						string uOMTypeFromCompProertyID = bellaTorAggregateProperty.UOMTypeID;
						if(uOMTypeFromCompProertyID != null && uOMTypeFromCompProertyID.Trim() != "")
						{
							LRRUOMType uomTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uOMTypeFromCompProertyID);
							if(uomTypeObj != null)
							{
								string dataTypeIDFromUOMTypeObj = uomTypeObj.DataType;
								if(dataTypeIDFromUOMTypeObj != null && dataTypeIDFromUOMTypeObj.Trim() != "")
								{
									dataTypeObj = BELLATORModel.ChildModel.DataTypes.GetDataTypeObjByID(dataTypeIDFromUOMTypeObj);
									if(dataTypeObj != null)
										dataTypeName = dataTypeObj.Name;

									// Stored even when the data type ID is not found in the model.
									bellaTorAggregatePropertyValue.BELLATORDataType = dataTypeIDFromUOMTypeObj;
								}									
							}
						}
					}
				}

				if(dataTypeName == null || dataTypeName.Trim() == "")
					return bellaTorAggregatePropertyValue.PropertyValue;				
				
				bool strApplied = dataTypeName.StartsWith("BELLATORText");
				bool numApplied = dataTypeName.StartsWith("BELLATORNumber");

				if(strApplied)
				{
					return bellaTorAggregatePropertyValue.PropertyValue;
				}
				else if(numApplied)
				{
					// The rest of the name is split at the first comma into two parts, so "10,2"
					// gives "10" and "2". A name without a comma falls through to PropertyValue,
					// and a non-integer part throws into the catch.
					string dataTypeParameters = dataTypeName.Remove(0, "BELLATORNumber".Length);
					string[] numPrecisionParameters = dataTypeParameters.Split(new char[]{(','),(',')},2);

					if(numPrecisionParameters.Length > 1)
					{																	
						int numFormat = int.Parse(numPrecisionParameters[0], Valnoria.BusinessObjects.SymConverter.Culture);
						int decFormat = int.Parse(numPrecisionParameters[1], Valnoria.BusinessObjects.SymConverter.Culture);

						// ActualPropertyValue is formatted, but the fallback returns below give
						// PropertyValue.
						string numToConvert = bellaTorAggregatePropertyValue.ActualPropertyValue;
						if(numToConvert != null && numToConvert.Trim() != "")
						{						
							// Only '.' counts as the decimal point here, so a value written with
							// another separator takes the branch for whole numbers.
							string[] decomposedNums = numToConvert.Split(new char[]{'.'},2);
							
							if(decomposedNums.Length > 1)
							{
								// Values in exponent notation, such as "1.5E3", are returned as
								// they are.
								int cha1 = decomposedNums[1].ToUpper().IndexOf("E");

								if(cha1 == -1)
								{
									// The value is rounded to decFormat places and formatted with
									// "N" while the shared culture's NumberDecimalDigits is set to
									// decFormat. Other code reading that culture in the meantime
									// sees the changed setting.
									if(decomposedNums[1].Length > decFormat)
									{
										string strOutVal = numToConvert;
										int savedDecimalDigits = Valnoria.BusinessObjects.SymConverter.Culture.NumberFormat.NumberDecimalDigits;
										Valnoria.BusinessObjects.SymConverter.Culture.NumberFormat.NumberDecimalDigits = decFormat;
											
										try
										{											
											object resDouble = 0;
											if(Valnoria.Utils.Validator.Validator.CanConvertToDouble(strOutVal, out resDouble))
											{
												double res = Math.Round((double)resDouble, decFormat);												
												strOutVal = res.ToString("N", Valnoria.BusinessObjects.SymConverter.Culture);
											}

											//this is done to to restore culture after setting...
											
											Valnoria.BusinessObjects.SymConverter.Culture.NumberFormat.NumberDecimalDigits = savedDecimalDigits;
											
										}
										catch {}

										return strOutVal;
									}
									double convertedValue = System.Convert.ToDouble(numToConvert);
									numToConvert = convertedValue.ToString("N", Valnoria.BusinessObjects.SymConverter.Culture);
									return numToConvert;
								}
								else
								{
									return numToConvert;
								}
							}
							else
							{
								// A value without '.' is rounded to a whole number with group
								// separators, for example "1234" to "1,234" under a culture that
								// groups with commas. Text that cannot be converted is returned
								// unchanged.
								string strOutVal = numToConvert;
								object resDouble = 0;
								if(Valnoria.Utils.Validator.Validator.CanConvertToDouble(strOutVal, out resDouble))
								{
									int savedDecimalDigits = Valnoria.BusinessObjects.SymConverter.Culture.NumberFormat.NumberDecimalDigits;
									Valnoria.BusinessObjects.SymConverter.Culture.NumberFormat.NumberDecimalDigits = 0;
									double res = Math.Round((double)resDouble, 0);																		
									strOutVal = res.ToString("N", Valnoria.BusinessObjects.SymConverter.Culture);
									Valnoria.BusinessObjects.SymConverter.Culture.NumberFormat.NumberDecimalDigits = savedDecimalDigits;
								}
								return strOutVal;
							}
						}
					}
				}
			}	
			catch
			{			
			}
			return bellaTorAggregatePropertyValue.PropertyValue; 			
		}

		/// <summary>
		/// Does the same as SetUIPrecision, but on OverridedValue and without storing
		/// BELLATORDataType. There is no branch here for a fraction within the precision, so "2.5"
		/// with 2 decimals leaves the try and is returned unchanged.
		/// </summary>
		public string SetOverridedValueUIPrecision(BELLATORAggregatePropertyValue bellatorAggPropValue, string dataTypeID)
		{
			try
			{
				string dataTypeName = null;
				BELLATORDataType dataTypeObj ;

				if(dataTypeID != null && dataTypeID.Trim() != "")
				{
					dataTypeObj = BELLATORModel.ChildModel.DataTypes.GetDataTypeObjByID(dataTypeID);
					if(dataTypeObj != null)
						dataTypeName = dataTypeObj.Name;
				}

				if(dataTypeName == null || dataTypeName.Trim() == "")
				{//get the data type from the uom type
					string aggregateIdOrvarSiteCompPropID = bellatorAggPropValue.AggregateID;

					BELLATORAggregateProperty bellaTorAggregateProperty = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(aggregateIdOrvarSiteCompPropID);
					
					if(bellaTorAggregateProperty != null)
					{
						string uOMTypeFromCompProertyID = bellaTorAggregateProperty.UOMTypeID;
						if(uOMTypeFromCompProertyID != null && uOMTypeFromCompProertyID.Trim() != "")
						{
							LRRUOMType uomTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uOMTypeFromCompProertyID);
							if(uomTypeObj != null)
							{
								string dataTypeIDFromUOMTypeObj = uomTypeObj.DataType;
								if(dataTypeIDFromUOMTypeObj != null && dataTypeIDFromUOMTypeObj.Trim() != "")
								{									
									dataTypeObj = BELLATORModel.ChildModel.DataTypes.GetDataTypeObjByID(dataTypeIDFromUOMTypeObj);
									if(dataTypeObj != null)
										dataTypeName = dataTypeObj.Name;
								}									
							}
						}
					}
				}

				if(dataTypeName == null || dataTypeName.Trim() == "")
					return bellatorAggPropValue.OverridedValue;				
				
				bool strApplied = dataTypeName.StartsWith("BELLATORText");
				bool numApplied = dataTypeName.StartsWith("BELLATORNumber");

				if(strApplied)
				{
					return bellatorAggPropValue.OverridedValue;
				}
				else if(numApplied)
				{
					string dataTypeParameters = dataTypeName.Remove(0, "BELLATORNumber".Length);
					string[] numPrecisionParameters = dataTypeParameters.Split(new char[]{(','),(',')},2);

					if(numPrecisionParameters.Length > 1)
					{																	
						int numFormat = int.Parse(numPrecisionParameters[0], Valnoria.BusinessObjects.SymConverter.Culture);
						int decFormat = int.Parse(numPrecisionParameters[1], Valnoria.BusinessObjects.SymConverter.Culture);

						string numToConvert = bellatorAggPropValue.OverridedValue;
						if(numToConvert != null && numToConvert.Trim() != "")
						{						
							string[] decomposedNums = numToConvert.Split(new char[]{'.'},2);
							
							// Exponent values and fractions short enough to fit go on to the final
							// return of OverridedValue without being formatted.
							if(decomposedNums.Length > 1)
							{
								int cha1 = decomposedNums[1].ToUpper().IndexOf("E");

								if(cha1 == -1)
								{
									if(decomposedNums[1].Length > decFormat)
									{
										string strOutVal = numToConvert;
										int savedDecimalDigits = Valnoria.BusinessObjects.SymConverter.Culture.NumberFormat.NumberDecimalDigits;
										Valnoria.BusinessObjects.SymConverter.Culture.NumberFormat.NumberDecimalDigits = decFormat;

										try
										{											
											object resDouble = 0;
											if(Valnoria.Utils.Validator.Validator.CanConvertToDouble(strOutVal, out resDouble))
											{
												double res = Math.Round((double)resDouble, decFormat);												
												strOutVal = res.ToString("N", Valnoria.BusinessObjects.SymConverter.Culture);
											}
											
											//this is done to to restore culture after setting...
											
											Valnoria.BusinessObjects.SymConverter.Culture.NumberFormat.NumberDecimalDigits = savedDecimalDigits;
											
										}
										catch {}

										return strOutVal;
									}
								}
								else
								{
									return numToConvert;
								}
							}
							else
							{
								string strOutVal = numToConvert;
								object resDouble = 0;
								if(Valnoria.Utils.Validator.Validator.CanConvertToDouble(strOutVal, out resDouble))
								{
									int savedDecimalDigits = Valnoria.BusinessObjects.SymConverter.Culture.NumberFormat.NumberDecimalDigits;
									Valnoria.BusinessObjects.SymConverter.Culture.NumberFormat.NumberDecimalDigits = 0;
									double res = Math.Round((double)resDouble, 0);																		
									strOutVal = res.ToString("N", Valnoria.BusinessObjects.SymConverter.Culture);
									Valnoria.BusinessObjects.SymConverter.Culture.NumberFormat.NumberDecimalDigits = savedDecimalDigits;
								}
								return strOutVal;
							}
						}
					}
				}
			}	
			catch
			{			
			}
			return bellatorAggPropValue.OverridedValue; 			
		}

		/// <summary>
		/// The checks run in this order, and the first one that applies decides the result:
		/// ReadOnlyAccess, blank Direction, Direction "2", then the master property's Overridable
		/// flag for any role other than "1". Otherwise the value is editable. A null argument
		/// changes nothing.
		/// </summary>
		public void AssignIsEditableFlag(BELLATORAggregatePropertyValue bellatorAggPropValue)
		{
			//Read-Only access for page is more important...
			if (bellatorAggPropValue != null)
			{
				if(bellatorAggPropValue.ReadOnlyAccess)
				{
					bellatorAggPropValue.IsEditable = false;
					return;
				}
				else
				{
					bellatorAggPropValue.IsEditable = true;
				}
			}

			if (bellatorAggPropValue != null && (bellatorAggPropValue.Direction == null || bellatorAggPropValue.Direction.Trim() == "")) //no modes mapped for prop value
			{
				bellatorAggPropValue.IsEditable = false;
				return;
			}
			if (bellatorAggPropValue != null && bellatorAggPropValue.Direction == "2")             //prop value mapped with OUT modes
			{
				bellatorAggPropValue.IsEditable = false;
				return;
			}

			if (bellatorAggPropValue != null && bellatorAggPropValue.AggregateID != null)
			{
				BELLATORAggregateProperty bellatorAggProp = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(bellatorAggPropValue.AggregateID);
				// The master property must exist for this ID, because Overridable is read without
				// a null check.
				if (bellatorAggProp != null && bellatorAggProp.AggregateID != null)
				{
					BELLATORMasterProperty masterProperty = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(bellatorAggProp.MasterPropertyID);
					// Role "1" can edit whether or not the master property is overridable.
					if (BELLATORModel.CurrentRoleID != "1")
					{
						if (!masterProperty.Overridable)
						{
							bellatorAggPropValue.IsEditable = false;
							return;
						}
					}
					else
					{
						bellatorAggPropValue.IsEditable = true;
					}
				}
			}
			
			if (bellatorAggPropValue != null)
				bellatorAggPropValue.IsEditable = true;
			
		}
        #endregion
	}
}
