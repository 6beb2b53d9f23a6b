-- Registers the project's execution engine model: the folder of the engine workbooks (the
-- BELLATORModelConfigurations row named ModelFolder, which PEAdvisor's start and ApplicationManager's
-- Create Flat File hand to SymExcelWrapper) and one model (a Models row, which LRREEModel loads and
-- Engine > Execution Sequence lists), no screen making either. @ModelID is letters and digits only,
-- as the workbook's names carry it; @WorkBookName is the file name in @ModelFolder, ending ".xlsb".
-- @ModelFolder, @ModelID, @ModelName, @WorkBookName and @WorkSheetName are given when the script runs.
INSERT INTO [BELLATORModelConfigurations] ([ID], [ParamName], [ParamValue]) VALUES ('1', 'ModelFolder', @ModelFolder);
INSERT INTO [Models] ([ID], [ModelName], [ModelDescription], [WorkBookName], [WorkSheetName], [SequenceID]) VALUES (@ModelID, @ModelName, @ModelName, @WorkBookName, @WorkSheetName, 1);
