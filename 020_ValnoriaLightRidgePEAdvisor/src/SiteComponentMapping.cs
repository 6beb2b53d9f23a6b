using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using Microsoft.Win32;
using Valnoria.Utils.MessageLogger;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;


namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// This Class is derived from ISymbolPropertiesMapping.cs.It is
	/// used in the symbol wizard form to supply the data source for the
	/// Symbols Wizard form.
	///	</summary>
	public class SiteComponentMapping:ISymbolPropertiesMapping
	{
		#region Private Members
		
		private BELLATORPlantItemProperties _selectedProps=new BELLATORPlantItemProperties();
		CustomCollection customCollection=new BELLATORSiteComponentProperties();
		BELLATORPlantItemProperties  propertiesObj=new BELLATORPlantItemProperties();
		
		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the SiteComponentMapping class.
		/// </summary>
		public SiteComponentMapping()
		{			
		}

		#endregion

		#region ISymbolPropertiesMapping Methods

		/// <summary>
		/// This function gives the datasource.
		///	</summary>
		/// <param name="siteItemID">ID of the SiteItem</param>
		/// <returns>BELLATORPlantItemProperties class with all the requisite data</returns>
		public BELLATORPlantItemProperties GetDataSource(string siteItemID)
		{
			// Reads the shared model collections; the result accumulates into the field
			// propertiesObj, so a second call on the same instance appends the same entries again.
			BELLATORSiteComponents componentsToMapObj = BELLATORModel.SiteComponentsObj;			
			BELLATORSiteComponent siteComponent = componentsToMapObj.GetSiteComponentByID(siteItemID);
			BELLATORSiteComponentProperties siteComponentProperties = new BELLATORSiteComponentProperties();
			BELLATORSiteComponentGroupProperties siteComponentGroupProperties = new BELLATORSiteComponentGroupProperties();
			BELLATORSiteGroupPropertyQualifierValues siteGroupPropertyQualifierValueObj = new BELLATORSiteGroupPropertyQualifierValues();

			if (siteComponent != null)
			{
				siteComponentProperties = BELLATORModel.SiteComponentPropertiesObj.GetAllSiteComponentPropertiesByComponentID(siteComponent.SiteComponentID);

				foreach (BELLATORSiteComponentProperty siteCompProperty in siteComponentProperties)
				{
					// Only properties whose Type is "1" and whose ModeID is true are listed
					// directly; group values below are still gathered for every property.
					if (siteCompProperty.Type == "1" && siteCompProperty.ModeID == true) 
					{
						BELLATORPlantItemProperty propertyItem=new BELLATORPlantItemProperty();
						propertyItem.ID=siteCompProperty.ID;
						propertyItem.PropertyID=siteCompProperty.ID;

						propertyItem.Name=siteCompProperty.Name;
						propertyItem.EquipmentTag=siteComponent.EquipmentTag;
						propertyItem.Description=siteCompProperty.Description;
						// A plain property keeps its own ID as SerializedID, which
						// GetSelectedProperties matches against the grid row's ObjectRef.
						propertyItem.SerializedID = siteCompProperty.ID;
						if(siteCompProperty.ConditionalFormatXML!=null)
							propertyItem.CondFormatsObj = siteCompProperty.ConditionalFormatsObj;
							
						propertiesObj.Add(propertyItem);
						propertyItem=null;
					}

					BELLATORSiteGroupPropertyQualifierValues siteGroupQualValObj = 
						BELLATORModel.SiteGroupPropertyQualifierValuesObj;

					BELLATORSiteComponentGroupProperties siteCompGroupPropObj = 
						BELLATORModel.SiteComponentGroupPropertiesObj;
					
					siteComponentGroupProperties = 
							siteCompGroupPropObj.GetSiteCompGroupPropFromSiteCompPropID(siteCompProperty.ID);

					foreach (BELLATORSiteComponentGroupProperty siteComponentGroupProperty in siteComponentGroupProperties)
					{
						// Skips group properties whose mode is off and any returned for a
						// different component property.
						if (siteComponentGroupProperty.ModeID == false) continue;
						if (siteComponentGroupProperty.SiteComponentPropID != siteCompProperty.ID) continue;
						
						List<IPropertyValue> siteQualValues = 
							siteGroupQualValObj.GetGroupQualifierValuesFromGroupPropID(siteComponentGroupProperty.GroupPropertyID);
						
						foreach(IPropertyValue qualProperty in siteQualValues)
						{
							// A value that is not a BELLATORSiteGroupPropertyQualifierValue becomes
							// null here and fails on the ModeID read below.
							BELLATORSiteGroupPropertyQualifierValue siteQualValObj = qualProperty as BELLATORSiteGroupPropertyQualifierValue;
							
							string mode="";
							mode=(siteQualValObj.ModeID==null) ? "" : siteQualValObj.ModeID.ToString(SymConverter.Culture);

							// Only qualifier values with mode "1" become bindable entries.
							if (mode == "1")
							{								
								string Name = "";
								// With a qualifier the name reads "Property / Attribute /
								// Qualifier" plus the group mapping text; without one it reads
								// "Property / Attribute" plus the data array text.
								if (siteQualValObj.QualifierID != null && siteQualValObj.QualifierID != "")
									Name = siteCompProperty.Name + " / " 
										+ siteComponentGroupProperty.AttributeName + " / " +
										BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(siteQualValObj.QualifierID).Name + MessageDispatcher.BELLATORMessages.GetMessageString("SID_GROUP_MAPPING");
								else Name = siteCompProperty.Name + " / " +	siteComponentGroupProperty.AttributeName + MessageDispatcher.BELLATORMessages.GetMessageString("SID_DATA_ARRAY_MAPPING");

								BELLATORPlantItemProperty propertyItem=new BELLATORPlantItemProperty();
								propertyItem.ID=siteQualValObj.SiteGroupPropertyQualifierValueID;
								propertyItem.PropertyID=siteComponentGroupProperty.SiteComponentPropID;
								propertyItem.GroupPropertyID = siteComponentGroupProperty.GroupPropertyID;
								propertyItem.SiteGroupPropertyQualifierValueID = siteQualValObj.SiteGroupPropertyQualifierValueID;								
								propertyItem.Name=Name;
								propertyItem.Description=siteComponentGroupProperty.AttributeDescription;
								propertyItem.LookupQualifierID=siteQualValObj.LookUpQualifierID;
								// SerializedID joins lookup qualifier and group property with "|",
								// for example "Q7|G3", so two entries under one property differ.
								propertyItem.SerializedID = propertyItem.LookupQualifierID + "|" + propertyItem.GroupPropertyID;
								propertiesObj.Add(propertyItem);
								propertyItem=null;
							}
						}
					}

				}
			}								
			// Sorted by Name so plain properties and their group entries appear together in the
			// wizard.
			propertiesObj.SortColumn="Name";
			propertiesObj.Sort();			
			return propertiesObj;
		}

		/// <summary>
		/// This function is used to get the selected properties
		/// returns hashtable with properties
		///	</summary>
		/// <param name="pt">Property grid's container</param>
		/// <param name="customCollection">Collection of properties</param>
		/// <returns>Hashtable containing the properties</returns>
		public Hashtable GetSelectedProperties(Valnoria.Lightridge.LRRUI.PropertyTable pt, CustomCollection customCollection)
		{
			Valnoria.Lightridge.LRRUI.PropertyTable pt1=pt;
			Hashtable ht=new Hashtable();
			Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag.PropertySpecCollection Properties=pt.Properties;
			foreach (Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag.PropertySpec gridProperties in Properties)
			{
				// Only rows in the "Bound Properties" category are collected.
				if (gridProperties.Category == "Bound Properties")
				{
					BELLATORSiteComponentProperty siteCompProperty = 
						BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(gridProperties.ObjectRef.ToString());
					
					// A row whose ObjectRef is a component property ID is keyed by ID; otherwise
					// it is treated as a group entry and keyed by SerializedID.
					if (siteCompProperty != null)
					{
						foreach (BELLATORPlantItemProperty properties in customCollection)
						{
							if (properties.ID == siteCompProperty.ID && properties.Name == siteCompProperty.Name)
							{
								// The check uses SerializedID, which for plain properties equals
								// ID, so both keys agree.
								if(!ht.ContainsKey(properties.SerializedID))
								{
									ht.Add(properties.ID, properties);
									break;
								}
							}
						}
					}
					else
					{
						foreach (BELLATORPlantItemProperty properties in customCollection)
						{
							if (properties.SerializedID == gridProperties.ObjectRef.ToString())
							{
								if(!ht.ContainsKey(properties.SerializedID))
								{
									ht.Add(properties.SerializedID, properties);
									break;
								}
							}
						}
					}
				}
			}
			return ht;
		}

		/// <summary>
		/// This function is used to get the selected properties
		/// Does not return a value
		///	</summary>
		/// <param name="arryPropIndex">ArrayList of ID's of the properties selected.</param>
		public void GetSelectedProperties(System.Collections.ArrayList arryPropIndex)
		{
			if (arryPropIndex != null)
			{
				for (int i=0;i < arryPropIndex.Count;i++)
				{
					if (arryPropIndex[i].ToString()== "Null")
					{
					}
					else 
					{
					}
				}
			}
			
		}

		/// <summary>
		/// This function is used to add selected properties to an Collection 
		///	</summary>
		/// <param name="collection">Object collection</param>
		/// <param name="arryPropIndex">ArrayList of ID's of the properties selected.</param>
		public void AddSelection(object collection, ArrayList arryPropIndex)
		{
			
			//Collection gets the opcproperties.
			BELLATORPlantItemProperties selectedCollection=collection as BELLATORPlantItemProperties;
			if ((arryPropIndex!=null)&&(arryPropIndex.Count>0))
			{
				for (int i=0;i < arryPropIndex.Count;i++)
				{
					// The "Null" marker keeps an empty slot so _selectedProps stays index-aligned
					// with arryPropIndex.
					if (arryPropIndex[i].ToString()== "Null")
					{
						BELLATORPlantItemProperty opcnullProp=new BELLATORPlantItemProperty(); 
						opcnullProp.Name="NullValue";
						_selectedProps.Add(opcnullProp);
					}
					else
					{
						// IDs not found in selectedCollection get a "NullValue" placeholder, so
						// later entries stay in line with arryPropIndex.
						bool found=false;
						foreach (BELLATORPlantItemProperty opcProp in selectedCollection)
						{
							if (opcProp.ID == arryPropIndex[i].ToString())
							{
								_selectedProps.Add(opcProp);
								found=true;
								break;
							}
						}
						if (!found)
						{
							BELLATORPlantItemProperty opcnullProp=new BELLATORPlantItemProperty(); 
							opcnullProp.Name="NullValue";
							_selectedProps.Add(opcnullProp);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the Selected Properties in the form of an Collection .
		///	</summary>
		public CustomCollection SelectedProperties
		{
			get{return _selectedProps;}
		}

		/// <summary>
		/// Used when properties are removed from the PropertyGrid,
		/// updates the source and destination arrays with this change.
		///	</summary>
		/// <param name="obj">Collection of properties</param>
		/// <param name="arryPropIndex">ID's of the selected properties</param>
		public void UpdateSelection(object obj, ArrayList arryPropIndex)
		{
			//removes the propID from arrayList
			BELLATORPlantItemProperty selectedProperty=null;
			try
			{
				selectedProperty=obj as BELLATORPlantItemProperty;
			}
			catch(Exception pe)
			{
				Logger.LogMessage(typeof(SiteCompPropHistorianMapping), "MappingWithoutPET:"+pe.Message, Logger.Level.INFORM);
				return;
			}

			// A selected property is removed by turning its slot into "Null" and a placeholder,
			// keeping both lists the same length.
			if(arryPropIndex.Contains(selectedProperty.ID))
			{
				int index=arryPropIndex.IndexOf(selectedProperty.ID);
				arryPropIndex[index]="Null";
				_selectedProps.RemoveAt(index);
				BELLATORPlantItemProperty opcNullProp=new BELLATORPlantItemProperty();
				opcNullProp.Name="NullValue";
				_selectedProps.Insert(index,opcNullProp);
			}			
			else
			{
				// An unselected property takes the first "Null" slot; if there is none, nothing
				// changes.
				for(int count=0;count<arryPropIndex.Count;++count)
				{
					if(arryPropIndex[count].ToString()=="Null")
					{						
						//replace that null with this selectedPropertyID
						arryPropIndex[count]=selectedProperty.ID;		
						_selectedProps.RemoveAt(count);
						_selectedProps.Insert(count,selectedProperty);
						break;
					}
				}				
			}
		}

		/// <summary>
		/// This function is used to get the PlantItem Name of the property got
		/// from Index in the selectedProps Collection.
		/// </summary>
		/// <param name="index">Index of the Properties</param>
		/// <returns>Name of the PlantItem</returns>
		public string GetSelectedPropertyNameByIndex(int index)
		{
			// Index must be within _selectedProps; a placeholder slot returns "NullValue".
			return _selectedProps[index].Name;
		}
		
		#endregion		
	}	
}
