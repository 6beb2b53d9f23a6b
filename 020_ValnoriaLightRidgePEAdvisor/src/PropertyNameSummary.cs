using System;

using Syncfusion.Grouping;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor
{
	// Provide a custom summary that shows the property name of a mapping record, skipping any
	// summary rows. This class is used to implement the summary function on a field.
	public sealed class PropertyNameSummary: SummaryBase
	{
		private string _name;

		/// <summary>
		/// This method is called by the SummaryBase to return a new summary value  
		/// based on the record passed in. Summary rows yield an empty name.
		/// </summary>
		/// <param name="sd">SummaryDescriptor.</param>
		/// <param name="record">Record.</param>
		/// <returns>ITreeTableSummary</returns>
		public static ITreeTableSummary CreateSummaryMethod(SummaryDescriptor sd, Record record)
		{
			// Null records and summary rows fall through to an empty name, which Combine treats as
			// "no value".
			if(record != null && record.Kind != DisplayElementKind.Summary)
			{
				object data=record.GetData();
				BELLATORHistPropCompPropMapping p=data as BELLATORHistPropCompPropMapping;
				string val=p.SiteComponentPropValID;
				string name="";
				// A non-blank SiteComponentPropValID means a direct site property mapping;
				// otherwise the row is read as a grouped mapping.
				if(val!=null && val.Trim()!="")
				{
					string PropValID=p.SiteComponentPropID;
					BELLATORSiteComponentProperty sprop=BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID (PropValID); 
					name=sprop.Name;
				}
				else
				{
					BELLATORSiteComponentGroupProperty gprop=BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(p.GroupPropertyID);
					BELLATORSiteGroupPropertyQualifierValue gpval=BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(p.GroupPropertyValID); 
					// A grouped mapping with no qualifier keeps the empty name, so it yields no
					// label.
					if(gpval.QualifierID != null && gpval.QualifierID != "")
					{
						string qualName=BELLATORModel.Qualifiers.getQualifierObjectForQualifierID (gpval.QualifierID).Name;
						BELLATORSiteComponentProperty sprop=BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(gprop.SiteComponentPropID); 
				
						// Grouped label, e.g. property "Flow", attribute "Rate", qualifier "Max"
						// gives "Flow / Rate / Max [ Grouped ]".
						name=sprop.Name+" / "+gprop.AttributeName+" / "+qualName+" [ Grouped ]";
				
					}	
				}
			                    
				return new PropertyNameSummary(name);
			}
			  
			return new PropertyNameSummary("");
		}

		/// <summary>
		/// PropertyNameSummary.
		/// </summary>
		/// <param name="name">string.</param>
		public PropertyNameSummary(string name)
		{
			_name = name;
		}

		/// <summary>
		/// Name.
		/// </summary>
		public string Name
		{
			get{return _name;}
            set{_name = value;}
		}

		/// <summary>
		/// Combine.
		/// </summary>
		/// <param name="other">SummaryBase.</param>
		/// <returns>SummaryBase.</returns>
		public override SummaryBase Combine(SummaryBase other)
		{
			// Only PropertyNameSummary instances are expected here; any other SummaryBase makes
			// the cast throw.
			return Combine((PropertyNameSummary)other);
		}

		/// <summary>
		/// Combine.
		/// </summary>
		/// <param name="other">PropertyNameSummary.</param>
		/// <returns>PropertyNameSummary.</returns>
		public PropertyNameSummary Combine(PropertyNameSummary other)
		{
			
			// An empty side never wins: the non-empty name is kept whichever side it comes from.
			if (other.Name=="")
				return this;
			else
			{
				// When both sides have a name, the result carries this side's name.
				if (this.Name=="")
					return other;
                else
                    return new PropertyNameSummary(Name);
			}	
		}

		/// <summary>
		/// ToString.
		/// </summary>
		/// <returns>String.</returns>
		public override string ToString()
		{
			return  string.Format("Attribute :- {0}",Name);
		}
	}

}
