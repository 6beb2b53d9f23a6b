using System;
using System.Collections.Generic;
using Valnoria.LightRidge.BusinessObjects;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms.Design;
using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using System.Drawing.Text;
using System.Drawing;

namespace Valnoria.LightRidge.BusinessObjects.TypeConverters
{
    /// <summary>
    /// This class will provide the services for the type converters
    /// related to Master and Site items which can be used in the controls
    /// configurations.
    /// </summary>
    public class BELLATORTypeConverter
    {
        /// <summary>
        /// This holds the master component's ID on which the user has selected on
        /// control's configuration screen. This will be modified and the information will be used
        /// by the site item type converters to list the data properly.
        /// </summary>
        private static string _masterID = "";
        /// <summary>
        /// Holds MasterID
        /// </summary>
        public static string MasterID
        {
            get { return _masterID; }
            set { _masterID = value; }
        }
        /// <summary>
        /// This is the type of the symbol for which the TypeConverter is being asked for the standard
        /// values. This will be used by all the site level type converters to find the items which
        /// belong to the symbol's master item id (MasterID). For example: To get the site items
        /// which can be listed in the combo box of BoundObjectName property.
        /// </summary>
        private static Type _symbolType;
        /// <summary>
        /// Holds symboltype
        /// </summary>
        public static Type SymbolType
        {
            get { return _symbolType; }
            set { _symbolType = value; }
        }

        /// <summary>
        /// This will hold the name of the previously bound object in the designer window/dialog
        /// </summary>
        private static string _currentBoundObject = "";
        /// <summary>
        /// Holds CurrentBoundObject
        /// </summary>
        public static string CurrentBoundObject
        {
            get { return _currentBoundObject; }
            set { _currentBoundObject = value; }
        }


        /// <summary>
        /// Returns the set of master items which are available.
        /// </summary>
        /// <returns>Master items.</returns>
        public static ArrayList GetMasterItems()
        {
            BELLATORMasterComponents masters = BELLATORModel.Model;
            ArrayList items = new ArrayList();

            foreach (BELLATORMasterComponent master in masters)
            {
                MasterPlantItem item = new MasterPlantItem();
                item.Name = master.ComponentName;
                item.ID = master.ID;
                items.Add(item);
            }
            // Sorts by the Name property so the combo box lists items alphabetically.
            ObjectPropertyComparer sort = new ObjectPropertyComparer("Name");
            items.Sort(sort);
            return items;
        }

        /// <summary>
        /// Returns the set of site items based on the master ID which
        /// is passed from the control's configuration dialog or designer window.
        /// </summary>
        /// <returns>Site items which can be displayed in combo box.</returns>
        public static ArrayList GetSiteItems()
        {

            ArrayList items = new ArrayList();
            //if controls configuration screen didnot provide any information on the masterID
            //we will simple return an empty arraylist.
            if (MasterID == "") return items;
            // All site and aggregate lookups rely on the static MasterID; an empty ID yields an
            // empty list without querying the model.
            BELLATORSiteComponents siteComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(MasterID);

            foreach (BELLATORSiteComponent siteComponent in siteComponents)
            {
                string siteItemName;
                // Extract the level from plant id
                string plantLevel = BELLATORModel.ChildModel.GetPlantLevelName(siteComponent.PlantUnit);
                // Append plant level name to the shown object name
                siteItemName = siteComponent.Name;
                // Displayed name is Name[Level ][Tag], e.g. "Pump1" at level "Area" with tag
                // "P-01" gives "Pump1[Area ][P-01]". ObjectNameConverter matches on this full
                // string, so changing the format changes which names resolve.
                if (plantLevel != null && plantLevel.Trim() != "")
                    siteItemName = siteItemName + "[" + plantLevel + " ]";
                else
                    siteItemName += "[ Level not defined ]";
                // Append equipment tag to the shown object name
                siteItemName = siteItemName + "" + "[" + siteComponent.EquipmentTag + "]";
                // Create an item and set properties
                SiteItem item = new SiteItem();
                item.Name = siteItemName;
                item.ID = siteComponent.SiteComponentID;
                // Marks site items apart from aggregates, which share the SiteItem type in mixed
                // lists.
                item.SiteItemType = PlantItemType.SiteItem;
                //and then add to the list
                items.Add(item);
            }
            ObjectPropertyComparer sort = new ObjectPropertyComparer("Name");
            items.Sort(sort);
            return items;
        }


        /// <summary>
        /// Returns the set of aggregates to be used in site item
        /// type converters.
        /// </summary>
        /// <returns>Site item which represents the aggregates</returns>
        public static ArrayList GetAggregates()
        {
            ArrayList items = new ArrayList();
            // An empty MasterID gives an empty list, so DynamicGrid and dashboard lists then hold
            // only the aggregates placeholder.
            if (MasterID == "") return items;
            BELLATORAggregates aggregatesObj = BELLATORModel.AggregatesObj;

            //now filter the information based on Master component id which is selected by the user.
            BELLATORAggregates filteredAggregates = aggregatesObj.GetAggregatesByMasterComponentID(MasterID);

            foreach (BELLATORAggregate aggregate in filteredAggregates)
            {
                SiteItem item = new SiteItem();
                item.Name = aggregate.Name;
                item.ID = aggregate.AggregateID;
                item.SiteItemType = PlantItemType.Aggregation;
                items.Add(item);
            }
            ObjectPropertyComparer sort = new ObjectPropertyComparer("Name");
            items.Sort(sort);
            return items;
        }


