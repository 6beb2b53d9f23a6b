/*
 * Holds one user's group search: a BELLATORSearchCriteria query plus five companion objects for
 * property types, items, item properties, qualifiers and item group property UI units of measure.
 * Each is created with its default constructor when the object is built and exposed through a
 * read-write property with no checks. Setters store any value, null included. UserID starts as
 * null.
 */
namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{
	using Valnoria.LightRidge.BusinessObjects;

	public class GroupSearchCriteria
	{
		#region Private fields

		private string _userID;

		/// <summary>
		/// Because a criteria object exists from the start, SearchQuery returns non-null until a
		/// caller assigns null.
		/// </summary>
		private BELLATORSearchCriteria _searchCriteria = new BELLATORSearchCriteria();

		private BELLATORSearchCriteriaPropertyTypes _searchCriteriaPropTypes = new BELLATORSearchCriteriaPropertyTypes();
		private BELLATORSearchCriteriaItems _searchCriteriaItems = new BELLATORSearchCriteriaItems();
		private BELLATORSearchCriteriaItemProperties _searchCriteriaItemProps = new BELLATORSearchCriteriaItemProperties();
		private BELLATORSearchCriteriaQualifiers _searchCriteriaQualifiers = new BELLATORSearchCriteriaQualifiers();
		private BELLATORSearchCriteriaItemGroupPropertiesUIUOMs _searchCriteriaItemGroupPropertiesUIUOMs = new BELLATORSearchCriteriaItemGroupPropertiesUIUOMs();
		#endregion

		public GroupSearchCriteria()
		{
		}
		public BELLATORSearchCriteria SearchQuery
		{
			get
			{
				return _searchCriteria;
			}
			set
			{
				_searchCriteria = value;
			}
		}
		public BELLATORSearchCriteriaPropertyTypes SearchCriteriaPropTypes
		{
			get{return _searchCriteriaPropTypes;}
			set{_searchCriteriaPropTypes = value;}
		}
		public BELLATORSearchCriteriaItems SearchCriteriaItems
		{
			get{return _searchCriteriaItems;}
			set{_searchCriteriaItems = value;}
		}
		public BELLATORSearchCriteriaItemProperties SearchCriteriaItemProps
		{
			get{return _searchCriteriaItemProps;}
			set{_searchCriteriaItemProps = value;}
		}
		public BELLATORSearchCriteriaQualifiers SearchCriteriaQualifiers
		{
			get{return _searchCriteriaQualifiers;}
			set{_searchCriteriaQualifiers = value;}
		}
		public BELLATORSearchCriteriaItemGroupPropertiesUIUOMs SearchCriteriaItemGroupPropertiesUIUOMs
		{
			get{return _searchCriteriaItemGroupPropertiesUIUOMs;}
			set{_searchCriteriaItemGroupPropertiesUIUOMs = value;}
		}
		public string UserID
		{
			get{return _userID;}
			set{_userID = value;}
		}
	}
}
