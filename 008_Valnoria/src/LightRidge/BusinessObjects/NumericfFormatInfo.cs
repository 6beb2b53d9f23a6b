/*
 * Describes one entry in the options' list of numeric formats: a display name, a FormatName such
 * as "en-US", and whether the entry is chosen. BELLATOROptions.LoadDefaultFormats creates the two
 * default entries. Nothing here keeps more than one entry from being marked selected.
 */
using System.ComponentModel;
using Valnoria.LightRidge.Options.Backup;
using Valnoria.LightRidge.Options.CaseMgmtOptions;
using Valnoria.LightRidge.Options.CalcEngineOptions;
using Valnoria.LightRidge.Options.DataHistorianOption;
using Valnoria.LightRidge.Options.FlagTolerance;
using Valnoria.LightRidge.Options.GUIPreferences;
using Valnoria.LightRidge.Options.HistOptions;
using Valnoria.LightRidge.Options.DBOptions;
using Valnoria.LightRidge.Options.TrendCompressionOptions;

namespace Valnoria.LightRidge.BusinessObjects
{
    #region Numeric Format Info
    public class NumericfFormatInfo
    {
        private string _diaplayName;
        private string _formatName;
        private bool _isSelected;

        public string DisplayName
        {
            get { return _diaplayName; }
            set { _diaplayName = value; }
        }

        public string FormatName
        {
            get { return _formatName; }
            set { _formatName = value; }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }

        /// <summary>
        /// Both names start null and IsSelected starts false until a caller sets them.
        /// </summary>
        public NumericfFormatInfo()
        {

        }
    }
    #endregion
}
