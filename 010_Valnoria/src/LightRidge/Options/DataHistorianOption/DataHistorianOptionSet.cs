/*
 * Holds the data historian options as one serializable set: a folder path plus boolean flags that
 * all start false. Each property only reads or writes its own field, with no validation and no
 * change events. The class itself ties no Allow flag to its unprefixed counterpart, so any rule
 * between a pair has to be kept by the code that sets them.
 */
using System;

namespace Valnoria.LightRidge.Options.DataHistorianOption
{
    /// <summary>
    /// Serializable lets runtime serialization carry every field, private ones included.
    /// </summary>
    [Serializable()]
    public class DataHistorianOptionSet
    {
        /// <summary>
        /// Empty rather than null by default, so a reader gets a string even when no folder has
        /// been set; nothing checks that the value is a path.
        /// </summary>
        private string _historianincomingdatafolder = "";
        private bool _systemStatusResults = false;
        private bool _continuousOptimizerResults = false;
        private bool _discontinuousoptimizerResults = false;
        private bool _HMIsettings = false;
        private bool _nonContinuousOptimizersettings = false;
        private bool _discontinuousoptimizersettings = false;
        /// <summary>
        /// One Allow flag for each of the six result and setting flags above; these are separate
        /// fields and also start false.
        /// </summary>
        private bool _allowSystemStatusResults = false;
        private bool _allowContinuousOptimizerResults = false;
        private bool _allowDiscontinuousoptimizerResults = false;
        private bool _allowHMIsettings = false;
        private bool _allowNonContinuousOptimizersettings = false;
        private bool _allowDiscontinuousoptimizersettings = false;
        /// <summary>
        /// The three balance-error flags are independent, and setting one leaves the others as they
        /// are.
        /// </summary>
        private bool _steamBalanceError = false;
        private bool _powerBalanceError = false;
        private bool _fuelBalanceError = false;
        /// <summary>
        /// These three flags, like all the others, have no link to any field in the set.
        /// </summary>
        private bool _showTagDescriptionCommentfield = false;
        private bool _showdependentarrowsforeachhistoriantags = false;
        private bool _ignorebadinputforofflineequipment = false;

        /// <summary>
        /// A public parameterless constructor keeps the type creatable without arguments, as
        /// XmlSerializer requires; every field keeps its declared default.
        /// </summary>
        public DataHistorianOptionSet()
        {
        }

        /// <summary>
        /// A null assignment is stored as given and replaces the empty default.
        /// </summary>
        public string Historianincomingdatafolder
        {
            get { return _historianincomingdatafolder; }
            set { _historianincomingdatafolder = value; }
        }

        public bool SystemStatusResults
        {
            get { return _systemStatusResults; }
            set { _systemStatusResults = value; }
        }

        public bool ContinuousOptimizerResults
        {
            get { return _continuousOptimizerResults; }
            set { _continuousOptimizerResults = value; }
        }

        public bool DiscontinuousoptimizerResults
        {
            get { return _discontinuousoptimizerResults; }
            set { _discontinuousoptimizerResults = value; }
        }

        public bool HMIsettings
        {
            get { return _HMIsettings; }
            set { _HMIsettings = value; }
        }

        public bool NonContinuousOptimizersettings
        {
            get { return _nonContinuousOptimizersettings; }
            set { _nonContinuousOptimizersettings = value; }
        }

        public bool Discontinuousoptimizersettings
        {
            get { return _discontinuousoptimizersettings; }
            set { _discontinuousoptimizersettings = value; }
        }

        /// <summary>
        /// Reading this tells nothing about SystemStatusResults; each pair is stored and read on
        /// its own, and the same holds for the five Allow properties that follow.
        /// </summary>
        public bool AllowSystemStatusResults
        {
            get { return _allowSystemStatusResults; }
            set { _allowSystemStatusResults = value; }
        }

        public bool AllowContinuousOptimizerResults
        {
            get { return _allowContinuousOptimizerResults; }
            set { _allowContinuousOptimizerResults = value; }
        }

        public bool AllowDiscontinuousoptimizerResults
        {
            get { return _allowDiscontinuousoptimizerResults; }
            set { _allowDiscontinuousoptimizerResults = value; }
        }

        public bool AllowHMIsettings
        {
            get { return _allowHMIsettings; }
            set { _allowHMIsettings = value; }
        }

        public bool AllowNonContinuousOptimizersettings
        {
            get { return _allowNonContinuousOptimizersettings; }
            set { _allowNonContinuousOptimizersettings = value; }
        }

        public bool AllowDiscontinuousoptimizersettings
        {
            get { return _allowDiscontinuousoptimizersettings; }
            set { _allowDiscontinuousoptimizersettings = value; }
        }

        public bool SteamBalanceError
        {
            get { return _steamBalanceError; }
            set { _steamBalanceError = value; }
        }

        public bool PowerBalanceError
        {
            get { return _powerBalanceError; }
            set { _powerBalanceError = value; }
        }

        public bool FuelBalanceError
        {
            get { return _fuelBalanceError; }
            set { _fuelBalanceError = value; }
        }

        public bool ShowTagDescriptionCommentfield
        {
            get { return _showTagDescriptionCommentfield; }
            set { _showTagDescriptionCommentfield = value; }
        }

        public bool Showdependentarrowsforeachhistoriantags
        {
            get { return _showdependentarrowsforeachhistoriantags; }
            set { _showdependentarrowsforeachhistoriantags = value; }
        }

        public bool Ignorebadinputforofflineequipment
        {
            get { return _ignorebadinputforofflineequipment; }
            set { _ignorebadinputforofflineequipment = value; }
        }
    }
}
