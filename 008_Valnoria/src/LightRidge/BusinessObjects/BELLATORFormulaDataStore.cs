using System.Collections.Generic;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Static scratch state shared between formula screens. Values persist until the next caller
	/// overwrites them, so stale IDs from an earlier selection remain visible.
	/// </summary>
	public class BELLATORFormulaDataStore
	{
		#region attributes

		private static string _source = "";
		// Mode flag is stores whether the casewise explorer opened in mode
		private static bool _modeFlag = false;
		/// <summary>
		/// This can be any object(SiteComponent,SiteComponentProperty,MasterProperty, MasterAggregates)
		/// </summary>
		private static object _dataSource;
		private static string _modeID; // for mode filter
		private static string _sourceObjectID;
		private static string _sourcePropertyID;
		private static string _sourceLookupPropertyID;
		private static string _sourceLookupQualifierID;
		private static string _sourceCollectionName;
		/// <summary>
		/// These dictionaries start empty rather than null. A setter can replace them with null,
		/// and a later reader would then fail.
		/// </summary>
		private static Dictionary<string, BELLATORSiteComponent> _SiteComponents = new Dictionary<string, BELLATORSiteComponent>();
		private static Dictionary<string, BELLATORMasterProperty> _MasterProperties = new Dictionary<string, BELLATORMasterProperty>();
		private static Dictionary<string, BELLATORAggregate> _aggregates = new Dictionary<string, BELLATORAggregate>();
		private static bool _showGroupedAttributes = false;
		//this property is used by formula fireexpression to distinguish whether source is overrided or not.
		private static bool _isOverrided = false;
		//this property is used to distinguish WHERE CLAUSE when Generic formula is saving time
		private static bool _isEdit = false;
		#endregion attributes

		public BELLATORFormulaDataStore()
		{
		}

		#region properties
		public static object DataSource
		{
			get
			{
				return _dataSource;
			}
			set
			{
				_dataSource = value;
			}
		}
		public static bool ModeFlag
		{
			get
			{
				return _modeFlag;
			}
			set
			{
				_modeFlag = value;
			}
		}
		/// <summary>
		/// This is mainly used by fireexpression so that whenever there is override happens on 
		/// sitecomponents or masterComponents
		/// </summary>
		public static bool IsOverrided
		{
			get
			{
				return _isOverrided;
			}
			set
			{
				_isOverrided = value;
			}
		}

		public static bool IsEdit
		{
			get
			{
				return _isEdit;
			}
			set
			{
				_isEdit = value;
			}
		}

		public static string ModeID
		{
			get
			{
				return _modeID;
			}
			set
			{
				_modeID = value;
			}
		}

		/// <summary>
		/// single store for siteComponentID, MasterPropertyID, AggreagateID
		/// </summary>
		public static string SourceObjectID
		{
			get
			{
				return _sourceObjectID;
			}
			set
			{
				_sourceObjectID = value;
			}
		}

		public static string SourcePropertyID
		{
			get
			{
				return _sourcePropertyID;
			}
			set
			{
				_sourcePropertyID = value;
			}
		}

		public static Dictionary<string, BELLATORSiteComponent> SiteComponents
		{
			get
			{
				return _SiteComponents;
			}
			set
			{
				_SiteComponents = value;
			}
		}
		public static Dictionary<string, BELLATORMasterProperty> MasterProperties
		{
			get
			{
				return _MasterProperties;
			}
			set
			{
				_MasterProperties = value;
			}
		}
		public static Dictionary<string, BELLATORAggregate> Aggregates
		{
			get
			{
				return _aggregates;
			}
			set
			{
				_aggregates = value;
			}
		}
		/// <summary>
		/// This is taking if datasource is from tagmapping screen 
		/// then assets are disabled and groups are taken from previous selection
		/// </summary>
		public static string ObjectSource
		{
			get
			{
				return _source;
			}
			set
			{
				_source = value;
			}
		}
		/// <summary>
		/// ShowGroupedAttributes=true then expandingAll else not expanding all
		/// </summary>
		public static bool ShowGroupedAttributes
		{
			get
			{
				return _showGroupedAttributes;
			}
			set
			{
				_showGroupedAttributes = value;
			}
		}

		public static string SourceLookupPropertyID
		{
			get
			{
				return _sourceLookupPropertyID;
			}
			set
			{
				_sourceLookupPropertyID = value;
			}
		}
		public static string SourceLookupQualifierID
		{
			get
			{
				return _sourceLookupQualifierID;
			}
			set
			{
				_sourceLookupQualifierID = value;
			}
		}
		public static string SourceCollectionName
		{
			get
			{
				return _sourceCollectionName;
			}
			set
			{
				_sourceCollectionName = value;
			}
		}

		#endregion
	}
}
