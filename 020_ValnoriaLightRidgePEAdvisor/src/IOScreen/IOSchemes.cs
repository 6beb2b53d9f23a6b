/*
 * Holds the colors, header captions and column sizes for the IO screen grid as static fields that
 * callers read directly. The colors are copied from the Search section of the application's color
 * scheme. The scheme is found through the application object stored in the AppDomain. The static
 * constructor loads the colors once, and InitializeScheme can be called again to reload them.
 * GetModeBackColor and GetModeTextColor turn a mode id string into the colors for that mode.
 */
#region Using Directives
using System;
using System.Drawing ;

using System.Data;
using System.Windows.Forms;
using Valnoria.ColorSchemes;
using Valnoria.Utils;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
#endregion

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{		
	public class IOSchemes
	{	
		//	Schemes
		public static Color HEADER_BACK_COLOR ;
		public static Color COLUMN_HEADER_BACK_COLOR ;
		public static Color COLUMN_HEADER_TEXT_COLOR ;
		public static Color ROW_HEADER_BACK_COLOR ;
		public static Color ATTRIBUTES_BACK_COLOR ;
		public static Color PROPERTIES_BACK_COLOR ;
		public static Color GRID_LINE_COLOR ;
		public static Color GRID_PROPVALUE_LINE_COLOR ;
		public static Color GRID_ROW_COLOR ;
		public static Color GRID_BACK_COLOR ;
		public static Color DEFAULT_MODE_COLOR ;
		public static Color MEAS_MODE_COLOR ;
		public static Color SS_MODE_COLOR ;
		public static Color SCENARIO_MODE_COLOR ;
		public static Color MODE_TEXT_COLOR ;
		public static Color COMPONENT_BACK_COLOR ;
		public static Color UOM_BACK_COLOR ;
		public static Color RECORDED_VALUE_COLOR ;
		public static Color NORMAL_BACK_COLOR ;


		//Global Constants

		public static string ATTRIBUTE_HEADER_NAME = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTES");
		/// <summary>
		/// Captions are looked up by string id through HeaderDispatcher, and these initializers run
		/// before the static constructor body.
		/// </summary>
		public static string COMPONENT_HEADER_NAME = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_COMP");
        public static string PLANT_ITEM_HEADER = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PLANT_ITEMS");
		public static string UOM_HEADER_NAME = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UOM");
		
		public static int MODE_COL_SIZE = 50 ;
		public static int HEADER_COL_SIZE = 10 ;
		public static int ROW_HEADER_COL_SIZE = 150 ;

		/// <summary>
		/// The runtime runs this once, before the first access to any static member, so the color
		/// fields are set on first use.
		/// </summary>
		static IOSchemes()
		{	
			InitializeScheme();			
		}

		
		
		/// <summary>
		/// This is public, so calling it again copies the scheme's current Search colors over the
		/// fields. Every color field is overwritten on each call.
		/// </summary>
		public static void InitializeScheme()
		{
			// Assumes the host stored an BELLATORApp under "AppObject" before IOSchemes is first
			// touched; if not, thisApp is null and the dereference fails inside the static
			// constructor, leaving the type unusable.
			BELLATORApp thisApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp ;
			ColorScheme clrScheme = thisApp.LRRUIManagerObj.ColorSchemeObj ;
			
			HEADER_BACK_COLOR  = clrScheme.Search.HeaderBackColor ;	
			COLUMN_HEADER_BACK_COLOR  = clrScheme.Search.ColumnHeaderBackColor ;
			COLUMN_HEADER_TEXT_COLOR  = clrScheme.Search.ColumnHeaderTextColor ;
			ROW_HEADER_BACK_COLOR = clrScheme.Search.RowHeaderBackColor ;
			ATTRIBUTES_BACK_COLOR = clrScheme.Search.AttributesBackColor ;
			PROPERTIES_BACK_COLOR = clrScheme.Search.PropertiesBackColor ;
			GRID_LINE_COLOR =  clrScheme.Search.GridLineColor ;
			GRID_ROW_COLOR =  clrScheme.Search.GridRowColor ;
			GRID_PROPVALUE_LINE_COLOR =  clrScheme.Search.GridPropValueLineColor ;
			COMPONENT_BACK_COLOR = clrScheme.Search.ComponentBackColor ;
			UOM_BACK_COLOR =  clrScheme.Search.UomBackColor ;			 
			RECORDED_VALUE_COLOR =  clrScheme.Search.RecordedBackColor ;
			NORMAL_BACK_COLOR =  clrScheme.Search.NormalBackColor ;
			// GRID_BACK_COLOR reads the same GridRowColor source as GRID_ROW_COLOR, so both fields
			// always hold the same color after this runs.
			GRID_BACK_COLOR = clrScheme.Search.GridRowColor ;
			MEAS_MODE_COLOR = clrScheme.Search.MeasModeColor ;
			SS_MODE_COLOR = clrScheme.Search.SsModeColor ;
			SCENARIO_MODE_COLOR = clrScheme.Search.ScenarioModeColor ;
			DEFAULT_MODE_COLOR = clrScheme.Search.DefaultModeColor ;
			MODE_TEXT_COLOR = clrScheme.Search.ModeTextColor ;
		}

		/// <summary>
		/// Uses ordinal string equality, so "1" gives MEAS_MODE_COLOR, "2" gives SS_MODE_COLOR and
		/// "3" gives SCENARIO_MODE_COLOR. Any other value, such as "01", "" or null, keeps
		/// DEFAULT_MODE_COLOR. The ids are distinct, so at most one branch matches.
		/// </summary>
		public static Color GetModeBackColor(String modeID)
		{
			Color backColor = IOSchemes.DEFAULT_MODE_COLOR ;
			
			if (modeID == "1" )
			{
				backColor = IOSchemes.MEAS_MODE_COLOR ;
			}
			if (modeID == "2" )
			{
				backColor = IOSchemes.SS_MODE_COLOR ;
			}
			if (modeID == "3" )
			{
				backColor = IOSchemes.SCENARIO_MODE_COLOR ;
			}
			return backColor ;
		}

		/// <summary>
		/// modeID is ignored, so every mode, known or not, gets MODE_TEXT_COLOR.
		/// </summary>
		public static Color GetModeTextColor(String modeID)
		{
			return IOSchemes.MODE_TEXT_COLOR;
		}
	}
}
