/*
 * Builds the list of link targets offered for a dashboard link property. GetLinkType returns an
 * ArrayList of DashboardLink objects. In it, the header entries "--Graphics--", "--Queries--",
 * "--Multi Trend--" and "--Excel Views--" are each followed by entries for saved views, search
 * criteria, multi-attribute trends and Excel views. Saved views and criteria come from the
 * in-memory BELLATORModel collections. Trends, charts and chart items are read through
 * DatabaseManagerObj on every call. EscapeSqlLiteral doubles quotes in view IDs before they go
 * into the where clauses.
 */
using System;
using Valnoria.BusinessObjects;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms.Design;
using Valnoria.LightRidge.DashBoardControlsLibrary;


namespace Valnoria.LightRidge.BusinessObjects.TypeConverters
{
    #region DashBoardTypeConverter

    public class DashBoardTypeConverter
    {
        public static ArrayList GetLinkType()
        {
            ArrayList items = new ArrayList();
            BELLATORSavedViews savedViews = BELLATORModel.SavedViews;
            BELLATORSearchCriterias searchCriterias = BELLATORModel.ChildModel.SearchCriterias;
            // Only this first header gets LinkTypeID 0; the later headers set just a Name, so
            // their ID and LinkTypeID stay as a new DashboardLink has them.
            DashboardLink link = new DashboardLink();
            link.Name = "--Graphics--";
            link.LinkTypeID = 0;//None
            items.Add(link);

            foreach (BELLATORSavedView savedView in savedViews)
            {
                link = new DashboardLink();
                link.Name = savedView.SavedViewName;
                link.ID = savedView.ID;
                link.LinkTypeID = GraphicalLink.LinkType.VIEW;//SavedView
                items.Add(link);
            }

            DashboardLink queryLink = new DashboardLink();
            queryLink.Name = "--Queries--";
            items.Add(queryLink);

            foreach (BELLATORSearchCriteria searchCriteria in searchCriterias)
            {
                // Criteria whose ID is "0" are left out, while every saved view above is added.
                if (searchCriteria.ID != "0")
                {
                    link = new DashboardLink();
                    link.Name = searchCriteria.Name;
                    link.ID = searchCriteria.ID;
                    link.LinkTypeID = GraphicalLink.LinkType.QUERY;//Query
                    items.Add(link);
                }
            }

            // Trends are loaded into a new collection from the database on each call, and every
            // one is added with no ID filter.
            BELLATORMultiAttributeTrendInfos multiAttributeTrends = new BELLATORMultiAttributeTrendInfos();
            BELLATORModel.DatabaseManagerObj.PopulateCollection(multiAttributeTrends);
            DashboardLink trendLink = new DashboardLink();
            trendLink.Name = "--Multi Trend--";
            items.Add(trendLink);

            foreach (BELLATORMultiAttributeTrendInfo multiAttrTrend in multiAttributeTrends)
            {
                link = new DashboardLink();
                link.Name = multiAttrTrend.Name;
                link.ID = multiAttrTrend.ID;
                link.LinkTypeID = GraphicalLink.LinkType.MULTITREND;//Multi Trend
                items.Add(link);
            }
            BELLATORExcelViews excelViews = BELLATORModel.ChildModel.ExcelViews;
            DashboardLink excelViewLink = new DashboardLink();
            excelViewLink.Name = "--Excel Views--";
            items.Add(excelViewLink);
            foreach (BELLATORExcelView excelView in excelViews)
            {
                // A link object is made for each view, but it is added only when NotRequired stays
                // false.
                link = new DashboardLink();
                string viewName = "";
                bool NotRequired = false; ;
                // Only the view types "Chart" and "Charts" give an entry. For example, a view of
                // type "Misc" falls to default and is dropped.
                switch (excelView.ViewType)
                {

                    case "Chart":
                        BELLATORChart chart = new BELLATORChart();
                        // The view ID is escaped and placed inside a quoted where clause, so a
                        // ViewID of a'b gives " where ID='a''b'". "Chart" views are named by
                        // DisplayName, "Charts" views by the chart item's Name.
                        BELLATORModel.DatabaseManagerObj.PopulateObject(chart, typeof(BELLATORChart), " where ID='" + EscapeSqlLiteral(excelView.ViewID) + "'");
                        if (chart != null)
                            viewName = chart.DisplayName;
                        else
                            NotRequired = true; ;
                        break;
                    case "Charts":
                        BELLATORChartItem chartItems = new BELLATORChartItem();
                        BELLATORModel.DatabaseManagerObj.PopulateObject(chartItems, typeof(BELLATORChartItem), " where ID='" + EscapeSqlLiteral(excelView.ViewID) + "'");
                        if (chartItems != null)
                            viewName = chartItems.Name;
                        else
                            NotRequired = true; ;
                        break;
                    default:
                        NotRequired = true; ;
                        break;
                }
                if (!NotRequired)
                {

                    link.Name = viewName;
                    link.ID = excelView.ID;
                    // Excel views use link type 4 here, while BELLATORTypeConverter.GetLinkType gives 4
                    // to composite views and 5 to Excel views.
                    link.LinkTypeID = 4;//Excel View
                    items.Add(link);
                }
            }

            return items;
        }

        /// <summary>
        /// Doubles single quotes so the value can be used inside a quoted SQL literal.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // A null value is passed back as null. Concatenated into the where clause, it then
            // gives " where ID=''".
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }
    }

    #endregion
}
