/*
 * Holds one set of model reference data as separately replaceable collections, each exposed
 * through a plain get/set property with no checks, plus helpers that look up units, unit types,
 * EVVs, conversion factors, level names and database types. Most fields start as new instances,
 * but three start null until a caller assigns them. The lookup helpers mostly read this instance's
 * collections. GetUOMsFromUOMTypeID and AddValuesToEVVDictionary also read the static
 * BELLATORModel.ChildModel, so that global model's units, unit types and EVVs must be loaded
 * before either is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Valnoria.LightRidge.BusinessObjects
{
	public class BELLATORChildModel
	{
		/// <summary>
		/// Unlike the fields below, this field and the next two have no initializer, so
		/// FormulaPriorities, OnlineAdaptorConnections and ConnectionTypes return null until a
		/// caller assigns them.
		/// </summary>
		private BELLATORFormulaPriorities _formulaPriorities;
		private BELLATOROnlineAdaptorConnections _onlineAdaptorConnections;
		private BELLATORConnectionTypes _connectionTypes;
		/// <summary>
		/// From here on each collection starts as a new instance, so its getter gives back an
		/// object rather than null even before any data has been assigned.
		/// </summary>
		private BELLATORLevels _levels = new BELLATORLevels();
        /// <summary>
        /// Unit list searched by GetUOMIDFromName and GetUOMNameFromID; GetUOMsFromUOMTypeID reads
        /// the global model's unit list instead of this one.
        /// </summary>
        private LRRUOMs _uoms = new LRRUOMs();
		private BELLATORRollUpTypes _rollUpTypes = new BELLATORRollUpTypes();
		private BELLATOREffectivePrices _effectivePrices = new BELLATOREffectivePrices();
		private BELLATORRollUPValues _rollUpValues = new BELLATORRollUPValues();
		/// <summary>
		/// EVV list scanned by GetEVVsFromUOMTypeID on this instance.
		/// </summary>
		private LRREVVs _evvs = new LRREVVs();
        /// <summary>
        /// Cross-references from a unit type ID to its unit IDs, read by GetUOMsFromUOMTypeID.
        /// </summary>
        private LRRUOMTypeXRefs _uomTypeXRefs = new LRRUOMTypeXRefs();
		private BELLATORQualifiers _qualifiers = new BELLATORQualifiers();
		private LRRUOMTypes _uomTypes = new LRRUOMTypes();
		/// <summary>
		/// Conversion factors looked up by GetUCFFromConversionUnits with a key built from a from
		/// unit and a to unit.
		/// </summary>
		private LRRUCFs _ucfs = new LRRUCFs();
		private BELLATORConstants _constants = new BELLATORConstants();
		private BELLATORConstHistMappings _constantHistMapping = new BELLATORConstHistMappings();
		/// <summary>
		/// String-to-string map exposed through ConstantEVVs; assigning through the setter swaps
		/// the whole map rather than merging entries.
		/// </summary>
		private Dictionary<string, string> _constantEVVs = new Dictionary<string, string>();
		private BELLATORModeTypes _modeTypes = new BELLATORModeTypes();
		private BELLATORDataConfidenceLevels _dataConfidenceLevels = new BELLATORDataConfidenceLevels();
		private BELLATORComponentTypes _componentTypes = new BELLATORComponentTypes();
		private BELLATORGenericFormulas _genericFormulas = new BELLATORGenericFormulas();
		private BELLATORPropertyDirections _propertyDirections = new BELLATORPropertyDirections();
		private BELLATORPropertyTypes _propertyTpes = new BELLATORPropertyTypes();
		private BELLATORMasterComponents _masterComponents = new BELLATORMasterComponents();
		private BELLATORPropertyDerivationTypes _derivationTypes = new BELLATORPropertyDerivationTypes();
		private BELLATORModes _modes = new BELLATORModes();
		private BELLATORInputTypes _inputTypes = new BELLATORInputTypes();
		private BELLATORMaterials _materials = new BELLATORMaterials();
		private BELLATORSiteComponents _siteComponents = new BELLATORSiteComponents();
		private BELLATORSiteComponentProperties _siteComponentProperties = new BELLATORSiteComponentProperties();
		private BELLATORMeasurementSystemDefinitions _measSysDef = new BELLATORMeasurementSystemDefinitions();
		private BELLATORModeSetDefinitions _modeSetDefs = new BELLATORModeSetDefinitions();
		private BELLATORComplexEquipments _complexEquipents = new BELLATORComplexEquipments();
		private BELLATORComplexEquipGroupings _complexEquipGroupings = new BELLATORComplexEquipGroupings();
		private BELLATORDefinedModes _definedModes = new BELLATORDefinedModes();

		private BELLATORTagImportances _tagImportances = new BELLATORTagImportances();
		private BELLATORHistTagSourceInfos _tagSourceInfos = new BELLATORHistTagSourceInfos();

		////action and status lists
		private BELLATORActions _actions = new BELLATORActions();
		private BELLATORStatuss _statuss = new BELLATORStatuss();
		private BELLATORConditions _conditions = new BELLATORConditions();

		private BELLATORMasterProperties _masterProperties = new BELLATORMasterProperties();
		private BELLATOROverrides _overrides = new BELLATOROverrides();
		private BELLATORGroupOverrides _groupOverrides = new BELLATORGroupOverrides();
		private BELLATORAggregateOverrides _aggOverrides = new BELLATORAggregateOverrides();
		private BELLATORAggGroupOverrides _aggGroupOverrides = new BELLATORAggGroupOverrides();        
		private BELLATORHistPropCompPropMappings _hitsPropCompMappings = new BELLATORHistPropCompPropMappings();

		private BELLATORLookUpQualifiers _lkupQualifiers = new BELLATORLookUpQualifiers();
		private BELLATORLookUpProperties _lkupProperties = new BELLATORLookUpProperties();
		private BELLATORSearchCriterias _bellatorSearchCriterias = new BELLATORSearchCriterias();

		private BELLATORProjectConfiguration _bellatorProjConfig = new BELLATORProjectConfiguration();

		private BELLATORCompositeViews _bellatorCompositeViews = new BELLATORCompositeViews();
		private BELLATORExcelViews _bellatorExcelViews = new BELLATORExcelViews();
		private BELLATORCharts _bellatorExcelCharts = new BELLATORCharts();
		private BELLATORSavedCases _bellatorSavedCases = new BELLATORSavedCases();
		private BELLATORSearchGroupLevels _bellatorSearchGroupLevels = new BELLATORSearchGroupLevels();
		private BELLATORDataTypes _bellatorDataTypes = new BELLATORDataTypes();
		private BELLATORViewSharings _bellatorViewSharings = new BELLATORViewSharings();
		private BELLATORUserRoleMappings _bellatorUserRoleMappings = new BELLATORUserRoleMappings();
		private BELLATORUnifiedViewSearchCrtiterias _bellatorUnifiedViewSearchCrtiterias = new BELLATORUnifiedViewSearchCrtiterias();
        /// <summary>
        /// Receives one Add per EVV from AddValuesToEVVDictionary, each with a unit type ID, an EVV
        /// ID and an EVV value.
        /// </summary>
        private EVVDictionary _evvDictionaryObj = new EVVDictionary();

        private BELLATORMultiAttributeTrendInfos _multiTrendInfos = new BELLATORMultiAttributeTrendInfos();

		/// <summary>
		/// The constructor does no work; every field's starting value, including the three nulls,
		/// comes from its declaration.
		/// </summary>
		public BELLATORChildModel()
		{
		}
        /// <summary>
        /// Replacing this collection changes what GetUOMIDFromName and GetUOMNameFromID search from
        /// their next call on, and the getter hands out the held collection itself, so adding units
        /// to it also changes their results.
        /// </summary>
        public LRRUOMs UOMs
        {
            get
            {
                return _uoms;
            }
            set
            {
                _uoms = value;
            }
        }

		/// <summary>
		/// Returns null until assigned, since _formulaPriorities has no initializer.
		/// </summary>
		public BELLATORFormulaPriorities FormulaPriorities
		{
			get
			{
				return _formulaPriorities;
			}
			set
			{
				_formulaPriorities = value;
			}
		}
		public BELLATORRollUpTypes RollUpTypes
		{
			get
			{
				return _rollUpTypes;
			}
			set
			{
				_rollUpTypes = value;
			}
		}
		public BELLATOREffectivePrices EffectivePrices
		{
			get
			{
				return _effectivePrices;
			}
			set
			{
				_effectivePrices = value;
			}
		}
		public BELLATORRollUPValues RollUpValues
		{
			get
			{
				return _rollUpValues;
			}
			set
			{
				_rollUpValues = value;
			}
		}
		/// <summary>
		/// GetEVVsFromUOMTypeID scans whatever collection is held here at the moment it is called.
		/// </summary>
		public LRREVVs EVVs
		{
			get
			{
				return _evvs;
			}
			set
			{
				_evvs = value;
			}
		}

		/// <summary>
		/// Supplies the unit IDs that GetUOMsFromUOMTypeID turns into units.
		/// </summary>
		public LRRUOMTypeXRefs UOMTypeXRefs
		{
			get
			{
				return _uomTypeXRefs;
			}
			set
			{
				_uomTypeXRefs = value;
			}
		}
        /// <summary>
        /// GetPlantLevelName looks levels up through this property, so a replaced collection is
        /// used from the next call.
        /// </summary>
        public BELLATORLevels Levels
        {
            get
            {
                return _levels;
            }
            set
            {
                _levels = value;
            }
        }

		public BELLATORQualifiers Qualifiers
		{
			get
			{
				return _qualifiers;
			}
			set
			{
				_qualifiers = value;
			}
		}
		/// <summary>
		/// Returns null until assigned, as does ConnectionTypes below, because neither backing
		/// field has an initializer.
		/// </summary>
		public BELLATOROnlineAdaptorConnections OnlineAdaptorConnections
		{
			get
			{
				return _onlineAdaptorConnections;
			}
			set
			{
				_onlineAdaptorConnections = value;
			}
		}
		public BELLATORConnectionTypes ConnectionTypes
		{
			get
			{
				return _connectionTypes;
			}
			set
			{
				_connectionTypes = value;
			}
		}

		/// <summary>
		/// AddValuesToEVVDictionary iterates the global model's UomTypes, not the collection held
		/// by this instance.
		/// </summary>
		public LRRUOMTypes UomTypes
		{
			get
			{
				return _uomTypes;
			}
			set
			{
				_uomTypes = value;
			}
		}
		/// <summary>
		/// GetUCFFromConversionUnits builds its key and looks it up in the collection held here.
		/// </summary>
		public LRRUCFs UCFs
		{
			get
			{
				return _ucfs;
			}
			set
			{
				_ucfs = value;
			}
		}
		/// <summary>
		/// The property name ConstantsDefined differs from its backing field _constants.
		/// </summary>
		public BELLATORConstants ConstantsDefined
		{
			get
			{
				return _constants;
			}
			set
			{
				_constants = value;
			}
		}
		/// <summary>
		/// ConstantMappings is backed by _constantHistMapping.
		/// </summary>
		public BELLATORConstHistMappings ConstantMappings
		{
			get
			{
				return _constantHistMapping;
			}
			set
			{
				_constantHistMapping = value;
			}
		}


		public BELLATOROverrides Overrides
		{
			get
			{
				return _overrides;
			}
			set
			{
				_overrides = value;
			}
		}
		public BELLATORGroupOverrides GroupOverrides
		{
			get
			{
				return _groupOverrides;
			}
			set
			{
				_groupOverrides = value;
			}
		}
		public BELLATORAggregateOverrides AggregateOverrides
		{
			get
			{
				return _aggOverrides;
			}
			set
			{
				_aggOverrides = value;
			}
		}
		/// <summary>
		/// GroupAggOverrides is backed by _aggGroupOverrides, the aggregate group overrides, not by
		/// _groupOverrides, which GroupOverrides exposes.
		/// </summary>
		public BELLATORAggGroupOverrides GroupAggOverrides
		{
			get
			{
				return _aggGroupOverrides;
			}
			set
			{
				_aggGroupOverrides = value;
			}
		}
		/// <summary>
		/// Backed by _hitsPropCompMappings.
		/// </summary>
		public BELLATORHistPropCompPropMappings HistPropCompPropMappings
		{
			get
			{
				return _hitsPropCompMappings;
			}
			set
			{
				_hitsPropCompMappings = value;
			}
		}

		public Dictionary<string, string> ConstantEVVs
		{
			get
			{
				return _constantEVVs;
			}
			set
			{
				_constantEVVs = value;
			}
		}

		public BELLATORLookUpQualifiers LookUpQualifiers
		{
			get
			{
				return _lkupQualifiers;
			}
			set
			{
				_lkupQualifiers = value;
			}
		}
		public BELLATORModeTypes ModeTypes
		{
			get
			{
				return _modeTypes;
			}
			set
			{
				_modeTypes = value;
			}
		}
		public BELLATORDataConfidenceLevels DataConfidenceLevels
		{
			get
			{
				return _dataConfidenceLevels;
			}
			set
			{
				_dataConfidenceLevels = value;
			}
		}
		public BELLATORComponentTypes ComponentTypes
		{
			get
			{
				return _componentTypes;
			}
			set
			{
				_componentTypes = value;
			}
		}
		public BELLATORGenericFormulas GenericFormulas
		{
			get
			{
				return _genericFormulas;
			}
			set
			{
				_genericFormulas = value;
			}
		}
		public BELLATORPropertyDirections PropertyDirections
		{
			get
			{
				return _propertyDirections;
			}
			set
			{
				_propertyDirections = value;
			}
		}
		public BELLATORPropertyTypes PropertyTypes
		{
			get
			{
				return _propertyTpes;
			}
			set
			{
				_propertyTpes = value;
			}
		}
		public BELLATORMasterComponents MasterComponents
		{
			get
			{
				return _masterComponents;
			}
			set
			{
				_masterComponents = value;
			}
		}
		public BELLATORPropertyDerivationTypes PropertyDerivationTypes
		{
			get
			{
				return _derivationTypes;
			}
			set
			{
				_derivationTypes = value;
			}
		}
		public BELLATORModes Modes
		{
			get
			{
				return _modes;
			}
			set
			{
				_modes = value;
			}
		}
		public BELLATORInputTypes InputTypes
		{
			get
			{
				return _inputTypes;
			}
			set
			{
				_inputTypes = value;
			}
		}
		public BELLATORMaterials Materials
		{
			get
			{
				return _materials;
			}
			set
			{
				_materials = value;
			}
		}
		public BELLATORSiteComponents SiteComponents
		{
			get
			{
				return _siteComponents;
			}
			set
			{
				_siteComponents = value;
			}
		}
		public BELLATORMasterProperties MasterProperties
		{
			get
			{
				return _masterProperties;
			}
			set
			{
				_masterProperties = value;
			}
		}
		public BELLATORSiteComponentProperties SiteComponentProperties
		{
			get
			{
				return _siteComponentProperties;
			}
			set
			{
				_siteComponentProperties = value;
			}
		}
		/// <summary>
		/// BELLATORDynamicModel.SetModelUom reads the global model's definitions through this
		/// property to pick each dynamic property's unit.
		/// </summary>
		public BELLATORMeasurementSystemDefinitions MeasSysDef
		{
			get
			{
				return _measSysDef;
			}
			set
			{
				_measSysDef = value;
			}
		}
		public BELLATORModeSetDefinitions ModeSetDefs
		{
			get
			{
				return _modeSetDefs;
			}
			set
			{
				_modeSetDefs = value;
			}
		}
		public BELLATORComplexEquipments ComplexEquipents
		{
			get
			{
				return _complexEquipents;
			}
			set
			{
				_complexEquipents = value;
			}
		}
		public BELLATORComplexEquipGroupings ComplexEquipGroupings
		{
			get
			{
				return _complexEquipGroupings;
			}
			set
			{
				_complexEquipGroupings = value;
			}
		}
		public BELLATORDefinedModes DefinedModes
		{
			get
			{
				return _definedModes;
			}
			set
			{
				_definedModes = value;
			}
		}
		public BELLATORLookUpProperties LookUpProperties
		{
			get
			{
				return _lkupProperties;
			}
			set
			{
				_lkupProperties = value;
			}
		}
		public BELLATORSearchCriterias SearchCriterias
		{
			get
			{
				return _bellatorSearchCriterias;
			}
			set
			{
				_bellatorSearchCriterias = value;
			}
		}
		/// <summary>
		/// Exposes the project configuration held in _bellatorProjConfig.
		/// </summary>
		public BELLATORProjectConfiguration BELLATORProjConfigObj
		{
			get
			{
				return _bellatorProjConfig;
			}
			set
			{
				_bellatorProjConfig = value;
			}
		}

		public BELLATORCompositeViews CompositeViews
		{
			get
			{
				return _bellatorCompositeViews;
			}
			set
			{
				_bellatorCompositeViews = value;
			}
		}
		public BELLATORExcelViews ExcelViews
		{
			get
			{
				return _bellatorExcelViews;
			}
			set
			{
				_bellatorExcelViews = value;
			}
		}
		/// <summary>
		/// ExcelCharts holds the BELLATORCharts collection stored in _bellatorExcelCharts.
		/// </summary>
		public BELLATORCharts ExcelCharts
		{
			get
			{
				return _bellatorExcelCharts;
			}
			set
			{
				_bellatorExcelCharts = value;
			}
		}
		public BELLATORSavedCases SavedCases
		{
			get
			{
				return _bellatorSavedCases;
			}
			set
			{
				_bellatorSavedCases = value;
			}
		}
		public BELLATORSearchGroupLevels SearchGroupLevels
		{
			get
			{
				return _bellatorSearchGroupLevels;
			}
			set
			{
				_bellatorSearchGroupLevels = value;
			}
		}
		public BELLATORDataTypes DataTypes
		{
			get
			{
				return _bellatorDataTypes;
			}
			set
			{

				_bellatorDataTypes = value;
			}
		}
		public BELLATORViewSharings ViewSharings
		{
			get
			{
				return _bellatorViewSharings;
			}
			set
			{
				_bellatorViewSharings = value;
			}
		}
		public BELLATORUserRoleMappings UserRoleMappings
		{
			get
			{
				return _bellatorUserRoleMappings;
			}
			set
			{
				_bellatorUserRoleMappings = value;
			}
		}
		public BELLATORTagImportances TagImportances
		{
			get
			{
				return _tagImportances;
			}
			set
			{
				_tagImportances = value;
			}
		}
		public BELLATORHistTagSourceInfos TagSourceInfos
		{
			get
			{
				return _tagSourceInfos;
			}
			set
			{
				_tagSourceInfos = value;
			}
		}
		////Action and status lists
		public BELLATORActions Actions
		{
			get
			{
				return _actions;
			}
			set
			{
				_actions = value;
			}
		}
		public BELLATORStatuss Statuss
		{
			get
			{
				return _statuss;
			}
			set
			{
				_statuss = value;
			}
		}
		public BELLATORConditions Conditions
		{
			get
			{
				return _conditions;
			}
			set
			{
				_conditions = value;
			}
		}

		public BELLATORUnifiedViewSearchCrtiterias UnifiedViewSearchCrtiterias
		{
			get
			{
				return _bellatorUnifiedViewSearchCrtiterias;
			}
			set
			{
				_bellatorUnifiedViewSearchCrtiterias = value;
			}
		} 
		/// <summary>
		/// AddValuesToEVVDictionary adds into whatever dictionary this property holds at call time,
		/// so assigning a new one means entries added earlier are no longer reached through this
		/// model.
		/// </summary>
		public EVVDictionary EvvDictionary
		{
			get
			{
				return _evvDictionaryObj;
			}
			set
			{
				_evvDictionaryObj = value;
			}
		}

		public BELLATORMultiAttributeTrendInfos MultiTrendInfosObj
		{
			get
			{
				return _multiTrendInfos;
			}
			set
			{
				_multiTrendInfos = value;
			}
		}

		/// <summary>
		/// Returns the Name of the level whose ID matches levelID. When getLevelByLevelID gives
		/// back null it returns an empty string, so a miss never reaches the caller as null.
		/// </summary>
		public string GetPlantLevelName(string levelID)
		{
			BELLATORLevels bellatorLevels = this.Levels;
			BELLATORLevel objLevel = Levels.getLevelByLevelID(levelID);
			if (objLevel != null)
			{
				return objLevel.Name;
			}
			return "";
		}

		/// <summary>
		/// Scans the units in enumeration order and returns the ID of the first whose Name equals
		/// uomName by ordinal, case-sensitive comparison. If two units share a name, only the
		/// earlier one is ever returned; no match yields an empty string.
		/// </summary>
		public string GetUOMIDFromName(string uomName)
		{
			LRRUOMs bellatorUoms = this.UOMs;
			string result = "";
			IEnumerator i = bellatorUoms.GetEnumerator();
			while (i.MoveNext())
			{
				LRRUOM uom = i.Current as LRRUOM;
				if (uom.Name == uomName)
				{
					result = uom.ID;
					break;
				}
			}
			return result;
		}
        /// <summary>
        /// Maps a unit ID to its Name. It returns an empty string both for a null or empty ID and
        /// when GetUOMObjectFromID gives back null.
        /// </summary>
        public string GetUOMNameFromID(string uomID)
        {
            LRRUOMs bellatorUoms = this.UOMs;
            // This guard returns before the lookup, so GetUOMObjectFromID is never called with
            // null or an empty ID.
            if (uomID == null || uomID == "")
                return "";
            LRRUOM uom = bellatorUoms.GetUOMObjectFromID(uomID);
            if (uom != null)
                return uom.Name;
            return "";
        }

        /// <summary>
        /// Builds a new unit list for one unit type. This instance's cross-references supply the
        /// unit IDs in their stored order, and each ID adds one Clone() of the matching unit, so
        /// the result's order and repeats follow the ID list. A null ID list yields an empty
        /// collection, not null.
        /// </summary>
        public LRRUOMs GetUOMsFromUOMTypeID(string uomTypeID)
        {
            
            List<string> uomIDs = this.UOMTypeXRefs.GetUOMIDsFromUOMTypeID(uomTypeID);
            LRRUOMs uoms = new LRRUOMs();
            if (uomIDs != null)
            {
                for (int i = 0; i < uomIDs.Count; i++)
                {
                    string uomID = uomIDs[i];
                    // Reads units through the static BELLATORModel.ChildModel, not this instance, so on
                    // a different BELLATORChildModel the IDs come from this instance's cross-references
                    // but the units come from the global model. An ID with no matching unit makes
                    // Clone throw on null.
                    uoms.Add(BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(uomID).Clone());
                }
            }
            return uoms;
        }

		
        /// <summary>
        /// Returns a new collection holding a Clone() of every EVV in this model whose UOMTypeID
        /// equals uomTypeID exactly, kept in enumeration order; when nothing matches the result is
        /// an empty collection, never null.
        /// </summary>
        public LRREVVs GetEVVsFromUOMTypeID(string uomTypeID)
        {
            LRREVVs allEVVs = this.EVVs;
            LRREVVs result = new LRREVVs();
            IEnumerator ie = allEVVs.GetEnumerator();
            while (ie.MoveNext())
            {
                LRREVV bellatorEVV = ie.Current as LRREVV;
                if (bellatorEVV.UOMTypeID == uomTypeID)
                {
                    result.Add(bellatorEVV.Clone());
                }

            }
            return result;
        }

        /// <summary>
        /// Adds an entry for every EVV of each unit type flagged IsEVV. Types and EVVs are read
        /// from the global BELLATORModel.ChildModel, but entries go into this instance's dictionary.
        /// Calling it twice repeats each Add with the same keys; whether that throws or overwrites
        /// depends on EVVDictionary.Add.
        /// </summary>
        public void AddValuesToEVVDictionary()
        {
            LRRUOMTypes uomTypes = BELLATORModel.ChildModel.UomTypes;
            foreach (LRRUOMType uom in uomTypes)
            {
                // Unit types not flagged IsEVV contribute nothing, so if no type is flagged the
                // dictionary is left as it was.
                if (uom.IsEVV)
                {
                    LRREVVs uomEVVs = BELLATORModel.ChildModel.GetEVVsFromUOMTypeID(uom.UOMTypeID);
                    foreach (LRREVV evv in uomEVVs)
                    {
                        // One Add per EVV, in the order GetEVVsFromUOMTypeID returns them, each
                        // keyed by the owning unit type's ID and the EVV's ID.
                        this.EvvDictionary.Add(uom.UOMTypeID, evv.ID, evv.EVV);
                    }
                }
            }
        }

        /// <summary>
        /// Joins the two unit names with a pipe to form the lookup key: fromUnit "A" and toUnit "B"
        /// give "A|B". Order matters, so the reverse pair gives the different key "B|A". A null
        /// argument concatenates as an empty string, so (null, "B") looks up "|B". The result of
        /// GetUCFByFromToComb is returned unchanged.
        /// </summary>
        public LRRUCF GetUCFFromConversionUnits(string fromUnit, string toUnit)
        {
            string key = fromUnit + "|" + toUnit;
            LRRUCF ucf = null;
            ucf = this.UCFs.GetUCFByFromToComb(key);
            return ucf;

        }
        /// <summary>
        /// cz database irrespective of data base type use ID as a field. so get 
        /// DBType using this mehod to set semicolon for ID
        /// </summary>
        /// <param name="dbType"></param>
        /// <returns></returns>
        public Valnoria.Globals.Enums.DBType GetDBType(string dbType)
        {
            // Matches the text exactly and case-sensitively against the three names below. Any
            // other text, including lowercase "oracle", an empty string or null, falls to default
            // and gives NOTSET.
            switch (dbType)
            {
                case "ACCESS":
                    return Valnoria.Globals.Enums.DBType.ACCESS;
                case "ORACLE":
                    return Valnoria.Globals.Enums.DBType.ORACLE;
                case "SQLSERVER":
                    return Valnoria.Globals.Enums.DBType.SQLSERVER;
                default:
                    return Valnoria.Globals.Enums.DBType.NOTSET;
            }
        }

	}
}
