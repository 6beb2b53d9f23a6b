/*
 * Holds the application's whole in-memory data model as static collections and builds it from the
 * database in one pass. Initialize runs internalInitialize through an asynchronous delegate call
 * while pumping UI messages. internalInitialize populates each collection through DBManager and
 * links child records to their parents: formulas to parameters, values to properties, properties
 * to components, components to master components, and aggregate parts to aggregates. It also
 * generates and commits value rows that are missing and hands collection references to ChildModel.
 * Afterwards, the lookup helpers resolve properties and values by owner type, the cascade and
 * lookup-update methods work out insert and delete lists for callers, and event handlers keep the
 * recorded and trended lists in step with property flags.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Reflection;
using Valnoria.Globals.Enums;
using Valnoria.Globals;
using Valnoria.Utils ; 
using Valnoria.Utils.MessageLogger ; 

using Valnoria.BusinessObjects;
using Valnoria.Database;

using Valnoria.LightRidge.BusinessObjects.Utilities; 
using static Valnoria.BusinessObjects.GenericComparer;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// This class has the major business objects defined for each time .
	/// </summary>
	public class BELLATORModel
    {
        #region Member Variables

        /// <summary>
        /// Has the same signature as internalInitialize, so Initialize can start that method with
        /// BeginInvoke and collect its bool result with EndInvoke.
        /// </summary>
        private delegate bool ModelInitializeDel(DBManager dbManager,bool returnStatus);

        /// <summary>
        /// Maps each key to a list of IDs. PopulateRebuildWaterModelPropIds clears and refills it
        /// at the start of every internalInitialize, and HtRebuildWaterModelPropIds hands out this
        /// same dictionary.
        /// </summary>
        private static Dictionary<string, List<string>> _htRebuildWaterModelPropIds = new Dictionary<string, List<string>>();
        /// <summary>
        /// Starts as true and is only read or written through the RebuildWaterModel property; no
        /// method in this class acts on its value.
        /// </summary>
        private static bool _rebuildWaterModel = true;

        /// <summary>
        /// Holds every mode as loaded from the database. GetProjectModes derives _projectModes from
        /// it, keeping selected modes or, when none is selected, all of them.
        /// </summary>
        private static BELLATORModes _modes = new BELLATORModes() ; 
        private static BELLATORRollUpTypes _rollUpTypes = new BELLATORRollUpTypes();
        private static BELLATOREffectivePrices _effectivePrices = new BELLATOREffectivePrices();
        private static BELLATORRollUPValues _rollUpValues = new BELLATORRollUPValues();
        private static BELLATORSavedViews _savedViews = new BELLATORSavedViews();

        /// <summary>
        /// Keyed by SiteComponentID. Each list holds the site component properties of that
        /// component that are the source of at least one formula.
        /// PrepareObjectCollectionWithFormulas fills it with no duplicates per list and never
        /// clears it, so entries from an earlier load remain.
        /// </summary>
        private static Dictionary<string, List<BELLATORSiteComponentProperty>> _siteCompPropsWithFormulas = new Dictionary<string, List<BELLATORSiteComponentProperty>>();
        /// <summary>
        /// This is the only instance field in an otherwise static class. It is reachable only
        /// through an BELLATORModel instance, and nothing in this class assigns it.
        /// </summary>
        private Dictionary<string, List<BELLATORSiteComponentGroupProperty>> _siteCompGrpPropWithFormulas;
        /// <summary>
        /// Stays null until PrepareObjectCollectionWithFormulas finds a formula whose source is a
        /// historian record. Readers of HistDataWithFormulas must therefore allow for null.
        /// </summary>
        private static List<BELLATORHistData> _histDataWithFormulas;
        /// <summary>
        /// internalInitialize replaces this with a freshly populated collection only after site
        /// components have been attached to their master components. A reference taken from Model
        /// before that point keeps pointing at the earlier collection.
        /// </summary>
        private static BELLATORMasterComponents _model = new BELLATORMasterComponents();
        /// <summary>
        /// Replaced during loading by the newly populated collection. The value-creation methods
        /// and the editability pass look master properties up through this field, so it must be
        /// published before they run.
        /// </summary>
        private static BELLATORMasterProperties _masterComponentProperties = new BELLATORMasterProperties();
        private static BELLATORGroupProperties _masterGroupProperties = new BELLATORGroupProperties();
        /// <summary>
        /// Replaced by a new instance just before population. Later code reads it by property
        /// through GetPropValuesByPropID and FindBySiteComponentPropID.
        /// </summary>
        private static BELLATORSiteComponentPropertyValues _siteComponentPropValues = new BELLATORSiteComponentPropertyValues();
        private static BELLATORSiteComponents _siteComponents = new BELLATORSiteComponents();
        private static BELLATORSiteComponentProperties _siteComponentProperties = new BELLATORSiteComponentProperties();
        private static BELLATORSiteComponentGroupProperties _siteComponentGroupProperties = new BELLATORSiteComponentGroupProperties();
        private static BELLATORSiteGroupPropertyQualifierValues _siteGroupPropertyQualifierValues = new BELLATORSiteGroupPropertyQualifierValues();
        private static LRRUOMs _uoms = new LRRUOMs();
        private static BELLATORFormulaPriorities _formulaPriorities = new BELLATORFormulaPriorities();
        private static LRRUOMTypeXRefs _uomTypeXRefs = new LRRUOMTypeXRefs();
        private static LRREVVs _evvs = new LRREVVs();
        private static BELLATORLevels _levels = new BELLATORLevels();
        private static BELLATOROnlineAdaptorConnections _onlineAdaptorConnections = new BELLATOROnlineAdaptorConnections();
        private static BELLATORConnectionTypes _connectionTypes = new BELLATORConnectionTypes();

        /// <summary>
        /// Reachable both as this public field and through the Qualifiers property, which return
        /// the same object; internalInitialize also assigns it to ChildModel.Qualifiers.
        /// </summary>
        public static BELLATORQualifiers _qualifiers = new BELLATORQualifiers();//collection
        /// <summary>
        /// Receives references to most of the loaded collections during internalInitialize. Its
        /// public properties are then indexed by declared type into _referencedObject, which
        /// GetObjectCopy reads.
        /// </summary>
        private static BELLATORChildModel _childModel = new BELLATORChildModel();
        /// <summary>
        /// The instance itself is kept for the life of the process, because GetProjectModes clears
        /// and refills it rather than replacing it. ChildModel.Modes is assigned before that refill
        /// and still sees the final contents.
        /// </summary>
        private static BELLATORModes _projectModes = new BELLATORModes(); //Collection which holds the the modes that are defined only for this particular project
        private static LRRUOMTypes _uomTypes = new LRRUOMTypes();//collection
        private static LRRUCFs _ucfs = new LRRUCFs();
        private static BELLATORConstants _constants = new BELLATORConstants();
        private static BELLATORConstHistMappings _constantHistMapping = new BELLATORConstHistMappings();
        private static BELLATORFormulas _formulas = new BELLATORFormulas();
        private static BELLATORFormulaParams _formulaParams = new BELLATORFormulaParams();
        private static LRRPESteamFormulas _peSteamFormulas = new LRRPESteamFormulas();
        private static BELLATORConditionalFormats _conditionaFormats = new BELLATORConditionalFormats();
        private static BELLATORFormulas _createFormulas = new BELLATORFormulas();
        private static BELLATORModeCodes _modeCodes = new BELLATORModeCodes();
        private static BELLATORSearchCriterias _searchCriterias = new BELLATORSearchCriterias();
        private static BELLATORMultiAttributeTrendInfos _multiTrendInfos = new BELLATORMultiAttributeTrendInfos();
        private static BELLATORWeightedFacterMappings _weightedFacterMappings = new BELLATORWeightedFacterMappings();
        private static BELLATORFormulaOverrides _formulaOverrides = new BELLATORFormulaOverrides();
        private static BELLATORHistDatas _histDatas = new BELLATORHistDatas();

        private static BELLATORAggregates _bellatorAggregates = new BELLATORAggregates();
        private static BELLATORAggregateProperties _bellatorAggregateProperties = new BELLATORAggregateProperties();
        private static BELLATORAggregateEquipments _bellatorAggregateEquipments = new BELLATORAggregateEquipments();
        private static BELLATORAggregatePropertyValues _bellatorAggregatePropertyValues = new BELLATORAggregatePropertyValues();
        private static BELLATORAggregateGroupedProperties _bellatorAggregateGroupedProperties = new BELLATORAggregateGroupedProperties();
        private static BELLATORAggregateGroupedPropertyValues _bellatorAggregateGroupedPropertyValues = new BELLATORAggregateGroupedPropertyValues();
        private static BELLATOROverrides _overrides = new BELLATOROverrides();
        private static BELLATORMeasurementSystems _measurmentSystem = new BELLATORMeasurementSystems();

        private static BELLATORGroupOverrides _groupOverrides = new BELLATORGroupOverrides() ; 
        private static BELLATORAggregateOverrides _aggregateOverrides = new BELLATORAggregateOverrides() ; 
        private static BELLATORAggGroupOverrides _aggGroupOverrides = new BELLATORAggGroupOverrides ();
        private static BELLATORLookUpQualifiers _lkupQualifiers = new BELLATORLookUpQualifiers() ; 
        private static BELLATORHistPropCompPropMappings _histPropMaps = new BELLATORHistPropCompPropMappings();
        private static BELLATORHistDataUserAndTimes _histDataUserAndTimes = new BELLATORHistDataUserAndTimes() ; 
        private static BELLATORRecordingValuesConnections _recConnections = new BELLATORRecordingValuesConnections() ; 
        private static BELLATOROverrideHistMappings _overrideHistPropMaps = new BELLATOROverrideHistMappings();

        /// <summary>
        /// Keys are the declared Type objects of ChildModel's public properties. Each type is added
        /// only once and the dictionary is never cleared, so after a second load the value first
        /// stored for a type stays.
        /// </summary>
        private static Dictionary<object, object> _referencedObject = new Dictionary<object, object>();//Holds the referenced objects by their type.

        private static MasterPropertyDictionary _masterPropDictionaryObj = new MasterPropertyDictionary();
        private static BELLATORLookUpProperties _bellatorLookUpProperties = new BELLATORLookUpProperties() ; 
        private static BELLATORRecordedProperies _bellaTorRecordedProperies = new BELLATORRecordedProperies() ; 
        private static BELLATORTrendedProperties _bellatorTrendedProperties = new BELLATORTrendedProperties() ; 
        private static BELLATORUserSpecificRecordedProperties _bellatorUserSpecificRecordedProperties = new BELLATORUserSpecificRecordedProperties() ; 
        private static BELLATORProjectConfiguration _bellatorProjConfig = new BELLATORProjectConfiguration() ; 

        private static BELLATORCompositeViews _bellatorCompositeViews = new BELLATORCompositeViews() ;
        private static BELLATORExcelViews _bellatorExcelViews = new BELLATORExcelViews() ; 
        private static BELLATORCharts _bellatorExcelCharts = new BELLATORCharts() ; 
        private static BELLATORSavedCases _bellatorSavedCases = new BELLATORSavedCases () ; 
        private static BELLATORTagImportances _bellatorTagImportances = new BELLATORTagImportances() ; 
        private static BELLATORHistTagSourceInfos _bellatorHistTagSourceInfos = new BELLATORHistTagSourceInfos() ; 

        private static BELLATORActions _bellatorActions = new BELLATORActions() ; 
        private static BELLATORStatuss _bellatorStatuss = new BELLATORStatuss () ; 
        private static BELLATORConditions _bellatorConditions = new BELLATORConditions () ; 

        private static BELLATORSearchGroupLevels _bellatorSearchGroupLevels = new BELLATORSearchGroupLevels() ; 
        private static BELLATORViewSharings _bellatorViewSharings = new BELLATORViewSharings() ; 
        private static BELLATORUserRoleMappings _bellatorUserRoleMappings = new BELLATORUserRoleMappings() ; 
        private static BELLATORUnifiedViewSearchCrtiterias _unifiedViewSearchCriterias = new BELLATORUnifiedViewSearchCrtiterias();

        private static BELLATORHistTagUserPermissions _bellatorHistTagWritePermissions = new BELLATORHistTagUserPermissions();

        private static BELLATORUserHistDatas _bellatorUserHistDatas = new BELLATORUserHistDatas();

        private static BELLATORCompPropHistPropMappings _bellatorCompPropHistPropMappings = new BELLATORCompPropHistPropMappings();

        private static BELLATORIndicesXRefs _indicesXrefs = new BELLATORIndicesXRefs();

        private static BELLATORIndicesUsages _indicesUsages = new BELLATORIndicesUsages();

        /// <summary>
        /// Null until internalInitialize finishes without an exception. It is set only after every
        /// collection has loaded and been linked, so a failed load leaves the previous value in
        /// place.
        /// </summary>
        private static DBManager _databaseManagerObj = null ; 
        /// <summary>
        /// Copied from the access-control model's user role ID when loading starts. A role of "1"
        /// makes every non-output site component property value editable; for any other role,
        /// editing depends on the master property's Overridable flag.
        /// </summary>
        private static string _currentRoleID; 

        private static BELLATORDetailsForWebApps _detailsForWebApp = new BELLATORDetailsForWebApps();
        private static BELLATORWebPublisherUsers _webPublishUsers = new BELLATORWebPublisherUsers();
        private static BELLATORTuningOverrides _tuningOverrides = new BELLATORTuningOverrides();
        private static BELLATORScenarioOverridesTimeDetails _scenarioTimeDetails = new BELLATORScenarioOverridesTimeDetails();
        private static BELLATORScenarioOverrides _scenarioOverrides = new BELLATORScenarioOverrides();
        /// <summary>
        /// Holds only the current user's entries. internalInitialize loads every row into a
        /// temporary collection and appends those whose UID equals the logged-in user ID.
        /// </summary>
        private static BELLATORUserSpecificRecordedProperties _userSpecificRecordedAttributes = new BELLATORUserSpecificRecordedProperties();
        /// <summary>
        /// Filled the same way as _userSpecificRecordedAttributes: only rows whose UID equals the
        /// logged-in user's ID are appended.
        /// </summary>
        private static BELLATORUserSpecificTrendedProperties _userSpecificTrendedAttributes = new BELLATORUserSpecificTrendedProperties();

        private static BELLATORAccessControlUIEntities _accessControlUIEntities = new BELLATORAccessControlUIEntities();
        private static LRRUIEntities _uiEntities = new LRRUIEntities();

        public static BELLATORWebPublisherUsers WebPublishUsers
        {
            get { return _webPublishUsers; }
        }
        public static BELLATORDetailsForWebApps DetailsForWebApp
        {
            get { return _detailsForWebApp; }
        }
        public static BELLATORTuningOverrides TuningOverrides
        {
            get { return _tuningOverrides; }
        }
        public static BELLATORScenarioOverridesTimeDetails ScenarioOverrideTimeDetails
        {
            get { return _scenarioTimeDetails; }
        }
        public static BELLATORScenarioOverrides ScenarioOverrides
        {
            get { return _scenarioOverrides; }
        }

        public static BELLATORUserSpecificRecordedProperties UserSpecificRecordedProperties
        {
            get { return _userSpecificRecordedAttributes; }
        } 

        public static BELLATORAccessControlUIEntities AccessControlUIEntities
        {
            get { return _accessControlUIEntities; }
        }
        public static LRRUIEntities UIEntities
        {
            get { return _uiEntities; }
        }
        public static BELLATORUserSpecificTrendedProperties UserSpecificTrendedProperties
        {
            get { return _userSpecificTrendedAttributes; }
        }
        #endregion

        #region Properties

        /// <summary>
        /// This property is used to obtain the Reference to BELLATORMasterComponents Object which will be used all over the application
        /// </summary>
        public static BELLATORMasterComponents Model
		{
			// Reads the field on every call, so callers get the collection published by the latest
			// completed load step rather than the empty one created at startup.
			get{return _model;}
		}

        /// <summary>
        /// This property is used to obtain the Reference to BELLATORChildModel Object which will be used all over the application 
        /// and it has domain defined information for this project.
        /// </summary>
        public static BELLATORChildModel ChildModel
		{
			get{return _childModel;}
		}
        public static BELLATORModes Modes
        {
            get { return _modes; }
        }
        public static BELLATORRollUpTypes RollUpTypes
        {
            get { return _rollUpTypes; }
        }
        public static BELLATOREffectivePrices EffectivePrices
        {
            get { return _effectivePrices; }
        }
        public static BELLATORRollUPValues RollUpValues
        {
            get { return _rollUpValues; }
        }
        public static BELLATORSavedViews SavedViews
        {
            get { return _savedViews; }
        }

        /// <summary>
        /// This property is used to obtain the Reference to BELLATORSiteComponentPropertyValues Object which will be used all over the application
        /// </summary>
        public static BELLATORSiteComponentPropertyValues PropertyValuesObj
        {
            get { return _siteComponentPropValues; }
        }

        /// <summary>
        /// This property is used to obtain the Reference to BELLATORSitComponents Object all over the application
        /// </summary>
        public static BELLATORSiteComponents SiteComponentsObj
        {
            get { return _siteComponents; }
        }

        /// <summary>
        /// This property is used to obtain the Reference to BELLATORWeighted Facter Mappings Object all over the application
        /// </summary>
        public static BELLATORWeightedFacterMappings WeightedFacterMappings
        {
            get { return _weightedFacterMappings; }
        }

        /// <summary>
        /// This property is used to obtain the Reference to BELLATORSiteComponentProperties Object which will be used all over the application
        /// </summary>
        public static BELLATORSiteComponentProperties SiteComponentPropertiesObj
        {
            get { return _siteComponentProperties; }
        }

        public static BELLATORSiteComponentGroupProperties SiteComponentGroupPropertiesObj
        {
            get { return _siteComponentGroupProperties; }
        }

        public static BELLATORSiteGroupPropertyQualifierValues SiteGroupPropertyQualifierValuesObj
        {
            get { return _siteGroupPropertyQualifierValues; }
        }

        public static BELLATORMasterProperties MasterComponentPropertiesObj
        {
            get { return _masterComponentProperties; }
        }

        public static BELLATORGroupProperties MasterGroupPropertiesObj
        {
            get { return _masterGroupProperties; }
        }
        /// <summary>
        /// This property is used to obtain the Reference to BELLATORFormula Object which will be used all	over the application
        /// </summary>
        public static BELLATORFormulas FormulasObj
        {
            get { return _formulas; }
        }
        public static BELLATORFormulaParams FormulaParamsObj
        {
            get { return _formulaParams; }
        }
        public static LRRPESteamFormulas PESteamFormulaObj
        {
            get { return _peSteamFormulas; }
        }
        /// <summary>
        /// This property is used to obtain the Reference to BELLATORConditional objectwhich will be used all over the application
        /// </summary>
        public static BELLATORConditionalFormats ConditionalFormatObj
        {
            get { return _conditionaFormats; }
        }
        /// <summary>
        /// This property is used to obtain the Reference to BELLATORFormula Overriders ^Object which will be used all over the application
        /// </summary>
        public static BELLATORFormulaOverrides FormulaOverridesObj
        {
            get { return _formulaOverrides; }
        }
        public static BELLATORModes ProjectModes
        {
            get { return _projectModes; }
        }

        public static BELLATORQualifiers Qualifiers
        {
            get { return _qualifiers; }
        }
        public static BELLATORModeCodes ModeCodes
        {
            get { return _modeCodes; }
        }

        public static BELLATORHistDatas HistDatas
        {
            get { return _histDatas; }
        }
        public static BELLATORSearchCriterias SearchCriterias
        {
            get { return _searchCriterias; }
        }
        /// <summary>
        /// This property is used to obtain the Reference to BELLATORAggregateGroupedProperties Object which will be used all over the application
        /// </summary>
        public static BELLATORAggregateGroupedProperties AggregateGroupedPropertiesObj
        {
            get { return _bellatorAggregateGroupedProperties; }
        }
        /// <summary>
        /// This property is used to obtain the Reference to BELLATORAggregateGroupedPropertyValues Object which will be used all over the application
        /// </summary>
        public static BELLATORAggregateGroupedPropertyValues AggregateGroupedPropertyValuesObj
        {
            get { return _bellatorAggregateGroupedPropertyValues; }
        }
        /// <summary>
        /// This property is used to obtain the Reference to BELLATORAggregatePropertyValues Object which will be used all over the application
        /// </summary>
        public static BELLATORAggregatePropertyValues AggregatePropertyValuesObj
        {
            get { return _bellatorAggregatePropertyValues; }
        }
        /// <summary>
        /// This property is used to obtain the Reference to BELLATORAggregates Object which will be used all over the application
        /// </summary>
        public static BELLATORAggregates AggregatesObj
        {
            get { return _bellatorAggregates; }
        }
        /// <summary>
        /// This property is used to obtain the Reference to BELLATORAggregateProperties Object which will be used all over the application
        /// </summary>
        public static BELLATORAggregateProperties AggregatePropertiesObj
        {
            get { return _bellatorAggregateProperties; }
        }
        /// <summary>
        /// This property is used to obtain the Reference to BELLATORAggregateEquipments Object which will be used all over the application
        /// </summary>
        public static BELLATORAggregateEquipments AggregateEquipmentsObj
        {
            get { return _bellatorAggregateEquipments; }
        }

        /// <summary>
        /// This property is used to obtain the Reference to BELLATORLookUpQualifiers Object which will be used all over the application
        /// </summary>
        public static BELLATORLookUpQualifiers LookUpQualifiers
        {
            get { return _lkupQualifiers; }
        }
 
        /// <summary>
        /// This property is used to obtain the Reference to BELLATORLookUpProperties Object which will be used all over the application
        /// </summary>
        public static BELLATORLookUpProperties LookUpProperties
        {
            get { return _bellatorLookUpProperties; }
        }
 
        /// <summary>
        /// This property is used to obtain the Reference to BELLATORHistPropCompPropMappings Object which will be used all over the application
        /// </summary>
        public static BELLATORHistPropCompPropMappings HistPropMaps
        {
            get { return _histPropMaps; }
        }

        /// <summary>
        /// This property is used to obtain the Reference to BELLATORHistDataUserAndTimess Object which will be used all over the application
        /// </summary>
        public static BELLATORHistDataUserAndTimes HistDataUserAndTimes
        {
            get { return _histDataUserAndTimes; }
        }

        /// <summary>
        /// This property is used to obtain the Reference to BELLATORRecordingValuesConnectionss Object which will be used all over the application
        /// </summary>
        public static BELLATORRecordingValuesConnections RecordingValueConnections
        {
            get { return _recConnections; }
        }

        /// <summary>
        /// This property is used to obtain the Reference to BELLATOROverrideHistMappings Object which will be used all over the application
        /// </summary>
        public static BELLATOROverrideHistMappings OverrideHistPropMaps
        {
            get { return _overrideHistPropMaps; }
        }
 
        /// <summary>
        /// Property which exposes a reference to DB Manager Object.
        /// </summary>
        public static DBManager DatabaseManagerObj
        {
            // Null until a load has succeeded, so callers that need the database through the model
            // must check for null before a successful Initialize.
            get { return _databaseManagerObj; }
        }
 
        public static MasterPropertyDictionary MasterPropertyDictionaryObj
        {
            get { return _masterPropDictionaryObj; }
        }
 
        public static BELLATORMeasurementSystems MeasurementSystems
        {
            get { return _measurmentSystem; }
        }

        /// <summary>
        /// internalInitialize sets this from the access-control model before any collection loads.
        /// A later change through the setter does not recompute the IsEditable flags computed
        /// during the load.
        /// </summary>
        public static string CurrentRoleID
        {
            get { return _currentRoleID; }
            set { _currentRoleID = value; }
        }
 
        public static BELLATORRecordedProperies RecordedProperties
        {
            get { return _bellaTorRecordedProperies; }
        }
 
        public static BELLATORTrendedProperties TrendedProperties
        {
            get { return _bellatorTrendedProperties; }
        }

        public static BELLATORSearchGroupLevels SearchGroupLevels
        {
            get { return _bellatorSearchGroupLevels; }
        }
 
        public static BELLATORViewSharings ViewSharings
        {
            get { return _bellatorViewSharings; }
        }
 
        public static BELLATORUserRoleMappings UserRoleMappings
        {
            get { return _bellatorUserRoleMappings; }
        }
 
        public static BELLATORIndicesXRefs IndicesXRefs
        {
            get { return _indicesXrefs; }
        }
 
        public static BELLATORIndicesUsages IndicesUsages
        {
            get { return _indicesUsages; }
        }
 
        public static BELLATORHistTagUserPermissions HistTagWritePermissions
        {
            get { return _bellatorHistTagWritePermissions; }
        }

        public static BELLATORUserHistDatas UserHistDatas
        {
            get { return _bellatorUserHistDatas; }
        }
 
        public static BELLATORCompPropHistPropMappings CompPropHistPropMappings
        {
            get { return _bellatorCompPropHistPropMappings; }
        }

        /// <summary>
        /// The setter stores the value without any other effect; nothing in this class reads it
        /// back except through this getter.
        /// </summary>
        public static bool RebuildWaterModel
        {
            get 
            {
                return _rebuildWaterModel;
            }
            set
            {
                _rebuildWaterModel = value ; 
            }
        }

        /// <summary>
        /// Returns the dictionary itself, so callers see the contents rebuilt by the latest load
        /// and can change them.
        /// </summary>
        public static Dictionary<string, List<string>> HtRebuildWaterModelPropIds
        {
            get { return _htRebuildWaterModelPropIds; }
        }

        public Dictionary<string, List<BELLATORSiteComponentGroupProperty>> SiteComponentGroupPropertiesWithFormulas
        {
            get { return _siteCompGrpPropWithFormulas; }
            set { _siteCompGrpPropWithFormulas = value; }
        }
        /// <summary>
        /// The setter replaces the dictionary that PrepareObjectCollectionWithFormulas adds to, so
        /// entries collected before the replacement are no longer reachable through this property.
        /// </summary>
        public static Dictionary<string, List<BELLATORSiteComponentProperty>> SiteCompPropsWithFormulas
        {
            get { return _siteCompPropsWithFormulas; }
            set { _siteCompPropsWithFormulas = value; }
        }

        /// <summary>
        /// Null until a historian formula is found. If a caller assigns a list first,
        /// PrepareObjectCollectionWithFormulas appends to that list instead of creating a new one.
        /// </summary>
        public static List<BELLATORHistData> HistDataWithFormulas
        {
            get { return _histDataWithFormulas; }
            set { _histDataWithFormulas = value; }
        }
        #endregion

        #region Public Methods
		/// <summary>
		/// This function intializese all collections required for this project.
		/// </summary>
		/// <param name="dbManager"></param>
		/// <returns></returns>
		public static bool Initialize(DBManager dbManager)
		{
            // The whole load runs on a thread-pool thread through the delegate's asynchronous
            // invocation, while this method stays on the calling thread.
            ModelInitializeDel objNV = internalInitialize;
            // This variable is passed to internalInitialize by value, so that method's assignments
            // to returnStatus never reach it. Only the result of EndInvoke counts.
            bool bRetVal = false;
            IAsyncResult r = objNV.BeginInvoke(dbManager, bRetVal, null, null);
            // Polls instead of blocking. Each pass pumps pending Windows Forms messages so the
            // calling UI thread keeps repainting, then sleeps one second, which means completion
            // can be noticed up to about a second late.
            while (!(r.IsCompleted))
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(1000);
            }
            // EndInvoke returns internalInitialize's result. That method catches every exception
            // itself and returns false, so a failed load shows up here as false rather than as an
            // exception.
            bRetVal = objNV.EndInvoke(r);
            return bRetVal;
		}

        /// <summary>
        /// Loads all model collections from the database and links them together.
        /// </summary>
        /// <param name="dbManager"></param>
        /// <param name="returnStatus"></param>
        /// <returns></returns>
		public static bool internalInitialize(DBManager dbManager,bool returnStatus)
        {
            // Any exception not handled by one of the per-item handlers below abandons the
            // remaining steps and returns false. Collections keep whatever partly loaded state
            // they had reached.
            try
            {
                // Runs first. The method clears the dictionary before adding to it, so repeated
                // loads do not fail on duplicate keys.
                PopulateRebuildWaterModelPropIds();

                // Scratch values that the linking loops below reuse to pass IDs to UpdateFormula.
                string sUID = "",
                    sModeID = "",
                    sMasterPropertyID = "";

                string sLkupPropID = "", sLkupQualID = "";

                // Must run before the editability pass near the end, which compares CurrentRoleID
                // with "1".
                CurrentRoleID = dbManager.AccessControlModel.UserRoleID ; 

                dbManager.PopulateCollection(_detailsForWebApp , false);
                dbManager.PopulateCollection(_webPublishUsers, false);
                dbManager.PopulateCollection(_tuningOverrides, false);
                dbManager.PopulateCollection(_scenarioTimeDetails, false);
                dbManager.PopulateCollection(_scenarioOverrides, false);
                // Rows are read into a temporary collection so that only the current user's rows
                // reach the static collection. The static collection is appended to, not cleared.
                BELLATORUserSpecificRecordedProperties bellatorUserSpecificRecordedProps = new BELLATORUserSpecificRecordedProperties(); 
                dbManager.PopulateCollection(bellatorUserSpecificRecordedProps, "", false, false);
                foreach (BELLATORUserSpecificRecordedProperty bellatorUserSpecRecordedProp in bellatorUserSpecificRecordedProps)
                {
                    if (bellatorUserSpecRecordedProp.UID == dbManager.AccessControlModel.UserID)
                    {
                        _userSpecificRecordedAttributes.Add(bellatorUserSpecRecordedProp);
                    }
                }
                BELLATORUserSpecificTrendedProperties bellatorUserSpecificTrendedPro = new BELLATORUserSpecificTrendedProperties(); 
                dbManager.PopulateCollection(bellatorUserSpecificTrendedPro, "", false, false);
                foreach (BELLATORUserSpecificTrendedProperty bellatorUserSpecTrendedProp in bellatorUserSpecificTrendedPro)
                {
                    if (bellatorUserSpecTrendedProp.UID == dbManager.AccessControlModel.UserID)
                    {
                        _userSpecificTrendedAttributes.Add(bellatorUserSpecTrendedProp);
                    }
                }
                dbManager.PopulateCollection(_uiEntities, false);
                dbManager.PopulateCollection(_accessControlUIEntities, false);
                // Formulas must load before the parameter attachment, the historian records, and
                // every UpdateFormula call below, because all of them look formulas up by ID or
                // filter them.
                dbManager.PopulateCollection(_formulas, false);
                dbManager.PopulateCollection(_peSteamFormulas, false);

                dbManager.PopulateCollection(_conditionaFormats, false);

                dbManager.PopulateCollection(_formulaOverrides);
                dbManager.PopulateCollection(_weightedFacterMappings);
                dbManager.PopulateCollection(_measurmentSystem);
                // Fills the project-configuration object that is later handed to
                // ChildModel.BELLATORProjConfigObj.
                dbManager.PopulateObject(_bellatorProjConfig, typeof(BELLATORProjectConfiguration), null);
                // The measurement-system definitions and the project configuration rows are read
                // into locals; here they are used only to resolve historian UOMs.
                BELLATORMeasurementSystemDefinitions objMSDef = new BELLATORMeasurementSystemDefinitions();
                dbManager.PopulateCollection(objMSDef, false);
                BELLATORProjectConfigurations objProjConfs = new BELLATORProjectConfigurations(); 
                dbManager.PopulateCollection(objProjConfs, false);
                // Takes the first configuration row. An empty table throws at this point, and the
                // outer catch makes the whole load return false.
                BELLATORProjectConfiguration objProjConf = objProjConfs[0];

                // Parameters are loaded once, then split by the collection's two indexes into
                // those owned by formulas and those owned by formula overrides. Each parameter is
                // appended to its owner's Params; an owner with no index entry keeps its existing
                // Params.
                BELLATORFormulaParams formulaParamsTemp = new BELLATORFormulaParams();
                dbManager.PopulateCollection(formulaParamsTemp, "", false);
                LRRPESteamFormulaParams peSteamFormulaParamsTemp = new LRRPESteamFormulaParams();
                dbManager.PopulateCollection(peSteamFormulaParamsTemp, "", false);
                foreach (BELLATORFormula formula in _formulas)
                {
                    if (formulaParamsTemp.FormulaParamsByFormula.ContainsKey(formula.ID))
                    {
                        List<BELLATORFormulaParam> formulaParams = formulaParamsTemp.FormulaParamsByFormula[formula.ID];
                        foreach (BELLATORFormulaParam fParam in formulaParams)
                        {
                            formula.Params.Add(fParam);
                        }
                    }
                }
                foreach (BELLATORFormulaOverride formula in _formulaOverrides)
                {
                    if (formulaParamsTemp.FormulaParamsByOverrideFormula.ContainsKey(formula.ID))
                    {
                        List<BELLATORFormulaParam> formulaParams = formulaParamsTemp.FormulaParamsByOverrideFormula[formula.ID];
                        foreach (BELLATORFormulaParam fParam in formulaParams)
                        {
                            formula.Params.Add(fParam);
                        }
                    }
                }
                // Each PE steam parameter is attached to the formula whose ID equals its
                // FormulaID, and a null FormulaID is looked up as an empty string. Any exception
                // from the lookup or the add, for instance when no formula comes back, is
                // swallowed without logging, so that parameter is simply not attached.
                foreach (LRRPESteamFormulaParam sfParam in peSteamFormulaParamsTemp)
                {
                    try
                    {
                        string sPeSteamFormulaID = sfParam.FormulaID == null ? "" : sfParam.FormulaID.ToString(SymConverter.Culture) ; 

                        LRRPESteamFormula formula = _peSteamFormulas.GetFormulaObjFromID(sPeSteamFormulaID);
                        formula.Params.Add(sfParam);
                    }
                    catch (Exception eX)
                    {

                    }
                }


                
                // Historian records are built in a local collection and swapped into _histDatas
                // only after each one has its model UOM and formula links.
                BELLATORHistDatas historicalData = new BELLATORHistDatas();//historical data.                
                dbManager.PopulateCollection(historicalData);
                foreach (BELLATORHistData hisatoricalObj in historicalData)
                {
                    // The model UOM comes from the project configuration's measurement system and
                    // the record's UOM type, using the definitions loaded above.
                    hisatoricalObj.ModelUOM = objMSDef.GetLocaleUOM(objProjConf.MeasurementSystemCEID,
                        hisatoricalObj.UOMTypeID);
                    

                    // The three formula IDs are resolved independently. An empty ID, or one that
                    // resolves to nothing, leaves the corresponding formula object as it was.
                    if (hisatoricalObj.FormulaID != null && hisatoricalObj.FormulaID != string.Empty)
                    {
                        BELLATORFormula fObj = FormulasObj.GetFormulaObjFromID(hisatoricalObj.FormulaID);
                        if (fObj != null)
                        {
                            hisatoricalObj.FormulaObj = fObj;
                        }
                    }
                    if (hisatoricalObj.ConversionFormulaID != null && hisatoricalObj.ConversionFormulaID != string.Empty)
                    {
                        BELLATORFormula fObj = FormulasObj.GetFormulaObjFromID(hisatoricalObj.ConversionFormulaID);
                        if (fObj != null)
                        {
                            hisatoricalObj.ConversionFormulaObj = fObj;
                        }
                    }
                    if (hisatoricalObj.CustomFormulaID != null && hisatoricalObj.CustomFormulaID != string.Empty)
                    {
                        BELLATORFormula fObj = FormulasObj.GetFormulaObjFromID(hisatoricalObj.CustomFormulaID);
                        if (fObj != null)
                        {
                            hisatoricalObj.CustomFormulaObj = fObj;
                        }
                    }
                }
                historicalData.RefreshCollection();
                _histDatas = historicalData;


                dbManager.PopulateCollection(_modes, false);
                dbManager.PopulateCollection(_rollUpTypes);
                dbManager.PopulateCollection(_rollUpValues);
                dbManager.PopulateCollection(_lkupQualifiers);
                dbManager.PopulateCollection(_histPropMaps);
                dbManager.PopulateCollection(_overrideHistPropMaps);
                dbManager.PopulateCollection(_histDataUserAndTimes);
                dbManager.PopulateCollection(_recConnections);
                // ChildModel receives the mapping collection as soon as it is populated. Later
                // steps such as SetOverrideMapping and the two UpdateHistMapping methods change
                // these same mapping objects in place, so ChildModel sees those changes.
                _childModel.HistPropCompPropMappings = _histPropMaps;
                dbManager.PopulateCollection(_uoms);//base tables
                dbManager.PopulateCollection(_formulaPriorities);
                dbManager.PopulateCollection(_uomTypeXRefs);
                dbManager.PopulateCollection(_formulaParams);
                dbManager.PopulateCollection(_uomTypes);
                _childModel.UomTypes = _uomTypes;
                dbManager.PopulateCollection(_childModel.DataTypes);

                dbManager.PopulateCollection(_evvs);
                _childModel.EVVs = _evvs;
                _childModel.AddValuesToEVVDictionary();
                // Master components are loaded into a local and published to _model only after
                // site components have been attached to them further down.
                BELLATORMasterComponents childModelMasterComponents = new BELLATORMasterComponents(); 
                dbManager.PopulateCollection(childModelMasterComponents, "", false);
                BELLATORMasterProperties masterCompProps = new BELLATORMasterProperties();
                dbManager.PopulateCollection(masterCompProps, "", false);
                // Published straight away because the group-property, value-creation and
                // editability steps below look master properties up through this field.
                _masterComponentProperties = masterCompProps; 
                dbManager.PopulateCollection(_effectivePrices);
                // Site components are published at once and sorted ascending by InternalSortIndex.
                // The local siteComps is still used below to attach properties to each component.
                BELLATORSiteComponents siteComps = new BELLATORSiteComponents();
                dbManager.PopulateCollection(siteComps, "", false);
                _siteComponents = siteComps;
                _siteComponents.SortColumn = "InternalSortIndex";
                _siteComponents.SortingOrder = SortOrder.Ascending;
                _siteComponents.Sort();
                BELLATORSiteComponentProperties siteCompProps = new BELLATORSiteComponentProperties();
                dbManager.PopulateCollection(siteCompProps, "", false);
                _siteComponentProperties = siteCompProps;
                // A fresh instance is created and populated in place, so the field and the
                // collection iterated later are the same object.
                _siteComponentPropValues = new BELLATORSiteComponentPropertyValues();
                dbManager.PopulateCollection(_siteComponentPropValues, "", false);

                BELLATORSearchCriterias objSearchCritera = new BELLATORSearchCriterias();
                dbManager.PopulateCollection(objSearchCritera, "", false, true);
                BELLATORMultiAttributeTrendInfos objMultiTrendInfos = new BELLATORMultiAttributeTrendInfos();
                dbManager.PopulateCollection(objMultiTrendInfos, "", false, true);

                BELLATORGroupProperties masterGroupProps = new BELLATORGroupProperties();
                dbManager.PopulateCollection(masterGroupProps, "", false);
                _masterGroupProperties = masterGroupProps;
                BELLATORSiteComponentGroupProperties siteCompGroupProps = new BELLATORSiteComponentGroupProperties();
                dbManager.PopulateCollection(siteCompGroupProps, "", false);
                _siteComponentGroupProperties = siteCompGroupProps;
                BELLATORSiteGroupPropertyQualifierValues siteGrpPropsQualifierVals = new BELLATORSiteGroupPropertyQualifierValues();
                dbManager.PopulateCollection(siteGrpPropsQualifierVals, "", false);
                _siteGroupPropertyQualifierValues = siteGrpPropsQualifierVals;

                // The aggregate collections follow the same pattern. Each is populated into a
                // local, the local is published to its field, and the local is kept for the
                // linking loops. Values and grouped values are populated straight into new field
                // instances.
                BELLATORAggregates bellatorAggregates = new BELLATORAggregates();
                dbManager.PopulateCollection(bellatorAggregates, "", false);
                _bellatorAggregates = bellatorAggregates;

                BELLATORAggregateProperties bellatorAggregateProps = new BELLATORAggregateProperties();
                dbManager.PopulateCollection(bellatorAggregateProps, "", false);
                _bellatorAggregateProperties = bellatorAggregateProps;

                BELLATORAggregateEquipments bellatorAggregateEquip = new BELLATORAggregateEquipments();
                dbManager.PopulateCollection(bellatorAggregateEquip, "", false);
                _bellatorAggregateEquipments = bellatorAggregateEquip;

                _bellatorAggregatePropertyValues = new BELLATORAggregatePropertyValues();
                dbManager.PopulateCollection(_bellatorAggregatePropertyValues, "", false);

                BELLATORAggregateGroupedProperties bellatorAggGrpProps = new BELLATORAggregateGroupedProperties();
                dbManager.PopulateCollection(bellatorAggGrpProps, "", false);
                _bellatorAggregateGroupedProperties = bellatorAggGrpProps;

                _bellatorAggregateGroupedPropertyValues = new BELLATORAggregateGroupedPropertyValues();
                dbManager.PopulateCollection(_bellatorAggregateGroupedPropertyValues, "", false);

                dbManager.PopulateCollection(_savedViews, "", false, true);
                dbManager.PopulateCollection(_levels);
                dbManager.PopulateCollection(_onlineAdaptorConnections);
                dbManager.PopulateCollection(_connectionTypes);
                dbManager.PopulateCollection(_qualifiers);

                dbManager.PopulateCollection(_searchCriterias, "", false, true);
                dbManager.PopulateCollection(_multiTrendInfos, "", false, true);
                dbManager.PopulateCollection(_bellatorSearchGroupLevels, "", false, true);
                dbManager.PopulateCollection(_bellatorViewSharings, "", false, true);
                dbManager.PopulateCollection(_bellatorUserRoleMappings);
                dbManager.PopulateCollection(_bellatorHistTagWritePermissions);
                dbManager.PopulateCollection(_bellatorUserHistDatas);
                dbManager.PopulateCollection(_bellatorCompPropHistPropMappings);
                dbManager.PopulateCollection(_overrides);
                dbManager.PopulateCollection(_groupOverrides);
                dbManager.PopulateCollection(_aggregateOverrides);
                dbManager.PopulateCollection(_aggGroupOverrides);
                dbManager.PopulateCollection(_bellatorLookUpProperties);
                dbManager.PopulateCollection(_bellatorCompositeViews, "", false, true);
                dbManager.PopulateCollection(_bellatorExcelViews, "", false, true);
                dbManager.PopulateCollection(_bellatorExcelCharts, "", false, true);
                dbManager.PopulateCollection(_bellatorSavedCases);
                dbManager.PopulateCollection(_bellatorTagImportances);
                dbManager.PopulateCollection(_bellatorHistTagSourceInfos);
                dbManager.PopulateCollection(_bellatorActions);
                dbManager.PopulateCollection(_bellatorStatuss);
                dbManager.PopulateCollection(_bellatorConditions);

                dbManager.PopulateCollection(_unifiedViewSearchCriterias, "", false, true);

                // Unit conversion factors are published to ChildModel here. Their conversion
                // formula objects are linked near the end of the load.
                LRRUCFs UCFs = new LRRUCFs();
                dbManager.PopulateCollection(UCFs);
                _ucfs = UCFs;
                _childModel.UCFs = _ucfs;
                dbManager.PopulateCollection(_constants);
                dbManager.PopulateCollection(_constantHistMapping);
                dbManager.PopulateCollection(_modeCodes);
                // From here on, ChildModel receives references to the loaded collections, so later
                // in-place changes to those collections are visible through ChildModel without a
                // second assignment.
                _childModel.Qualifiers = _qualifiers;
                _childModel.Levels = _levels;
                _childModel.OnlineAdaptorConnections = _onlineAdaptorConnections;
                _childModel.ConnectionTypes = _connectionTypes;
                _childModel.ConstantsDefined = _constants;
                _childModel.ConstantMappings = _constantHistMapping;
                _childModel.Overrides = _overrides;
                _childModel.GroupOverrides = _groupOverrides;
                _childModel.AggregateOverrides = _aggregateOverrides;
                _childModel.GroupAggOverrides = _aggGroupOverrides;
                _childModel.LookUpQualifiers = _lkupQualifiers;
                _childModel.LookUpProperties = _bellatorLookUpProperties;
                _childModel.SearchCriterias = _searchCriterias;
                _childModel.MultiTrendInfosObj = _multiTrendInfos;
                _childModel.SearchGroupLevels = _bellatorSearchGroupLevels;
                _childModel.ViewSharings = _bellatorViewSharings;
                _childModel.UserRoleMappings = _bellatorUserRoleMappings;
                // _bellatorProjConfig was filled by PopulateObject earlier.
                // SetModelUOMForQualifiers and the qualifier-value creators read its
                // MeasurementSystemCEID through ChildModel.
                _childModel.BELLATORProjConfigObj = _bellatorProjConfig;
                _childModel.CompositeViews = _bellatorCompositeViews;
                _childModel.ExcelViews = _bellatorExcelViews;
                _childModel.ExcelCharts = _bellatorExcelCharts;
                _childModel.SavedCases = _bellatorSavedCases;
                _childModel.UnifiedViewSearchCrtiterias = _unifiedViewSearchCriterias;
                _childModel.TagImportances = _bellatorTagImportances;
                _childModel.TagSourceInfos = _bellatorHistTagSourceInfos;
                _childModel.Actions = _bellatorActions;
                _childModel.Statuss = _bellatorStatuss;
                _childModel.Conditions = _bellatorConditions;

                // These lookup collections are populated directly inside ChildModel instead of
                // through fields of this class.
                dbManager.PopulateCollection(_childModel.ModeTypes);
                dbManager.PopulateCollection(_childModel.DataConfidenceLevels);
                dbManager.PopulateCollection(_childModel.ComponentTypes);
                dbManager.PopulateCollection(_childModel.GenericFormulas);
                dbManager.PopulateCollection(_childModel.PropertyDirections);
                dbManager.PopulateCollection(_childModel.PropertyTypes);
                // get model - master properties 
                _childModel.MasterComponents = Model;
                dbManager.PopulateCollection(_childModel.PropertyDerivationTypes);
                // Hands over the _projectModes instance before GetProjectModes fills it. This
                // works because GetProjectModes refills the same object rather than replacing it.
                _childModel.Modes = ProjectModes;
                dbManager.PopulateCollection(_childModel.InputTypes);
                dbManager.PopulateCollection(_childModel.Materials);

                _childModel.SiteComponents = SiteComponentsObj;
                _childModel.SiteComponentProperties = SiteComponentPropertiesObj;
                dbManager.PopulateCollection(_childModel.MeasSysDef);
                dbManager.PopulateCollection(_childModel.DefinedModes);
                dbManager.PopulateCollection(_indicesXrefs);
                dbManager.PopulateCollection(_indicesUsages);
                // Project modes must be ready before any value is generated below, because the
                // per-mode creators loop over ProjectModes and _projectModes.
                _projectModes = GetProjectModes();
                _childModel.UOMs = _uoms;
                _childModel.FormulaPriorities = _formulaPriorities;
                _childModel.UOMTypeXRefs = _uomTypeXRefs;
                _childModel.RollUpTypes = _rollUpTypes;
                _childModel.RollUpValues = _rollUpValues;
                _childModel.EffectivePrices = _effectivePrices; 
                // Conditional format XML is taken from _conditionaFormats only for properties that
                // have none yet. The same call is repeated in the attachment loop further down,
                // where it no longer changes properties filled here.
                foreach (BELLATORSiteComponentProperty lrrscp in siteCompProps)
                {
                    try
                    {
                        SetConditionalFormat(lrrscp);
                    }
                    catch (Exception eX)
                    {
                        Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                        continue; 
                    }
                }
                // Each master group property is added to its master property's GroupPpties. One
                // whose master property cannot be found throws; the exception is logged and the
                // item skipped.
                foreach (BELLATORGroupProperty lrrgp in masterGroupProps)
                {
                    try
                    {
                        _masterComponentProperties.GetMasterPropertyByID(lrrgp.MasterPropertyID).GroupPpties.Add(lrrgp);
                    }
                    catch (Exception eX)
                    {
                        Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                        continue;
                    }
                }
                // Qualifier values are attached to their site group properties before the next
                // loop, because UpdateHistMappingWithGroupPropValues scans each group property's
                // attached qualifier values.
                foreach (BELLATORSiteGroupPropertyQualifierValue lrrsgpqv in _siteGroupPropertyQualifierValues)
                {
                    try
                    {
                        sUID = lrrsgpqv.SiteGroupPropertyQualifierValueID;
                        sModeID = lrrsgpqv.ModeID;
                        sMasterPropertyID = lrrsgpqv.GroupPropertyID;
                        sLkupQualID = null == lrrsgpqv.LookUpQualifierID ? "" : lrrsgpqv.LookUpQualifierID.ToString();
                        sLkupPropID = lrrsgpqv.LookUpPropertiesID;
                        // Only values that carry a formula re-point matching formulas at
                        // themselves. The six-argument UpdateFormula also writes the formula back
                        // onto this qualifier value.
                        if (lrrsgpqv.FormulaID != null && lrrsgpqv.FormulaID != "")
                            UpdateFormula(sUID, sModeID, sMasterPropertyID, sLkupPropID, sLkupQualID, "Valnoria.LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValue");
                        siteCompGroupProps.GetSiteCompGroupPropFromID(lrrsgpqv.GroupPropertyID).GroupPptiesQualifierValues.Add(lrrsgpqv);
                    }
                    catch (Exception eX)
                    {
                        Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                        continue;
                    }
                }
                // For each site group property, historian mappings are first re-pointed at its
                // mode "1" qualifier values; the group property is then attached to its site
                // component property when that property exists.
                foreach (BELLATORSiteComponentGroupProperty lscgp in siteCompGroupProps)
                {
                    try
                    {
                        UpdateHistMappingWithGroupPropValues(lscgp);
                        BELLATORSiteComponentProperty lscp = siteCompProps.GetSiteCompPropFromID(lscgp.SiteComponentPropID);
                        if (lscp != null)
                            lscp.GroupPpties.Add(lscgp);
                    }
                    catch (Exception eX)
                    {
                        Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                        continue;
                    }
                }
                // No stored qualifier values at all means none exist yet for this data. Values are
                // generated for every site group property, stamped with the current user, attached
                // and committed. CreateGroupedPropValue adds each generated value to
                // _siteGroupPropertyQualifierValues, which is why the second loop reads that
                // collection.
                if (_siteGroupPropertyQualifierValues.Count == 0)
                {
                    foreach (BELLATORSiteComponentGroupProperty lscgp in siteCompGroupProps)
                    {
                        try
                        {
                            CreateGroupedPropValues(lscgp);
                        }
                        catch (Exception eX)
                        {
                            Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                            continue ; 
                        }
                    }
                    foreach (BELLATORSiteGroupPropertyQualifierValue lrrsgpqv in _siteGroupPropertyQualifierValues)
                    {
                        try
                        {
                            lrrsgpqv.UserID = dbManager.AccessControlModel.UserID;
                            siteCompGroupProps.GetSiteCompGroupPropFromID(lrrsgpqv.GroupPropertyID).GroupPptiesQualifierValues.Add(lrrsgpqv);
                        }
                        catch (Exception eX)
                        {
                            Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                            continue;
                        }
                    }

                    // Passes the collection's pending changes, here the rows just generated, to
                    // the database.
                    dbManager.CommitCollection(_siteGroupPropertyQualifierValues.GetChanges());
                }

                // For each stored value: re-point its formulas at it, attach it to its site
                // component property, and index it in MasterPropertyDictionary under the
                // property's master property ID when there is one. An unknown site component
                // property ID throws, and the value is logged and skipped.
                foreach (BELLATORSiteComponentPropertyValue lscpvFor in _siteComponentPropValues)
                {
                    try
                    {
                        sUID = lscpvFor.ID;
                        sModeID = lscpvFor.ModeID;
                        sMasterPropertyID = lscpvFor.SiteComponentPropertyID;
                        if (lscpvFor.FormulaID != null && lscpvFor.FormulaID != string.Empty)
                        {
                            UpdateFormula(sUID, sModeID, sMasterPropertyID);
                        }
                        string pid = siteCompProps.GetSiteCompPropFromID(lscpvFor.SiteComponentPropertyID).PropertyID;
                        siteCompProps.GetSiteCompPropFromID(lscpvFor.SiteComponentPropertyID).Values.Add(lscpvFor);

                        if (pid != null && pid != "")
                        {
                            MasterPropertyDictionaryObj.Add(pid, lscpvFor);
                        }

                    }
                    catch (Exception eX)
                    {
                        Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                        continue;
                    }

                }
                // Runs after every value has been attached. It first resolves index-rule formulas
                // on master properties, then swaps active overridden historian mappings into
                // place.
                SetFormulasForMasterPRoperties();
                SetOverrideMapping();

                // With no stored values, one value is generated for each site component property
                // and mode, attached and committed. Otherwise each formula sourced from a site
                // component property value is bound to the value for its property and mode, and
                // the link is set on both sides.
                if (_siteComponentPropValues.Count == 0)
                {
                    foreach (BELLATORSiteComponentProperty lscp in siteCompProps)
                    {
                        try
                        {
                            CreateSiteCompPropValues(lscp);
                        }
                        catch (Exception eX)
                        {
                            Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                            continue;
                        }
                    }
                    foreach (BELLATORSiteComponentPropertyValue lscpvFor in _siteComponentPropValues)
                    {
                        try
                        {
                            lscpvFor.UserID = dbManager.AccessControlModel.UserID;
                            siteCompProps.GetSiteCompPropFromID(lscpvFor.SiteComponentPropertyID).Values.Add(lscpvFor);
                        }
                        catch (Exception eX)
                        {
                            Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                            continue;
                        }
                    }
                    dbManager.CommitCollection(_siteComponentPropValues.GetChanges());
                }
                else
                {
                    foreach (BELLATORFormula iter in FormulasObj)
                    {
                        try
                        {
                            // Compares against the trimmed full type name string stored on the
                            // formula, so a differently spelled name is never bound.
                            if (null != iter.SourceCollectionName && iter.SourceCollectionName.Trim() == "Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue")
                            {
                                if (SiteComponentPropertiesObj.GetSiteCompPropFromID(iter.SourcePropertyID) != null)
                                {
                                    // The property's value for the formula's ModeID is chosen. A
                                    // mode with no value gives null, and the formula is left
                                    // unbound.
                                    BELLATORSiteComponentPropertyValue lscpv = SiteComponentPropertiesObj.GetSiteCompPropFromID(iter.SourcePropertyID).GetValueObjectForPropertyMode(iter.ModeID);
                                    if (lscpv != null)
                                    {
                                        iter.SourceObjectID = lscpv.ID;
                                        lscpv.FormulaID = iter.ID;
                                        lscpv.FormulaObj = iter;
                                    }
                                }
                            }
                        }
                        catch (Exception eX)
                        {
                            Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                            continue;
                        }
                    }
                }

                // For each site component property: subscribe to its tracked and trended changes,
                // subscribe to the current user's recorded and trended entries for it, re-point
                // historian mappings at its mode "1" value, attach it to its site component, and
                // fill its conditional format.
                foreach (BELLATORSiteComponentProperty lscpTemp in siteCompProps)
                {
                    try
                    {
                        lscpTemp.IsTrackedChanged += new EventHandler(lscp_IsTrackedChanged);
                        lscpTemp.IsTrendedChanged += new EventHandler(lscp_IsTendedChanged);
                        // Entries are looked up by the current user ID and this property's ID. A
                        // property the user has no entry for simply gets no extra subscription.
                        BELLATORUserSpecificRecordedProperty usrPointdResObj =
                            UserSpecificRecordedProperties.GetUserSpecificRecordedPropertyByUIDAndSCPID(dbManager.AccessControlModel.UserID, lscpTemp.ID);
                        if (usrPointdResObj != null)
                        {
                            usrPointdResObj.IsTrackedChanged += new EventHandler(lrruserSpRecProp_IsTrackedChanged);
                        }
                        BELLATORUserSpecificTrendedProperty lrruserSpecTrendedProps =
                            UserSpecificTrendedProperties.GetUserSpecificTrendedPropertyByUIDAndSCPID(dbManager.AccessControlModel.UserID, lscpTemp.ID);
                        if (lrruserSpecTrendedProps != null)
                        {
                            lrruserSpecTrendedProps.IsTrackedChanged += new EventHandler(bellatorUserSpTrProp_IsTrackedChanged);
                        }
                        // Must run after the values loop above, because the method reads the
                        // values attached to this property.
                        UpdateHistMappingWithPropValues(lscpTemp);
                        // A property whose ComponentID matches no site component throws here,
                        // after its handlers are attached and its mappings updated. The exception
                        // is logged and the next property is handled.
                        siteComps.GetSiteComponentByID(lscpTemp.ComponentID).Properties.Add(lscpTemp);

                        SetConditionalFormat(lscpTemp);

                    }
                    catch (Exception eX)
                    {
                        Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                        continue;
                    }
                }
                // Site components with a null MasterComponentType stay unattached. An unknown type
                // throws, is logged, and the component is skipped.
                foreach (BELLATORSiteComponent SiteComponentObj in siteComps)
                {
                    try
                    {
                        if (SiteComponentObj.MasterComponentType != null)
                        {
                            childModelMasterComponents.GetMasterComponentByID(SiteComponentObj.MasterComponentType).SiteComponentsObj.Add(
                                SiteComponentObj);
                        }
                    }
                    catch (Exception eX)
                    {
                        Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                        continue;
                    }
                }
                // Only now is the populated master component collection published and handed to
                // ChildModel, replacing the reference assigned earlier. Each master component's
                // site components are then sorted ascending by InternalSortIndex.
                _model = childModelMasterComponents;

                _childModel.MasterComponents = _model;
                foreach (BELLATORMasterComponent lmc in _model)
                {
                    BELLATORSiteComponents siteComponents = lmc.SiteComponentsObj;
                    siteComponents.SortColumn = "InternalSortIndex";
                    siteComponents.SortingOrder = SortOrder.Ascending;
                    siteComponents.Sort();
                }
                // Aggregate values are linked the same way as site component values. The aggregate
                // property ID, stored as AggregateID, serves as the formula source property.
                foreach (BELLATORAggregatePropertyValue valuesFor in _bellatorAggregatePropertyValues)
                {
                    try
                    {
                        sUID = valuesFor.ID;
                        sModeID = valuesFor.ModeID;
                        sMasterPropertyID = valuesFor.AggregateID;
                        if (valuesFor.FormulaID != null && valuesFor.FormulaID != string.Empty)
                        {
                            UpdateFormula(sUID, sModeID, sMasterPropertyID);
                        }
                        bellatorAggregateProps.GetAggregatePropFromID(valuesFor.AggregateID).Values.Add(valuesFor);
                    }
                    catch (Exception eX)
                    {
                        Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                        continue;
                    }

                }
                // Aggregate grouped values are attached to their grouped properties. An unknown
                // AggregateGroupPropertyID throws, and the value is logged and skipped.
                foreach (BELLATORAggregateGroupedPropertyValue iter in _bellatorAggregateGroupedPropertyValues)
                {
                    try
                    {
                        sUID = iter.AggregateGroupedPropertyValueID;
                        sModeID = iter.ModeID;
                        sMasterPropertyID = iter.AggregateGroupPropertyID;
                        if (iter.FormulaID != null && iter.FormulaID != string.Empty)
                        {
                            UpdateFormula(sUID, sModeID, sMasterPropertyID);
                        }
                        bellatorAggGrpProps.GetAggregateGroupPropFromID(iter.AggregateGroupPropertyID).GroupPptiesQualifierValues.Add(iter);
                    }
                    catch (Exception eX)
                    {
                        Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                        continue;
                    }
                }
                // Missing aggregate grouped values are generated, stamped with the user, attached
                // and committed as for site groups, but without any historian mapping update.
                if (_bellatorAggregateGroupedPropertyValues.Count == 0)
                {
                    foreach (BELLATORAggregateGroupedProperty iter in bellatorAggGrpProps)
                    {
                        try
                        {
                            CreateAggregateGroupedPropValues(iter);
                        }
                        catch (Exception eX)
                        {
                            Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                            continue;
                        }
                    }
                    foreach (BELLATORAggregateGroupedPropertyValue iter in _bellatorAggregateGroupedPropertyValues)
                    {
                        try
                        {
                            iter.UserID = dbManager.AccessControlModel.UserID;
                            bellatorAggGrpProps.GetAggregateGroupPropFromID(iter.AggregateGroupPropertyID).GroupPptiesQualifierValues.Add(iter);
                        }
                        catch (Exception eX)
                        {
                            Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                            continue;
                        }
                    }

                    dbManager.CommitCollection(_bellatorAggregateGroupedPropertyValues.GetChanges());
                }
                // With no stored aggregate values, they are generated and committed. Otherwise
                // formulas sourced from aggregate property values are bound to the value for their
                // property and mode.
                if (_bellatorAggregatePropertyValues.Count == 0)
                {

                    foreach (BELLATORAggregateProperty iter in bellatorAggregateProps)
                    {
                        try
                        {
                            CreateAggregatePropValues(iter);
                        }
                        catch (Exception eX)
                        {
                            Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                            continue;
                        }
                    }
                    foreach (BELLATORAggregatePropertyValue iter in _bellatorAggregatePropertyValues)
                    {
                        try
                        {
                            iter.UserID = dbManager.AccessControlModel.UserID;
                            bellatorAggregateProps.GetAggregatePropFromID(iter.AggregateID).Values.Add(iter);
                        }
                        catch (Exception eX)
                        {
                            Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                            continue;
                        }
                    }
                    dbManager.CommitCollection(_bellatorAggregatePropertyValues.GetChanges());
                }
                else
                {
                    foreach (BELLATORFormula iter in FormulasObj)
                    {
                        try
                        {
                            if (null != iter.SourceCollectionName && iter.SourceCollectionName.Trim() == "Valnoria.LightRidge.BusinessObjects.BELLATORAggregatePropertyValue")
                            {
                                if (AggregatePropertiesObj.GetAggregatePropFromID(iter.SourcePropertyID) != null)
                                {
                                    BELLATORAggregatePropertyValue lscpv = AggregatePropertiesObj.GetAggregatePropFromID(iter.SourcePropertyID).GetValueObjectForPropertyMode(iter.ModeID);
                                    if (lscpv != null)
                                    {
                                        iter.SourceObjectID = lscpv.ID;
                                        lscpv.FormulaID = iter.ID;
                                        lscpv.FormulaObj = iter;
                                    }
                                }
                            }
                        }
                        catch (Exception eX)
                        {
                            Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                            continue;
                        }
                    }
                }
                // Grouped aggregate properties are attached to their aggregate properties,
                // aggregate properties to their aggregates, and equipment to its parent aggregate.
                // A missing parent is skipped, either by a null test or by the logged exception.
                foreach (BELLATORAggregateGroupedProperty lscgp in bellatorAggGrpProps)
                {
                    try
                    {
                        if (bellatorAggregateProps.GetAggregatePropFromID(lscgp.AggregatePropertyID) != null)
                            bellatorAggregateProps.GetAggregatePropFromID(lscgp.AggregatePropertyID).GroupPpties.Add(lscgp);
                    }
                    catch (Exception eX)
                    {
                        Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                        continue;
                    }
                }
                foreach (BELLATORAggregateProperty bellatorAggregateProp in bellatorAggregateProps)
                {
                    try
                    {
                        bellatorAggregates.GetAggregateFromID(bellatorAggregateProp.AggregateID).AggregateProperties.Add(bellatorAggregateProp);
                    }
                    catch (Exception eX)
                    {
                        Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                        continue;
                    }
                }
                foreach (BELLATORAggregateEquipment bellatorAgEquip in bellatorAggregateEquip)
                {
                    try
                    {
                        if (bellatorAggregates.GetAggregateFromID(bellatorAgEquip.ParentAggregateID) != null)
                            bellatorAggregates.GetAggregateFromID(bellatorAgEquip.ParentAggregateID).AggregateEquipments.Add(bellatorAgEquip);
                    }
                    catch (Exception eX)
                    {
                        Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                        continue;
                    }
                }
                // Each unit conversion factor receives the formula object named by its
                // ConversionFormula. An unknown ID leaves the factor unchanged, and an exception
                // is logged and skipped.
                foreach (LRRUCF ucfObj in _ucfs)
                {
                    try
                    {
                        string sUCFFormulaID = ucfObj.ConversionFormula;
                        BELLATORFormula uFormula = _formulas.GetFormulaObjFromID(sUCFFormulaID);
                        if (uFormula != null)
                        {
                            ucfObj.ConversionFormulaObj = _formulas.GetFormulaObjFromID(sUCFFormulaID);
                        }
                    }
                    catch (Exception eX)
                    {
                        Logger.LogMessage(eX.Message, Logger.Level.FATAL);
                        continue;
                    }
                }
                _ucfs.RefreshCollection();

                //To add additional EVVs for BELLATORConstants object 
                if (null != ChildModel.ConstantEVVs)
                {
                    // Cleared first so that a repeated load does not fail on duplicate keys when
                    // the four fixed entries are added again.
                    ChildModel.ConstantEVVs.Clear();
                    ChildModel.ConstantEVVs.Add("3", "_Constant");
                    ChildModel.ConstantEVVs.Add("7", "_Number");
                    ChildModel.ConstantEVVs.Add("15", "_String");
                    ChildModel.ConstantEVVs.Add("75", "_Ratio");
                }

                //Populate a dictionary with all the objects of the child model by their type
                PropertyInfo[] piArray = ChildModel.GetType().GetProperties();
                // Each property is keyed by its declared type. When two properties share a type,
                // only the first one returned by reflection is stored, and a type already present
                // from an earlier load keeps its earlier value.
                foreach (PropertyInfo propInfo in piArray)
                {
                    if (!_referencedObject.ContainsKey(propInfo.PropertyType))
                        _referencedObject.Add(propInfo.PropertyType, propInfo.GetValue(ChildModel, null));
                }

                // The mapping collections are refreshed here and again at the very end, after the
                // override, UOM and formula steps have changed objects in them.
                _histPropMaps.RefreshCollection();
                _histDataUserAndTimes.RefreshCollection();
                _recConnections.RefreshCollection();
                _overrideHistPropMaps.RefreshCollection();

                _siteGroupPropertyQualifierValues.RefreshCollection();
                _siteComponentPropValues.RefreshCollection();
                _bellatorAggregatePropertyValues.RefreshCollection();
                _bellatorAggregateGroupedProperties.RefreshCollection();
                _bellatorAggregateGroupedPropertyValues.RefreshCollection();
                
                // Published only here, after every loading and linking step has run without an
                // exception reaching the outer catch.
                _databaseManagerObj = dbManager; 

                // Sets IsEditable on every property value and then validates it. A value whose
                // Direction is "2" or null is never editable. Otherwise role "1" makes it
                // editable, while any other role clears IsEditable when the master property is not
                // Overridable and leaves it as loaded when it is. A value whose site component
                // property or master property ID cannot be resolved keeps its loaded flag.
                foreach (BELLATORSiteComponentPropertyValue objSCPV in _siteComponentPropValues)
                {
                    if (objSCPV.Direction != "2" && objSCPV.Direction != null)//Means attributes which is not a Output (computed/result)  attribute 
                    {
                        BELLATORSiteComponentProperty lscp = SiteComponentPropertiesObj.GetSiteCompPropFromID(objSCPV.SiteComponentPropertyID);
                        if (lscp != null && lscp.PropertyID != null)
                        {
                            // The master property found here is used without a null test. An
                            // unknown ID therefore throws, and the outer catch makes the whole
                            // load fail.
                            BELLATORMasterProperty masterProperty = MasterComponentPropertiesObj.GetMasterPropertyByID(lscp.PropertyID);
                            if (CurrentRoleID != "1")
                            {
                                if (!masterProperty.Overridable)
                                {
                                    objSCPV.IsEditable = false;
                                }
                            }
                            else
                            {
                                objSCPV.IsEditable = true ; 
                            }
                        }
                    }
                    else
                        objSCPV.IsEditable = false;

                    // Every value is validated, editable or not, after its flag has been set.
                    PropertyValueValidator.GetInstance().Validate(objSCPV); 
                }
                // Group qualifier values use only the Direction test. Role and Overridable play no
                // part here.
                foreach (BELLATORSiteGroupPropertyQualifierValue objSCGPQV in _siteGroupPropertyQualifierValues)
                {
                    if (objSCGPQV.Direction != "2" && objSCGPQV.Direction != null)//Means attributes which is not a Output (computed/result)  attribute 
                        objSCGPQV.IsEditable = true;
                    else
                        objSCGPQV.IsEditable = false;

                    GroupPropertyValueValidator.GetInstance().Validate(objSCGPQV); 
                }

                // UOMs are set after the editability pass and validation. Formula overrides are
                // applied next, and the formula-source indexes are built last, so those indexes
                // see any formulas the overrides added.
                SetModelUom();
                SetModelUOMForQualifiers();
                
                ApplyFormulaOverrides();
                PrepareObjectCollectionWithFormulas();
                // The fields now hold whatever FilterForUser returns for the current user.
                _searchCriterias = _searchCriterias.FilterForUser() ; 
                _savedViews = _savedViews.FilterForUser();

                _siteComponentProperties.RefreshCollection();
                _siteGroupPropertyQualifierValues.RefreshCollection();
                _histPropMaps.RefreshCollection();
                _histDataUserAndTimes.RefreshCollection();
                _recConnections.RefreshCollection();
                _overrideHistPropMaps.RefreshCollection();
                // Only the local parameter copy changes here; the return value is what reaches
                // Initialize.
                returnStatus = true;
                // Logged at FATAL level with the current local time.
                Logger.LogMessage("Model Loading endtime: " + DateTime.Now.ToString(), Logger.Level.FATAL);

                return true;
            }
            catch
            {
                // Any exception from the steps above ends up here, including a null dereference in
                // the linking or UOM steps, and no message is logged for it.
                returnStatus = false;
                return false;
            }
        }

        #region Update Model Actions
        /// <summary>
        /// Raised from a user-specific trended entry. Whatever the entry's new state, IsTrended is
        /// cleared on the site component property it refers to. The sender is cast with as, so a
        /// sender of another type throws on the next line.
        /// </summary>
        private static void bellatorUserSpTrProp_IsTrackedChanged(object sender, EventArgs e)
        {
            BELLATORUserSpecificTrendedProperty rTP = sender as BELLATORUserSpecificTrendedProperty;
            BELLATORSiteComponentProperty siteComp = SiteComponentPropertiesObj.GetSiteCompPropFromID(rTP.SiteComponentPropertyID);
            if (siteComp != null)
            {
                siteComp.IsTrended = false;
            }
        }

        /// <summary>
        /// Raised from a user-specific recorded entry. Whatever the entry's new state, IsTracked is
        /// cleared on the site component property it refers to.
        /// </summary>
        private static void lrruserSpRecProp_IsTrackedChanged(object sender, EventArgs e)
        {
            BELLATORUserSpecificRecordedProperty bellatorUserSpRecProp = sender as BELLATORUserSpecificRecordedProperty;
            BELLATORSiteComponentProperty siteComp = SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorUserSpRecProp.SiteComponentPropertyID);
            if (siteComp != null)
            {
                siteComp.IsTracked = false;
            }
        }

        /// <summary>
        /// Builds two indexes from the loaded formulas. One holds the site component properties
        /// that are formula sources, grouped by site component; the other holds the historian
        /// records that are formula sources. Only formulas whose SourceCollectionName equals the
        /// given type name string are considered.
        /// </summary>
        private static void PrepareObjectCollectionWithFormulas()
        {
            BELLATORFormulas formulasForSiteProps = FormulasObj.FilterFormulasBySourceCollectionName("Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue");
            BELLATORFormulas formulasForSiteGroupProps = FormulasObj.FilterFormulasBySourceCollectionName("Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentGroupPropertyValue");
            BELLATORFormulas formulasForAggGroupProps = FormulasObj.FilterFormulasBySourceCollectionName("Valnoria.LightRidge.BusinessObjects.BELLATORAggregateGroupedPropertyValue");
            BELLATORFormulas formulasForAggProps = FormulasObj.FilterFormulasBySourceCollectionName("Valnoria.LightRidge.BusinessObjects.BELLATORAggregatePropertyValue");
            BELLATORFormulas formulasForHistData = FormulasObj.FilterFormulasBySourceCollectionName("Valnoria.LightRidge.BusinessObjects.BELLATORHistData");

            foreach (BELLATORFormula objFormula in formulasForSiteProps)
            {
                // A formula whose source property cannot be found, or whose property's component
                // cannot be found, is skipped.
                BELLATORSiteComponentProperty siteCompProp = SiteComponentPropertiesObj.GetSiteCompPropFromID(objFormula.SourcePropertyID);
                if (siteCompProp != null)
                {
                    BELLATORSiteComponent siteComp = SiteComponentsObj.GetSiteComponentByID(siteCompProp.ComponentID);
                    if (siteComp != null)
                    {
                        // For example, two formulas on property P of component C give a single
                        // list under C's SiteComponentID that contains P once.
                        if (SiteCompPropsWithFormulas.ContainsKey(siteComp.SiteComponentID))
                        {
                            List<BELLATORSiteComponentProperty> siteCompPropFormulas = SiteCompPropsWithFormulas[siteComp.SiteComponentID];
                            if (!siteCompPropFormulas.Contains(siteCompProp))
                            {
                                siteCompPropFormulas.Add(siteCompProp);
                            }
                        }
                        else
                        {
                            List<BELLATORSiteComponentProperty> siteCompPropFormulas = new List<BELLATORSiteComponentProperty>();
                            siteCompPropFormulas.Add(siteCompProp);
                            SiteCompPropsWithFormulas.Add(siteComp.SiteComponentID, siteCompPropFormulas);
                        }
                    }
                }
            }

            foreach (BELLATORFormula objFormula in formulasForHistData)
            {
                // The formula's SourceObjectID is used as the historian tag UID for this lookup. A
                // tag that resolves to nothing is skipped.
                BELLATORHistData histData = HistDatas.GetHistDataFromHistTagUID(objFormula.SourceObjectID);
                if (histData != null)
                {
                    if (HistDataWithFormulas == null)
                        HistDataWithFormulas = new List<BELLATORHistData>();
                    if (!HistDataWithFormulas.Contains(histData))
                    {
                        HistDataWithFormulas.Add(histData);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves each master property's index-rule formula. An unknown ID keeps the property's
        /// earlier formula, and the property is still marked for update.
        /// </summary>
        private static void SetFormulasForMasterPRoperties()
        {
            // Every master property with a non-empty index-rule ID gets the lookup result assigned
            // and is marked DBOperation.Update.
            foreach (BELLATORMasterProperty masterProp in MasterComponentPropertiesObj)
            {
                if (masterProp.IndexRuleFormulaID != null && masterProp.IndexRuleFormulaID != "")
                {
                    BELLATORFormula bellatorFormula = FormulasObj.GetFormulaObjFromID(masterProp.IndexRuleFormulaID);
                    masterProp.IndexRuleFormulaObj = bellatorFormula;
                    masterProp.ObjectState = DBOperation.Update;
                }
            }
        }

        /// <summary>
        /// Rebuilds the fixed dictionary of three keys, each mapped to two IDs. Each list is put
        /// into the dictionary before it is filled, which works because the dictionary holds the
        /// list reference.
        /// </summary>
        private static void PopulateRebuildWaterModelPropIds()
        {
            _htRebuildWaterModelPropIds.Clear();

            #region ChilledWater
            List<string> attributes = new List<string>();
            _htRebuildWaterModelPropIds.Add("13", attributes);            
            attributes.Add("1929");
            attributes.Add("1930");
            #endregion 

            #region HotCondensate
            attributes = new List<string>();
            _htRebuildWaterModelPropIds.Add("111", attributes);
            attributes.Add("1952");
            attributes.Add("1953");
            #endregion
 
            #region ColdCondensate
            attributes = new List<string>();
            _htRebuildWaterModelPropIds.Add("112", attributes);
            attributes.Add("1939");
            attributes.Add("1940");
            #endregion 
        }

        /// <summary>
        /// Fills ConditionalFormatXML from the conditional format registered for this site
        /// component property's ID. A value already present is never overwritten, and a property
        /// with no registered format keeps null.
        /// </summary>
        private static void SetConditionalFormat(BELLATORSiteComponentProperty lrrscp)
        {
            if (lrrscp.ConditionalFormatXML == null)
            {
                BELLATORConditionalFormat bellatorConFormat = _conditionaFormats.GetFormatByPropertyID(lrrscp.ID);
                if (bellatorConFormat != null)
                    lrrscp.ConditionalFormatXML = bellatorConFormat.FormatXml;
            }
        }
        /// <summary>
        /// Sets each site component property's UOM, and the ModelUOM of every one of its values, to
        /// the locale UOM for the property's UOM type under the current model measurement system.
        /// Aggregate properties and their values follow the same rule. The measurement system here
        /// comes from MeasurementSystems.GetCurrentModelUOM, not from the project configuration
        /// used for historian records.
        /// </summary>
        private static void SetModelUom()
        {
            IEnumerator spcIterator = _siteComponentProperties.GetEnumerator();
            BELLATORMeasurementSystem bellatorMeasurementSystem = _measurmentSystem.GetCurrentModelUOM();
            BELLATORMeasurementSystemDefinitions bellatorMsdefs = ChildModel.MeasSysDef.GetUOMTypesForMSID(bellatorMeasurementSystem.ID);

            while (spcIterator.MoveNext())
            {
                // Items that are not site component properties are skipped. Each value found for a
                // property, however, is cast and dereferenced, so a value of another type throws.
                BELLATORSiteComponentProperty spc = spcIterator.Current as BELLATORSiteComponentProperty;
                if (spc != null)
                {

                    string sModelUom = bellatorMsdefs.GetLocaleUOM(bellatorMeasurementSystem.ID, spc.UOMTypeID);
                    spc.UOM = sModelUom;     //Update the 'UOM' Ui Property
                    List<IPropertyValue> propValues = PropertyValuesObj.GetPropValuesByPropID(spc.ID);
                    if (propValues != null)
                    {
                        for (int i = 0; i < propValues.Count; i++)
                        {
                            BELLATORSiteComponentPropertyValue propValueOverride = propValues[i] as BELLATORSiteComponentPropertyValue;
                            propValueOverride.ModelUOM = sModelUom;     //Update the 'UOM' Ui Property
                        }
                    }
                }
            }

            //For Aggregates
            IEnumerator apIterator = _bellatorAggregateProperties.GetEnumerator();

            while (apIterator.MoveNext())
            {
                BELLATORAggregateProperty spc = apIterator.Current as BELLATORAggregateProperty;
                if (spc != null)
                {

                    string sModelUom = bellatorMsdefs.GetLocaleUOM(bellatorMeasurementSystem.ID, spc.UOMTypeID);
                    spc.UOM = sModelUom;     //Update the 'UOM' Ui Property
                    List<IPropertyValue> propValues = AggregatePropertyValuesObj.GetPropValuesByPropID(spc.ID);
                    if (propValues != null)
                    {
                        for (int i = 0; i < propValues.Count; i++)
                        {
                            BELLATORAggregatePropertyValue propValueOverride = propValues[i] as BELLATORAggregatePropertyValue;
                            propValueOverride.ModelUOM = sModelUom;     //Update the 'UOM' Ui Property
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each historian mapping with an active, non-default override, every override field is
        /// copied onto the original mapping object and IsOverride is set. The object changes in
        /// place, so ChildModel and every other holder of HistPropMaps see the override. With a
        /// default override, or none, the mapping stays as it is.
        /// </summary>
        private static void SetOverrideMapping()
        {
            for (int i = 0; i < HistPropMaps.Count; i++)
            {
                BELLATORHistPropCompPropMapping objOriginalMapping = HistPropMaps[i];
                BELLATOROverrideHistMapping objOverriddedMapping = OverrideHistPropMaps.GetActiveMapping(objOriginalMapping.MappingId);
                if (objOverriddedMapping != null)
                {
                    if (!objOverriddedMapping.IsDefaultMapping)
                    {
                        objOriginalMapping.ComponentID = objOverriddedMapping.ComponentID;
                        objOriginalMapping.ComponentPropertyName = objOverriddedMapping.ComponentPropertyName;
                        objOriginalMapping.EffectivePlantTime = objOverriddedMapping.EffectivePlantTime;
                        objOriginalMapping.GroupPropertyID = objOverriddedMapping.GroupPropertyID;
                        objOriginalMapping.GroupPropertyValID = objOverriddedMapping.GroupPropertyValID;
                        objOriginalMapping.HistPropID = objOverriddedMapping.HistPropID;
                        objOriginalMapping.HistTag = objOverriddedMapping.HistTag;
                        objOriginalMapping.LookUpPropertiesID = objOverriddedMapping.LookUpPropertiesID;
                        objOriginalMapping.LookupQualifierID = objOverriddedMapping.LookupQualifierID;
                        objOriginalMapping.SiteComponentPropID = objOverriddedMapping.SiteComponentPropID;
                        objOriginalMapping.SiteComponentPropValID = objOverriddedMapping.SiteComponentPropValID;
                        objOriginalMapping.TimeID = objOverriddedMapping.TimeID;
                        objOriginalMapping.UserID = objOverriddedMapping.UserID;
                        objOriginalMapping.IsOverride = true;
                    }
                }
            }
        }
        /// <summary>
        /// Sets ModelUOM on each site group qualifier value. A value with a lookup qualifier takes
        /// that qualifier's UOM type; one without takes the UOM type of the property type named by
        /// the group property's PropertyID. Both use the project configuration's measurement
        /// system. Aggregate grouped values are handled the same way, and a property type that
        /// cannot be found leaves ModelUOM unchanged.
        /// </summary>
        private static void SetModelUOMForQualifiers()
        {
            IEnumerator spcIterator = _siteComponentGroupProperties.GetEnumerator();
            BELLATORMeasurementSystem bellatorMeasurementSystem = _measurmentSystem.GetCurrentModelUOM();
            BELLATORMeasurementSystemDefinitions bellatorMsdefs = ChildModel.MeasSysDef.GetUOMTypesForMSID(bellatorMeasurementSystem.ID);
            string sModelUom = null;

            while (spcIterator.MoveNext())
            {
                BELLATORSiteComponentGroupProperty lscpg = spcIterator.Current as BELLATORSiteComponentGroupProperty;

                List<IPropertyValue> gpVals = SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValuesFromGroupPropID(lscpg.GroupPropertyID);
                foreach (IPropertyValue propValue in gpVals)
                {
                    BELLATORSiteGroupPropertyQualifierValue propValOverride = propValue as BELLATORSiteGroupPropertyQualifierValue;
                    if (propValOverride.LookUpQualifierID != null)
                    {
                        BELLATORLookUpQualifier lkUpQ = LookUpQualifiers.getLookUpQualifierForLkupQualifierID(propValOverride.LookUpQualifierID);
                        string sMSysID = ChildModel.BELLATORProjConfigObj.MeasurementSystemCEID;
                        sModelUom = ChildModel.MeasSysDef.GetLocaleUOM(sMSysID, lkUpQ.UOMTypeID);
                        propValOverride.ModelUOM = sModelUom;
                    }
                    else
                    {
                        string propTypeId = lscpg.PropertyID;
                        BELLATORPropertyType pType = ChildModel.PropertyTypes.getPropertyTypeForID(propTypeId);
                        if (pType != null)
                        {
                            string sMSysID = ChildModel.BELLATORProjConfigObj.MeasurementSystemCEID;
                            sModelUom = ChildModel.MeasSysDef.GetLocaleUOM(sMSysID, pType.UOMTypeID);
                            propValOverride.ModelUOM = sModelUom;
                        }
                    }
                }
            }

            //For Aggregates
            IEnumerator acpgIterator = _bellatorAggregateGroupedProperties.GetEnumerator();
            while (acpgIterator.MoveNext())
            {
                BELLATORAggregateGroupedProperty lscpg = acpgIterator.Current as BELLATORAggregateGroupedProperty;
                BELLATORAggregateGroupedPropertyValues gpVals = AggregateGroupedPropertyValuesObj.GetGroupedValuesFromGroupPropID(lscpg.AggregateGroupedPropertyID);
                foreach (BELLATORAggregateGroupedPropertyValue propValue in gpVals)
                {
                    BELLATORAggregateGroupedPropertyValue propValOverride = propValue;
                    if (propValOverride.LookUpQualifierID != null)
                    {
                        BELLATORLookUpQualifier lkUpQ = LookUpQualifiers.getLookUpQualifierForLkupQualifierID(propValOverride.LookUpQualifierID);
                        string sMSysID = ChildModel.BELLATORProjConfigObj.MeasurementSystemCEID;
                        sModelUom = ChildModel.MeasSysDef.GetLocaleUOM(sMSysID, lkUpQ.UOMTypeID);
                        propValOverride.ModelUOM = sModelUom;
                    }
                    else
                    {
                        string propTypeId = lscpg.PropertyID;
                        BELLATORPropertyType pType = ChildModel.PropertyTypes.getPropertyTypeForID(propTypeId);
                        if (pType != null)
                        {
                            string sMSysID = ChildModel.BELLATORProjConfigObj.MeasurementSystemCEID;
                            sModelUom = ChildModel.MeasSysDef.GetLocaleUOM(sMSysID, pType.UOMTypeID);
                            propValOverride.ModelUOM = sModelUom;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps _bellaTorRecordedProperies in step with the property's IsTracked flag. Becoming
        /// tracked adds a recorded entry copied from the property, only if none with that ID
        /// exists, and subscribes to it; becoming untracked unsubscribes and removes the entry.
        /// Removal with a new EventHandler works because delegates for the same static method
        /// compare equal.
        /// </summary>
        private static void lscp_IsTrackedChanged(object sender, EventArgs e)
        {
            BELLATORSiteComponentProperty lscp = sender as BELLATORSiteComponentProperty;
            BELLATORRecordedProperty recProp = _bellaTorRecordedProperies.GetRecordedObjectByID(lscp.ID);
            if (lscp.IsTracked)
            {
                if (recProp == null)
                {
                    recProp = new BELLATORRecordedProperty();
                    recProp.ID = lscp.ID;
                    recProp.Name = lscp.Name;
                    recProp.SiteComponentID = lscp.ComponentID;
                    recProp.IsTracked = lscp.IsTracked;
                    recProp.IsTrended = lscp.IsTrended;
                    recProp.IsTrackedChanged += new EventHandler(bellatorRecordedProp_IsTrackedChanged);
                    _bellaTorRecordedProperies.Add(recProp);
                }
            }
            else if (!lscp.IsTracked)
            {
                if (recProp != null)
                {
                    recProp.IsTrackedChanged -= new EventHandler(bellatorRecordedProp_IsTrackedChanged);
                    _bellaTorRecordedProperies.Remove(recProp);
                }
            }
        }

        /// <summary>
        /// Works in the opposite direction: when a recorded entry's tracking changes, IsTracked is
        /// cleared on the site component property with the same ID if it is still set. The
        /// IsTracked test avoids a needless set.
        /// </summary>
        static void bellatorRecordedProp_IsTrackedChanged(object sender, EventArgs e)
        {

            BELLATORRecordedProperty recPropObj = sender as BELLATORRecordedProperty;
            BELLATORSiteComponentProperty lscp = SiteComponentPropertiesObj.GetSiteCompPropFromID(recPropObj.ID);
            if (lscp != null && lscp.IsTracked)
            {
                lscp.IsTracked = false;
            }
        }

        /// <summary>
        /// Trended counterpart of lscp_IsTrackedChanged, keeping _bellatorTrendedProperties in step with
        /// IsTrended.
        /// </summary>
        static void lscp_IsTendedChanged(object sender, EventArgs e)
        {
            BELLATORSiteComponentProperty lscp = sender as BELLATORSiteComponentProperty;
            BELLATORTrendedProperty trendProp = _bellatorTrendedProperties.GetTrendedObjectByID(lscp.ID);
            if (lscp.IsTrended)
            {
                if (trendProp == null)
                {
                    trendProp = new BELLATORTrendedProperty();
                    trendProp.ID = lscp.ID;
                    trendProp.Name = lscp.Name;
                    trendProp.SiteComponentID = lscp.ComponentID;
                    trendProp.IsTracked = lscp.IsTracked;
                    trendProp.IsTrended = lscp.IsTrended;
                    trendProp.IsTrendedChanged += new EventHandler(bellatorTrendedProp_IsTrendedChanged);
                    _bellatorTrendedProperties.Add(trendProp);
                }
            }
            else if (!lscp.IsTrended)
            {
                if (trendProp != null)
                {
                    trendProp.IsTrendedChanged -= new EventHandler(bellatorTrendedProp_IsTrendedChanged);
                    _bellatorTrendedProperties.Remove(trendProp);
                }
            }
        }

        /// <summary>
        /// When a trended entry's IsTrendedChanged fires, IsTrended is cleared on the site
        /// component property with the entry's ID if it is still set.
        /// </summary>
        static void bellatorTrendedProp_IsTrendedChanged(object sender, EventArgs e)
        {
            BELLATORTrendedProperty trendPropObj = sender as BELLATORTrendedProperty;
            BELLATORSiteComponentProperty bellatorSCP = SiteComponentPropertiesObj.GetSiteCompPropFromID(trendPropObj.ID);
            if(bellatorSCP != null && bellatorSCP.IsTrended)
                bellatorSCP.IsTrended = false;
        }
        #endregion Update Model Actions
        #endregion

        #region Private Methods

        /// <summary>
        /// This method returns the project modes defined.
        /// </summary>
        /// <returns></returns>
        private static BELLATORModes GetProjectModes()
        {
            // Clears and refills the existing instance instead of creating a new one, so
            // references handed out earlier, such as ChildModel.Modes, keep pointing at the live
            // list. Selected modes are kept, or every loaded mode when none is selected. For
            // example, loaded modes 0, 1, 2 and 3 with 1 and 2 selected give 1 and 2; with none
            // selected, all four.
            if (null != _projectModes)
            {
                _projectModes.Clear();
                _projectModes.RefreshCollection();
            }
            foreach (BELLATORMode mode in _modes)
            {
                if (mode.Selected)
                {
                    _projectModes.Add(mode);
                }
            }
            if (_projectModes.Count == 0)
            {
                foreach (BELLATORMode mode in _modes)
                {
                    _projectModes.Add(mode);
                }
            }

            #region Sorting
            // Sorted by the ModeId column; no sort order is set here.
            _projectModes.SortColumn = "ModeId";
            _projectModes.Sort();
            #endregion 

            return _projectModes;
        }

        #endregion
 
        #region public methods
        /// <summary>
        /// Returns the object stored for this type during loading, cast to CustomCollection. It is
        /// the same instance ChildModel holds, not a copy, so changes made through it reach
        /// ChildModel. An unknown type, a stored object that is not a CustomCollection, or a call
        /// before any load all give null.
        /// </summary>
        public static CustomCollection GetObjectCopy(Type type)
		{
            if(_referencedObject.ContainsKey(type))
            {
                return _referencedObject[type] as CustomCollection ; 
            }
            else
            {
                return null ; 
            }
		}
        /// <summary>
        /// Cross-cutting concern function.
        /// To get the property value object for a particular property in specified mode or default mode.
        /// objectType and  compID are optional parameters.
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="modeID"></param>
        /// <param name="propertyID"></param>
        /// <param name="compID"></param>
        /// <returns></returns>
        public static object GetPropertyValueObject(Type objectType, string modeID, string propertyID, string compID)
        {
            // Site component branch: propertyID is tried first as a master property ID within
            // component compID, then as a site component property ID. The result is the value
            // whose ModeID equals modeID exactly, or null if there is none.
            if (objectType == typeof(BELLATORSiteComponent))
            {
                BELLATORSiteComponentProperty lrrscp = SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(compID, propertyID);
                if (lrrscp == null)
                {
                    lrrscp = SiteComponentPropertiesObj.GetSiteCompPropFromID(propertyID);
                }
                if (lrrscp == null)
                    return null;

                List<IPropertyValue> listOfValue = PropertyValuesObj.GetPropValuesByPropID(lrrscp.ID);
                if (listOfValue != null)
                {
                    for (int index = 0; index < listOfValue.Count; index++)
                    {
                        BELLATORSiteComponentPropertyValue lrrscpV = listOfValue[index] as BELLATORSiteComponentPropertyValue; 
                        if (lrrscpV != null && lrrscpV.ModeID == modeID)
                            return lrrscpV;
                    }
                }
                return null;
            }
            else if (objectType == typeof(BELLATORAggregate))
            {
                // Aggregate branch: the property is resolved only by master property within
                // compID, and the mode match is left to the property's own lookup.
                BELLATORAggregateProperty lrrscp = AggregatePropertiesObj.GetAggregatePropFromMasterPropertyID(compID, propertyID);
                if (lrrscp == null)
                    return null;

                return lrrscp.GetValueObjectForPropertyMode(modeID);
            }
            else
                return null;
        }

        /// <summary>
        /// Uses the same dispatch as GetPropertyValueObject but returns the property itself. The
        /// site component fallback looks the property up by propertyID and compID together.
        /// </summary>
        public static Object GetPropertyObject(Type objectType, string propertyID, string compID)
        {
            if (objectType == typeof(BELLATORSiteComponent))
            {
                BELLATORSiteComponentProperty lrrscp = SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(compID, propertyID);
                if (lrrscp == null)
                {
                    lrrscp = SiteComponentPropertiesObj.GetSiteComPropObjForPropIDAndCompID(propertyID, compID); 
                }

                return lrrscp;
            }
            else if (objectType == typeof(BELLATORAggregate))
            {
                return AggregatePropertiesObj.GetAggregatePropFromMasterPropertyID(compID, propertyID);
            }

            else
                return null;
        }

        /// <summary>
        /// Returns the site component or aggregate with ID compID. Any other objectType gives null.
        /// </summary>
        public static Object GetComponentObject(Type objectType, string compID)
        {
            if (objectType == typeof(BELLATORSiteComponent))
            {
                return SiteComponentsObj.GetSiteComponentByID(compID);
            }
            else if (objectType == typeof(BELLATORAggregate))
            {
                return AggregatesObj.GetAggregateFromID(compID);
            }
            else
                return null;
        }

        /// <summary>
        /// Helper Method for finding the historian mappings of the group properties
        /// </summary>
        /// <param name="masterPropObj">master property to check</param>
        /// <param name="propType">property type to check</param>
        /// <param name="lscp">site component property to check</param>
        /// <returns>returns the mappings found.</returns>
        private static ArrayList internalCheckForGPMapping(BELLATORMasterProperty masterPropObj, BELLATORPropertyType propType, BELLATORSiteComponentProperty lscp)
        {
            // Exactly one branch runs, chosen by the first non-null argument in the order master
            // property, property type, site component property. With all three null, the returned
            // list is empty. Every branch matches historian mappings on GroupPropertyID.
            ArrayList arrDependents = new ArrayList();
            if (null != masterPropObj)
            {
                // Master branch: for each master group property of this master property's type,
                // every site component property built from the master property is searched for the
                // site group property with the same attribute name, and the mappings pointing at
                // that group property are collected.
                string sMasterPropertyID = masterPropObj.PropID;
                BELLATORMasterProperty masterProp = MasterComponentPropertiesObj.GetMasterPropertyByID(sMasterPropertyID);
                BELLATORGroupProperties masterGroupProp = MasterGroupPropertiesObj.
                    GetGroupPropertiesForPropTypeAndPropertyID(masterPropObj.Type, sMasterPropertyID);

                foreach (BELLATORGroupProperty masterGrpProps in masterGroupProp)
                {
                    // Site Comp Property based on the mater property
                    BELLATORSiteComponentProperties siteCompProps = SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(sMasterPropertyID);
                    foreach (BELLATORSiteComponentProperty siteCompProp in siteCompProps)
                    {
                        BELLATORSiteComponentGroupProperty bellatorSCGP = siteCompProp.GroupPpties.GetSiteCompGroupPropFromName(masterGrpProps.AttributeName);
                        if (null != bellatorSCGP)
                        {
                            BELLATORHistPropCompPropMappings hpcpms = HistPropMaps;
                            foreach (BELLATORHistPropCompPropMapping hpcpm in hpcpms)
                            {
                                if (hpcpm.GroupPropertyID == bellatorSCGP.GroupPropertyID)
                                {
                                    arrDependents.Add(hpcpm);
                                }
                            }
                        }
                    }
                }
            }
            else if (propType != null)
            {
                // Type branch: covers every master property of the type, every site component
                // property built from each, and every group property attached to those.
                BELLATORMasterProperties bellatorMasterProps = MasterComponentPropertiesObj.GetMasterPropertiesByPropType(propType.ID);

                foreach (BELLATORMasterProperty bellatorMasterProp in bellatorMasterProps)
                {
                    string sMasterPropertyID = bellatorMasterProp.PropID;
                    // Site Comp Property based on the mater property
                    BELLATORSiteComponentProperties lscProps = SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(sMasterPropertyID);
                    BELLATORHistPropCompPropMappings hpcpMs = HistPropMaps;
                    foreach (BELLATORSiteComponentProperty lscProp in lscProps)
                    {
                        BELLATORSiteComponentGroupProperties lsgcGPProps = lscProp.GroupPpties;
                        foreach (BELLATORSiteComponentGroupProperty lsgcGPProp in lsgcGPProps)
                        {
                            foreach (BELLATORHistPropCompPropMapping hpcpm in hpcpMs)
                            {
                                if (hpcpm.GroupPropertyID == lsgcGPProp.GroupPropertyID)
                                {
                                    arrDependents.Add(hpcpm);
                                }
                            }
                        }
                    }
                }
            }
            else if (lscp != null)
            {
                // Single-property branch: only the group properties attached to this one site
                // component property are checked.
                BELLATORSiteComponentGroupProperties lsgcGPProps = lscp.GroupPpties;
                BELLATORHistPropCompPropMappings hpcpms = HistPropMaps;
                foreach (BELLATORSiteComponentGroupProperty lsgcGPProp in lsgcGPProps)
                {
                    foreach (BELLATORHistPropCompPropMapping hpcpm in hpcpms)
                    {
                        if (hpcpm.GroupPropertyID == lsgcGPProp.GroupPropertyID)
                        {
                            arrDependents.Add(hpcpm);
                        }
                    }
                }

            }
            return arrDependents;
        }

        /// <summary>
        /// The wrapper overloads choose a branch of internalCheckForGPMapping by the argument they
        /// pass. The list allocated first is replaced by the helper's result.
        /// </summary>
        public static ArrayList CheckForMapping(BELLATORMasterProperty masterPropObj)
        {
            ArrayList arrDependents = new ArrayList();
            arrDependents = internalCheckForGPMapping(masterPropObj, null, null);
            return arrDependents;
        }

        public static ArrayList CheckForMapping(BELLATORPropertyType propType)
        {
            ArrayList arrDependents = new ArrayList();
            arrDependents = internalCheckForGPMapping(null, propType, null);
            return arrDependents;
        }

        public static ArrayList CheckForMapping(BELLATORSiteComponentProperty lscp)
        {
            ArrayList arrDependents = new ArrayList();
            arrDependents = internalCheckForGPMapping(null, null, lscp);
            return arrDependents;
        }

        #region Properties Mapping
        /// <summary>
        /// Collects historian mappings whose SiteComponentPropID equals the ID of each site
        /// component property built from a master property, or of one given property. The master
        /// property takes priority, and two null arguments give an empty list.
        /// </summary>
        private static ArrayList internalCheckForSimplePropertyMapping(BELLATORMasterProperty masterPropObj, BELLATORSiteComponentProperty lscpObj)
        {
            ArrayList arrDependents = new ArrayList();
            if (null != masterPropObj)
            {
                string sMasterPropertyID = masterPropObj.PropID;
                // Site Comp Property based on the mater property
                BELLATORSiteComponentProperties lscProps = SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(sMasterPropertyID);
                foreach (BELLATORSiteComponentProperty lscProp in lscProps)
                {
                    BELLATORHistPropCompPropMappings hpcpms = HistPropMaps;
                    foreach (BELLATORHistPropCompPropMapping hpcpm in hpcpms)
                    {
                        if (hpcpm.SiteComponentPropID == lscProp.ID)
                        {
                            arrDependents.Add(hpcpm);
                        }
                    }
                }
            }
            else if (null != lscpObj)
            {
                BELLATORHistPropCompPropMappings hpcpms = HistPropMaps;
                foreach (BELLATORHistPropCompPropMapping hpcpm in hpcpms)
                {
                    if (hpcpm.SiteComponentPropID == lscpObj.ID)
                    {
                        arrDependents.Add(hpcpm);
                    }
                }
            }
            return arrDependents;
        }

        public static ArrayList CheckForSimplePropertyMapping(BELLATORMasterProperty masterPropObj)
        {
            ArrayList arrDependents = new ArrayList();
            arrDependents = internalCheckForSimplePropertyMapping(masterPropObj, null);
            return arrDependents;
        }

        public static ArrayList CheckForSimplePropertyMapping(BELLATORSiteComponentProperty siteCompPropObj)
        {
            ArrayList arrDependents = new ArrayList();
            arrDependents = internalCheckForSimplePropertyMapping(null, siteCompPropObj);
            return arrDependents;
        }
        #endregion 

        /// <summary>
        /// Each CascadeGPChanges overload returns two lists and writes neither to the database.
        /// Deletions are only collected, while the created values have already been attached in
        /// memory to their group properties by the creator methods.
        /// </summary>
        public static void CascadeGPChanges(BELLATORMasterProperty lmp, bool _modeID, out ArrayList arrDeletedQvalues, out ArrayList arrInsertedQValues)
        {
            ArrayList arrInsertQValues = new ArrayList();
            ArrayList arrDeleteQValues = new ArrayList();
            internalCascadeGroupProertiesChanges(lmp, null, _modeID, out arrDeleteQValues, out arrInsertQValues);
            arrDeletedQvalues = arrDeleteQValues;
            arrInsertedQValues = arrInsertQValues;
            return;
        }

        public static void CascadeGPChanges(BELLATORPropertyType type, bool _modeID, out ArrayList arrDeletedQvalues, out ArrayList arrInsertedQValues)
        {
            ArrayList arrInsertQValues = new ArrayList();
            ArrayList arrDeleteQValues = new ArrayList();
            internalCascadeGroupProertiesChanges(null, type, _modeID, out arrDeleteQValues, out arrInsertQValues);
            arrDeletedQvalues = arrDeleteQValues;
            arrInsertedQValues = arrInsertQValues;
            return;
        }

        /// <summary>
        /// Works out, for each site group property that corresponds to the given master property,
        /// or to every master property of the given type, which qualifier values to delete and
        /// which replacements to create. _modeID chooses between one default-mode set and one value
        /// per non-zero project mode. When type is null, masterProperty must not be null.
        /// </summary>
        private static void internalCascadeGroupProertiesChanges(BELLATORMasterProperty masterProperty, BELLATORPropertyType type, bool _modeID, out ArrayList arrDeletedQvalues, out ArrayList arrInsertedQValues)
        {
            ArrayList arrInsertQValues = new ArrayList();
            ArrayList arrDeleteQValues = new ArrayList();

            if (type == null)
            {
                string sMasterPropertyID = masterProperty.PropID;
                BELLATORGroupProperties masterGroupProp = MasterGroupPropertiesObj.
                GetGroupPropertiesForPropTypeAndPropertyID(masterProperty.Type, sMasterPropertyID);

                foreach (BELLATORGroupProperty masterGrpProps in masterGroupProp)
                {
                    BELLATORSiteComponentProperties siteCompProps = SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(sMasterPropertyID);
                    if (!_modeID)
                    {
                        foreach (BELLATORSiteComponentProperty siteCompProp in siteCompProps)
                        {
                            BELLATORSiteComponentGroupProperties siteCompGrpProps = SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromSiteCompPropID(siteCompProp.ID);
                            BELLATORSiteComponentGroupProperty bellatorSCGP = siteCompGrpProps.GetSiteCompGroupPropFromName(masterGrpProps.AttributeName);
                            if (bellatorSCGP == null)
                                continue;
                            List<IPropertyValue> qualifierVals = SiteGroupPropertyQualifierValuesObj.
                                GetGroupQualifierValuesFromGroupPropID(bellatorSCGP.GroupPropertyID);
                            if (qualifierVals != null)
                            {
                                foreach (IPropertyValue qVal in qualifierVals)
                                {
                                    BELLATORSiteGroupPropertyQualifierValue qualifierVal = qVal as BELLATORSiteGroupPropertyQualifierValue;
                                    // Every existing value is queued for deletion, whether or not
                                    // it has a lookup qualifier.
                                    if (qualifierVal.LookUpQualifierID == null)//for default mode
                                    {
                                        arrDeleteQValues.Add(qualifierVal);
                                    }
                                    else
                                    {
                                        arrDeleteQValues.Add(qualifierVal);
                                    }
                                }
                                // Replacements are created only when the value lookup returned a
                                // list. A group property without a value list gets neither
                                // deletions nor replacements.
                                arrInsertQValues = CreateQValuesForDefaultMode(bellatorSCGP, arrInsertQValues);
                            }

                        }
                    }
                    else
                    {
                        foreach (BELLATORSiteComponentProperty siteCompProp in siteCompProps)
                        {
                            BELLATORSiteComponentGroupProperties siteCompGrpProps = SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromSiteCompPropID(siteCompProp.ID);
                            BELLATORSiteComponentGroupProperty bellatorSCGP = siteCompGrpProps.GetSiteCompGroupPropFromName(masterGrpProps.AttributeName);
                            if (bellatorSCGP != null)
                            {
                                List<IPropertyValue> qualifierVals = SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValuesFromGroupPropID(bellatorSCGP.GroupPropertyID);
                                if (qualifierVals != null)
                                {
                                    foreach (IPropertyValue qVal in qualifierVals)
                                    {
                                        BELLATORSiteGroupPropertyQualifierValue qualifierVal = qVal as BELLATORSiteGroupPropertyQualifierValue;
                                        if (qualifierVal.LookUpQualifierID == null)//for default mode
                                        {
                                            arrDeleteQValues.Add(qualifierVal);
                                        }
                                        else
                                        {
                                            arrDeleteQValues.Add(qualifierVal);
                                        }
                                    }
                                    arrInsertQValues = CreateQvaluesForModeTrue(bellatorSCGP, arrInsertQValues);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // The type branch reads the group properties already attached to each site
                // component property instead of filtering the global collection. It uses the name
                // match without a null test, so each such property must have a group property with
                // every attribute name.
                BELLATORMasterProperties bellatorMasterProps = MasterComponentPropertiesObj.GetMasterPropertiesByPropType(type.ID);

                foreach (BELLATORMasterProperty bellatorMasterProp in bellatorMasterProps)
                {
                    string sMasterPropertyID = bellatorMasterProp.PropID;
                    BELLATORGroupProperties masterGroupProp = MasterGroupPropertiesObj.
                    GetGroupPropertiesForPropTypeAndPropertyID(bellatorMasterProp.Type, sMasterPropertyID);
                    foreach (BELLATORGroupProperty masterGrpProps in masterGroupProp)
                    {
                        BELLATORSiteComponentProperties siteCompProps = SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(sMasterPropertyID);
                        if (!_modeID)
                        {
                            foreach (BELLATORSiteComponentProperty siteCompProp in siteCompProps)
                            {
                                BELLATORSiteComponentGroupProperties siteCompGrpProps = siteCompProp.GroupPpties;
                                BELLATORSiteComponentGroupProperty bellatorSCGP = siteCompGrpProps.GetSiteCompGroupPropFromName(masterGrpProps.AttributeName);
                                List<IPropertyValue> qualifierVals = SiteGroupPropertyQualifierValuesObj.
                                    GetGroupQualifierValuesFromGroupPropID(bellatorSCGP.GroupPropertyID);
                                if (qualifierVals != null)
                                {
                                    foreach (IPropertyValue qVal in qualifierVals)
                                    {
                                        BELLATORSiteGroupPropertyQualifierValue qualifierVal = qVal as BELLATORSiteGroupPropertyQualifierValue;
                                        if (qualifierVal.LookUpQualifierID == null)//for default mode
                                        {
                                            arrDeleteQValues.Add(qualifierVal);
                                        }
                                        else
                                        {
                                            arrDeleteQValues.Add(qualifierVal);
                                        }
                                    }
                                    arrInsertQValues = CreateQValuesForDefaultMode(bellatorSCGP, arrInsertQValues);
                                }
                            }
                        }
                        else
                        {
                            foreach (BELLATORSiteComponentProperty siteCompProp in siteCompProps)
                            {
                                BELLATORSiteComponentGroupProperties siteCompGrpProps =siteCompProp.GroupPpties;
                                BELLATORSiteComponentGroupProperty bellatorSCGP = siteCompGrpProps.GetSiteCompGroupPropFromName(masterGrpProps.AttributeName);
                                List<IPropertyValue> qualifierVals = SiteGroupPropertyQualifierValuesObj.
                                    GetGroupQualifierValuesFromGroupPropID(bellatorSCGP.GroupPropertyID);
                                if (qualifierVals != null)
                                {
                                    foreach (IPropertyValue qVal in qualifierVals)
                                    {
                                        BELLATORSiteGroupPropertyQualifierValue qualifierVal = qVal as BELLATORSiteGroupPropertyQualifierValue;
                                        if (qualifierVal.LookUpQualifierID == null)//for default mode
                                        {
                                            arrDeleteQValues.Add(qualifierVal);
                                        }
                                        else
                                        {
                                            arrDeleteQValues.Add(qualifierVal);
                                        }
                                    }
                                    arrInsertQValues = CreateQvaluesForModeTrue(bellatorSCGP, arrInsertQValues);
                                }
                            }
                        }
                    }
                }
            }
            arrDeletedQvalues = arrDeleteQValues;
            arrInsertedQValues = arrInsertQValues;
            return ;
 
        }

        /// <summary>
        /// Handles a single site component property. Without _modeID, all values of its attached
        /// group properties are queued for deletion and default-mode replacements are created. With
        /// _modeID, a data array type regenerates per-mode values for every group property found in
        /// the global collection. Any other type does so only when at least one lookup qualifier
        /// belongs to the type. objBeforeTypeInfo is read only on the _modeID path, so the type
        /// must exist there.
        /// </summary>
        public static void CascadeGPChanges(BELLATORSiteComponentProperty lscp , bool _modeID, out ArrayList arrDeletedQvalues , out ArrayList arrInsertedQValues)
        {
            ArrayList arrInsertQValues = new ArrayList();
            ArrayList arrDeleteQValues = new ArrayList();
            BELLATORPropertyType objBeforeTypeInfo = ChildModel.PropertyTypes.getPropertyTypeForID(lscp.Type);

            if (!_modeID)
            {
                BELLATORSiteComponentGroupProperties siteCompGrpProps = lscp.GroupPpties;
                foreach (BELLATORSiteComponentGroupProperty lscgp in siteCompGrpProps)
                {
                    List<IPropertyValue> qualifierVals = SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValuesFromGroupPropID(lscgp.GroupPropertyID);
                    if (qualifierVals != null)
                    {
                        foreach (IPropertyValue qVal in qualifierVals)
                        {
                            BELLATORSiteGroupPropertyQualifierValue qualifierVal = qVal as BELLATORSiteGroupPropertyQualifierValue;
                            if (qualifierVal.LookUpQualifierID == null)//for default mode
                            {
                                arrDeleteQValues.Add(qualifierVal);
                            }
                            else
                            {
                                arrDeleteQValues.Add(qualifierVal);
                            }
                        }
                        arrInsertQValues = CreateQValuesForDefaultMode(lscgp, arrInsertQValues);
                    }
                }
            }
            else
            {
                if (objBeforeTypeInfo.IsDataArray)
                {
                    BELLATORSiteComponentGroupProperties siteCompGrpProps = SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromSiteCompPropID(lscp.ID);
                    if (siteCompGrpProps != null && siteCompGrpProps.Count > 0)
                    {
                        foreach (BELLATORSiteComponentGroupProperty lscgp in siteCompGrpProps)
                        {
                            List<IPropertyValue> qualifierVals = SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValuesFromGroupPropID(lscgp.GroupPropertyID);
                            if (qualifierVals != null)
                            {
                                arrInsertQValues = CreateQvaluesForModeTrue(lscgp, arrInsertQValues);
                                foreach (IPropertyValue qVal in qualifierVals)
                                {
                                    BELLATORSiteGroupPropertyQualifierValue qualifierVal = qVal as BELLATORSiteGroupPropertyQualifierValue;
                                    arrDeleteQValues.Add(qualifierVal);
                                }
                            }
                        }
                    }
                }
                else
                {
                    BELLATORLookUpQualifiers objLookUpQuals = new BELLATORLookUpQualifiers();
                    foreach (BELLATORLookUpQualifier objLookUpQual in LookUpQualifiers)
                    {

                        if (objLookUpQual.PropertyID == objBeforeTypeInfo.ID)
                        {
                            objLookUpQuals.Add(objLookUpQual);
                        }
                    }

                    if (objLookUpQuals.Count > 0)
                    {
                        BELLATORSiteComponentGroupProperties siteCompGrpProps = SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromSiteCompPropID(lscp.ID);
                        if (siteCompGrpProps != null && siteCompGrpProps.Count > 0)
                        {
                            foreach (BELLATORSiteComponentGroupProperty lscgp in siteCompGrpProps)
                            {
                                List<IPropertyValue> qualifierVals = SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValuesFromGroupPropID(lscgp.GroupPropertyID);
                                if (qualifierVals != null)
                                {
                                    // The return value is not assigned, but
                                    // CreateQvaluesForModeTrue appends to the list it receives and
                                    // returns that same list, so arrInsertQValues still gets the
                                    // new values.
                                    CreateQvaluesForModeTrue(lscgp, arrInsertQValues);
                                    foreach (IPropertyValue qVal in qualifierVals)
                                    {
                                        BELLATORSiteGroupPropertyQualifierValue qualifierVal = qVal as BELLATORSiteGroupPropertyQualifierValue;
                                        arrDeleteQValues.Add(qualifierVal);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            arrInsertedQValues = arrInsertQValues;
            arrDeletedQvalues = arrDeleteQValues;
        }
        #endregion

        /// <summary>
        /// Creates default-mode (ModeID "0") qualifier values for a group property, appends each to
        /// the given list and to the group property, and returns the same list. A data array type
        /// gets a single value without a lookup qualifier, with its UOM taken from the project
        /// configuration's measurement system. Any other type gets one value per lookup qualifier,
        /// with its UOM taken from the current model measurement system. The property type must
        /// exist, since it is dereferenced first.
        /// </summary>
        private static ArrayList CreateQValuesForDefaultMode(BELLATORSiteComponentGroupProperty lsgp, ArrayList arrInsertQValues)
        {
            if (ChildModel.PropertyTypes.getPropertyTypeForID(lsgp.PropertyID).IsDataArray)
            {
                BELLATORSiteGroupPropertyQualifierValue createdQual = new BELLATORSiteGroupPropertyQualifierValue();
                createdQual.LookUpPropertiesID = lsgp.LookUpPropertiesID;
                createdQual.LookUpQualifierID = null;
                createdQual.MasterPropID = lsgp.MasterPropID;
                createdQual.QualifierID = null;
                createdQual.SiteComponentPropID = lsgp.SiteComponentPropID;
                createdQual.GroupPropertyID = lsgp.GroupPropertyID;
                createdQual.PropertyID = lsgp.PropertyID;
                createdQual.ModeID = "0";

                string sPropertyTypeId = lsgp.PropertyID;
                BELLATORPropertyType propType = ChildModel.PropertyTypes.getPropertyTypeForID(sPropertyTypeId);
                if (propType != null)
                {
                    string sMSysID = ChildModel.BELLATORProjConfigObj.MeasurementSystemCEID;
                    string sModelUom = ChildModel.MeasSysDef.GetLocaleUOM(sMSysID, propType.UOMTypeID);
                    createdQual.ModelUOM = sModelUom;
                }

                createdQual.IsEditable = true ; 
                createdQual.ReadOnlyAccess = false ; 
                createdQual.Direction = "" ; 
                createdQual.Derivation = "" ; 

                arrInsertQValues.Add(createdQual);
                lsgp.GroupPptiesQualifierValues.Add(createdQual);
            }
            else
            {
                BELLATORLookUpQualifiers objLookUpQuals = ChildModel.LookUpQualifiers.getLookUpQualifiersForPropType(lsgp.PropertyID);
                foreach (BELLATORLookUpQualifier objLookUpQual in objLookUpQuals)
                {
                    BELLATORSiteGroupPropertyQualifierValue createdQual = new BELLATORSiteGroupPropertyQualifierValue();
                    createdQual.LookUpPropertiesID = lsgp.LookUpPropertiesID;
                    createdQual.LookUpQualifierID = objLookUpQual.LookUpQualifierID;
                    createdQual.MasterPropID = lsgp.MasterPropID;
                    createdQual.QualifierID = objLookUpQual.QualifierID;
                    createdQual.SiteComponentPropID = lsgp.SiteComponentPropID;
                    createdQual.GroupPropertyID = lsgp.GroupPropertyID;
                    createdQual.PropertyID = lsgp.PropertyID;
                    createdQual.ModelUOM = ChildModel.MeasSysDef.GetLocaleUOM(MeasurementSystems.GetCurrentModelUOM().ID, objLookUpQual.UOMTypeID);

                    createdQual.IsEditable = true;
                    createdQual.ReadOnlyAccess = false;
                    createdQual.Direction = "";
                    createdQual.Derivation = "";

                    createdQual.ModeID = "0";
                    arrInsertQValues.Add(createdQual);
                    lsgp.GroupPptiesQualifierValues.Add(createdQual);
                }
            }
            return arrInsertQValues;
        }

        /// <summary>
        /// Creates one default-mode value for a single given lookup qualifier.
        /// internalUpdateGroupPropsForQualifiers uses it to fill the gap a newly added qualifier
        /// leaves.
        /// </summary>
        private static ArrayList CreateQvaluesForQualiferForDefaultMode(BELLATORSiteComponentGroupProperty lscgp, BELLATORLookUpQualifier lookUpQualifier, ArrayList CreatedQualifierValues)
        {
            BELLATORSiteGroupPropertyQualifierValue createdQual = new BELLATORSiteGroupPropertyQualifierValue();
            createdQual.LookUpPropertiesID = lscgp.LookUpPropertiesID;
            createdQual.LookUpQualifierID = lookUpQualifier.LookUpQualifierID;
            createdQual.MasterPropID = lscgp.MasterPropID;
            createdQual.QualifierID = lookUpQualifier.QualifierID;
            createdQual.SiteComponentPropID = lscgp.SiteComponentPropID;
            createdQual.GroupPropertyID = lscgp.GroupPropertyID;
            createdQual.PropertyID = lscgp.PropertyID;
            createdQual.ModelUOM = ChildModel.MeasSysDef.GetLocaleUOM(MeasurementSystems.GetCurrentModelUOM().ID, lookUpQualifier.UOMTypeID);

            createdQual.IsEditable = true;
            createdQual.ReadOnlyAccess = false;
            createdQual.Direction = "";
            createdQual.Derivation = "";

            createdQual.ModeID = "0";
            CreatedQualifierValues.Add(createdQual);
            lscgp.GroupPptiesQualifierValues.Add(createdQual);
            return CreatedQualifierValues;
        }

        /// <summary>
        /// Per-mode counterpart of CreateQValuesForDefaultMode. A data array type gets one value
        /// per project mode other than "0"; any other type gets one value per lookup qualifier and
        /// mode pair. Direction comes from the property type or from the lookup qualifier, and
        /// setDerivataionForQvalue then sets Derivation. For example, two lookup qualifiers with
        /// project modes 0, 1, 2 and 3 give 2 × 3 = 6 values.
        /// </summary>
        private static ArrayList CreateQvaluesForModeTrue(BELLATORSiteComponentGroupProperty lsgp, ArrayList toInsertSiteCompGrpQualiferValue)
        {
            if (ChildModel.PropertyTypes.getPropertyTypeForID(lsgp.PropertyID).IsDataArray)
            {
                string sMasterPropertyID = lsgp.PropertyID;
                string sModelUom = null;
                BELLATORPropertyType pType = ChildModel.PropertyTypes.getPropertyTypeForID(sMasterPropertyID);
                if (pType != null)
                {
                    string sMSysID = ChildModel.BELLATORProjConfigObj.MeasurementSystemCEID;
                    sModelUom = ChildModel.MeasSysDef.GetLocaleUOM(sMSysID, pType.UOMTypeID);
                }

                foreach (BELLATORMode objMode in ProjectModes)
                {
                    if (objMode.ModeId != "0")
                    {
                        BELLATORSiteGroupPropertyQualifierValue createdLscpv = new BELLATORSiteGroupPropertyQualifierValue();
                        createdLscpv.LookUpPropertiesID = lsgp.LookUpPropertiesID;
                        createdLscpv.LookUpQualifierID = null;
                        createdLscpv.MasterPropID = lsgp.MasterPropID;
                        createdLscpv.QualifierID = null;
                        createdLscpv.SiteComponentPropID = lsgp.SiteComponentPropID;
                        createdLscpv.GroupPropertyID = lsgp.GroupPropertyID;
                        createdLscpv.PropertyID = lsgp.PropertyID;
                        // ModeID and Direction are set before setDerivataionForQvalue because that
                        // method reads both.
                        createdLscpv.ModeID = objMode.ModeId;
                        createdLscpv.ModelUOM = sModelUom;

                        createdLscpv.IsEditable = true;
                        createdLscpv.ReadOnlyAccess = false;
                        createdLscpv.Direction = ChildModel.PropertyTypes.getPropertyTypeForID(lsgp.PropertyID).Direction;
                        setDerivataionForQvalue(createdLscpv);

                        toInsertSiteCompGrpQualiferValue.Add(createdLscpv);
                        lsgp.GroupPptiesQualifierValues.Add(createdLscpv);
                    }
                }
            }
            else
            {
                BELLATORLookUpQualifiers objLookUpQuals = ChildModel.LookUpQualifiers.getLookUpQualifiersForPropType(lsgp.PropertyID);
                foreach (BELLATORLookUpQualifier objLookUpQual in objLookUpQuals)
                {
                    foreach (BELLATORMode objMode in ProjectModes)
                    {
                        if (objMode.ModeId != "0")
                        {
                            BELLATORSiteGroupPropertyQualifierValue createdLscpv = new BELLATORSiteGroupPropertyQualifierValue();
                            createdLscpv.LookUpPropertiesID = lsgp.LookUpPropertiesID;
                            createdLscpv.LookUpQualifierID = objLookUpQual.LookUpQualifierID;
                            createdLscpv.MasterPropID = lsgp.MasterPropID;
                            createdLscpv.QualifierID = objLookUpQual.QualifierID;
                            createdLscpv.SiteComponentPropID = lsgp.SiteComponentPropID;
                            createdLscpv.GroupPropertyID = lsgp.GroupPropertyID;
                            createdLscpv.PropertyID = lsgp.PropertyID;
                            createdLscpv.ModeID = objMode.ModeId;
                            createdLscpv.ModelUOM = ChildModel.MeasSysDef.GetLocaleUOM(MeasurementSystems.GetCurrentModelUOM().ID, objLookUpQual.UOMTypeID);

                            createdLscpv.IsEditable = true;
                            createdLscpv.ReadOnlyAccess = false;
                            createdLscpv.Direction = LookUpQualifiers.getLookUpQualifierForLkupQualifierID(objLookUpQual.LookUpQualifierID).Direction;
                            setDerivataionForQvalue(createdLscpv);

                            toInsertSiteCompGrpQualiferValue.Add(createdLscpv);
                            lsgp.GroupPptiesQualifierValues.Add(createdLscpv);
                        }
                    }
                }
            }
            return toInsertSiteCompGrpQualiferValue;
        }

        /// <summary>
        /// Chooses Derivation from ModeID and Direction. Mode "1" gives "4" when PropertyValue is
        /// non-empty and "1" otherwise. Modes "2" and "3" give "7" for Direction "2", and otherwise
        /// "4" or "22" respectively. Any other mode leaves Derivation unchanged. For example, mode
        /// "3" with Direction "1" gives "22".
        /// </summary>
        private static void setDerivataionForQvalue(BELLATORSiteGroupPropertyQualifierValue createdLscpv)
        {
            //derivitive for different mode.
            if (createdLscpv.ModeID == "1")
            {
                if (null != createdLscpv.PropertyValue && createdLscpv.PropertyValue != "")
                {
                    createdLscpv.Derivation = "4";
                }
                else
                {
                    createdLscpv.Derivation = "1";
                }
            }
            else if (createdLscpv.ModeID == "2")
            {
                if (createdLscpv.Direction != "2")
                {
                    createdLscpv.Derivation = "4";//input
                }
                else
                {
                    createdLscpv.Derivation = "7";//output.
                }
            }
            else if (createdLscpv.ModeID == "3")
            {
                if (createdLscpv.Direction != "2")
                {
                    createdLscpv.Derivation = "22";//input
                }
                else
                {
                    createdLscpv.Derivation = "7";//output.
                }
            }
        }

        /// <summary>
        /// Creates one value per non-zero project mode for a single given lookup qualifier. ModeID
        /// is set before the derivation step because Derivation depends on it.
        /// </summary>
        private static ArrayList CreateQvaluesForQualiferForModeTrue(BELLATORSiteComponentGroupProperty lscgp, BELLATORLookUpQualifier lookUpQualifier, ArrayList CreatedQualifierValues)
        {
            //Create qvlaues for each modeid
            foreach (BELLATORMode objMode in ProjectModes)
            {
                if (objMode.ModeId != "0")
                {
                    BELLATORSiteGroupPropertyQualifierValue createdLscpv = new BELLATORSiteGroupPropertyQualifierValue();
                    createdLscpv.LookUpPropertiesID = lscgp.LookUpPropertiesID;
                    createdLscpv.LookUpQualifierID = lookUpQualifier.LookUpQualifierID;
                    createdLscpv.MasterPropID = lscgp.MasterPropID;
                    createdLscpv.QualifierID = lookUpQualifier.QualifierID;
                    createdLscpv.SiteComponentPropID = lscgp.SiteComponentPropID;
                    createdLscpv.GroupPropertyID = lscgp.GroupPropertyID;
                    createdLscpv.PropertyID = lscgp.PropertyID;
                    createdLscpv.ModelUOM = ChildModel.MeasSysDef.GetLocaleUOM(MeasurementSystems.GetCurrentModelUOM().ID, lookUpQualifier.UOMTypeID);

                    createdLscpv.IsEditable = true;
                    createdLscpv.ReadOnlyAccess = false;
                    createdLscpv.Direction = LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lookUpQualifier.LookUpQualifierID).Direction;
                    createdLscpv.ModeID = objMode.ModeId;
                    setDerivataionForQvalue(createdLscpv);

                    CreatedQualifierValues.Add(createdLscpv);
                    lscgp.GroupPptiesQualifierValues.Add(createdLscpv);
                }
            }
            return CreatedQualifierValues;
        }
 
        #region Update LookUpProps series

        /// <summary>
        /// The overloads without a property type ID examine every type, while those with one limit
        /// the work to that type. The out lists hold the group properties to insert and to delete.
        /// </summary>
        public static void UpdateMasterLookUpProperties(out ArrayList arrMasterGroupedPropsInsert, out ArrayList arrMasterGroupedPropsDelete)
        {
            ArrayList masterGroupedPropsInsert = new ArrayList();
            ArrayList masterGroupedPropsDelete = new ArrayList();

            internalUpdateMasterLookUpProperties(null, out masterGroupedPropsInsert, out masterGroupedPropsDelete);
            arrMasterGroupedPropsDelete = masterGroupedPropsDelete;
            arrMasterGroupedPropsInsert = masterGroupedPropsInsert;
            return;
        }

        public static void UpdateMasterLookUpProperties(string propertyID, out ArrayList arrMasterGroupedPropsInsert, out ArrayList arrMasterGroupedPropsDelete)
        {
            ArrayList masterGroupedPropsInsert = new ArrayList();
            ArrayList masterGroupedPropsDelete = new ArrayList();

            internalUpdateMasterLookUpProperties(propertyID, out masterGroupedPropsInsert, out masterGroupedPropsDelete);
            arrMasterGroupedPropsDelete = masterGroupedPropsDelete;
            arrMasterGroupedPropsInsert = masterGroupedPropsInsert;
            return;
        }

        /// <summary>
        /// After the group properties to insert and delete are known, qualifier values are created
        /// for each new one: per mode when its property type's ModeID flag is set, default-mode
        /// otherwise. The type must exist, since its flag is read without a test.
        /// </summary>
        public static void UpdateSiteComponentsLookUpProperties(out ArrayList arrGroupedPropsInsert, out ArrayList arrGroupedPropsDelete, out ArrayList createdQvalues)
        {
            ArrayList masterGroupedPropsInsert = new ArrayList();
            ArrayList masterGroupedPropsDelete = new ArrayList();
            ArrayList createdQualifierValues = new ArrayList();

            internalUpdateSiteComponentsLookUpProperties(null, out masterGroupedPropsInsert, out masterGroupedPropsDelete);
            arrGroupedPropsDelete = masterGroupedPropsDelete;
            arrGroupedPropsInsert = masterGroupedPropsInsert;


            for (int i = 0; i < arrGroupedPropsInsert.Count; i++)
            {
                BELLATORSiteComponentGroupProperty objComp = arrGroupedPropsInsert[i] as BELLATORSiteComponentGroupProperty;
                BELLATORPropertyType objType = ChildModel.PropertyTypes.getPropertyTypeForID(objComp.PropertyID);
                if (objType.ModeID)
                    createdQualifierValues = CreateQvaluesForModeTrue(objComp, createdQualifierValues);
                else
                    createdQualifierValues = CreateQValuesForDefaultMode(objComp, createdQualifierValues);
            }

            createdQvalues = createdQualifierValues;
            return;
        }

        public static void UpdateSiteComponentsLookUpProperties(string propertyID, out ArrayList arrGroupedPropsInsert, out ArrayList arrGroupedPropsDelete, out ArrayList createdQvalues)
        {
            ArrayList masterGroupedPropsInsert = new ArrayList();
            ArrayList masterGroupedPropsDelete = new ArrayList();
            ArrayList createdQualifierValues = new ArrayList();

            internalUpdateSiteComponentsLookUpProperties(propertyID, out masterGroupedPropsInsert, out masterGroupedPropsDelete);
            arrGroupedPropsDelete = masterGroupedPropsDelete;
            arrGroupedPropsInsert = masterGroupedPropsInsert;


            for (int i = 0; i < arrGroupedPropsInsert.Count; i++)
            {
                BELLATORSiteComponentGroupProperty objComp = arrGroupedPropsInsert[i] as BELLATORSiteComponentGroupProperty;
                BELLATORPropertyType objType = ChildModel.PropertyTypes.getPropertyTypeForID(objComp.PropertyID);
                if (objType.ModeID)
                    createdQualifierValues = CreateQvaluesForModeTrue(objComp, createdQualifierValues);
                else
                    createdQualifierValues = CreateQValuesForDefaultMode(objComp, createdQualifierValues);
            }

            createdQvalues = createdQualifierValues;
            return;
        }
        #endregion Update LookUpProps series

        #region MyRegion
        /// <summary>
        /// Reconciles master group properties with lookup properties. Matching group properties get
        /// their name and description refreshed in place, missing ones are proposed for insertion,
        /// and those whose lookup property no longer exists are proposed for deletion. No
        /// collection gains or loses items here.
        /// </summary>
        private static void internalUpdateMasterLookUpProperties(string propertyID, out ArrayList masterGroupedPropsInsert, out ArrayList masterGroupedPropsDelete)
        {
            ArrayList insertArrayList = new ArrayList();
            ArrayList deleteArryList = new ArrayList();
            ArrayList dependencyArrayList = new ArrayList();
            if (null == propertyID)
            {
                BELLATORLookUpProperties lkUpPropName = LookUpProperties;

                BELLATORGroupProperties grppy = MasterGroupPropertiesObj;
                foreach (BELLATORGroupProperty g in grppy)
                {
                    // All-types pass: a group property matches on both PropertyID and
                    // LookUpPropertiesID. Without a match, a new group property is built from the
                    // first lookup property of the same type; if the type has no lookup property
                    // at all, nothing is queued.
                    bool found = false;
                    foreach (BELLATORLookUpProperty n in lkUpPropName)
                    {
                        if (g.PropertyID == n.PropertyID && g.LookUpPropertiesID == n.LookUpPropertiesID)
                        {
                            g.AttributeName = n.Name;
                            g.AttributeDescription = n.Description;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        BELLATORGroupProperty lscpg = new BELLATORGroupProperty();
                        foreach (BELLATORLookUpProperty n in lkUpPropName)
                        {
                            if (g.PropertyID == n.PropertyID)
                            {
                                lscpg.MasterPropertyID = g.MasterPropertyID;
                                lscpg.AttributeName = n.Name;
                                lscpg.AttributeDescription = n.Description;
                                lscpg.PropertyID = n.PropertyID;
                                lscpg.LookUpPropertiesID = n.LookUpPropertiesID;
                                lscpg.Direction = g.Direction;
                                lscpg.Derivation = g.Derivation;
                                if (!insertArrayList.Contains(lscpg))
                                    insertArrayList.Add(lscpg);
                                break;
                            }
                        }
                    }
                    // deleteArryList collects each distinct PropertyID seen; it serves only the
                    // count check below.
                    if (!deleteArryList.Contains(g.PropertyID))
                        deleteArryList.Add(g.PropertyID);
                }

                // A type with fewer lookup properties than group properties has lost lookup
                // properties; for example, 2 lookup properties against 3 group properties starts a
                // scan. That scan covers every group property in grppy, of any type, and queues
                // each one whose LookUpPropertiesID matches no lookup property.
                for (int i = 0; i < deleteArryList.Count; i++)
                {
                    BELLATORLookUpProperties tempLkUpProps = lkUpPropName.getLookUpPropertiesForPropTypeID(deleteArryList[i].ToString());

                    int iLkUpPropCount = tempLkUpProps.Count;
                    BELLATORGroupProperties grpPropsForType = grppy.GetGroupPropertiesForPropType(deleteArryList[i].ToString());
                    int iGrpPropCount = grpPropsForType.Count;
                    if (iLkUpPropCount < iGrpPropCount)
                    {
                        foreach (BELLATORGroupProperty g in grppy)
                        {
                            bool found = false;
                            foreach (BELLATORLookUpProperty n in lkUpPropName)
                            {
                                if (g.LookUpPropertiesID == n.LookUpPropertiesID)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                if (!dependencyArrayList.Contains(g))
                                    dependencyArrayList.Add(g);
                            }
                        }
                    }
                }
            }
            else
            {
                // Single-type pass: group properties are matched on LookUpPropertiesID alone, and
                // those without a match are queued for deletion.
                BELLATORLookUpProperties lkUpPropName = LookUpProperties.getLookUpPropertiesForPropTypeID(propertyID);
                BELLATORGroupProperties grppy = MasterGroupPropertiesObj.GetGroupPropertiesForPropType(propertyID);
                foreach (BELLATORGroupProperty g in grppy)
                {
                    bool found = false;
                    foreach (BELLATORLookUpProperty n in lkUpPropName)
                    {
                        if (g.LookUpPropertiesID == n.LookUpPropertiesID)
                        {
                            g.AttributeName = n.Name;
                            g.AttributeDescription = n.Description;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        if (!dependencyArrayList.Contains(g))
                            dependencyArrayList.Add(g);
                    }
                }
                // For each lookup property with no group property yet, lscpg is the last group
                // property seen in the inner scan, kept across outer iterations, and serves as a
                // template. The clone is filtered to group properties sharing the template's
                // LookUpPropertiesID, and one new group property is built per match. For example,
                // with lookup properties A, B and C and masters M1 and M2 that have group
                // properties for A and B only, C is missing; the template is M2's B, and filtering
                // on B builds one new group property for M1 and one for M2.
                BELLATORGroupProperty lscpg = new BELLATORGroupProperty();
                foreach (BELLATORLookUpProperty n in lkUpPropName)
                {
                    bool found = false;
                    string sCompID = "";
                    foreach (BELLATORGroupProperty g in grppy)
                    {
                        if (g.LookUpPropertiesID == n.LookUpPropertiesID)
                        {
                            found = true;
                            break;
                        }
                        sCompID = g.MasterPropertyID;
                        lscpg = g;
                    }
                    if (!found)
                    {
                        BELLATORGroupProperties tempGrpProps = grppy.Clone() as BELLATORGroupProperties;
                        // The filter is set on the clone, so the shared grppy stays unfiltered.
                        tempGrpProps.ItemFilter = "LookUpPropertiesID = " + lscpg.LookUpPropertiesID;
                        foreach (BELLATORGroupProperty g in tempGrpProps)
                        {
                            BELLATORGroupProperty bellatorTemp = new BELLATORGroupProperty();
                            bellatorTemp.MasterPropertyID = g.MasterPropertyID;
                            bellatorTemp.AttributeName = n.Name;
                            bellatorTemp.AttributeDescription = n.Description;
                            bellatorTemp.PropertyID = n.PropertyID;
                            bellatorTemp.LookUpPropertiesID = n.LookUpPropertiesID;
                            bellatorTemp.Direction = g.Direction;
                            bellatorTemp.Derivation = g.Derivation;
                            if (!insertArrayList.Contains(bellatorTemp))
                                insertArrayList.Add(bellatorTemp);
                        }
                    }
                }
            }
            masterGroupedPropsInsert = insertArrayList;
            masterGroupedPropsDelete = dependencyArrayList;
        }

        /// <summary>
        /// Site component counterpart of internalUpdateMasterLookUpProperties, with the same insert
        /// and delete rules. New group properties copy only SiteComponentPropID, and the
        /// single-type pass matches on both PropertyID and LookUpPropertiesID.
        /// </summary>
        private static void internalUpdateSiteComponentsLookUpProperties(string propertyID, out ArrayList groupedPropsInsert, out ArrayList groupedPropsDelete)
        {
            ArrayList insertArrayList = new ArrayList();
            ArrayList deleteArryList = new ArrayList();
            ArrayList dependencyArrayList = new ArrayList();
            if (null == propertyID)
            {
                BELLATORLookUpProperties lkUpPropName = LookUpProperties;

                BELLATORSiteComponentGroupProperties grppy = SiteComponentGroupPropertiesObj;
                foreach (BELLATORSiteComponentGroupProperty g in grppy)
                {
                    bool found = false;
                    foreach (BELLATORLookUpProperty n in lkUpPropName)
                    {
                        if (g.PropertyID == n.PropertyID && g.LookUpPropertiesID == n.LookUpPropertiesID)
                        {
                            g.AttributeName = n.Name;
                            g.AttributeDescription = n.Description;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        BELLATORSiteComponentGroupProperty lscpg = new BELLATORSiteComponentGroupProperty();
                        foreach (BELLATORLookUpProperty n in lkUpPropName)
                        {
                            if (g.PropertyID == n.PropertyID)
                            {
                                lscpg.SiteComponentPropID = g.SiteComponentPropID;
                                lscpg.AttributeName = n.Name;
                                lscpg.AttributeDescription = n.Description;
                                lscpg.PropertyID = n.PropertyID;
                                lscpg.LookUpPropertiesID = n.LookUpPropertiesID;
                                if (!insertArrayList.Contains(lscpg))
                                    insertArrayList.Add(lscpg);
                                break;
                            }
                        }
                    }
                    if (!deleteArryList.Contains(g.PropertyID))
                        deleteArryList.Add(g.PropertyID);
                }

                for (int i = 0; i < deleteArryList.Count; i++)
                {
                    BELLATORLookUpProperties tempLkUpProps = lkUpPropName.getLookUpPropertiesForPropTypeID(deleteArryList[i].ToString());
                    int iLkUpPropCount = tempLkUpProps.Count;
                    BELLATORSiteComponentGroupProperties grpPropsForType = grppy.FilterGroupPropertiesByPropertyType(deleteArryList[i].ToString()) ; 
                    int iGrpPropCount = grpPropsForType.Count;
                    if (iLkUpPropCount < iGrpPropCount)
                    {
                        foreach (BELLATORSiteComponentGroupProperty g in grppy)
                        {
                            bool found = false;
                            foreach (BELLATORLookUpProperty n in lkUpPropName)
                            {
                                if (g.LookUpPropertiesID == n.LookUpPropertiesID)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                if (!dependencyArrayList.Contains(g))
                                    dependencyArrayList.Add(g);
                            }
                        }
                    }
                }
            }
            else
            {
                BELLATORLookUpProperties lkUpPropName = LookUpProperties.getLookUpPropertiesForPropTypeID(propertyID);
                BELLATORSiteComponentGroupProperties grppy = SiteComponentGroupPropertiesObj.FilterGroupPropertiesByPropertyType(propertyID);
                foreach (BELLATORSiteComponentGroupProperty g in grppy)
                {
                    bool found = false;
                    foreach (BELLATORLookUpProperty n in lkUpPropName)
                    {
                        if (g.PropertyID == n.PropertyID && g.LookUpPropertiesID == n.LookUpPropertiesID)
                        {
                            g.AttributeName = n.Name;
                            g.AttributeDescription = n.Description;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        if (!dependencyArrayList.Contains(g))
                            dependencyArrayList.Add(g);
                    }
                }
                BELLATORSiteComponentGroupProperty lscpg = new BELLATORSiteComponentGroupProperty();
                foreach (BELLATORLookUpProperty n in lkUpPropName)
                {
                    bool found = false;
                    foreach (BELLATORSiteComponentGroupProperty g in grppy)
                    {
                        if (g.LookUpPropertiesID == n.LookUpPropertiesID)
                        {
                            found = true;
                            break;
                        }
                        lscpg = g;
                    }
                    if (!found)
                    {
                        BELLATORSiteComponentGroupProperties tempGrpProps = grppy.Clone() as BELLATORSiteComponentGroupProperties;
                        tempGrpProps.ItemFilter = "LookUpPropertiesID = " + lscpg.LookUpPropertiesID;
                        foreach (BELLATORSiteComponentGroupProperty g in tempGrpProps)
                        {
                            BELLATORSiteComponentGroupProperty bellatorTemp = new BELLATORSiteComponentGroupProperty();
                            bellatorTemp.SiteComponentPropID = g.SiteComponentPropID;
                            bellatorTemp.AttributeName = n.Name;
                            bellatorTemp.AttributeDescription = n.Description;
                            bellatorTemp.PropertyID = n.PropertyID;
                            bellatorTemp.LookUpPropertiesID = n.LookUpPropertiesID;
                            if (!insertArrayList.Contains(bellatorTemp))
                                insertArrayList.Add(bellatorTemp);
                        }
                    }
                }
            }

            groupedPropsInsert = insertArrayList;
            groupedPropsDelete = dependencyArrayList;
        }
        #endregion

        public static void UpdateGroupPropsForQualifiers(string propTypeId, out ArrayList createdQualifierValues)
        {
            ArrayList createdQualifierValuesTemp = new ArrayList();
            internalUpdateGroupPropsForQualifiers(propTypeId, out createdQualifierValuesTemp);
            createdQualifierValues = createdQualifierValuesTemp;
            return ;
        }

        /// <summary>
        /// For each site component property of the type and each of its attached group properties,
        /// values are created for every lookup qualifier of the type that the group property has no
        /// values for yet. They are per mode when the group property's ModeID flag is set. A null
        /// lookup qualifier ID is searched as an empty string.
        /// </summary>
        private static void internalUpdateGroupPropsForQualifiers(string propTypeID, out ArrayList createdQualifierValues)
        {
            ArrayList CreatedQualifierValues = new ArrayList();
            BELLATORSiteComponentProperties compPropsForType = SiteComponentPropertiesObj.FilterPropertiesByPropertyType(propTypeID) ; 
            foreach (BELLATORSiteComponentProperty siteCompProp in compPropsForType)
            {
                BELLATORSiteComponentGroupProperties grpPropsForType = siteCompProp.GroupPpties ; 
                foreach (BELLATORSiteComponentGroupProperty grpProp in grpPropsForType)
                {
                    BELLATORSiteGroupPropertyQualifierValues qualifiers = grpProp.GroupPptiesQualifierValues;
                    BELLATORLookUpQualifiers lkupForType = LookUpQualifiers.getLookUpQualifiersForPropType(propTypeID);
                    foreach (BELLATORLookUpQualifier node in lkupForType)
                    {
                        bool foundQualifierForNode = false;
                        string sLookUpQualID = node.LookUpQualifierID == null ? "" : node.LookUpQualifierID.ToString(SymConverter.Culture); 
                        if (qualifiers.GetGroupQualifierValuesFromLkupQualID(sLookUpQualID).Count>0)
                            foundQualifierForNode = true;

                        if (!foundQualifierForNode)
                        {
                            if (grpProp.ModeID)
                            {
                                CreatedQualifierValues = CreateQvaluesForQualiferForModeTrue(grpProp, node, CreatedQualifierValues);
                            }
                            else
                            {
                                CreatedQualifierValues = CreateQvaluesForQualiferForDefaultMode(grpProp, node, CreatedQualifierValues);
                            }

                        }
                    }
                }
            }
            createdQualifierValues = CreatedQualifierValues;
            return;
        }

        public static void CreateGroupedProperties(BELLATORSiteComponentProperty siteCompProp, out ArrayList CreatedGroupedProperties, out ArrayList CreatedGroupPropertiesQValues)
        {
            ArrayList CreatedGroupedPropertiesTemp = new ArrayList();
            ArrayList CreatedGroupPropertiesQValuesTemp = new ArrayList();
            internalCreateGroupedProperties(siteCompProp, out CreatedGroupedPropertiesTemp, out CreatedGroupPropertiesQValuesTemp);
            CreatedGroupedProperties = CreatedGroupedPropertiesTemp;
            CreatedGroupPropertiesQValues = CreatedGroupPropertiesQValuesTemp;
            return ; 
        }

        /// <summary>
        /// Builds site group properties for a site component property. With a master property, one
        /// is built per master group property of that type and master property, attached to the
        /// site component property, and given default or per-mode values according to the master
        /// group property's ModeID flag. Without one, one is built per lookup property of the type,
        /// and the site component property's ModeID flag decides. In that second branch the new
        /// group properties are only returned, not attached.
        /// </summary>
        private static void internalCreateGroupedProperties(BELLATORSiteComponentProperty siteCompProp, out ArrayList CreatedGroupedProperties, out ArrayList CreatedGroupPropertiesQValues)
        {
            ArrayList CreatedGroupedPropertiesTemp = new ArrayList();
            ArrayList CreatedGroupPropertiesQValuesTemp = new ArrayList();
            if (null != siteCompProp.PropertyID)
            {
                BELLATORGroupProperties masterGroupProperties = MasterGroupPropertiesObj.GetGroupPropertiesForPropTypeAndPropertyID(siteCompProp.Type, siteCompProp.PropertyID);
                foreach (BELLATORGroupProperty masterGrpProps in masterGroupProperties)
                {
                    BELLATORSiteComponentGroupProperty lscgp = new BELLATORSiteComponentGroupProperty();
                    lscgp.AttributeName = masterGrpProps.AttributeName;
                    lscgp.AttributeDescription = masterGrpProps.AttributeDescription;
                    lscgp.UOMTypeID = masterGrpProps.MasterPropertyUOMTypeID;
                    BELLATORMeasurementSystemDefinitions bellatorMeasurmentSystemDef = ChildModel.MeasSysDef;

                    lscgp.ModeID = masterGrpProps.ModeID;
                    lscgp.SiteComponentPropID = siteCompProp.ID;
                    lscgp.PropertyID = masterGrpProps.PropertyID;

                    lscgp.LookUpPropertiesID = masterGrpProps.LookUpPropertiesID;
                    lscgp.MasterPropID = masterGrpProps.MasterPropertyID;
                    CreatedGroupedPropertiesTemp.Add(lscgp);
                    siteCompProp.GroupPpties.Add(lscgp);

                    if (!masterGrpProps.ModeID)
                    {
                        CreatedGroupPropertiesQValuesTemp = CreateQValuesForDefaultMode(lscgp, CreatedGroupPropertiesQValuesTemp);
                    }
                    else
                    {
                        CreatedGroupPropertiesQValuesTemp = CreateQvaluesForModeTrue(lscgp, CreatedGroupPropertiesQValuesTemp);
                    }
                }
            }
            else
            {
                BELLATORLookUpProperties lkUpProps = LookUpProperties.getLookUpPropertiesForPropTypeID(siteCompProp.Type);
                foreach (BELLATORLookUpProperty n in lkUpProps)
                {
                    BELLATORSiteComponentGroupProperty lscgp = new BELLATORSiteComponentGroupProperty();
                    lscgp.AttributeName = n.Name;
                    lscgp.AttributeDescription = n.Description;
                    lscgp.ModeID = siteCompProp.ModeID;
                    lscgp.PropertyID = n.PropertyID;
                    lscgp.LookUpPropertiesID = n.LookUpPropertiesID;
                    lscgp.SiteComponentPropID = siteCompProp.ID;
                    CreatedGroupedPropertiesTemp.Add(lscgp);
                    
                    if (!siteCompProp.ModeID)
                    {
                        CreatedGroupPropertiesQValuesTemp = CreateQValuesForDefaultMode(lscgp, CreatedGroupPropertiesQValuesTemp);
                    }
                    else
                    {
                        CreatedGroupPropertiesQValuesTemp = CreateQvaluesForModeTrue(lscgp, CreatedGroupPropertiesQValuesTemp);
                    }
                }
            }

            CreatedGroupedProperties = CreatedGroupedPropertiesTemp;
            CreatedGroupPropertiesQValues = CreatedGroupPropertiesQValuesTemp;
            return;
        }

        #region Private Methods
        /// <summary>
        /// Points each formula sourced from sPropID in mode sModeID at the value sSourceObjectID
        /// and marks it for update. For example, a value V in mode "2" of property P retargets
        /// every formula with source property P and mode "2" to V, while formulas for other modes
        /// are untouched.
        /// </summary>
        private static void UpdateFormula(string sSourceObjectID, string sModeID, string sPropID)
        {
            BELLATORFormulas formulasForProp = _formulas.FilterFormulasBySourcePropertyID(sPropID);
            if (formulasForProp.Count > 0)
            {
                BELLATORFormulas formulasForMode = formulasForProp.FilterFormulasByModeID(sModeID);

                foreach (BELLATORFormula iter in formulasForMode)
                {
                    iter.SourceObjectID = sSourceObjectID;
                    iter.ObjectState = DBOperation.Update;
                }
            }
        }
        /// <summary>
        /// Works like the three-argument overload, with the formula search narrowed by lookup
        /// property and lookup qualifier. When the source collection is the site group qualifier
        /// value type, the matching qualifier value also receives the formula ID and object. With
        /// several matching formulas, the last one ends up on the value.
        /// </summary>
        private static void UpdateFormula(string sSourceObjectID, string sModeID, string sPropID, string sLkupPropID, string sLkupQualID, string sSourceCollectionName)
        {
            BELLATORFormulas formulasForProp = _formulas.FilterFormulasBySourcePropertyID(sPropID, sLkupPropID, sLkupQualID);
            if (formulasForProp.Count > 0)
            {
                BELLATORFormulas formulasForMode = formulasForProp.FilterFormulasByModeID(sModeID);

                foreach (BELLATORFormula iter in formulasForMode)
                {
                    iter.SourceObjectID = sSourceObjectID;
                    iter.ObjectState = DBOperation.Update;
                    if (null != sSourceCollectionName && sSourceCollectionName.Trim() == "Valnoria.LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValue")
                    {
                        if (SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(sSourceObjectID) != null)
                        {
                            SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(sSourceObjectID).FormulaID = iter.ID;
                            SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(sSourceObjectID).FormulaObj = iter;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies each active, non-default formula override. If its formula ID is already loaded,
        /// the loaded formula takes the override's fields, except the ID, and is flagged
        /// IsOverrided. Otherwise the value found by the override's SourceObjectID has its existing
        /// formula object rewritten from the override, ID included; that object is added to
        /// FormulasObj, and both are marked for update. The value and its formula object must
        /// exist; if not, the exception is logged and the next override is handled.
        /// </summary>
        private static void ApplyFormulaOverrides()
        {
            IEnumerator foIterator = _formulaOverrides.GetEnumerator();
            while (foIterator.MoveNext())
            {
                try
                {
                    BELLATORFormulaOverride fOverride = foIterator.Current as BELLATORFormulaOverride;
                    if (fOverride.IsActive && !fOverride.IsDefault)
                    {
                        BELLATORFormula bellatorFormulaObj = _formulas.GetFormulaObjFromID(fOverride.FormulaID);
                        if (bellatorFormulaObj == null)
                        {
                            BELLATORSiteComponentPropertyValue lscpv = PropertyValuesObj.FindBySiteComponentPropID(fOverride.SourceObjectID);

                            lscpv.FormulaObj.ID = fOverride.FormulaID;
                            lscpv.FormulaObj.Expression = fOverride.Expression;
                            lscpv.FormulaObj.FormulaDescription = fOverride.FormulaDescription;
                            lscpv.FormulaObj.FormulaName = fOverride.FormulaName;
                            lscpv.FormulaObj.IsCustomFormula = fOverride.IsCustomFormula;
                            lscpv.FormulaObj.IsFormula = fOverride.IsFormula;
                            lscpv.FormulaObj.MethodName = fOverride.MethodName;
                            lscpv.FormulaObj.ModeID = fOverride.ModeID;
                            lscpv.FormulaObj.PostCalc = fOverride.PostCalc;
                            lscpv.FormulaObj.PreCalc = fOverride.PreCalc;
                            lscpv.FormulaObj.SourceCollectionName = fOverride.SourceCollectionName;
                            lscpv.FormulaObj.SourceLookUpPropertyID = fOverride.SourceLookUpPropertyID;
                            lscpv.FormulaObj.SourceLookUpQualifierID = fOverride.SourceLookUpQualifierID;
                            lscpv.FormulaObj.SourceObjectID = fOverride.SourceObjectID;
                            lscpv.FormulaObj.SourcePropertyID = fOverride.SourcePropertyID;
                            lscpv.FormulaObj.Params = fOverride.Params;
                            lscpv.FormulaObj.IsOverrided = true;

                            lscpv.FormulaObj.ObjectState = DBOperation.Update;
                            FormulasObj.Add(lscpv.FormulaObj);

                            lscpv.ObjectState = DBOperation.Update;
                            lscpv.FormulaObj.ObjectState = DBOperation.Update;
                        }
                        else
                        {
                            if (bellatorFormulaObj != null)
                            {
                                bellatorFormulaObj.Expression = fOverride.Expression;
                                bellatorFormulaObj.FormulaDescription = fOverride.FormulaDescription;
                                bellatorFormulaObj.FormulaName = fOverride.FormulaName;
                                bellatorFormulaObj.IsCustomFormula = fOverride.IsCustomFormula;
                                bellatorFormulaObj.IsFormula = fOverride.IsFormula;
                                bellatorFormulaObj.MethodName = fOverride.MethodName;
                                bellatorFormulaObj.ModeID = fOverride.ModeID;
                                bellatorFormulaObj.PostCalc = fOverride.PostCalc;
                                bellatorFormulaObj.PreCalc = fOverride.PreCalc;
                                bellatorFormulaObj.SourceCollectionName = fOverride.SourceCollectionName;
                                bellatorFormulaObj.SourceLookUpPropertyID = fOverride.SourceLookUpPropertyID;
                                bellatorFormulaObj.SourceLookUpQualifierID = fOverride.SourceLookUpQualifierID;
                                bellatorFormulaObj.SourceObjectID = fOverride.SourceObjectID;
                                bellatorFormulaObj.SourcePropertyID = fOverride.SourcePropertyID;
                                bellatorFormulaObj.Params = fOverride.Params;
                                bellatorFormulaObj.IsOverrided = true;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.LogMessage(e.Message, Logger.Level.FATAL);
                }
            }
        }

        /// <summary>
        /// Generates value rows for one site component property: one per non-zero project mode when
        /// its ModeID flag is set, else one in mode "0". The mode "1" value's ID is written to the
        /// historian mapping that links this property to its mapped tag, and that mapping is marked
        /// for update. If no stored mapping matches, the write goes to a new mapping object that is
        /// not in any collection.
        /// </summary>
        private static void CreateSiteCompPropValues(BELLATORSiteComponentProperty lscp)
        {
            string siteComponentPropertyID = "" ; 
            siteComponentPropertyID = lscp.ID;
            string sHistTagUID = HistPropMaps.GetHistTagUIDFromSiteComponentPropertyID(siteComponentPropertyID);
            BELLATORHistPropCompPropMapping testHistPropCompPropMap = new BELLATORHistPropCompPropMapping();
            if (sHistTagUID != "" && sHistTagUID != null)
            {
                foreach (BELLATORHistPropCompPropMapping hin in _histPropMaps)
                {
                    if (hin.HistPropID == sHistTagUID && hin.SiteComponentPropID == siteComponentPropertyID)
                    {
                        testHistPropCompPropMap = hin;
                        break;
                    }
                }
            }
            if (lscp.ModeID)
            {
                for (int bellatorMode = 0; bellatorMode < _projectModes.Count; bellatorMode++)
                {
                    BELLATORMode modDet = _projectModes[bellatorMode];
                    if (modDet.ModeId != "0")
                    {
                        BELLATORSiteComponentPropertyValue bellatorSiteComponentPropertyValue = null;
                        CreateSiteCompPropValue(lscp, out bellatorSiteComponentPropertyValue, modDet.ModeId);

                        if (modDet.ModeId == "1")
                        {
                            if (sHistTagUID != "" && null != sHistTagUID)
                            {
                                testHistPropCompPropMap.SiteComponentPropValID = bellatorSiteComponentPropertyValue.ID;
                                testHistPropCompPropMap.ObjectState = DBOperation.Update;
                            }
                        }
                    }
                }
            }
            else
            {
                BELLATORSiteComponentPropertyValue bellatorSiteComponentPropertyValue = null;
                CreateSiteCompPropValue(lscp, out bellatorSiteComponentPropertyValue, "0");
            }
        }

        /// <summary>
        /// Creates one value for the given mode, sets its Direction from the master property,
        /// points the property's formulas for that mode at it, and adds it to
        /// _siteComponentPropValues. Attaching the value to the property is left to the caller. An
        /// Input/Output direction, given as text or as "3", becomes "1" in mode "1" and is kept as
        /// it is in other modes. When PropertyID is set, the master property must exist.
        /// </summary>
        private static void CreateSiteCompPropValue(BELLATORSiteComponentProperty lscp, out BELLATORSiteComponentPropertyValue bellatorSiteComponentPropertyValue, string sModeID)
        {
            string sMasterPropertyID = "";
            string sSiteComponentPropertyID = lscp.ID;
            BELLATORFormulas formulasForProp = _formulas.FilterFormulasBySourcePropertyID(sSiteComponentPropertyID);
            bellatorSiteComponentPropertyValue = new BELLATORSiteComponentPropertyValue();
            bellatorSiteComponentPropertyValue.ModeID = sModeID;
            bellatorSiteComponentPropertyValue.SiteComponentPropertyID = sSiteComponentPropertyID;
            sMasterPropertyID = null == lscp.PropertyID ? "" : lscp.PropertyID.ToString(SymConverter.Culture) ; 
            if (null != sMasterPropertyID && sMasterPropertyID != "")
            {
                BELLATORMasterProperty bellatorMasterProp = _masterComponentProperties.GetMasterPropertyByID(sMasterPropertyID);
                string sDirection = null == bellatorMasterProp.Direction ? "" : bellatorMasterProp.Direction.ToString(SymConverter.Culture); 
                if (sDirection == "Input/Output" || sDirection == "3")//Logic to override the Input_Output Direction
                {
                    if (sModeID == "1")
                        sDirection = "1";
                }
                bellatorSiteComponentPropertyValue.Direction = sDirection;
            }
            if (formulasForProp.Count > 0)
            {
                // The ID is read right after construction, before the value joins any collection,
                // so the formulas get the ID assigned at construction. With several formulas,
                // FormulaID ends up holding the last one's ID.
                string sSiteCompPropValID = bellatorSiteComponentPropertyValue.ID;
                BELLATORFormulas formulasForMode = formulasForProp.FilterFormulasByModeID(sModeID);
                foreach (BELLATORFormula iter in formulasForMode)
                {
                    iter.SourceObjectID = sSiteCompPropValID;
                    iter.ObjectState = DBOperation.Update;
                    bellatorSiteComponentPropertyValue.FormulaID = iter.ID;
                }
            }
            _siteComponentPropValues.Add(bellatorSiteComponentPropertyValue);
        }

        /// <summary>
        /// Generates qualifier values for a site group property: one per lookup qualifier of its
        /// property type, multiplied by the non-zero project modes when its ModeID flag is set. A
        /// type with no lookup qualifiers gets no values. For example, two qualifiers and modes 0,
        /// 1 and 2 give four values.
        /// </summary>
        private static void CreateGroupedPropValues(BELLATORSiteComponentGroupProperty lscgp)
        {
            // The group property's HistTagID is held in sGroupPropertyID and compared with each
            // mapping's HistPropID below.
            string sGroupPropertyID = null == lscgp.HistTagID ? "" : lscgp.HistTagID.ToString(SymConverter.Culture);
            string sPropertyID = null == lscgp.PropertyID ? "" : lscgp.PropertyID.ToString(SymConverter.Culture);
            BELLATORLookUpQualifiers lkUpPropsForType = _lkupQualifiers.getLookUpQualifiersForPropType(sPropertyID);
            foreach (BELLATORLookUpQualifier lkup in lkUpPropsForType)
            {
                if (lscgp.ModeID)
                {
                    for (int bellatorMode = 0; bellatorMode < ProjectModes.Count; bellatorMode++)
                    {
                        BELLATORMode modDet = ProjectModes[bellatorMode];
                        if (modDet.ModeId != "0")
                        {
                            BELLATORSiteGroupPropertyQualifierValue bellatorSiteGrpQualPropVal = null;
                            CreateGroupedPropValue(lscgp, out bellatorSiteGrpQualPropVal, modDet.ModeId, lkup);
                            if (modDet.ModeId == "1")
                            {
                                if (null != sGroupPropertyID && sGroupPropertyID != "")
                                {
                                    // Only the first mapping that matches on tag, group property
                                    // and lookup qualifier is updated.
                                    foreach (BELLATORHistPropCompPropMapping hin in _histPropMaps)
                                    {
                                        if (hin.HistPropID == sGroupPropertyID && hin.GroupPropertyID == lscgp.GroupPropertyID
                                            && hin.LookupQualifierID == lkup.LookUpQualifierID)
                                        {
                                            hin.GroupPropertyValID = bellatorSiteGrpQualPropVal.SiteGroupPropertyQualifierValueID;
                                            hin.ObjectState = DBOperation.Update;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    BELLATORSiteGroupPropertyQualifierValue bellatorSiteGrpQualPropVal = null;
                    CreateGroupedPropValue(lscgp, out bellatorSiteGrpQualPropVal, "0", lkup);
                }
            }
        }

        /// <summary>
        /// Builds one qualifier value from the group property and lookup qualifier and applies the
        /// same direction rule as CreateSiteCompPropValue. It retargets formulas sourced from the
        /// group property ID in this mode, then adds the value to
        /// _siteGroupPropertyQualifierValues.
        /// </summary>
        private static void CreateGroupedPropValue(BELLATORSiteComponentGroupProperty lscgp, out BELLATORSiteGroupPropertyQualifierValue QualifierPropertyValue, string sModeID, BELLATORLookUpQualifier objQualifierForGrpType)
        {
            string sMasterPropertyID = "";
            string sPropertyID = null == lscgp.GroupPropertyID ? "" : lscgp.GroupPropertyID.ToString(SymConverter.Culture);
            BELLATORFormulas formulasForProp = _formulas.FilterFormulasBySourcePropertyID(sPropertyID);
            QualifierPropertyValue = new BELLATORSiteGroupPropertyQualifierValue();

            QualifierPropertyValue.GroupPropertyID = lscgp.GroupPropertyID;
            QualifierPropertyValue.LookUpQualifierID = objQualifierForGrpType.LookUpQualifierID;
            QualifierPropertyValue.QualifierID = objQualifierForGrpType.QualifierID;
            QualifierPropertyValue.LookUpPropertiesID = lscgp.LookUpPropertiesID;
            QualifierPropertyValue.PropertyID = lscgp.PropertyID;
            QualifierPropertyValue.ModeID = sModeID;

            sMasterPropertyID = null == lscgp.MasterPropID ? "" : lscgp.MasterPropID.ToString(SymConverter.Culture);
            QualifierPropertyValue.MasterPropID = sMasterPropertyID;
            if (null != sMasterPropertyID && sMasterPropertyID != "")
            {
                BELLATORMasterProperty bellatorMasterProp = _masterComponentProperties.GetMasterPropertyByID(sMasterPropertyID);
                string sDirection = null == bellatorMasterProp.Direction ? "" : bellatorMasterProp.Direction.ToString(SymConverter.Culture); 
                if (sDirection == "Input/Output" || sDirection == "3")//Logic to override the Input_Output Direction
                {
                    if (sModeID == "1")
                        sDirection = "1";
                }
                QualifierPropertyValue.Direction = sDirection;
            }
            if (formulasForProp.Count > 0)
            {
                string sGrpPropValID = QualifierPropertyValue.SiteGroupPropertyQualifierValueID;
                BELLATORFormulas formulasForMode = formulasForProp.FilterFormulasByModeID(sModeID);
                foreach (BELLATORFormula iter in formulasForMode)
                {
                    iter.SourceObjectID = sGrpPropValID;
                    iter.ObjectState = DBOperation.Update;
                    QualifierPropertyValue.FormulaID = iter.ID;
                }
            }
            _siteGroupPropertyQualifierValues.Add(QualifierPropertyValue);
        }

        /// <summary>
        /// Aggregate counterpart of CreateSiteCompPropValues, without any historian mapping update.
        /// </summary>
        private static void CreateAggregatePropValues(BELLATORAggregateProperty laggp)
        {
            string sSiteComponentPropertyID = "";
            sSiteComponentPropertyID = laggp.ID;
            if (laggp.ModeID)
            {
                for (int bellatorMode = 0; bellatorMode < _projectModes.Count; bellatorMode++)
                {
                    BELLATORMode modDet = _projectModes[bellatorMode];
                    if (modDet.ModeId != "0")
                    {
                        CreateAggregatePropValue(laggp, modDet.ModeId);
                    }
                }
            }
            else
            {
                CreateAggregatePropValue(laggp, "0");
            }
        }

        /// <summary>
        /// Creates one aggregate value for the mode. AggregateID holds the aggregate property's ID,
        /// which is also the formula source property searched.
        /// </summary>
        private static void CreateAggregatePropValue(BELLATORAggregateProperty laggp, string sModeID)
        {
            string sMasterPropertyID = "";
            string sSiteComponentPropertyID = "";
            sSiteComponentPropertyID = laggp.ID;
            BELLATORFormulas formulasForProp = _formulas.FilterFormulasBySourcePropertyID(sSiteComponentPropertyID);
            BELLATORAggregatePropertyValue bellatorSiteComponentPropertyValue = new BELLATORAggregatePropertyValue();
            bellatorSiteComponentPropertyValue.ModeID = sModeID;
            bellatorSiteComponentPropertyValue.AggregateID = sSiteComponentPropertyID;
            sMasterPropertyID = null == laggp.MasterPropertyID ? "" : laggp.MasterPropertyID.ToString(SymConverter.Culture); 
            if (null != sMasterPropertyID && sMasterPropertyID != "")
            {
                BELLATORMasterProperty bellatorMasterProp = _masterComponentProperties.GetMasterPropertyByID(sMasterPropertyID);
                string sDirection = null == bellatorMasterProp.Direction ? "" : bellatorMasterProp.Direction.ToString(SymConverter.Culture); 
                if (sDirection == "Input/Output" || sDirection == "3")//Logic to override the Input_Output Direction
                {
                    if (sModeID == "1")
                        sDirection = "1";
                }
                bellatorSiteComponentPropertyValue.Direction = sDirection;
            }
            if (formulasForProp.Count > 0)
            {
                string sSiteCompPropValID = bellatorSiteComponentPropertyValue.ID;
                BELLATORFormulas formulasForMode = formulasForProp.FilterFormulasByModeID(sModeID);
                foreach (BELLATORFormula iter in formulasForMode)
                {
                    iter.SourceObjectID = sSiteCompPropValID;
                    iter.ObjectState = DBOperation.Update;
                    bellatorSiteComponentPropertyValue.FormulaID = iter.ID;
                }
            }
            _bellatorAggregatePropertyValues.Add(bellatorSiteComponentPropertyValue);
        }

        /// <summary>
        /// Aggregate counterpart of CreateGroupedPropValues: one value per lookup qualifier, and
        /// per non-zero mode when the ModeID flag is set.
        /// </summary>
        private static void CreateAggregateGroupedPropValues(BELLATORAggregateGroupedProperty lscgp)
        {
            string sPropertyID = null == lscgp.PropertyID ? "" : lscgp.PropertyID.ToString(SymConverter.Culture);
            BELLATORLookUpQualifiers lkUpPropsForType = _lkupQualifiers.getLookUpQualifiersForPropType(sPropertyID);
            foreach (BELLATORLookUpQualifier lkup in lkUpPropsForType)
            {
                if (lscgp.ModeID)
                {
                    for (int bellatorMode = 0; bellatorMode < ProjectModes.Count; bellatorMode++)
                    {
                        BELLATORMode modDet = ProjectModes[bellatorMode];
                        if (modDet.ModeId != "0")
                        {
                            CreateAggregateGroupedPropValue(lscgp, modDet.ModeId, lkup);
                        }
                    }
                }
                else
                {
                    CreateAggregateGroupedPropValue(lscgp, "0", lkup);
                }
            }
        }

        /// <summary>
        /// Same construction as CreateGroupedPropValue, for aggregates and keyed by
        /// AggregateGroupedPropertyID.
        /// </summary>
        private static void CreateAggregateGroupedPropValue(BELLATORAggregateGroupedProperty lscgp, string sModeID, BELLATORLookUpQualifier objQualifierForGrpType)
        {
            string sMasterPropertyID = "";
            string sPropertyID = null == lscgp.AggregateGroupedPropertyID ? "" : lscgp.AggregateGroupedPropertyID.ToString(SymConverter.Culture);
            BELLATORFormulas formulasForProp = _formulas.FilterFormulasBySourcePropertyID(sPropertyID);
            BELLATORAggregateGroupedPropertyValue QualifierPropertyValue = new BELLATORAggregateGroupedPropertyValue();

            QualifierPropertyValue.AggregateGroupPropertyID = lscgp.AggregateGroupedPropertyID;
            QualifierPropertyValue.LookUpQualifierID = objQualifierForGrpType.LookUpQualifierID;
            QualifierPropertyValue.QualifierID = objQualifierForGrpType.QualifierID;
            QualifierPropertyValue.LookUpPropertiesID = lscgp.LookUpPropertiesID;
            QualifierPropertyValue.PropertyID = lscgp.PropertyID;
            QualifierPropertyValue.ModeID = sModeID;

            sMasterPropertyID = null == lscgp.MasterPropID ? "" : lscgp.MasterPropID.ToString(SymConverter.Culture); 
            QualifierPropertyValue.MasterPropID = sMasterPropertyID;
            if (null != sMasterPropertyID && sMasterPropertyID != "")
            {
                BELLATORMasterProperty bellatorMasterProp = _masterComponentProperties.GetMasterPropertyByID(sMasterPropertyID);
                string sDirection = null == bellatorMasterProp.Direction ? "" : bellatorMasterProp.Direction.ToString(SymConverter.Culture); 
                if (sDirection == "Input/Output" || sDirection == "3")//Logic to override the Input_Output Direction
                {
                    if (sModeID == "1")
                        sDirection = "1";
                }
                QualifierPropertyValue.Direction = sDirection;
            }
            if (formulasForProp.Count > 0)
            {
                string sGrpPropValID = QualifierPropertyValue.AggregateGroupedPropertyValueID;
                BELLATORFormulas formulasForMode = formulasForProp.FilterFormulasByModeID(sModeID);
                foreach (BELLATORFormula iter in formulasForMode)
                {
                    iter.SourceObjectID = sGrpPropValID;
                    iter.ObjectState = DBOperation.Update;
                    QualifierPropertyValue.FormulaID = iter.ID;
                }
            }
            _bellatorAggregateGroupedPropertyValues.Add(QualifierPropertyValue);
        }

        /// <summary>
        /// Writes the ID of the property's mode "1" value onto the historian mapping that links
        /// this property to its mapped tag. Only the in-memory mapping changes, and ObjectState is
        /// left as it is. With several mode "1" values the last one wins; with no matching mapping,
        /// the write goes to an unattached new object.
        /// </summary>
        private static void UpdateHistMappingWithPropValues(BELLATORSiteComponentProperty lscp)
        {
            string sSitepropID = "" ; 
            sSitepropID = lscp.ID;
            string sHistTagUID = HistPropMaps.GetHistTagUIDFromSiteComponentPropertyID(sSitepropID);
            BELLATORHistPropCompPropMapping testHistPropCompPropMap = new BELLATORHistPropCompPropMapping {};
            if (null != sHistTagUID && sHistTagUID != "")
            {
                foreach (BELLATORHistPropCompPropMapping hin in _histPropMaps)
                {
                    if (hin.HistPropID == sHistTagUID && hin.SiteComponentPropID == sSitepropID)
                    {
                        testHistPropCompPropMap = hin;
                        break;
                    }
                }
            }
            foreach (BELLATORSiteComponentPropertyValue lscpvFor in lscp.Values)
            {
                if (lscpvFor.ModeID == "1")
                {
                    if (null != sHistTagUID && sHistTagUID != "")
                    {
                        testHistPropCompPropMap.SiteComponentPropValID = lscpvFor.ID;//set to the day current prop value id to be mapped.
                    }
                }
            }
        }

        /// <summary>
        /// For each historian mapping of this group property, finds the first mode "1" qualifier
        /// value that matches on lookup property, and also on lookup qualifier when the value has
        /// one, and that the mapping does not already point to. The mapping then takes that value's
        /// ID as both GroupPropertyValID and SiteComponentPropID, and the value takes the mapping's
        /// HistPropID as its HistTagID. Values without a lookup property are skipped.
        /// </summary>
        private static void UpdateHistMappingWithGroupPropValues(BELLATORSiteComponentGroupProperty lscgp)
        {
            string sSitepropID = null == lscgp.PropertyID ? "" : lscgp.PropertyID.ToString(SymConverter.Culture) ; 
            BELLATORLookUpQualifiers lkUpQs = LookUpQualifiers.getLookUpQualifiersForPropType(sSitepropID);

            foreach (BELLATORHistPropCompPropMapping histPropCompPropMap in HistPropMaps)
            {
                if (histPropCompPropMap.GroupPropertyID == lscgp.GroupPropertyID)
                {
                    foreach (BELLATORSiteGroupPropertyQualifierValue lscpv in lscgp.GroupPptiesQualifierValues)
                    {
                        if (lscpv.LookUpPropertiesID != null && lscpv.LookUpPropertiesID != "" && 
                            (lscpv.LookUpQualifierID == null || lscpv.LookUpQualifierID == ""))
                        {

                            if (lscpv.ModeID == "1")
                            {
                                // A mapping that already points at the value being checked is not
                                // rewritten by it; the scan moves on to the next value, which may
                                // still repoint the mapping.
                                if (histPropCompPropMap.GroupPropertyValID != lscpv.SiteGroupPropertyQualifierValueID
                                    && histPropCompPropMap.LookUpPropertiesID == lscpv.LookUpPropertiesID)
                                {
                                    histPropCompPropMap.GroupPropertyValID = lscpv.SiteGroupPropertyQualifierValueID;//set to the day current prop value id to be mapped.
                                    histPropCompPropMap.SiteComponentPropID = lscpv.SiteGroupPropertyQualifierValueID;
                                    lscpv.HistTagID = histPropCompPropMap.HistPropID;
                                    break;
                                }
                            }
                        }
                        else if (lscpv.LookUpPropertiesID != null && lscpv.LookUpPropertiesID != "" &&
                          (lscpv.LookUpQualifierID != null && lscpv.LookUpQualifierID != ""))
                        {

                            if (lscpv.ModeID == "1")
                            {
                                if (histPropCompPropMap.GroupPropertyValID != lscpv.SiteGroupPropertyQualifierValueID
                                    && histPropCompPropMap.LookUpPropertiesID == lscpv.LookUpPropertiesID
                                    && histPropCompPropMap.LookupQualifierID == lscpv.LookUpQualifierID)
                                {
                                    histPropCompPropMap.GroupPropertyValID = lscpv.SiteGroupPropertyQualifierValueID;//set to the day current prop value id to be mapped.
                                    histPropCompPropMap.SiteComponentPropID = lscpv.SiteGroupPropertyQualifierValueID;
                                    lscpv.HistTagID = histPropCompPropMap.HistPropID;
                                    break;
                                }
                            }
                        }
                        else
                            continue;
                    }
                }
            }
        }

        #endregion
    }
}
