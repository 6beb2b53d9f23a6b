/*
 * Turns stored unified-view search criteria into display lists. GetCollection reads the items and
 * conditions stored for one criteria ID through the app object's database manager. It rebuilds
 * them as SearchCriteria, mapping stored type names with GetType, and splits them into an X list
 * of site components and aggregates and a Y list of everything else. GetSiteComponents and
 * GetPropeties walk such lists, look each ID up in the static BELLATORModel catalogs and build
 * BELLATORResultProperties entries that pair an ID with a tagged display name. All members are
 * static, and the class holds no per-instance state.
 */
using System;
using System.Collections;
using Valnoria.LightRidge.BusinessObjects ;

namespace Valnoria.LightRidge.PEAdvisor.CommonViews 
{
	public class CommonViewUtilities
	{
		/// <summary>
		/// Read once, when the class is first used. It is null if the AppDomain has no "AppObject"
		/// data or that data is another type. Only GetCollection uses it, for its two database
		/// reads.
		/// </summary>
		private static BELLATORApp _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp ;

		public CommonViewUtilities()
		{
		}
	
		/// <summary>
		/// Each element must be a SearchCriteria, because the as-cast result is dereferenced
		/// without a check. Criteria of types other than the three handled below are skipped. The
		/// three type checks cannot both match, so each criteria adds at most one entry, in input
		/// order.
		/// </summary>
		public static BELLATORResultProperties GetPropeties(ArrayList arrListProps)
		{
			BELLATORResultProperties resultProperties = new BELLATORResultProperties() ;

			//Extracting properties from the unified search criteria object
			for(int i=0;i < arrListProps.Count ;i++)
			{
				SearchCriteria searchCriteria = arrListProps[i] as SearchCriteria ;
				ArrayList arrListCriteria = searchCriteria.ArrListSearchCondition ;
				if(searchCriteria.ObjType == typeof(BELLATORSiteComponentPropertyValue))
				{
					// Only the first condition is read. Its Value is tried first as a master
					// property ID and, if that finds nothing, as a site component property ID,
					// which must then exist.
					SearchCondition condition = arrListCriteria[0] as SearchCondition ;
					BELLATORMasterProperty masterProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(condition.Value) ;
					string propName = null ;
					string propID = null ;
					if(masterProp != null)
					{
						propName = "[S] - " + masterProp.Name ;
						propID = masterProp.PropID ;
					}
					else
					{
						BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(condition.Value) ;
						propName = "[S] - " + siteCompProp.Name ;
						propID = siteCompProp.ID ;
					}

					BELLATORResultProperty property = new BELLATORResultProperty() ;

					property.ID = propID ;
					property.Name = propName ; 

					resultProperties.Add(property) ;
				}

				if(searchCriteria.ObjType == typeof(BELLATORSiteGroupPropertyQualifierValue))
				{
					string lkupPropID = null ;
					string lkupQualID = null ;
					string propName = null ;
					string propID = null ;
					string masterPropID = null ;

					// Conditions are picked by name. If a name repeats, the last value wins, and a
					// missing name leaves its variable null.
					for(int j=0;j<arrListCriteria.Count;j++)
					{
						SearchCondition condition = arrListCriteria[j] as SearchCondition ;
						if (condition.Name == "LookUpPropertiesID")
							lkupPropID = condition.Value ;
						if (condition.Name == "LookUpQualifierID")
							lkupQualID = condition.Value ;
						if (condition.Name == "MasterPropID")
							masterPropID = condition.Value ;
					}

					string masterPropName = null ;
					// If the lookup fails, masterPropName stays null, and C# concatenation treats
					// null as empty: a lookup property "Rate" then gives "[DA] - /Rate".
					BELLATORMasterProperty masterProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(masterPropID) ;
					if(masterProp != null)
						masterPropName = masterProp.Name ;

					BELLATORLookUpProperty lookupProp = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(lkupPropID);

					// With a qualifier, master "Flow", qualifier "Max" and lookup property "Rate"
					// give the Name "[GP] - Flow/Max/Rate" and an ID of the qualifier ID, a bar,
					// then the lookup property ID. If the lookup qualifier is not found, both stay
					// null and the entry is still added with a null ID and Name.
					if (lkupQualID != null)
					{
						BELLATORLookUpQualifier lookupQualifier = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lkupQualID);
						if(lookupQualifier != null)
						{
							BELLATORQualifier qual = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(lookupQualifier.QualifierID);
							propName = "[GP] - " + masterPropName + "/" + qual.Name + "/" + lookupProp.Name;
							propID = qual.QualifierID + "|" + lookupProp.LookUpPropertiesID;
						}
					}
					else
					{
						// Without a qualifier, the ID pairs the master property ID, rather than a
						// qualifier ID, with the lookup property ID.
						propName = "[DA] - " + masterPropName + "/" + lookupProp.Name;
						propID = masterPropID + "|" + lookupProp.LookUpPropertiesID;
					}

					BELLATORResultProperty property = new BELLATORResultProperty() ;

					property.ID = propID ;
					property.Name = propName ; 

					resultProperties.Add(property) ;

				}
				if(searchCriteria.ObjType == typeof(BELLATORAggregatePropertyValue))
				{
					// Uses the same lookup order as the site component branch, but the fallback is
					// the aggregate property catalog, and the tag is still "[S] - ".
					SearchCondition condition = arrListCriteria[0] as SearchCondition ;
					BELLATORMasterProperty masterProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(condition.Value) ;
					string propName = null ;
					string propID = null ;
					if(masterProp != null)
					{
						propName = "[S] - " + masterProp.Name ;
						propID = masterProp.PropID ;
					}
					else
					{
						BELLATORAggregateProperty aggregateProp = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(condition.Value) ;
						propName = "[S] - " + aggregateProp.Name ;
						propID = aggregateProp.ID ;
					}

					BELLATORResultProperty property = new BELLATORResultProperty() ;

					property.ID = propID ;
					property.Name = propName ; 

					resultProperties.Add(property) ;
				}
			}
			return resultProperties ;
		}
		/// <summary>
		/// Unlike GetPropeties, every condition of a matching criteria is an ID, so one criteria
		/// can add several entries. Only site component and aggregate criteria are read; all others
		/// are skipped.
		/// </summary>
		public static BELLATORResultProperties GetSiteComponents(ArrayList arrListSiteComps)
		{
			BELLATORResultProperties resultProperties = new BELLATORResultProperties() ;
			//Extracting properties from the unified search criteria object
			for(int i=0;i < arrListSiteComps.Count ;i++)
			{
				SearchCriteria searchCriteria = arrListSiteComps[i] as SearchCriteria ;
				ArrayList arrListCriteria = searchCriteria.ArrListSearchCondition ;
				if(searchCriteria.ObjType == typeof(BELLATORSiteComponent))
				{
					for(int j=0;j<arrListCriteria.Count;j++)
					{
						SearchCondition condition = arrListCriteria[j] as SearchCondition ;
						BELLATORSiteComponent siteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(condition.Value);
						string masterTypeID = siteComponent.MasterComponentType ;

						BELLATORMasterComponent masterComp = BELLATORModel.Model.GetMasterComponentByID(masterTypeID) ;

						BELLATORResultProperty property = new BELLATORResultProperty() ;

						property.ID = siteComponent.SiteComponentID;
						// A site component "Pump 1" whose master type is named "Pump" gives "Pump
						// 1(Pump)", with no space before the bracket. The component and its master
						// type must both be found.
						property.Name = siteComponent.Name + "(" + masterComp.ComponentName + ")";

						resultProperties.Add(property) ;

					}
				}
				else if (searchCriteria.ObjType == typeof(BELLATORAggregate))
				{
					for(int j=0;j<arrListCriteria.Count;j++)
					{
						SearchCondition condition = arrListCriteria[j] as SearchCondition ;
						BELLATORAggregate aggregate = BELLATORModel.AggregatesObj.GetAggregateFromID(condition.Value);
						string masterTypeID = aggregate.EquipmentTypeID ;

						BELLATORMasterComponent masterComp = BELLATORModel.Model.GetMasterComponentByID(masterTypeID) ;

						BELLATORResultProperty property = new BELLATORResultProperty() ;

						property.ID = aggregate.AggregateID;
						property.Name = aggregate.Name + "(" + masterComp.ComponentName + ")";

						resultProperties.Add(property) ;
					}
				}
			}

			return resultProperties ;
		}

