using System;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Chart;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using Valnoria.ColorSchemes;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
    /// <summary>
    /// The interface provided for trends. A trend implies that a trend with supporting grid data
    /// i.e. process values, bias etc.
    /// </summary>
    public interface ITrend
    {
        /// <summary>
        /// Has the UOM been changed?
        /// </summary>
        /// <param name="trendScheme">The current color scheme.</param>
        /// <param name="iProp">The property interface instance.</param>
        /// <param name="modeID">The mode ID.</param>
        /// <param name="currentUOM">The UOM for this trend</param>
        /// <returns>A boolean value</returns>
        bool IsTrendUOMChanged(string trendScheme, IProperty iProp, string modeID, string currentUOM);

        /// <summary>
        /// Init the trend control.
        /// </summary>
        /// <param name="trendScheme">The current color scheme.</param>
        /// <param name="iProp">The abstracted property interface instance.</param>
        /// <param name="modeID">The mode ID.</param>
        /// <param name="currentUOM">The UOM for this trend</param>
        void InitTrend(string trendScheme, IProperty iProp, string modeID, string currentUOM);

        /// <summary>
        /// Call this version to init the trend with a TrendSetting instance, which is a configuration
        /// object for trend.
        /// </summary>
        /// <param name="trendSetting">The trend settings i.e. configuration</param>
        /// <param name="comboBoxUOM">The UOM combo box control which houses the available and chosen UOM if any</param>
        void InitTrend(TrendSetting trendSetting, ComboBox comboBoxUOM);

        /// <summary>
        /// If an error is encountered, a human readable format is generated for the caller.
        /// </summary>
        string ErrorMsg
        {
            get;
            set;
        }

        /// <summary>
        /// The parent form
        /// </summary>
        Form FormOwner
        {
            get;
            set;
        }

        /// <summary>
        /// The date interval entered by the user specifies the start time for trending the process.
        /// </summary>
        DateTime StartTime
        {
            get;
            set;
        }

        /// <summary>
        /// The date interval entered by the user specifies the end time for trending the process.
        /// </summary>
        DateTime EndTime
        {
            get;
            set;
        }

        /// <summary>
        /// Although the user selects a time, the API gets the closet value <= to the selected TimeTag.
        /// ActualStartTime stores that actual value.
        /// </summary>
        DateTime ActualStartTime
        {
            get;
        }

        /// <summary>
        /// Although the user selects an end time, the API gets the closet value <= to the selected TimeTag stored
        /// in the EndTime property. ActualEndTime stores the actual value.
        /// </summary>
        DateTime ActualEndTime
        {
            get;
        }

        /// <summary>
        /// Many times the caller might not set the dates as it is not required i.e explicit. For such 
        /// cases the caller can optionally set this to false, even though for sake of safety it would 
        /// be better to set it.
        /// </summary>
        bool IsDateInitialized
        {
            get;
            set;
        }

        /// <summary>
        /// This procedure automatically creates scales that are visible to the user in a meaningful way.
        /// </summary>
        /// <param name="trendScheme">The current color scheme.</param>
        void AdjustXScale(string trendScheme);
    }
}
