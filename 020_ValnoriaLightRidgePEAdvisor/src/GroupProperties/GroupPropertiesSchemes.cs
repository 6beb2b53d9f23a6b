using Valnoria.ColorSchemes;
using System;
using System.Drawing;

namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{
    /// <summary>
    /// Color schemes for Group Properties
    /// </summary>
    public class GroupPropertiesSchemes
    {
        public static string ATTRIBUTE_HEADER_NAME = "Attributes [Grouped]";
        public static string COMPONENT_HEADER_NAME = "Components";
        /// <summary>
        /// The trailing space is part of the caption text.
        /// </summary>
        public static string GRP_PROPERTY_HEADER_NAME = "Type ";
        public static string UOM_HEADER_NAME = "UOM";

        public static Color HEADER_BACK_COLOR;
        public static Color COLUMN_HEADER_BACK_COLOR;
        public static Color COLUMN_HEADER_TEXT_COLOR;
        public static Color ROW_HEADER_BACK_COLOR;
        public static Color ATTRIBUTES_BACK_COLOR;
        public static Color PROPERTIES_BACK_COLOR;
        public static Color GRID_LINE_COLOR;
        public static Color GRID_ROW_COLOR;
        public static Color DEFAULT_MODE_COLOR;
        public static Color MEAS_MODE_COLOR;
        public static Color SS_MODE_COLOR;
        public static Color SCENARIO_MODE_COLOR;
        public static Color MODE_TEXT_COLOR;
        public static Color COMPONENT_BACK_COLOR;
        public static Color UOM_BACK_COLOR;
        public static Color RECORDED_VALUE_COLOR;
        public static Color NORMAL_BACK_COLOR;
        public static Color GRP_PROPERTY_BACK_COLOR;
        /// <summary>
        /// Column widths, in pixels.
        /// </summary>
        public static int MODE_COL_SIZE = 150;
        public static int HEADER_COL_SIZE = 200;
        public static int ROW_HEADER_COL_SIZE = 10;

        static GroupPropertiesSchemes()
        {
            // Runs once, before any static member is first used, so the colour fields are filled
            // from the active skin before a caller reads them. Until then they hold
            // default(Color), which is empty.
            InitializeScheme();
        }

        /// <summary>
        /// Initializes group properties scheme
        /// </summary>
        public static void InitializeScheme()
        {
            // Reads the application object stored under "AppObject" in the current AppDomain. If
            // it is missing or not an BELLATORApp, the cast yields null and the next line throws.
            // Because the static constructor calls this method, that failure surfaces as a
            // TypeInitializationException on first use of the class.
            BELLATORApp bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            ColorScheme colorScheme = bellatorApp.LRRUIManagerObj.ColorSchemeObj;

            HEADER_BACK_COLOR = colorScheme.GroupPropertiesColors.HeaderBackColor;
            COLUMN_HEADER_BACK_COLOR = colorScheme.GroupPropertiesColors.ColumnHeaderBackColor;
            COLUMN_HEADER_TEXT_COLOR = colorScheme.GroupPropertiesColors.ColumnHeaderTextColor;
            ROW_HEADER_BACK_COLOR = colorScheme.GroupPropertiesColors.RowHeaderBackColor;
            ATTRIBUTES_BACK_COLOR = colorScheme.GroupPropertiesColors.AttributesBackColor;
            PROPERTIES_BACK_COLOR = colorScheme.GroupPropertiesColors.PropertiesBackColor;
            GRID_LINE_COLOR = colorScheme.GroupPropertiesColors.GridLineColor;
            GRID_ROW_COLOR = colorScheme.GroupPropertiesColors.GridRowColor;
            COMPONENT_BACK_COLOR = colorScheme.GroupPropertiesColors.ComponentBackColor;
            UOM_BACK_COLOR = colorScheme.GroupPropertiesColors.UomBackColor;
            GRP_PROPERTY_BACK_COLOR = colorScheme.GroupPropertiesColors.GrpPropertyBackColor;
            NORMAL_BACK_COLOR = colorScheme.GroupPropertiesColors.NormalBackColor;
            MEAS_MODE_COLOR = colorScheme.GroupPropertiesColors.MeasModeColor;
            SS_MODE_COLOR = colorScheme.GroupPropertiesColors.SsModeColor;
            SCENARIO_MODE_COLOR = colorScheme.GroupPropertiesColors.ScenarioModeColor;
            DEFAULT_MODE_COLOR = colorScheme.GroupPropertiesColors.DefaultModeColor;
            MODE_TEXT_COLOR = colorScheme.GroupPropertiesColors.ModeTextColor;
        }

        /// <summary>
        /// Gets mode back color e.g. 1- Meas
        /// </summary>
        /// <param name="modeID">mode ID</param>
        /// <returns>color</returns>
        public static Color GetModeBackColor(string modeID)
        {
            // Any ID other than "1", "2" or "3" falls back to the default colour, including null
            // and "". The comparison is ordinal, so " 1" does not match.
            Color modeColor = DEFAULT_MODE_COLOR;

            if (modeID == "1")
                modeColor = MEAS_MODE_COLOR;

            if (modeID == "2")
                modeColor = SS_MODE_COLOR;

            if (modeID == "3")
                modeColor = SCENARIO_MODE_COLOR;

            return modeColor;
        }

        /// <summary>
        /// Gets mode text color, doing this to work with different skins and so on.. 
        /// </summary>
        /// <param name="modeID">mode ID</param>
        /// <returns>text color</returns>
        public static Color GetModeTextColor(string modeID)
        {
            // modeID is ignored; every mode gets the same text colour from the skin.
            return MODE_TEXT_COLOR;
        }

    }
}
