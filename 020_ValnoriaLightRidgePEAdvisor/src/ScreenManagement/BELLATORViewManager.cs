/*
 * Opens windows for saved items of several kinds. Each method reads the shared application object
 * from the current AppDomain under "AppObject", then gives its UI manager a window key, a form
 * type and an array of parameters. Most methods use the item's ID both as the window key and as
 * the only parameter. The composite view is first reloaded from the database, and the multi-trend
 * passes a deserialized template along with the trend object. The multi-trend and graphics paths
 * read the UI manager's window store directly, so they rely on ShowWindow registering windows
 * there under the same key. Only the composite-view and graphics paths catch exceptions, and they
 * show the message in a dialog.
 */
using System;
using System.Windows.Forms;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Valnoria.LightRidge.PEAdvisor.GroupProperties;
using Valnoria.LightRidge.PEAdvisor.CommonViews;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor.ScreenManagement
{
    public static class BELLATORViewManager
    {
        public static void OpenCompositeView(BELLATORCompositeView bellatorCompView)
        {
            try
            {
                BELLATORApp appObj = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
                object[] parameterList = new object[1];
                BELLATORCompositeView actualBellatorCompView = new BELLATORCompositeView();
                // Loads a fresh copy of the composite view by ID, doubling any single quote so the
                // value stays inside the SQL string literal; an ID of O'Neil becomes 'O''Neil'.
                appObj.DBManagerObj.PopulateObject(actualBellatorCompView, typeof(BELLATORCompositeView), " where ID='" + Convert.ToString(bellatorCompView.ID).Replace("'", "''") + "'");
                parameterList[0] = actualBellatorCompView;
                // The window key is the caller's ID, but the form receives the reloaded object
                // rather than the one passed in.
                appObj.LRRUIManagerObj.ShowWindow(bellatorCompView.ID, typeof(CompositeView), parameterList);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public static void OpenUnifiedView(BELLATORUnifiedViewSearchCrtiteria bellatorUnifiedView)
        {
            BELLATORApp appObj = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            object[] parameterList = new object[1];
            parameterList[0] = bellatorUnifiedView.ID;
            appObj.LRRUIManagerObj.ShowWindow(bellatorUnifiedView.ID, typeof(UnifiedViewResultForm), parameterList);
        }

        public static void OpenExcelView(BELLATORExcelView bellatorExcelView)
        {
            // A null Excel view opens nothing instead of failing.
            if (bellatorExcelView != null)
            {
                BELLATORApp appObj = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
                object[] parameterList = new object[1];
                parameterList[0] = bellatorExcelView.ID;
                appObj.LRRUIManagerObj.ShowWindow(bellatorExcelView.ID, typeof(ExcelView), parameterList);
            }
        }

        public static void OpenMultiTrend(BELLATORMultiAttributeTrendInfo multiTrend)
        {
            BELLATORApp appObj = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            #region Load Trend template
            // The template is deserialized from the XML bytes on every call, even when an open
            // window is reused and the result goes unused.
            System.IO.MemoryStream trendTemplate = new System.IO.MemoryStream(multiTrend.TrendInfo);
            System.Xml.Serialization.XmlSerializer trendTemplateSerializer = new System.Xml.Serialization.XmlSerializer(typeof(UserControls.TemplateRows));
            UserControls.TemplateRows trendTemplateInfoRoutput = trendTemplateSerializer.Deserialize(trendTemplate) as UserControls.TemplateRows;
            trendTemplate.Close();
            #endregion

            // The key is built from the name, so a trend named Flow maps to "MultiTrend:Flow", and
            // two trends with the same name share one window.
            string formKey = "MultiTrend:" + multiTrend.Name;
            // An open window is refreshed and brought to the front instead of being created again.
            if (appObj.LRRUIManagerObj._windowStore.ContainsKey(formKey))
            {
                ILRRUIContainer screen = appObj.LRRUIManagerObj._windowStore[formKey] as ILRRUIContainer;
                screen.Refresh();
                Form form = screen as Form;
                form.Activate();
            }
            else
            {
                object[] parameterList = new object[2];
                parameterList[0] = trendTemplateInfoRoutput;
                parameterList[1] = multiTrend;
                appObj.LRRUIManagerObj.ShowWindow(formKey, typeof(MultiTrend), parameterList);
            }
        }

        public static void OpenGraphics(BELLATORSavedView bellatorSavedView)
        {
            try
            {
                BELLATORApp appObj = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

                object[] parameterList = new object[1];
                parameterList[0] = 270;
                // ShowWindow is called by name through the wait utility in UI execution mode, with
                // 270 as its single argument.
                BELLATORWaitWindowUtility.ExecuteMethodWithWait(appObj.LRRUIManagerObj, "ShowWindow", parameterList, MethodExecutionMode.UI);

                // Reads back the window stored under that same 270 key; if it is not an
                // OperatorsScreen, the saved view is not opened.
                Form form = appObj.LRRUIManagerObj._windowStore[270] as Form;
                OperatorsScreen screen = form as OperatorsScreen;
                if (screen != null)
                {
                    screen.OpenFiles(bellatorSavedView.ID);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public static void OpenQuery(BELLATORSearchCriteria bellatorSrchCriteria)
        {
            BELLATORApp appObj = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            // A null source becomes an empty string and so takes the grouped plant properties
            // branch.
            string source = bellatorSrchCriteria.Source == null ? "" : bellatorSrchCriteria.Source.ToString(SymConverter.Culture);
            // Only the exact string "I/O" selects the I/O result form; any other source opens the
            // grouped plant properties results.
            if (source == "I/O")
            {
                object[] parameterList = new object[1];
                parameterList[0] = bellatorSrchCriteria.ID;
                appObj.LRRUIManagerObj.ShowWindow(bellatorSrchCriteria.ID, typeof(ResultForm), parameterList);
            }
            else
            {
                object[] parameterList = new object[1];
                parameterList[0] = bellatorSrchCriteria.ID;
                appObj.LRRUIManagerObj.ShowWindow(bellatorSrchCriteria.ID, typeof(GroupedPlantPropertiesResultForm), parameterList);
            }
        }
    }
}
