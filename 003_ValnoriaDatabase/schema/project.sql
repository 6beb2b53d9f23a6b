-- Adds a project: its configuration; the measurement system that it shows and models its values
-- in (1); the plant, the root level (0) of the plant level tree; a plant item type (1), which the
-- master plant items screen offers for each master plant item; the simple attribute type (1, the
-- type "1" that the screens take for a single value per mode); a data array attribute type (3,
-- which the data array views list) with one entry (1), for which a plant item's attribute of that
-- type gets a grouped attribute; the root (0) of the folders of saved views, under which the
-- organize-views list and the views menu put the user's views; and the mode that the PEAdvisor
-- start binds the historian values to (mode 1, of mode type 1, the first compare slot; types 2
-- and 3 are the reference and second compare slots that ModeSlots.GetModeSlot knows), named
-- "Measurement", the mode whose values the run controller records; and mode 2, "SystemStatus", the
-- second mode the run controller records by name (no screen makes modes: the options' Mode
-- Definition page only lists them), which the dashboard's binding tree offers, as it lists the
-- project's modes after the first.
-- BELLATORModel reads the first project configuration and the measurement system marked ModelUOM,
-- BELLATORApp.SetPropertyHistorianBinding mode 1, the plant levels window level 0. The rows belong
-- to the administrator (UID 1, see administrator.sql): DBManager reads only the rows of the user
-- who logged in and of the users below it. @ProjectName, @PlantName, @PlantItemType,
-- @DataArrayType and @DataArrayEntry are given when the script runs, and @EnablePET (1: the
-- mapping screens keep an attribute's mappings by Effective Plant Time; 0 when not given).
INSERT INTO [MeasurementSystems] ([ID], [Locale], [Description], [UIUOM], [ModelUOM], [Base], [UID]) VALUES ('1', 'SI', 'SI', 1, 1, 1, '1');
INSERT INTO [ProjectConfigurations] ([ID], [Name], [MeasurementSystemID], [MeasurementSystemCE_ID], [EnablePET], [UID]) VALUES ('1', @ProjectName, '1', '1', COALESCE(@EnablePET, 0), '1');
INSERT INTO [ModeType] ([ID], [Name], [UID]) VALUES ('1', 'Compare1', '1');
INSERT INTO [ModeType] ([ID], [Name], [UID]) VALUES ('2', 'Reference', '1');
INSERT INTO [ModeType] ([ID], [Name], [UID]) VALUES ('3', 'Compare2', '1');
INSERT INTO [Mode] ([ModeId], [ModeName], [IsDefault], [Selected], [ViewSelection], [Type], [UID]) VALUES ('1', 'Measurement', 1, 1, 1, '1', '1');
INSERT INTO [Mode] ([ModeId], [ModeName], [IsDefault], [Selected], [ViewSelection], [UID]) VALUES ('2', 'SystemStatus', 0, 1, 0, '1');
INSERT INTO [Levels] ([ID], [Name], [Description], [UID]) VALUES ('0', @PlantName, @PlantName, '1');
INSERT INTO [ComponentTypes] ([ID], [Name], [Description], [UID]) VALUES ('1', @PlantItemType, @PlantItemType, '1');
INSERT INTO [PropertyTypes] ([ID], [PropertyType], [Description], [IsDataArray], [IsStandard], [ModeID], [DirectionType], [UID]) VALUES ('1', 'Simple', 'Simple', 0, 1, 1, '1', '1');
INSERT INTO [PropertyTypes] ([ID], [PropertyType], [Description], [IsDataArray], [IsStandard], [ModeID], [DirectionType], [UID]) VALUES ('3', @DataArrayType, @DataArrayType, 1, 1, 1, '1', '1');
INSERT INTO [SearchGroupLevels] ([ID], [Name], [Description], [Type], [IsPublished], [UID]) VALUES ('0', 'Views', 'Views', 'Level', 0, '1');
INSERT INTO [LookUpProperties] ([LookUpPropertiesID], [Name], [Description], [PropertyID], [UID]) VALUES ('1', @DataArrayEntry, @DataArrayEntry, '3', '1');
