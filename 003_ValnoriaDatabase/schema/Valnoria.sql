-- Valnoria database schema (SQL Server), in its plainest working form.
-- One table for each SymDataTable that the business objects map, with the columns of their
-- SymKeyField, SymUserField, SymTimeField and SymDataField attributes; the key fields form the
-- primary key. A column takes the type that CopyRecord reads it as: text for the dates that go
-- through SymConverter, DATETIME, INT, BIT and VARBINARY where CopyRecord casts to them.
-- HistorianDataSetData also has SpotValue, which the given INSERT names.
-- Create a database from it with the SQL Server stand-in (see README):
--   dotnet stubs/SqlServer/bin/Debug/Valnoria.Stubs.SqlServer.dll --data DIR --database Valnoria --schema 003_ValnoriaDatabase/schema/Valnoria.sql

CREATE TABLE [AccessControlDBEntities] (
    [ID] NVARCHAR(255) NOT NULL,
    [RoleID] NVARCHAR(MAX) NULL,
    [DBEntitiesID] NVARCHAR(MAX) NULL,
    [AccessPermissions] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [AccessControlUIEntities] (
    [ID] NVARCHAR(255) NOT NULL,
    [RoleID] NVARCHAR(MAX) NULL,
    [UIEntitiesID] NVARCHAR(MAX) NULL,
    [AccessPermissions] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [DBEntities] (
    [DBEntitiesID] NVARCHAR(255) NOT NULL,
    [TableName] NVARCHAR(MAX) NULL,
    [UserSpecific] BIT NULL,
    PRIMARY KEY ([DBEntitiesID])
);

CREATE TABLE [UIEntities] (
    [UIEntitiesID] NVARCHAR(255) NOT NULL,
    [ItemName] NVARCHAR(MAX) NULL,
    [ItemType] NVARCHAR(MAX) NULL,
    [ItemDescription] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([UIEntitiesID])
);

CREATE TABLE [Login] (
    [UserID] NVARCHAR(255) NOT NULL,
    [UserName] NVARCHAR(MAX) NULL,
    [Passwd] NVARCHAR(MAX) NULL,
    [LastLogin] DATETIME NULL,
    [LastLoginIP] NVARCHAR(MAX) NULL,
    [LastDataSetUsed] INT NULL,
    [LoginDateTime] NVARCHAR(MAX) NULL,
    [CurrentDateTime] NVARCHAR(MAX) NULL,
    [IsLoggedIn] BIT NULL,
    [ModePermission] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([UserID])
);

CREATE TABLE [Roles] (
    [ID] NVARCHAR(255) NOT NULL,
    [RoleTypeID] NVARCHAR(MAX) NULL,
    [RoleName] NVARCHAR(MAX) NULL,
    [RoleDescription] NVARCHAR(MAX) NULL,
    [ParentRoleID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [RoleType] (
    [ID] NVARCHAR(255) NOT NULL,
    [RoleType] NVARCHAR(MAX) NULL,
    [RoleDescription] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [UserRoleMapping] (
    [ID] NVARCHAR(255) NOT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [RoleID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [AggGroupOverrides] (
    [ID] NVARCHAR(255) NOT NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [AggregateID] NVARCHAR(MAX) NULL,
    [AggregatePropertyID] NVARCHAR(MAX) NULL,
    [AggregateGroupPropertyID] NVARCHAR(MAX) NULL,
    [QualifierID] NVARCHAR(MAX) NULL,
    [AggregatePropertyValueID] NVARCHAR(MAX) NULL,
    [UOM] NVARCHAR(MAX) NULL,
    [PreOverrideValue] NVARCHAR(MAX) NULL,
    [PostOverrideValue] NVARCHAR(MAX) NULL,
    [DataConfidenceLevelID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [AggregateOfAggregates] (
    [ID] NVARCHAR(255) NOT NULL,
    [AggregateID] NVARCHAR(MAX) NULL,
    [AggregateOfAggregatesID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [ValueOverrides] (
    [ID] NVARCHAR(255) NOT NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [AggregateID] NVARCHAR(MAX) NULL,
    [AggregatePropertyID] NVARCHAR(MAX) NULL,
    [PreOverrideValue] NVARCHAR(MAX) NULL,
    [PostOverrideValue] NVARCHAR(MAX) NULL,
    [DataConfidenceLevelID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [UOM] NVARCHAR(MAX) NULL,
    [SiteComponentID] NVARCHAR(MAX) NULL,
    [SiteComponentPropertyID] NVARCHAR(MAX) NULL,
    [IsTemplateOverride] BIT NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [AggregateProperties] (
    [Name] NVARCHAR(MAX) NULL,
    [AggregateID] NVARCHAR(MAX) NULL,
    [MasterPropertyID] NVARCHAR(MAX) NULL,
    [ID] NVARCHAR(255) NOT NULL,
    [Description] NVARCHAR(MAX) NULL,
    [HistTagID] NVARCHAR(MAX) NULL,
    [UOMType] NVARCHAR(MAX) NULL,
    [IsTracked] BIT NULL,
    [UOM] NVARCHAR(MAX) NULL,
    [MasterCompTypeID] NVARCHAR(MAX) NULL,
    [Formula] NVARCHAR(MAX) NULL,
    [ModeID] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [ConnectionType] (
    [ID] NVARCHAR(255) NOT NULL,
    [ConnectionType] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);
-- The connection types that OnLineHistorian compares with (the administrator's rows, UID 1).
INSERT INTO [ConnectionType] ([ID], [ConnectionType], [Description], [UID]) VALUES ('1', 'Local', 'Local', '1');
INSERT INTO [ConnectionType] ([ID], [ConnectionType], [Description], [UID]) VALUES ('2', 'Remote', 'Remote', '1');

CREATE TABLE [ConstantSource] (
    [ID] NVARCHAR(255) NOT NULL,
    [Source] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [DataConfidenceLevel] (
    [ID] NVARCHAR(255) NOT NULL,
    [ConfidenceLevel] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [BELLATORDataTypes] (
    [ID] NVARCHAR(255) NOT NULL,
    [DataTypeName] NVARCHAR(MAX) NULL,
    [DataTypeDescription] NVARCHAR(MAX) NULL,
    [Base] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [DynamicHistPropCompPropMapping] (
    [MappingId] NVARCHAR(255) NOT NULL,
    [HistPropID] NVARCHAR(MAX) NULL,
    [GroupPropertyID] NVARCHAR(MAX) NULL,
    [GroupPropertyValID] NVARCHAR(MAX) NULL,
    [SiteComponentPropID] NVARCHAR(MAX) NULL,
    [SiteComponentPropValID] NVARCHAR(MAX) NULL,
    [HistTag] NVARCHAR(MAX) NULL,
    [ComponentPropertyName] NVARCHAR(MAX) NULL,
    [EffectivePlantTime] NVARCHAR(MAX) NULL,
    [ComponentID] NVARCHAR(MAX) NULL,
    [DynamicCaseID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [LookupQualifierID] NVARCHAR(MAX) NULL,
    [LookUpPropertiesID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([MappingId])
);

CREATE TABLE [DynamicSavedCases] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [DynamicSiteComponents] (
    [SiteComponentID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [ComponentTypeID] NVARCHAR(MAX) NULL,
    [PlantUnit] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [Tag] NVARCHAR(MAX) NULL,
    [Comments] NVARCHAR(MAX) NULL,
    [InternalSortIndex] INT NULL,
    [EffectivePlantTime] NVARCHAR(MAX) NULL,
    [DynamicCaseID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([SiteComponentID])
);

CREATE TABLE [Formulas] (
    [ID] NVARCHAR(255) NOT NULL,
    [FormulaName] NVARCHAR(MAX) NULL,
    [FormulaDescription] NVARCHAR(MAX) NULL,
    [Expression] NVARCHAR(MAX) NULL,
    [PreCalc] BIT NULL,
    [PostCalc] BIT NULL,
    [SourceCollectionName] NVARCHAR(MAX) NULL,
    [SourceObjectID] NVARCHAR(MAX) NULL,
    [SourceLookUpPropertyID] NVARCHAR(MAX) NULL,
    [SourceLookUpQualifierID] NVARCHAR(MAX) NULL,
    [IsFormula] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [SourcePropertyID] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [IsCustomFormula] BIT NULL,
    [MethodName] NVARCHAR(MAX) NULL,
    [Priority] INT NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [FormulaOverride] (
    [ID] NVARCHAR(255) NOT NULL,
    [FormulaID] NVARCHAR(MAX) NULL,
    [FormulaName] NVARCHAR(MAX) NULL,
    [FormulaDescription] NVARCHAR(MAX) NULL,
    [Expression] NVARCHAR(MAX) NULL,
    [PreCalc] BIT NULL,
    [PostCalc] BIT NULL,
    [SourceCollectionName] NVARCHAR(MAX) NULL,
    [SourceObjectID] NVARCHAR(MAX) NULL,
    [SourceLookUpPropertyID] NVARCHAR(MAX) NULL,
    [SourceLookUpQualifierID] NVARCHAR(MAX) NULL,
    [IsFormula] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [SourcePropertyID] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [IsCustomFormula] BIT NULL,
    [MethodName] NVARCHAR(MAX) NULL,
    [IsActive] BIT NULL,
    [IsDefault] BIT NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [HistDataUserAndTime] (
    [ID] NVARCHAR(255) NOT NULL,
    [HistTagUID] NVARCHAR(MAX) NULL,
    [PlantEffectiveTime] NVARCHAR(MAX) NULL,
    [HistTag] NVARCHAR(MAX) NULL,
    [GeneralDesc] NVARCHAR(MAX) NULL,
    [EquipTag] NVARCHAR(MAX) NULL,
    [PropertyID] NVARCHAR(MAX) NULL,
    [FinalValueWithoutOverrides] NVARCHAR(MAX) NULL,
    [InterfaceValue] NVARCHAR(MAX) NULL,
    [ServerID] NVARCHAR(MAX) NULL,
    [HistDesc] NVARCHAR(MAX) NULL,
    [HistUnits] NVARCHAR(MAX) NULL,
    [MeasType] NVARCHAR(MAX) NULL,
    [FilterSelection] NVARCHAR(MAX) NULL,
    [ValidRangeLowerLimit] NVARCHAR(MAX) NULL,
    [ValidRangeUpperLimit] NVARCHAR(MAX) NULL,
    [OnOffThresholdLowerLimit] NVARCHAR(MAX) NULL,
    [OnOffThresholdUpperLimit] NVARCHAR(MAX) NULL,
    [OffConditionSubstituteValue] NVARCHAR(MAX) NULL,
    [StartOfPeriodValue] NVARCHAR(MAX) NULL,
    [EndOfPeriodValue] NVARCHAR(MAX) NULL,
    [SpotValue] NVARCHAR(MAX) NULL,
    [AverageValueForPeriodEntered] NVARCHAR(MAX) NULL,
    [LastValidAverageValue] NVARCHAR(MAX) NULL,
    [HistoryValue] NVARCHAR(MAX) NULL,
    [DataQuality] NVARCHAR(MAX) NULL,
    [ActiveFilterReturnValue] NVARCHAR(MAX) NULL,
    [MeterOnOffStatusFlag] NVARCHAR(MAX) NULL,
    [ComplexEquipOnOff] NVARCHAR(MAX) NULL,
    [CalibrationFactor] NVARCHAR(MAX) NULL,
    [PreFilterUserOverride] NVARCHAR(MAX) NULL,
    [InterfaceUnits] NVARCHAR(MAX) NULL,
    [PostFilterUserOverride] NVARCHAR(MAX) NULL,
    [Comments] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [HistPropCompPropMapping] (
    [MappingId] NVARCHAR(255) NOT NULL,
    [HistPropID] NVARCHAR(MAX) NULL,
    [GroupPropertyID] NVARCHAR(MAX) NULL,
    [GroupPropertyValID] NVARCHAR(MAX) NULL,
    [SiteComponentPropID] NVARCHAR(MAX) NULL,
    [SiteComponentPropValID] NVARCHAR(MAX) NULL,
    [HistTag] NVARCHAR(MAX) NULL,
    [ComponentPropertyName] NVARCHAR(MAX) NULL,
    [EffectivePlantTime] NVARCHAR(MAX) NULL,
    [ComponentID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [LookupQualifierID] NVARCHAR(MAX) NULL,
    [LookUpPropertiesID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([MappingId])
);

CREATE TABLE [HistorianDataSets] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [AutoDescription] NVARCHAR(MAX) NULL,
    [UserDescription] NVARCHAR(MAX) NULL,
    [StartTime] NVARCHAR(MAX) NULL,
    [EndTime] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [MasterComponentTypes] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [ComponentID] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [ModeSets] (
    [ID] NVARCHAR(255) NOT NULL,
    [ModeSetName] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [ModeSetDefinitions] (
    [ID] NVARCHAR(255) NOT NULL,
    [ModeSetID] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [ModeType] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [MultiAttributeTrends] (
    [ID] NVARCHAR(255) NOT NULL,
    [TemplateID] NVARCHAR(MAX) NULL,
    [Name] NVARCHAR(MAX) NULL,
    [TrendInfo] VARBINARY(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [OfflineConnectionInfos] (
    [ConnectID] NVARCHAR(255) NOT NULL,
    [DatabaseName] NVARCHAR(MAX) NULL,
    [DatabaseFilePath] NVARCHAR(MAX) NULL,
    [DatabaseType] NVARCHAR(MAX) NULL,
    [PortNumber] NVARCHAR(MAX) NULL,
    [ServerName] NVARCHAR(MAX) NULL,
    [UserName] NVARCHAR(MAX) NULL,
    [Passwd] NVARCHAR(MAX) NULL,
    [IsActive] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ConnectID])
);

CREATE TABLE [Persistance] (
    [ID] NVARCHAR(255) NOT NULL,
    [UserID] NVARCHAR(MAX) NULL,
    [SettingsXml] VARBINARY(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [ScenarioOverridesTimeDetail] (
    [ID] NVARCHAR(255) NOT NULL,
    [StartTime] NVARCHAR(MAX) NULL,
    [EndTime] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SearchCriteria] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [TemplateClass] NVARCHAR(MAX) NULL,
    [SearchTableID] NVARCHAR(MAX) NULL,
    [TimeSeriesData] BIT NULL,
    [ResultViewTemplateID] NVARCHAR(MAX) NULL,
    [SizeXml] VARBINARY(MAX) NULL,
    [Source] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [UserSettingsID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SearchCriteriaAggregateitems] (
    [ID] NVARCHAR(255) NOT NULL,
    [SearchCriteriaID] NVARCHAR(MAX) NULL,
    [AggregateItemID] NVARCHAR(MAX) NULL,
    [Source] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SearchGroupLevels] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [Type] NVARCHAR(MAX) NULL,
    [IsPublished] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SearchGroupLevelLink] (
    [ID] NVARCHAR(255) NOT NULL,
    [ParentID] NVARCHAR(MAX) NULL,
    [ChildID] NVARCHAR(MAX) NULL,
    [DisplayLevel] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SearchTables] (
    [ID] NVARCHAR(255) NOT NULL,
    [TableName] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SearchTableRelations] (
    [ID] NVARCHAR(255) NOT NULL,
    [SearchTableID] NVARCHAR(MAX) NULL,
    [AncestorTableID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [PESteamFormulas] (
    [ID] NVARCHAR(255) NOT NULL,
    [FormulaName] NVARCHAR(MAX) NULL,
    [FormulaDescription] NVARCHAR(MAX) NULL,
    [Expression] NVARCHAR(MAX) NULL,
    [PreCalc] BIT NULL,
    [PostCalc] BIT NULL,
    [SourceCollectionName] NVARCHAR(MAX) NULL,
    [SourceObjectID] NVARCHAR(MAX) NULL,
    [SourceLookUpPropertyID] NVARCHAR(MAX) NULL,
    [SourceLookUpQualifierID] NVARCHAR(MAX) NULL,
    [IsFormula] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [SourcePropertyID] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [IsCustomFormula] BIT NULL,
    [MethodName] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [HistConnectInfos] (
    [ID] NVARCHAR(255) NOT NULL,
    [UseSimulator] BIT NULL,
    [HistorianType] NVARCHAR(MAX) NULL,
    [IsLocal] BIT NULL,
    [IsRemote] BIT NULL,
    [Protocol] NVARCHAR(MAX) NULL,
    [ServerName] NVARCHAR(MAX) NULL,
    [Port] NVARCHAR(MAX) NULL,
    [IsConnected] NVARCHAR(MAX) NULL,
    [ServiceName] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [HistorianDataSetData] (
    [ID] NVARCHAR(255) NOT NULL,
    [DataSetID] NVARCHAR(MAX) NULL,
    [HistTag] NVARCHAR(MAX) NULL,
    [StartOfPeriodValue] NVARCHAR(MAX) NULL,
    [EndOfPeriodValue] NVARCHAR(MAX) NULL,
    [AverageValueForPeriodEntered] NVARCHAR(MAX) NULL,
    [SpotValue] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [PropertyDerivations] (
    [ID] NVARCHAR(255) NOT NULL,
    [DerivationType] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);
INSERT INTO [PropertyDerivations] ([ID], [DerivationType], [UID]) VALUES ('1', 'NotMeasured', '1'), ('2', 'MeasuredDirect', '1'), ('3', 'MeasuredDerived', '1'), ('4', 'UserSupplied', '1'), ('5', 'Manual', '1'), ('7', 'Not Available', '1'), ('11', 'MeasurementSupplied', '1'), ('22', 'SystemStatusSupplied', '1');

CREATE TABLE [PropertyDirections] (
    [ID] NVARCHAR(255) NOT NULL,
    [DirectionType] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);
INSERT INTO [PropertyDirections] ([ID], [DirectionType], [UID]) VALUES ('1', 'Input', '1'), ('2', 'Output', '1'), ('3', 'Input/Output', '1');

CREATE TABLE [PropertyTypes] (
    [ID] NVARCHAR(255) NOT NULL,
    [PropertyType] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [InputTypeID] NVARCHAR(MAX) NULL,
    [IsDefault] BIT NULL,
    [IsDataArray] BIT NULL,
    [IsStandard] BIT NULL,
    [Base] BIT NULL,
    [ModeID] BIT NULL,
    [DirectionType] NVARCHAR(MAX) NULL,
    [Derivation] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [IsChemical] BIT NULL,
    [TID] NVARCHAR(MAX) NULL,
    [UOMTypeID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SavedCases] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [StartTime] NVARCHAR(MAX) NULL,
    [EndTime] NVARCHAR(MAX) NULL,
    [Compare1] BIT NULL,
    [Compare2] BIT NULL,
    [Reference] BIT NULL,
    [IsPublished] BIT NULL,
    [IsDynamic] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SavedCaseUserMap] (
    [ID] NVARCHAR(255) NOT NULL,
    [SavedCaseID] NVARCHAR(MAX) NULL,
    [CaseOpenedByUserID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SavedViews] (
    [ID] NVARCHAR(255) NOT NULL,
    [SavedViewName] NVARCHAR(MAX) NULL,
    [SavedViewDescription] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SavedData] (
    [ID] NVARCHAR(255) NOT NULL,
    [ViewObj] VARBINARY(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [ScenarioOverrides] (
    [ID] NVARCHAR(255) NOT NULL,
    [OverrideTID] NVARCHAR(255) NOT NULL,
    [PlantItem] NVARCHAR(MAX) NULL,
    [Attribute] NVARCHAR(MAX) NULL,
    [Mode] NVARCHAR(MAX) NULL,
    [OverrideValue] NVARCHAR(MAX) NULL,
    [UserName] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID], [OverrideTID])
);

CREATE TABLE [SearchCriteriaComponentTypes] (
    [ID] NVARCHAR(255) NOT NULL,
    [SearchCriteriaID] NVARCHAR(MAX) NULL,
    [ComponentType] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [CompPropHistPropMapping] (
    [MappingId] NVARCHAR(255) NOT NULL,
    [HistPropID] NVARCHAR(MAX) NULL,
    [GroupPropertyID] NVARCHAR(MAX) NULL,
    [GroupPropertyValID] NVARCHAR(MAX) NULL,
    [SiteComponentPropID] NVARCHAR(MAX) NULL,
    [SiteComponentPropValID] NVARCHAR(MAX) NULL,
    [HistTag] NVARCHAR(MAX) NULL,
    [ComponentPropertyName] NVARCHAR(MAX) NULL,
    [EffectivePlantTime] NVARCHAR(MAX) NULL,
    [ComponentID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [LookupQualifierID] NVARCHAR(MAX) NULL,
    [LookUpPropertiesID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([MappingId])
);

CREATE TABLE [Actions] (
    [ID] NVARCHAR(255) NOT NULL,
    [Type] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [Aggregates] (
    [AggregateID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [IsAggregateOfAggregates] BIT NULL,
    [EquipmentTypeID] NVARCHAR(MAX) NULL,
    [FormulaID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([AggregateID])
);

CREATE TABLE [AggregateEquipments] (
    [ID] NVARCHAR(255) NOT NULL,
    [ParentAggregateID] NVARCHAR(MAX) NULL,
    [EquipmentID] NVARCHAR(MAX) NULL,
    [ChildAggregateID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [AggregateGroupedProperties] (
    [AggregateGroupedPropertyID] NVARCHAR(255) NOT NULL,
    [AttributeName] NVARCHAR(MAX) NULL,
    [AttributeDescription] NVARCHAR(MAX) NULL,
    [HistTagID] NVARCHAR(MAX) NULL,
    [AggregatePropertyID] NVARCHAR(MAX) NULL,
    [UOM] NVARCHAR(MAX) NULL,
    [UOMTypeID] NVARCHAR(MAX) NULL,
    [ModeID] BIT NULL,
    [LookUpPropertiesID] NVARCHAR(MAX) NULL,
    [PropertyID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [MasterPropID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([AggregateGroupedPropertyID])
);

CREATE TABLE [AggregateGroupedPropertyValues] (
    [AggregateGroupedPropertyValueID] NVARCHAR(255) NOT NULL,
    [AggregateGroupPropertyID] NVARCHAR(MAX) NULL,
    [LookUpQualifierID] NVARCHAR(MAX) NULL,
    [LookUpPropertiesID] NVARCHAR(MAX) NULL,
    [PropertyID] NVARCHAR(MAX) NULL,
    [QualifierID] NVARCHAR(MAX) NULL,
    [PropertyValue] NVARCHAR(MAX) NULL,
    [ActualPropertyValue] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [DirectionType] NVARCHAR(MAX) NULL,
    [Derivation] NVARCHAR(MAX) NULL,
    [Formula] NVARCHAR(MAX) NULL,
    [HistTagID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [MasterPropID] NVARCHAR(MAX) NULL,
    [BELLATORDataType] NVARCHAR(MAX) NULL,
    [TrustedState] NVARCHAR(MAX) NULL,
    [AggregatePropertyID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([AggregateGroupedPropertyValueID])
);

CREATE TABLE [AggregatePropertyValue] (
    [ID] NVARCHAR(255) NOT NULL,
    [AggregateID] NVARCHAR(MAX) NULL,
    [PropertyValue] NVARCHAR(MAX) NULL,
    [Derivation] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [BELLATORDataType] NVARCHAR(MAX) NULL,
    [PlantEffectiveTime] NVARCHAR(MAX) NULL,
    [FormulaID] NVARCHAR(MAX) NULL,
    [Direction] NVARCHAR(MAX) NULL,
    [ActualPropertyValue] NVARCHAR(MAX) NULL,
    [TrustedState] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [AggregatePropertyValueSavedCase] (
    [ID] NVARCHAR(255) NOT NULL,
    [AggregateID] NVARCHAR(MAX) NULL,
    [PropertyValue] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [ModeTypeID] NVARCHAR(MAX) NULL,
    [SavedCaseID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [Charts] (
    [ID] NVARCHAR(255) NOT NULL,
    [WorkBookName] NVARCHAR(MAX) NULL,
    [SheetName] NVARCHAR(MAX) NULL,
    [ChartName] NVARCHAR(MAX) NULL,
    [DisplayName] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [DataType] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);
INSERT INTO [Charts] ([ID], [DisplayName]) VALUES ('0', '');

CREATE TABLE [ChartDefinitions] (
    [ID] NVARCHAR(255) NOT NULL,
    [ChartItemID] NVARCHAR(MAX) NULL,
    [ChartID] NVARCHAR(MAX) NULL,
    [StartRow] INT NULL,
    [StartCol] INT NULL,
    [RowSpan] INT NULL,
    [ColSpan] INT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [ChartItems] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [ChartItemsCellSize] (
    [ID] NVARCHAR(255) NOT NULL,
    [Width] INT NULL,
    [Height] INT NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [ComplexEquipConnector] (
    [CEConnectorID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [NodeID1] INT NULL,
    [NodeID2] INT NULL,
    [Type] NVARCHAR(MAX) NULL,
    [Property] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([CEConnectorID])
);

CREATE TABLE [ComplexEquipGroupings] (
    [ComplexEquipGroupingsID] NVARCHAR(255) NOT NULL,
    [ComplexEquipID] NVARCHAR(MAX) NULL,
    [EquipmentID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ComplexEquipGroupingsID])
);

CREATE TABLE [ComplexEquipment] (
    [ComplexEquipID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [CEOnOffFlag] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ComplexEquipID])
);

CREATE TABLE [ComponentTypes] (
    [ID] NVARCHAR(MAX) NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL
);
-- The plant item types that the connectors window (170) lists its systems and equipment by name
-- (the administrator's rows, UID 1).
INSERT INTO [ComponentTypes] ([ID], [Name], [Description], [UID]) VALUES ('2', 'System', 'System', '1'), ('3', 'Equipment', 'Equipment', '1');

CREATE TABLE [CompositeView] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [QueryID] NVARCHAR(MAX) NULL,
    [ViewID] NVARCHAR(MAX) NULL,
    [Type1] NVARCHAR(MAX) NULL,
    [Type2] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [UserSettingsID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [Condition] (
    [ID] NVARCHAR(255) NOT NULL,
    [Type] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [ConditionalFormat] (
    [ID] NVARCHAR(255) NOT NULL,
    [PropertyID] NVARCHAR(MAX) NULL,
    [FormatXml] VARBINARY(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [Connectors] (
    [ConnectorID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ConnectorID])
);

CREATE TABLE [ConnectorGroupItems] (
    [ID] NVARCHAR(255) NOT NULL,
    [ConnectorGroupID] NVARCHAR(MAX) NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [MasterComponentTypeID] NVARCHAR(MAX) NULL,
    [SourceItemID] NVARCHAR(MAX) NULL,
    [ConnectorType] NVARCHAR(MAX) NULL,
    [DestinationItemID] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [EffectivePlantTime] NVARCHAR(MAX) NULL,
    [Active] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [ConnectorTypes] (
    [ID] NVARCHAR(255) NOT NULL,
    [ConnectorType] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [Constants] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [InputSourceID] NVARCHAR(MAX) NULL,
    [ConstantValue] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [ConstantHistMapping] (
    [MapID] NVARCHAR(255) NOT NULL,
    [ConstID] NVARCHAR(MAX) NULL,
    [HistID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([MapID])
);

CREATE TABLE [DashBoardSetting] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [SettingsXml] VARBINARY(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [DashBoardTemplate] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [SettingsXml] VARBINARY(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [DashBoardViews] (
    [ID] NVARCHAR(255) NOT NULL,
    [SavedViewName] NVARCHAR(MAX) NULL,
    [SavedViewDescription] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [DashBoardData] (
    [ID] NVARCHAR(255) NOT NULL,
    [ViewObj] VARBINARY(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [BELLATORDefaultRSInfo] (
    [ID] NVARCHAR(255) NOT NULL,
    [ReportServerName] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [DetailsForWebApp] (
    [CurrentRunStartTime] NVARCHAR(MAX) NULL,
    [CurrentRunEndTime] NVARCHAR(MAX) NULL,
    [ID] NVARCHAR(255) NOT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [DWSize] NVARCHAR(MAX) NULL,
    [DWUnits] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [DynamicSiteComponentGroupProperties] (
    [GroupPropertyID] NVARCHAR(255) NOT NULL,
    [AttributeName] NVARCHAR(MAX) NULL,
    [AttributeDescription] NVARCHAR(MAX) NULL,
    [HistTagID] NVARCHAR(MAX) NULL,
    [SiteComponentPropID] NVARCHAR(MAX) NULL,
    [UOM] NVARCHAR(MAX) NULL,
    [UOMTypeID] NVARCHAR(MAX) NULL,
    [ModeID] BIT NULL,
    [LookUpPropertiesID] NVARCHAR(MAX) NULL,
    [PropertyID] NVARCHAR(MAX) NULL,
    [DynamicCaseID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [MasterPropID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([GroupPropertyID])
);

CREATE TABLE [DynamicSiteComponentProperties] (
    [SiteComponentPropID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [HistTagID] NVARCHAR(MAX) NULL,
    [UOMType] NVARCHAR(MAX) NULL,
    [UOM] NVARCHAR(MAX) NULL,
    [ModeID] BIT NULL,
    [ComponentID] NVARCHAR(MAX) NULL,
    [Type] NVARCHAR(MAX) NULL,
    [PropertyID] NVARCHAR(MAX) NULL,
    [IsTracked] BIT NULL,
    [IsTrended] BIT NULL,
    [EffectivePlantTime] NVARCHAR(MAX) NULL,
    [DynamicCaseID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([SiteComponentPropID])
);

CREATE TABLE [DynamicSiteComponentPropertyValue] (
    [ID] NVARCHAR(255) NOT NULL,
    [SiteComponentPropertyID] NVARCHAR(MAX) NULL,
    [PropertyValue] NVARCHAR(MAX) NULL,
    [ActualPropertyValue] NVARCHAR(MAX) NULL,
    [DerivationType] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [EffectivePlantTime] NVARCHAR(MAX) NULL,
    [Formula] NVARCHAR(MAX) NULL,
    [DirectionType] NVARCHAR(MAX) NULL,
    [DynamicCaseID] NVARCHAR(MAX) NULL,
    [IsDefault] BIT NULL,
    [BELLATORDataType] NVARCHAR(MAX) NULL,
    [TrustedState] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [DynamicSiteGroupPropertyQualifierValue] (
    [SiteGroupPropertyQualifierValueID] NVARCHAR(255) NOT NULL,
    [GroupPropertyID] NVARCHAR(MAX) NULL,
    [LookUpQualifierID] NVARCHAR(MAX) NULL,
    [LookUpPropertiesID] NVARCHAR(MAX) NULL,
    [PropertyID] NVARCHAR(MAX) NULL,
    [QualifierID] NVARCHAR(MAX) NULL,
    [PropertyValue] NVARCHAR(MAX) NULL,
    [ActualPropertyValue] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [DirectionType] NVARCHAR(MAX) NULL,
    [Derivation] NVARCHAR(MAX) NULL,
    [EffectivePlantTime] DATETIME NULL,
    [DynamicCaseID] NVARCHAR(MAX) NULL,
    [Formula] NVARCHAR(MAX) NULL,
    [HistTagID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [MasterPropID] NVARCHAR(MAX) NULL,
    [BELLATORDataType] NVARCHAR(MAX) NULL,
    [TrustedState] NVARCHAR(MAX) NULL,
    [SiteComponentPropID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([SiteGroupPropertyQualifierValueID])
);

CREATE TABLE [EffectivePrices] (
    [ID] NVARCHAR(255) NOT NULL,
    [LevelID] NVARCHAR(MAX) NULL,
    [FuelEffectivePriceID] NVARCHAR(MAX) NULL,
    [PowerEffectivePriceID] NVARCHAR(MAX) NULL,
    [SteamEffectivePriceID] NVARCHAR(MAX) NULL,
    [DividingFactorID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [ExcelViews] (
    [ID] NVARCHAR(255) NOT NULL,
    [ViewID] NVARCHAR(MAX) NULL,
    [ViewType] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [FormulaParams] (
    [ID] NVARCHAR(255) NOT NULL,
    [FormulaID] NVARCHAR(MAX) NULL,
    [ParamName] NVARCHAR(MAX) NULL,
    [ParamSourceCollection] NVARCHAR(MAX) NULL,
    [ParamSourceOBJID] NVARCHAR(MAX) NULL,
    [SrcObjPropertyName] NVARCHAR(MAX) NULL,
    [ParamPath] NVARCHAR(MAX) NULL,
    [CurrentValue] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [PropertyName] NVARCHAR(MAX) NULL,
    [ModeName] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [UOM] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [Priority] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [SourceLookUpPropertyID] NVARCHAR(MAX) NULL,
    [SourceLookUpQualifierID] NVARCHAR(MAX) NULL,
    [FormulaOverrideID] NVARCHAR(MAX) NULL,
    [IsPESteamParam] BIT NULL,
    [PESteamFormulaID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [FormulaPriority] (
    [ID] NVARCHAR(255) NOT NULL,
    [Priority] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);
-- The priorities that the formula window offers (a formula must take one; the runs work out the
-- highest first; the aggregates' formulas take 2 to 4) (the administrator's rows, UID 1).
INSERT INTO [FormulaPriority] ([ID], [Priority], [UID]) VALUES ('1', '1', '1'), ('2', '2', '1'), ('3', '3', '1'), ('4', '4', '1'), ('5', '5', '1');

CREATE TABLE [GenericFormula] (
    [FormulaID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [Expression] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([FormulaID])
);
-- The aggregation rules that 100 and 190 offer for an aggregate attribute, by the expressions the
-- aggregation code works out (the administrator's rows, UID 1).
INSERT INTO [GenericFormula] ([FormulaID], [Name], [Description], [Expression], [UID]) VALUES ('1', 'SUM', 'SUM', 'SUM', '1'), ('2', 'AVG', 'AVG', 'AVG', '1'), ('3', 'COUNT', 'COUNT', 'COUNT', '1'), ('4', 'MAX', 'MAX', 'MAX', '1'), ('5', 'MIN', 'MIN', 'MIN', '1'), ('6', 'WEIGHTED-AVERAGE', 'WEIGHTED-AVERAGE', 'WEIGHTED-AVERAGE', '1');

CREATE TABLE [GroupOverrides] (
    [ID] NVARCHAR(255) NOT NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [SiteComponentID] NVARCHAR(MAX) NULL,
    [SiteComponentPropertyID] NVARCHAR(MAX) NULL,
    [GroupPropertyID] NVARCHAR(MAX) NULL,
    [QualifierID] NVARCHAR(MAX) NULL,
    [SiteGroupPropertyQualifierValueID] NVARCHAR(MAX) NULL,
    [UOM] NVARCHAR(MAX) NULL,
    [PreOverrideValue] NVARCHAR(MAX) NULL,
    [PostOverrideValue] NVARCHAR(MAX) NULL,
    [DataConfidenceLevelID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [GroupedProperties] (
    [GroupPropertyID] NVARCHAR(255) NOT NULL,
    [AttributeName] NVARCHAR(MAX) NULL,
    [AttributeDescription] NVARCHAR(MAX) NULL,
    [MasterPropertyID] NVARCHAR(MAX) NULL,
    [UOMTypeID] NVARCHAR(MAX) NULL,
    [ModeID] BIT NULL,
    [DirectionType] NVARCHAR(MAX) NULL,
    [DerivationType] NVARCHAR(MAX) NULL,
    [LookUpPropertiesID] NVARCHAR(MAX) NULL,
    [PropertyID] NVARCHAR(MAX) NULL,
    [QualifierExists] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [ModelInputImportance] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([GroupPropertyID])
);

CREATE TABLE [GroupedPropertyQualifier] (
    [GroupedPropertyQualifierID] NVARCHAR(255) NOT NULL,
    [GroupPropertyID] NVARCHAR(MAX) NULL,
    [LookUpQualifierID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([GroupedPropertyQualifierID])
);

CREATE TABLE [HistData] (
    [HistTagUID] NVARCHAR(255) NOT NULL,
    [HistTag] NVARCHAR(MAX) NULL,
    [PlantUnit] NVARCHAR(MAX) NULL,
    [GeneralDesc] NVARCHAR(MAX) NULL,
    [EquipTag] NVARCHAR(MAX) NULL,
    [PropertyID] NVARCHAR(MAX) NULL,
    [FinalValueWithoutOverrides] NVARCHAR(MAX) NULL,
    [InterfaceUnits] NVARCHAR(MAX) NULL,
    [InterfaceValue] NVARCHAR(MAX) NULL,
    [ServerID] NVARCHAR(MAX) NULL,
    [HistDesc] NVARCHAR(MAX) NULL,
    [HistUnits] NVARCHAR(MAX) NULL,
    [MeasType] NVARCHAR(MAX) NULL,
    [FilterSelection] NVARCHAR(MAX) NULL,
    [ValidRangeLowerLimit] NVARCHAR(MAX) NULL,
    [ValidRangeUpperLimit] NVARCHAR(MAX) NULL,
    [OnOffThresholdLowerLimit] NVARCHAR(MAX) NULL,
    [OnOffThresholdUpperLimit] NVARCHAR(MAX) NULL,
    [OffConditionSubstituteValue] NVARCHAR(MAX) NULL,
    [StartOfPeriodValue] NVARCHAR(MAX) NULL,
    [EndOfPeriodValue] NVARCHAR(MAX) NULL,
    [SpotValue] NVARCHAR(MAX) NULL,
    [AverageValueForPeriodEntered] NVARCHAR(MAX) NULL,
    [LastValidAverageValue] NVARCHAR(MAX) NULL,
    [HistoryValue] NVARCHAR(MAX) NULL,
    [DataQuality] NVARCHAR(MAX) NULL,
    [ActiveFilterReturnValue] NVARCHAR(MAX) NULL,
    [MeterOnOffStatusFlag] NVARCHAR(MAX) NULL,
    [ComplexEquipOnOff] NVARCHAR(MAX) NULL,
    [CalibrationFactor] NVARCHAR(MAX) NULL,
    [PreFilterUserOverride] NVARCHAR(MAX) NULL,
    [UOMType] NVARCHAR(MAX) NULL,
    [HistorianUOMType] NVARCHAR(MAX) NULL,
    [PostFilterUserOverride] NVARCHAR(MAX) NULL,
    [Comments] NVARCHAR(MAX) NULL,
    [Formula] NVARCHAR(MAX) NULL,
    [ConversionFormulaID] NVARCHAR(MAX) NULL,
    [HistUnitStringFromDH] NVARCHAR(MAX) NULL,
    [TagImportanceID] NVARCHAR(MAX) NULL,
    [StatusID] NVARCHAR(MAX) NULL,
    [ConditionID] NVARCHAR(MAX) NULL,
    [ActionsID] NVARCHAR(MAX) NULL,
    [CustomFormulaID] NVARCHAR(MAX) NULL,
    [SourceType] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [TimeStamp] NVARCHAR(MAX) NULL,
    [ErrorStatus] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([HistTagUID])
);

CREATE TABLE [HistTagMap] (
    [ID] NVARCHAR(255) NOT NULL,
    [HistTagUID] NVARCHAR(MAX) NULL,
    [HistTag] NVARCHAR(MAX) NULL,
    [CreatedTime] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [HistTagSourceInfo] (
    [ID] NVARCHAR(255) NOT NULL,
    [TypeName] NVARCHAR(MAX) NULL,
    [AssemblyName] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);
-- The historian adapters beside the program, which the loaders create by TypeName from AssemblyName
-- (the PI historian, 018's OnLineHistorian, builds into the PEAdvisor program; the administrator's rows, UID 1).
INSERT INTO [HistTagSourceInfo] ([ID], [TypeName], [AssemblyName], [UID]) VALUES ('1', 'Valnoria.LightRidge.HistorianConnect.OnLineHistorian', 'Valnoria.LightRidge.PEAdvisor.exe', '1');
INSERT INTO [HistTagSourceInfo] ([ID], [TypeName], [AssemblyName], [UID]) VALUES ('2', 'Valnoria.LightRidge.SquareDAdapter', 'Valnoria.LightRidge.SquareDAdapter.dll', '1');
INSERT INTO [HistTagSourceInfo] ([ID], [TypeName], [AssemblyName], [UID]) VALUES ('3', 'Valnoria.LightRidge.SiteDataAdaptor', 'Valnoria.LightRidge.SiteDataAdaptor.dll', '1');
INSERT INTO [HistTagSourceInfo] ([ID], [TypeName], [AssemblyName], [UID]) VALUES ('4', 'Valnoria.LightRidge.ContractDataAdaptor', 'Valnoria.LightRidge.SiteDataAdaptor.dll', '1');
INSERT INTO [HistTagSourceInfo] ([ID], [TypeName], [AssemblyName], [UID]) VALUES ('5', 'Valnoria.LightRidge.BravoTixAdapter', 'Valnoria.LightRidge.BravoTixAdapter.dll', '1');
INSERT INTO [HistTagSourceInfo] ([ID], [TypeName], [AssemblyName], [UID]) VALUES ('6', 'Valnoria.LightRidge.OnlineBravoTixAdapter', 'Valnoria.LightRidge.BravoTixAdapter.dll', '1');
INSERT INTO [HistTagSourceInfo] ([ID], [TypeName], [AssemblyName], [UID]) VALUES ('7', 'Valnoria.LightRidge.OvationAdaptor', 'Valnoria.LightRidge.OvationAdaptor.dll', '1');

CREATE TABLE [HistTagUserPermissions] (
    [ID] NVARCHAR(255) NOT NULL,
    [HistTagID] NVARCHAR(MAX) NULL,
    [HistTag] NVARCHAR(MAX) NULL,
    [UserName] NVARCHAR(MAX) NULL,
    [UserID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [UserPermission] BIT NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [IndicesUsage] (
    [ID] NVARCHAR(255) NOT NULL,
    [IndicesXRefID] NVARCHAR(MAX) NULL,
    [UsageParameter] NVARCHAR(MAX) NULL,
    [UsageValue] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [UOMType] NVARCHAR(MAX) NULL,
    [UOM] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [IndicesXRef] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [IndexID] NVARCHAR(MAX) NULL,
    [SiteComponentID] NVARCHAR(MAX) NULL,
    [MasterComponentType] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [UsageValue] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [InputType] (
    [InputTypeID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([InputTypeID])
);

CREATE TABLE [Levels] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [LevelLink] (
    [ID] NVARCHAR(255) NOT NULL,
    [ParentID] NVARCHAR(MAX) NULL,
    [ChildID] NVARCHAR(MAX) NULL,
    [DisplayLevel] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [LookUpProperties] (
    [LookUpPropertiesID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [term] NVARCHAR(MAX) NULL,
    [PropertyID] NVARCHAR(MAX) NULL,
    [MaterialID] INT NULL,
    [EnthalpyMethod] NVARCHAR(MAX) NULL,
    [EntropyMethod] NVARCHAR(MAX) NULL,
    [HeatCapacityMethod] NVARCHAR(MAX) NULL,
    [HeatingValueMethod] NVARCHAR(MAX) NULL,
    [Base] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([LookUpPropertiesID])
);

CREATE TABLE [ManualEntryHistorianDataSets] (
    [ID] NVARCHAR(255) NOT NULL,
    [EffectiveTime] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [ManualEntryHistorianDataSetData] (
    [ID] NVARCHAR(255) NOT NULL,
    [DataSetID] NVARCHAR(MAX) NULL,
    [HistTag] NVARCHAR(MAX) NULL,
    [PlantUnit] NVARCHAR(MAX) NULL,
    [InterfaceValue] NVARCHAR(MAX) NULL,
    [UOM] NVARCHAR(MAX) NULL,
    [EffectiveTime] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [MasterProperties] (
    [PropertyID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [ComponentTypeID] NVARCHAR(MAX) NULL,
    [DisplayLevel] NVARCHAR(MAX) NULL,
    [UOMTypeID] NVARCHAR(MAX) NULL,
    [RollUpTypeID] NVARCHAR(MAX) NULL,
    [Aggregatable] BIT NULL,
    [AggregationRule] NVARCHAR(MAX) NULL,
    [ModeID] BIT NULL,
    [DirectionType] NVARCHAR(MAX) NULL,
    [Overridable] BIT NULL,
    [Type] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [IsExposed] BIT NULL,
    [IndexRuleFormulaID] NVARCHAR(MAX) NULL,
    [ModelInputImportance] NVARCHAR(MAX) NULL,
    [CountIF] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([PropertyID])
);

CREATE TABLE [Materials] (
    [ID] INT NOT NULL,
    [IUPACName] NVARCHAR(MAX) NULL,
    [ChemicalFormula] NVARCHAR(MAX) NULL,
    [Phase] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);
-- The materials that a chemical component names (the options' Chemical Components page).
INSERT INTO [Materials] ([ID], [IUPACName], [ChemicalFormula], [Phase]) VALUES (1, 'Methane', 'CH4', 'Gas'), (2, 'Ethane', 'C2H6', 'Gas'), (3, 'Water', 'H2O', 'Liquid');

CREATE TABLE [MeasurementSystems] (
    [ID] NVARCHAR(255) NOT NULL,
    [Locale] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [UIUOM] BIT NULL,
    [ModelUOM] BIT NULL,
    [Base] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [MeasurementSystemDefinitions] (
    [ID] NVARCHAR(255) NOT NULL,
    [MSID] NVARCHAR(MAX) NULL,
    [UOMTypeID] NVARCHAR(MAX) NULL,
    [UOMID] NVARCHAR(MAX) NULL,
    [Base] BIT NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [MessagingServerInfo] (
    [ID] NVARCHAR(255) NOT NULL,
    [ServerIP] NVARCHAR(MAX) NULL,
    [ServerPort] NVARCHAR(MAX) NULL,
    [ApplicationName] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [Mode] (
    [ModeId] NVARCHAR(255) NOT NULL,
    [ModeName] NVARCHAR(MAX) NULL,
    [ModeDescription] NVARCHAR(MAX) NULL,
    [IsDefault] BIT NULL,
    [Selected] BIT NULL,
    [ViewSelection] BIT NULL,
    [Type] NVARCHAR(MAX) NULL,
    [ModeDisplayName] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ModeId])
);

CREATE TABLE [ModeCodes] (
    [ID] NVARCHAR(255) NOT NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [Code] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [OverrideHistMappings] (
    [OverrideMappingID] NVARCHAR(255) NOT NULL,
    [MappingId] NVARCHAR(MAX) NULL,
    [HistPropID] NVARCHAR(MAX) NULL,
    [GroupPropertyID] NVARCHAR(MAX) NULL,
    [GroupPropertyValID] NVARCHAR(MAX) NULL,
    [SiteComponentPropID] NVARCHAR(MAX) NULL,
    [SiteComponentPropValID] NVARCHAR(MAX) NULL,
    [HistTag] NVARCHAR(MAX) NULL,
    [ComponentPropertyName] NVARCHAR(MAX) NULL,
    [EffectivePlantTime] NVARCHAR(MAX) NULL,
    [ComponentID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [LookupQualifierID] NVARCHAR(MAX) NULL,
    [LookUpPropertiesID] NVARCHAR(MAX) NULL,
    [IsActive] BIT NULL,
    [IsDefaultMapping] BIT NULL,
    PRIMARY KEY ([OverrideMappingID])
);

CREATE TABLE [ProjectConfigurations] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [MeasurementSystemID] NVARCHAR(MAX) NULL,
    [MeasurementSystemCE_ID] NVARCHAR(MAX) NULL,
    [SelectedModeSetID] NVARCHAR(MAX) NULL,
    [EnablePET] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [Qualifier] (
    [QualifierID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([QualifierID])
);

CREATE TABLE [ResultViewTemplate] (
    [ID] NVARCHAR(255) NOT NULL,
    [ViewName] NVARCHAR(MAX) NULL,
    [XAxis] NVARCHAR(MAX) NULL,
    [YAxis] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [RollUpType] (
    [ID] NVARCHAR(255) NOT NULL,
    [RollUpType] NVARCHAR(MAX) NULL,
    [UOMTypeID] NVARCHAR(MAX) NULL,
    [UOM] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [RollUpValues] (
    [ID] NVARCHAR(255) NOT NULL,
    [LevelID] NVARCHAR(MAX) NULL,
    [RollUpTypeID] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [RollUpValue] NVARCHAR(MAX) NULL,
    [UOMTypeID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

-- A level's value of a roll-up type in a mode, which the run works out and 630 shows, is a row
-- that no screen adds: the database adds one for each level and mode when a roll-up type is
-- added, and for each roll-up type and mode when a level is added.
CREATE TRIGGER [RollUpTypeRollUpValues] ON [RollUpType] AFTER INSERT AS
INSERT INTO [RollUpValues] ([ID], [LevelID], [RollUpTypeID], [ModeID], [UID], [TID])
SELECT NEWID(), [Levels].[ID], inserted.[ID], [Mode].[ModeId], inserted.[UID], inserted.[TID] FROM inserted CROSS JOIN [Levels] CROSS JOIN [Mode];

CREATE TRIGGER [LevelRollUpValues] ON [Levels] AFTER INSERT AS
INSERT INTO [RollUpValues] ([ID], [LevelID], [RollUpTypeID], [ModeID], [UID], [TID])
SELECT NEWID(), inserted.[ID], [RollUpType].[ID], [Mode].[ModeId], inserted.[UID], inserted.[TID] FROM inserted CROSS JOIN [RollUpType] CROSS JOIN [Mode];

CREATE TABLE [RunRecords] (
    [RunID] NVARCHAR(255) NOT NULL,
    [RunName] NVARCHAR(MAX) NULL,
    [RunDescription] NVARCHAR(MAX) NULL,
    [StartTime] NVARCHAR(MAX) NULL,
    [EndTime] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [RunSetID] NVARCHAR(255) NOT NULL,
    [ToggleTrending] BIT NULL,
    [ToggleRecording] BIT NULL,
    PRIMARY KEY ([RunID], [RunSetID])
);

CREATE TABLE [RunSets] (
    [RunID] NVARCHAR(255) NOT NULL,
    [RunName] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([RunID])
);

CREATE TABLE [SearchCriteriaItems] (
    [ID] NVARCHAR(255) NOT NULL,
    [SearchCriteriaID] NVARCHAR(MAX) NULL,
    [ItemID] NVARCHAR(MAX) NULL,
    [Source] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SearchCriteriaLevels] (
    [ID] NVARCHAR(255) NOT NULL,
    [SearchCriteriaID] NVARCHAR(MAX) NULL,
    [LevelID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SearchCriteriaMasterItems] (
    [ID] NVARCHAR(255) NOT NULL,
    [SearchCriteriaID] NVARCHAR(MAX) NULL,
    [ComponentID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SearchCriteriaModes] (
    [ID] NVARCHAR(255) NOT NULL,
    [SearchCriteriaID] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [Source] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SearchCriteriaPropertyTypes] (
    [ID] NVARCHAR(255) NOT NULL,
    [SearchCriteriaID] NVARCHAR(MAX) NULL,
    [PropertyType] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SearchCriteriaQualifier] (
    [ID] NVARCHAR(255) NOT NULL,
    [SearchCriteriaID] NVARCHAR(MAX) NULL,
    [QualifierID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SearchCriteriaTimeSeriesData] (
    [ID] NVARCHAR(255) NOT NULL,
    [SearchCriteriaID] NVARCHAR(MAX) NULL,
    [StartDateTime] NVARCHAR(MAX) NULL,
    [EndDateTime] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SearchCriteriaUserSpecificItems] (
    [ID] NVARCHAR(255) NOT NULL,
    [ItemID] NVARCHAR(MAX) NULL,
    [IsVisible] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SearchCriteriaUserSpecificUIUOMs] (
    [ID] NVARCHAR(255) NOT NULL,
    [PropertyID] NVARCHAR(MAX) NULL,
    [UIUomID] NVARCHAR(MAX) NULL,
    [IsVisible] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SiteComponents] (
    [SiteComponentID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [PEAID] NVARCHAR(MAX) NULL,
    [ComponentTypeID] NVARCHAR(MAX) NULL,
    [PlantUnit] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [Tag] NVARCHAR(MAX) NULL,
    [Comments] NVARCHAR(MAX) NULL,
    [InternalSortIndex] INT NULL,
    [EffectivePlantTime] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([SiteComponentID])
);

CREATE TABLE [SiteComponentDesignProperties] (
    [ID] NVARCHAR(255) NOT NULL,
    [DesignQuestion] NVARCHAR(MAX) NULL,
    [IsAnswered] BIT NULL,
    [Comment] NVARCHAR(MAX) NULL,
    [ComponentID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SiteComponentGroupedProperties] (
    [GroupPropertyID] NVARCHAR(255) NOT NULL,
    [AttributeName] NVARCHAR(MAX) NULL,
    [AttributeDescription] NVARCHAR(MAX) NULL,
    [HistTagID] NVARCHAR(MAX) NULL,
    [SiteComponentPropID] NVARCHAR(MAX) NULL,
    [UOM] NVARCHAR(MAX) NULL,
    [UOMTypeID] NVARCHAR(MAX) NULL,
    [ModeID] BIT NULL,
    [LookUpPropertiesID] NVARCHAR(MAX) NULL,
    [PropertyID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [MasterPropID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([GroupPropertyID])
);

CREATE TABLE [SiteComponentGroupPropertyValue] (
    [ID] NVARCHAR(255) NOT NULL,
    [SiteComponentPropertyID] NVARCHAR(MAX) NULL,
    [PropertyValue] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [Direction] NVARCHAR(MAX) NULL,
    [Derivation] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SiteComponentProperties] (
    [SiteComponentPropID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [HistTagID] NVARCHAR(MAX) NULL,
    [UOMType] NVARCHAR(MAX) NULL,
    [UOM] NVARCHAR(MAX) NULL,
    [ModeID] BIT NULL,
    [ComponentID] NVARCHAR(MAX) NULL,
    [Type] NVARCHAR(MAX) NULL,
    [PropertyID] NVARCHAR(MAX) NULL,
    [IsTracked] BIT NULL,
    [IsTrended] BIT NULL,
    [EffectivePlantTime] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([SiteComponentPropID])
);

CREATE TABLE [SiteComponentPropertyTypes] (
    [ID] NVARCHAR(255) NOT NULL,
    [PropertyType] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [IsDefault] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SiteComponentPropertyValue] (
    [ID] NVARCHAR(255) NOT NULL,
    [SiteComponentPropertyID] NVARCHAR(MAX) NULL,
    [PropertyValue] NVARCHAR(MAX) NULL,
    [ActualPropertyValue] NVARCHAR(MAX) NULL,
    [DerivationType] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [EffectivePlantTime] NVARCHAR(MAX) NULL,
    [Formula] NVARCHAR(MAX) NULL,
    [DirectionType] NVARCHAR(MAX) NULL,
    [IsDefault] BIT NULL,
    [BELLATORDataType] NVARCHAR(MAX) NULL,
    [TrustedState] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [TimeStamp] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SiteComponentPropertyValueChanges] (
    [ID] NVARCHAR(255) NOT NULL,
    [SiteComponentPropertyID] NVARCHAR(MAX) NULL,
    [PropertyValue] NVARCHAR(MAX) NULL,
    [SiteComponentPropertyValueID] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [EffectivePlantTime] NVARCHAR(MAX) NULL,
    [Formula] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SiteComponentPropertyValueChangeUserAndTime] (
    [ID] NVARCHAR(255) NOT NULL,
    [SiteComponentPropertyID] NVARCHAR(MAX) NULL,
    [PropertyValue] NVARCHAR(MAX) NULL,
    [PropertyValue_SS] NVARCHAR(MAX) NULL,
    [PropertyValue_SCEN] NVARCHAR(MAX) NULL,
    [RunID] NVARCHAR(MAX) NULL,
    [SiteComponentPropertyValueID] NVARCHAR(MAX) NULL,
    [MasterPlantItemName] NVARCHAR(MAX) NULL,
    [MasterPlantItemAttributeName] NVARCHAR(MAX) NULL,
    [PlantItemName] NVARCHAR(MAX) NULL,
    [ModeName] NVARCHAR(MAX) NULL,
    [GPAndDADetails] NVARCHAR(MAX) NULL,
    [EquipmentTag] NVARCHAR(MAX) NULL,
    [StartTime] NVARCHAR(MAX) NULL,
    [EndTime] NVARCHAR(MAX) NULL,
    [IsRecorded] BIT NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SiteComponentPropertyValueChangeUserAndTimeRecording] (
    [ID] NVARCHAR(255) NOT NULL,
    [SiteComponentPropertyID] NVARCHAR(MAX) NULL,
    [PropertyValue] NVARCHAR(MAX) NULL,
    [PropertyValue_SS] NVARCHAR(MAX) NULL,
    [PropertyValue_SCEN] NVARCHAR(MAX) NULL,
    [RunID] NVARCHAR(MAX) NULL,
    [SiteComponentPropertyValueID] NVARCHAR(MAX) NULL,
    [MasterPlantItemName] NVARCHAR(MAX) NULL,
    [MasterPlantItemAttributeName] NVARCHAR(MAX) NULL,
    [PlantItemName] NVARCHAR(MAX) NULL,
    [ModeName] NVARCHAR(MAX) NULL,
    [GPAndDADetails] NVARCHAR(MAX) NULL,
    [EquipmentTag] NVARCHAR(MAX) NULL,
    [StartTime] NVARCHAR(MAX) NULL,
    [EndTime] NVARCHAR(MAX) NULL,
    [IsRecorded] BIT NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SiteComponentPropertyValueSavedCase] (
    [ID] NVARCHAR(255) NOT NULL,
    [SiteComponentPropertyID] NVARCHAR(MAX) NULL,
    [PropertyValue] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [ModeTypeID] NVARCHAR(MAX) NULL,
    [SavedCaseID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SiteGroupPropertyQualifierValue] (
    [SiteGroupPropertyQualifierValueID] NVARCHAR(255) NOT NULL,
    [GroupPropertyID] NVARCHAR(MAX) NULL,
    [LookUpQualifierID] NVARCHAR(MAX) NULL,
    [LookUpPropertiesID] NVARCHAR(MAX) NULL,
    [PropertyID] NVARCHAR(MAX) NULL,
    [QualifierID] NVARCHAR(MAX) NULL,
    [PropertyValue] NVARCHAR(MAX) NULL,
    [ActualPropertyValue] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [DirectionType] NVARCHAR(MAX) NULL,
    [Derivation] NVARCHAR(MAX) NULL,
    [EffectivePlantTime] NVARCHAR(MAX) NULL,
    [Formula] NVARCHAR(MAX) NULL,
    [HistTagID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [MasterPropID] NVARCHAR(MAX) NULL,
    [BELLATORDataType] NVARCHAR(MAX) NULL,
    [TrustedState] NVARCHAR(MAX) NULL,
    [SiteComponentPropID] NVARCHAR(MAX) NULL,
    [IsTracked] BIT NULL,
    [IsTrended] BIT NULL,
    [TimeStamp] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([SiteGroupPropertyQualifierValueID])
);

CREATE TABLE [SiteGroupPropertyQualifierValueSavedCase] (
    [SiteGroupPropertyQualifierValueID] NVARCHAR(255) NOT NULL,
    [GroupPropertyID] NVARCHAR(MAX) NULL,
    [LookUpQualifierID] NVARCHAR(MAX) NULL,
    [LookUpPropertiesID] NVARCHAR(MAX) NULL,
    [PropertyID] NVARCHAR(MAX) NULL,
    [QualifierID] NVARCHAR(MAX) NULL,
    [PropertyValue] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [ModeTypeID] NVARCHAR(MAX) NULL,
    [SavedCaseID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [MasterPropID] NVARCHAR(MAX) NULL,
    [SiteComponentPropID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([SiteGroupPropertyQualifierValueID])
);

CREATE TABLE [Status] (
    [ID] NVARCHAR(255) NOT NULL,
    [Type] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [TagImportance] (
    [ID] NVARCHAR(255) NOT NULL,
    [Type] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [TrendTemplates] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [NoOfRows] INT NULL,
    [RowsInfo] VARBINARY(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [TuningConnectionInfos] (
    [ConnectID] NVARCHAR(255) NOT NULL,
    [DatabaseName] NVARCHAR(MAX) NULL,
    [DatabaseFilePath] NVARCHAR(MAX) NULL,
    [DatabaseType] NVARCHAR(MAX) NULL,
    [PortNumber] NVARCHAR(MAX) NULL,
    [ServerName] NVARCHAR(MAX) NULL,
    [UserName] NVARCHAR(MAX) NULL,
    [Passwd] NVARCHAR(MAX) NULL,
    [IsActive] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ConnectID])
);

CREATE TABLE [TuningOverrides] (
    [ID] NVARCHAR(255) NOT NULL,
    [StartTime] NVARCHAR(MAX) NULL,
    [EndTime] NVARCHAR(MAX) NULL,
    [PlantItem] NVARCHAR(MAX) NULL,
    [Attribute] NVARCHAR(MAX) NULL,
    [Mode] NVARCHAR(MAX) NULL,
    [OverrideValue] NVARCHAR(MAX) NULL,
    [UserName] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [UnifiedViewSearchCriteria] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [TemplateClass] NVARCHAR(MAX) NULL,
    [UserSettingsID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [UnifiedViewSearchItems] (
    [ID] NVARCHAR(255) NOT NULL,
    [Type] NVARCHAR(MAX) NULL,
    [SearchCriteriaID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [UnifiedViewSearchItemCondition] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [ConditionValue] NVARCHAR(MAX) NULL,
    [Oper] NVARCHAR(MAX) NULL,
    [SearchCriteriaID] NVARCHAR(MAX) NULL,
    [SearchCriteriaItemID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [PlantUnits] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [UserHistData] (
    [HistTagUID] NVARCHAR(255) NOT NULL,
    [HistTag] NVARCHAR(MAX) NULL,
    [PlantUnit] NVARCHAR(MAX) NULL,
    [GeneralDesc] NVARCHAR(MAX) NULL,
    [EquipTag] NVARCHAR(MAX) NULL,
    [PropertyID] NVARCHAR(MAX) NULL,
    [FinalValueWithoutOverrides] NVARCHAR(MAX) NULL,
    [InterfaceUnits] NVARCHAR(MAX) NULL,
    [InterfaceValue] NVARCHAR(MAX) NULL,
    [ServerID] NVARCHAR(MAX) NULL,
    [HistDesc] NVARCHAR(MAX) NULL,
    [HistUnits] NVARCHAR(MAX) NULL,
    [MeasType] NVARCHAR(MAX) NULL,
    [FilterSelection] NVARCHAR(MAX) NULL,
    [ValidRangeLowerLimit] NVARCHAR(MAX) NULL,
    [ValidRangeUpperLimit] NVARCHAR(MAX) NULL,
    [OnOffThresholdLowerLimit] NVARCHAR(MAX) NULL,
    [OnOffThresholdUpperLimit] NVARCHAR(MAX) NULL,
    [OffConditionSubstituteValue] NVARCHAR(MAX) NULL,
    [StartOfPeriodValue] NVARCHAR(MAX) NULL,
    [EndOfPeriodValue] NVARCHAR(MAX) NULL,
    [SpotValue] NVARCHAR(MAX) NULL,
    [AverageValueForPeriodEntered] NVARCHAR(MAX) NULL,
    [LastValidAverageValue] NVARCHAR(MAX) NULL,
    [HistoryValue] NVARCHAR(MAX) NULL,
    [DataQuality] NVARCHAR(MAX) NULL,
    [ActiveFilterReturnValue] NVARCHAR(MAX) NULL,
    [MeterOnOffStatusFlag] NVARCHAR(MAX) NULL,
    [ComplexEquipOnOff] NVARCHAR(MAX) NULL,
    [CalibrationFactor] NVARCHAR(MAX) NULL,
    [PreFilterUserOverride] NVARCHAR(MAX) NULL,
    [UOMType] NVARCHAR(MAX) NULL,
    [PostFilterUserOverride] NVARCHAR(MAX) NULL,
    [Comments] NVARCHAR(MAX) NULL,
    [Formula] NVARCHAR(MAX) NULL,
    [ConversionFormulaID] NVARCHAR(MAX) NULL,
    [HistUnitStringFromDH] NVARCHAR(MAX) NULL,
    [TagImportanceID] NVARCHAR(MAX) NULL,
    [StatusID] NVARCHAR(MAX) NULL,
    [ConditionID] NVARCHAR(MAX) NULL,
    [ActionsID] NVARCHAR(MAX) NULL,
    [CustomFormulaID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [ErrorStatus] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([HistTagUID])
);

CREATE TABLE [UserSettings] (
    [ID] NVARCHAR(255) NOT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [UserSettings] VARBINARY(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [UserSpecificRecordedAttributes] (
    [ID] NVARCHAR(255) NOT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [SiteComponentPropertyID] NVARCHAR(MAX) NULL,
    [IsTracked] BIT NULL,
    [SiteComponentID] NVARCHAR(MAX) NULL,
    [Name] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [UserSpecificTrendedAttributes] (
    [ID] NVARCHAR(255) NOT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [SiteComponentPropertyID] NVARCHAR(MAX) NULL,
    [IsTracked] BIT NULL,
    [SiteComponentID] NVARCHAR(MAX) NULL,
    [Name] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [ViewSharing] (
    [ID] NVARCHAR(255) NOT NULL,
    [UserID] NVARCHAR(MAX) NULL,
    [FullControlPermission] BIT NULL,
    [ChangePermission] BIT NULL,
    [ReadPermission] BIT NULL,
    [ViewID] NVARCHAR(MAX) NULL,
    [RoleID] NVARCHAR(MAX) NULL,
    [IsRole] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [PublisherUser] (
    [ID] NVARCHAR(255) NOT NULL,
    [PublisherName] NVARCHAR(MAX) NULL,
    [PublisherUID] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [IPAddress] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [WebUser] (
    [ID] NVARCHAR(255) NOT NULL,
    [WebUser] NVARCHAR(MAX) NULL,
    [WebPassword] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [WeightedFormulaParamMapping] (
    [ID] NVARCHAR(255) NOT NULL,
    [PropertyName] NVARCHAR(MAX) NULL,
    [WeightedPropertyName] NVARCHAR(MAX) NULL,
    [PropertyID] NVARCHAR(MAX) NULL,
    [WeightedPropertyID] NVARCHAR(MAX) NULL,
    [ComponentID] NVARCHAR(MAX) NULL,
    [ConstantName] NVARCHAR(MAX) NULL,
    [ConstantValue] NVARCHAR(MAX) NULL,
    [IsConstant] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [RecordingValuesDBConnectionInfos] (
    [ConnectID] NVARCHAR(255) NOT NULL,
    [DatabaseName] NVARCHAR(MAX) NULL,
    [DatabaseFilePath] NVARCHAR(MAX) NULL,
    [DatabaseType] NVARCHAR(MAX) NULL,
    [PortNumber] NVARCHAR(MAX) NULL,
    [ServerName] NVARCHAR(MAX) NULL,
    [UserName] NVARCHAR(MAX) NULL,
    [Passwd] NVARCHAR(MAX) NULL,
    [IsActive] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ConnectID])
);

CREATE TABLE [Refrigerants] (
    [RefrigID] NVARCHAR(255) NOT NULL,
    [RefrigName] NVARCHAR(MAX) NULL,
    [RefrigDescription] NVARCHAR(MAX) NULL,
    [Base] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([RefrigID])
);

CREATE TABLE [RemotingConnectInfo] (
    [ID] NVARCHAR(255) NOT NULL,
    [ServerIP] NVARCHAR(MAX) NULL,
    [PortNumber] NVARCHAR(MAX) NULL,
    [Protocol] NVARCHAR(MAX) NULL,
    [ApplicationName] NVARCHAR(MAX) NULL,
    [IsActive] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [ResultViewSubTemplate] (
    [ID] NVARCHAR(255) NOT NULL,
    [ResultViewTemplateID] NVARCHAR(MAX) NULL,
    [XAxis] NVARCHAR(MAX) NULL,
    [YAxis] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SearchCriteriaGroupPropertiesUIUOM] (
    [ID] NVARCHAR(255) NOT NULL,
    [SearchCriteriaID] NVARCHAR(MAX) NULL,
    [ItemID] NVARCHAR(MAX) NULL,
    [QualifierID] NVARCHAR(MAX) NULL,
    [PropertyType] NVARCHAR(MAX) NULL,
    [UIUomID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [SearchCriteriaItemProperties] (
    [ID] NVARCHAR(255) NOT NULL,
    [SearchCriteriaID] NVARCHAR(MAX) NULL,
    [ItemID] NVARCHAR(MAX) NULL,
    [ItemPropertyID] NVARCHAR(MAX) NULL,
    [UIUomID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [LookUpQualifier] (
    [LookUpQualifierID] NVARCHAR(255) NOT NULL,
    [QualifierID] NVARCHAR(MAX) NULL,
    [Direction] NVARCHAR(MAX) NULL,
    [Derivation] NVARCHAR(MAX) NULL,
    [PropertyID] NVARCHAR(MAX) NULL,
    [UOMTypeID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([LookUpQualifierID])
);

CREATE TABLE [EVV] (
    [ID] NVARCHAR(255) NOT NULL,
    [UOMTypeID] NVARCHAR(MAX) NULL,
    [EVV] NVARCHAR(MAX) NULL,
    [Color] INT NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [PESteamFormulaParams] (
    [ID] NVARCHAR(255) NOT NULL,
    [FormulaID] NVARCHAR(MAX) NULL,
    [ParamName] NVARCHAR(MAX) NULL,
    [ParamSourceCollection] NVARCHAR(MAX) NULL,
    [ParamSourceOBJID] NVARCHAR(MAX) NULL,
    [SrcObjPropertyName] NVARCHAR(MAX) NULL,
    [ParamPath] NVARCHAR(MAX) NULL,
    [CurrentValue] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [PropertyName] NVARCHAR(MAX) NULL,
    [ModeName] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [UOM] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [Priority] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [SourceLookUpPropertyID] NVARCHAR(MAX) NULL,
    [SourceLookUpQualifierID] NVARCHAR(MAX) NULL,
    [FormulaOverrideID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [UCF] (
    [ID] NVARCHAR(255) NOT NULL,
    [FromUnit] NVARCHAR(MAX) NULL,
    [ToUnit] NVARCHAR(MAX) NULL,
    [ConversionFormula] NVARCHAR(MAX) NULL,
    [Base] BIT NULL,
    [FormulaName] NVARCHAR(MAX) NULL,
    [FormulaDesc] NVARCHAR(MAX) NULL,
    [IsDynamic] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [UOM] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [Type] NVARCHAR(MAX) NULL,
    [Base] BIT NULL,
    [Multiplier] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [UOMNamedType] (
    [ID] NVARCHAR(255) NOT NULL,
    [UomType] NVARCHAR(MAX) NULL,
    [UomName] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [UOMType] (
    [ID] NVARCHAR(255) NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [Base] BIT NULL,
    [IsEVV] BIT NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [Tolerance] NVARCHAR(MAX) NULL,
    [BELLATORDataType] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [UOMTypeXRef] (
    [ID] NVARCHAR(255) NOT NULL,
    [UOM] NVARCHAR(MAX) NULL,
    [UOMType] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [Multiplier] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [OnlineConnectionInfos] (
    [ConnectID] NVARCHAR(255) NOT NULL,
    [DatabaseName] NVARCHAR(MAX) NULL,
    [AdaptorName] NVARCHAR(MAX) NULL,
    [ConnectionType] NVARCHAR(MAX) NULL,
    [DatabaseFilePath] NVARCHAR(MAX) NULL,
    [DatabaseType] NVARCHAR(MAX) NULL,
    [PortNumber] NVARCHAR(MAX) NULL,
    [ServerName] NVARCHAR(MAX) NULL,
    [UserName] NVARCHAR(MAX) NULL,
    [SourceType] NVARCHAR(MAX) NULL,
    [Passwd] NVARCHAR(MAX) NULL,
    [UseSimulator] BIT NULL,
    [IntervalUnits] NVARCHAR(MAX) NULL,
    [IsActive] BIT NULL,
    [IsConnected] NVARCHAR(MAX) NULL,
    [PlantTimeZone] NVARCHAR(MAX) NULL,
    [HistorianTimeZone] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ConnectID])
);

CREATE TABLE [SiteComponentPropertyUserAndTime] (
    [Id] NVARCHAR(255) NOT NULL,
    [SiteComponentPropID] NVARCHAR(MAX) NULL,
    [ComponentID] NVARCHAR(MAX) NULL,
    [UID] NVARCHAR(MAX) NULL,
    [TID] NVARCHAR(MAX) NULL,
    [EffectivePlantTime] NVARCHAR(MAX) NULL,
    [UOM] NVARCHAR(MAX) NULL,
    [UOMType] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
);

CREATE TABLE [Models] (
    [ID] NVARCHAR(255) NOT NULL,
    [ModelName] NVARCHAR(MAX) NULL,
    [ModelDescription] NVARCHAR(MAX) NULL,
    [WorkBookName] NVARCHAR(MAX) NULL,
    [WorkSheetName] NVARCHAR(MAX) NULL,
    [Rest] BIT NULL,
    [Front] BIT NULL,
    [Datain] BIT NULL,
    [SSEarly] BIT NULL,
    [SystStat] BIT NULL,
    [SSDetail] BIT NULL,
    [SCEarly] BIT NULL,
    [Scen] BIT NULL,
    [Optim] BIT NULL,
    [SCDetail] BIT NULL,
    [Back] BIT NULL,
    [SequenceID] INT NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [ModelEquipments] (
    [ID] NVARCHAR(255) NOT NULL,
    [MasterCompID] NVARCHAR(MAX) NULL,
    [CornerStoneName] NVARCHAR(MAX) NULL,
    [WorkBookName] NVARCHAR(MAX) NULL,
    [RangeStart] NVARCHAR(MAX) NULL,
    [RangeEnd] NVARCHAR(MAX) NULL,
    [ModelID] NVARCHAR(MAX) NULL,
    [SheetName] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [ModelEquipmentProperties] (
    [ID] NVARCHAR(255) NOT NULL,
    [ModelID] NVARCHAR(MAX) NULL,
    [EquipmentID] NVARCHAR(MAX) NULL,
    [PropID] NVARCHAR(MAX) NULL,
    [Index] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [ModelEquipmentSections] (
    [ID] NVARCHAR(255) NOT NULL,
    [SectionType] NVARCHAR(MAX) NULL,
    [RangeName] NVARCHAR(MAX) NULL,
    [RangeWidth] NVARCHAR(MAX) NULL,
    [RangeHeight] NVARCHAR(MAX) NULL,
    [ModelEquipmentID] NVARCHAR(MAX) NULL,
    [ModeID] NVARCHAR(MAX) NULL,
    [Orientation] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);

CREATE TABLE [BELLATORModelConfigurations] (
    [ID] NVARCHAR(255) NOT NULL,
    [ParamName] NVARCHAR(MAX) NULL,
    [ParamValue] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([ID])
);