		//This method fetches x and y collection of selected UnifiedViewCriteria
		public static void GetCollection(string unifiedSearchCriteriaID,out ArrayList arrXCollection,out ArrayList arrYCollection)
		{	
			// Both out lists are created before any lookup, so callers get empty lists when no
			// items match.
			arrXCollection = new ArrayList() ;
			arrYCollection = new ArrayList() ;

			//Retrieve UnifiedViewSearchCrtieria object to that associated with unifiedSearchCriteriaID
			BELLATORUnifiedViewSearchCrtiteria unifiedSearchCriteria = BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias.GetUnifiedViewByID(unifiedSearchCriteriaID);

			// Doubling single quotes keeps the ID inside the quoted literal of the where clause;
			// for example, a'b becomes a''b.
			string escapedCriteriaID = EscapeSqlValue(unifiedSearchCriteriaID) ;

			//Retrieve all UnifiedSearchItems related to this UnifiedSearchObj using CriteraID
			BELLATORUnifiedViewSearchItems unifiedViewSearchItems = new BELLATORUnifiedViewSearchItems() ;
			_bellatorApp.DBManagerObj.PopulateCollection(unifiedViewSearchItems,  " where SearchCriteriaID = '" + escapedCriteriaID + "'") ;
			//Retrieve all UnifiedSearchItemConditions for all items associated with this UnifiedSearchObj
			BELLATORUnifiedViewSearchItemConditions unifiedViewSearchItemConditions = new BELLATORUnifiedViewSearchItemConditions() ;
			// Both reads use the same filter, so the conditions for every item arrive in one
			// collection and are grouped per item below.
			_bellatorApp.DBManagerObj.PopulateCollection(unifiedViewSearchItemConditions,  " where SearchCriteriaID = '" + escapedCriteriaID + "'") ;

			//Constructing X,Y SearchCriteria using list of SearchItems and list of SearchItemConditions
			foreach(BELLATORUnifiedViewSearchItem item in unifiedViewSearchItems)
			{
				BELLATORUnifiedViewSearchItemConditions conditions = unifiedViewSearchItemConditions.GetItemConditionsByItemID(item.ID);
				SearchCriteria searchCriteria = new SearchCriteria();
				// A stored name that GetType does not recognise yields null, and that item then
				// lands in the Y list.
				searchCriteria.ObjType = GetType(item.Type);
				ArrayList arrConditions = new ArrayList() ;
				foreach(BELLATORUnifiedViewSearchItemCondition condition in conditions)
				{
					SearchCondition searchCondition = new SearchCondition();
					searchCondition.Name = condition.Name;
					searchCondition.Value = condition.ConditionValue ;
					searchCondition.Operator = condition.Oper;
					// For X-type items, each condition takes the item's type. For the rest, the
					// condition name decides, and names other than "ID" and
					// "SiteComponentPropertyID" leave ObjType unset.
					if(searchCriteria.ObjType == typeof(BELLATORSiteComponent) || searchCriteria.ObjType == typeof(BELLATORAggregate))
					{
						if(searchCriteria.ObjType == typeof(BELLATORSiteComponent))
							searchCondition.ObjType = typeof(BELLATORSiteComponent);
						else
							searchCondition.ObjType = typeof(BELLATORAggregate);
					}
					else
					{
						if (searchCondition.Name == "ID")
						{
							searchCondition.ObjType = typeof(BELLATORAggregatePropertyValue);
						}
						else if (searchCondition.Name == "SiteComponentPropertyID")
						{
							searchCondition.ObjType = typeof(BELLATORSiteComponentPropertyValue);
						}
					}
					arrConditions.Add(searchCondition);
				}
				searchCriteria.ArrListSearchCondition = arrConditions;
				// The split matches the readers: X holds the kinds GetSiteComponents handles, and
				// Y holds the kinds GetPropeties handles.
				if(searchCriteria.ObjType == typeof(BELLATORSiteComponent) || searchCriteria.ObjType == typeof(BELLATORAggregate))
					arrXCollection.Add(searchCriteria);
				else
					arrYCollection.Add(searchCriteria);
			}
		}

		private static string EscapeSqlValue(string value)
		{
			// Null is passed back unchanged instead of reaching Replace.
			if(value == null)
				return null ;
			return value.Replace("'", "''") ;
		}
	
		/// <summary>
		/// Maps a stored type name, as written by Type.ToString(), back to one of five known types;
		/// any other string, including null, returns null.
		/// </summary>
		public static Type GetType(string sType)
		{
			Type type = null ;

			// Each check is an exact, case-sensitive match against the namespace-qualified name.
			if(sType == typeof(BELLATORSiteComponent).ToString())
				type = typeof(BELLATORSiteComponent);
			else if (sType == typeof(BELLATORSiteComponentPropertyValue).ToString())
				type = typeof(BELLATORSiteComponentPropertyValue);
			else if (sType == typeof(BELLATORSiteGroupPropertyQualifierValue).ToString())
				type = typeof(BELLATORSiteGroupPropertyQualifierValue);
			else if (sType == typeof(BELLATORAggregate).ToString())
				type = typeof(BELLATORAggregate);
			else if (sType == typeof(BELLATORAggregatePropertyValue).ToString())
				type = typeof(BELLATORAggregatePropertyValue);

			return type;
		}
	}
}
