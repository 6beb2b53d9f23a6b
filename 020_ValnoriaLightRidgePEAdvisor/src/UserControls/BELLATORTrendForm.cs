using System;
using System.Windows.Forms;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Chart;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using Valnoria.Lightridge.LRRUI;
using Valnoria.ColorSchemes;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.LightRidge.PEAdvisor.SavedViews;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
    /// <summary>
    /// A collection of property names, that will be piped to a MRU control.
    /// </summary>
    public enum CollectionNames
    {
        /// <summary>
        /// NONE marks the absence of a named collection.
        /// </summary>
        TUNING,
        OFFLINE,
        RECORDING_VALUES,
        NONE
    }

    /// <summary>
    /// The interface provided for grouped trends. A grouped trend implies that a trend with supporting grid data
    /// i.e. process values, bias etc is tabbed wih another trend that just shows process value, thereby trending 
    /// multiple curves.
    /// </summary>
    public interface IGroupedTrend
    {
        /// <summary>
        /// Has the UOM been changed?
        /// </summary>
        /// <param name="trendScheme">The current color scheme</param>
        /// <param name="iPropValue">The property value object</param>
        /// <param name="currentUOM">The UOM for this trend</param>
        /// <returns>true or false</returns>
        bool IsTrendUOMChanged(string trendScheme, IPropertyValue iPropValue, string currentUOM);

        /// <summary>
        /// Init the trend control.
        /// </summary>
        /// <param name="trendScheme">The current color scheme</param>
        /// <param name="iPropValue">The abstracted property value object interface instance.</param>
        /// <param name="currentUOM">The UOM for this trend</param>
        void InitTrend(string trendScheme, IPropertyValue iPropValue, string currentUOM);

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
        /// The user selected time when this trend is tagged and provoked to render data.
        /// </summary>
        DateTime StartTime
        {
            get;
            set;
        }

        /// <summary>
        /// The user selected end time for trending of data.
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
        /// Although the user selects a time, the API gets the closet value <= to the selected TimeTag.
        /// ActualEndTime stores that actual value.
        /// </summary>
        DateTime ActualEndTime
        {
            get;
        }

        /// <summary>
        /// For certain special cases there is no need to manually initialize the dataset time boundaries.
        /// The caller can set this flag and we honor that by not setting and auto fudging the time boundaries.
        /// </summary>
        Boolean IsDateInitialized
        {
            get;
            set;
        }

        /// <summary>
        /// This procedure automatically creates scales that are visible to the user in a meaningful way.
        /// </summary>
        /// <param name="trendScheme">The current color scheme</param>
        void AdjustXScale(string trendScheme);
    }
}