        /// <summary>
        /// To get the link type for hyperlink
        /// </summary>
        /// <returns>return arraylist</returns>
        public static ArrayList GetLinkType()
        {
            ArrayList items = new ArrayList();
            BELLATORSavedViews savedViews = BELLATORModel.SavedViews;
            BELLATORSearchCriterias searchCriterias = BELLATORModel.ChildModel.SearchCriterias;
            BELLATORUnifiedViewSearchCrtiterias unifiedViewSearchCrtiterias = BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias;
            BELLATORCompositeViews compositeViews = BELLATORModel.ChildModel.CompositeViews;
            // The leading header has link type 0; the other headers keep the default link type.
            GraphicalLink link = new GraphicalLink();
            link.Name = "--Graphics--";
            link.LinkTypeID = 0;//None
            items.Add(link);

            foreach (BELLATORSavedView savedView in savedViews)
            {
                link = new GraphicalLink();
                link.Name = savedView.SavedViewName;
                link.ID = savedView.ID;
                link.LinkTypeID = GraphicalLink.LinkType.VIEW;//SavedView
                items.Add(link);

            }

            GraphicalLink queryLink = new GraphicalLink();
            queryLink.Name = "--Queries--";
            items.Add(queryLink);

            foreach (BELLATORSearchCriteria searchCriteria in searchCriterias)
            {
                if (searchCriteria.ID != "0")
                {
                    link = new GraphicalLink();
                    link.Name = searchCriteria.Name;
                    link.ID = searchCriteria.ID;
                    link.LinkTypeID = GraphicalLink.LinkType.QUERY;//Query
                    items.Add(link);

                }
            }


            GraphicalLink unifiedlink = new GraphicalLink();
            unifiedlink.Name = "--Unified Views--";
            items.Add(unifiedlink);

            foreach (BELLATORUnifiedViewSearchCrtiteria unifiedViewSearchCrtiteria in unifiedViewSearchCrtiterias)
            {
                if (unifiedViewSearchCrtiteria.ID != "0")
                {
                    link = new GraphicalLink();
                    link.Name = unifiedViewSearchCrtiteria.Name;
                    link.ID = unifiedViewSearchCrtiteria.ID;
                    link.LinkTypeID = GraphicalLink.LinkType.UNIFIEDVIEW;//Unified Views
                    items.Add(link);
                }
            }
            GraphicalLink compositelink = new GraphicalLink();
            compositelink.Name = "--Composite Views--";
            items.Add(compositelink);

            foreach (BELLATORCompositeView compositeView in compositeViews)
            {
                if (compositeView.ID != "0")
                {
                    link = new GraphicalLink();
                    link.Name = compositeView.Name;
                    link.ID = compositeView.ID;
                    link.LinkTypeID = GraphicalLink.LinkType.COMPOSITEVIEW;//Composite Views
                    items.Add(link);
                }

            }
            BELLATORExcelViews excelViews = BELLATORModel.ChildModel.ExcelViews;
            GraphicalLink excelViewLink = new GraphicalLink();
            excelViewLink.Name = "--Excel Views--";
            items.Add(excelViewLink);
            foreach (BELLATORExcelView excelView in excelViews)
            {
                // Only "Misc" and "Chart" Excel views are offered, and only when their chart is
                // found by ViewID.
                if (excelView.ID != "0" && (excelView.ViewType == "Misc" || excelView.ViewType == "Chart"))
                {
                    link = new GraphicalLink();
                    BELLATORChart chart = BELLATORModel.ChildModel.ExcelCharts.GetChartFromID(excelView.ViewID);
                    if (chart != null)
                    {
                        link.Name = chart.ChartName;
                        // The link ID is the Excel view's ID, not the chart's, while the name
                        // comes from the chart.
                        link.ID = excelView.ID;
                        link.LinkTypeID = GraphicalLink.LinkType.EXCELVIEW;//Excel Views
                        items.Add(link);
                    }
                }
            }
            BELLATORMultiAttributeTrendInfos multiAttributeTrends = BELLATORModel.ChildModel.MultiTrendInfosObj;
            GraphicalLink trendLink = new GraphicalLink();
            trendLink.Name = "--Trends--";
            items.Add(trendLink);

            foreach (BELLATORMultiAttributeTrendInfo multiAttributeTrend in multiAttributeTrends)
            {
                if (multiAttributeTrend.ID != "0")
                {
                    link = new GraphicalLink();
                    link.Name = multiAttributeTrend.Name;
                    link.ID = multiAttributeTrend.ID;
                    link.LinkTypeID = GraphicalLink.LinkType.MULTITREND;//Trend Views
                    items.Add(link);
                }
            }
            return items;
        }
        /// <summary>
        /// Returns the font typoes
        /// </summary>
        /// <returns>returns the list</returns>
        public static List<string> GetFontTypes()
        {
            FontFamily[] fontFamilies;

            // Get the array of FontFamily objects.
            fontFamilies = FontFamily.Families;

            List<string> items = new List<string>();
            foreach (FontFamily fontFamily in fontFamilies)
            {
                // These named script-style families are left out of the list; any other installed
                // family is listed.
                if (fontFamily.Name == "Monotype Corsiva" || fontFamily.Name == "Brush Script MT" || fontFamily.Name == "Harlow Solid Italic" || fontFamily.Name == "Palace Script MT" || fontFamily.Name == "Vivaldi")
                {
                    continue;
                }
                else
                {
                    items.Add(fontFamily.Name);
                }
            }
            return items;
        }
    }
}
