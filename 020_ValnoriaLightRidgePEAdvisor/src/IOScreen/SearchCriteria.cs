/*
 * Holds one I/O view's search query, its seven companion criteria lists and the owning user's ID,
 * so they can be passed or stored as one object. Each list field starts as a new empty instance,
 * so the getters of a fresh object never return null. UserID stays null until a caller sets it.
 * The getters hand back the held instance itself, so a change a caller makes to a returned object
 * is seen by every other holder of this SearchCriteria. The setters replace the instance outright
 * and will also store null.
 */
namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
	using Valnoria.LightRidge.BusinessObjects;

	/// <summary>
	/// Bundles an I/O view's search query with the lists saved beside it (modes, levels, items,
	/// item properties, aggregate items, master items and component types) and the owner's user ID.
	/// </summary>
	public class SearchCriteria
	{
		/// <summary>
		/// Null until a caller assigns it; nothing in this class checks or fills it.
		/// </summary>
		private string _userID;
		private BELLATORSearchCriteria _searchCriteria = new BELLATORSearchCriteria();
		private BELLATORSearchCriteriaModes _searchCriteriaModes = new BELLATORSearchCriteriaModes();
		private BELLATORSearchCriteriaLevels _searchCriteriaLevels = new BELLATORSearchCriteriaLevels();
		private BELLATORSearchCriteriaItems _searchCriteriaItems = new BELLATORSearchCriteriaItems();
		private BELLATORSearchCriteriaItemProperties _searchCriteriaItemProps = new BELLATORSearchCriteriaItemProperties();
		private BELLATORSearchCriteriaAggregateItems _searchCriteriaAggrItems = new BELLATORSearchCriteriaAggregateItems();
		private BELLATORSearchCriteriaMasterItems _searchCriteriaMasterItems = new BELLATORSearchCriteriaMasterItems();
		private BELLATORSearchCriteriaComponentTypes _searchCriteriaCompTypes = new BELLATORSearchCriteriaComponentTypes();

		/// <summary>
		/// Leaves every field at its initializer: the query and the seven lists as new empty
		/// instances, and the user ID null.
		/// </summary>
		public SearchCriteria()
		{
		}

		public BELLATORSearchCriteria SearchQuery
		{
			get{return _searchCriteria;}
			set{_searchCriteria = value;}
		}
		public BELLATORSearchCriteriaModes SearchCriteriaModes
		{
			get{return _searchCriteriaModes;}
			set{_searchCriteriaModes = value;}
		}
		public BELLATORSearchCriteriaLevels SearchCriteriaLevels
		{
			get{return _searchCriteriaLevels;}
			set{_searchCriteriaLevels = value;}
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
		public BELLATORSearchCriteriaAggregateItems SearchCriteriaAggrItems
		{
			get{return _searchCriteriaAggrItems;}
			set{_searchCriteriaAggrItems = value;}
		}
		public BELLATORSearchCriteriaMasterItems SearchCriteriaMasterItems
		{
			get{return _searchCriteriaMasterItems;}
			set{_searchCriteriaMasterItems = value;}
		}
		public BELLATORSearchCriteriaComponentTypes SearchCriteriaCompTypes
		{
			get{return _searchCriteriaCompTypes;}
			set{_searchCriteriaCompTypes = value;}
		}
		public string UserID
		{
			get{return _userID;}
			set{_userID = value;}
		}
	}
}
