/*
 * Stores fuel-system calculation options as independent boolean flags, plus two strings that bound
 * a pseudo-component range. The flags fall into related groups, but each setter writes only its
 * own field. Nothing keeps a pair such as LHV and HHV from both being true or both false, so a
 * caller that wants a single choice has to set every member of the group. All values start false
 * or empty.
 */
using System;

namespace Valnoria.LightRidge.Options.CalcEngineOptions
{
    [Serializable]
    public class FuelSystem
    {

        /// <summary>
        /// Integrated and standalone connectivity are separate fields, and a new instance has
        /// neither selected.
        /// </summary>
        private bool _modelConnectivityIntegrated = false;
        private bool _modelConnectivityStandalone = false;
        /// <summary>
        /// Three reconciliation choices, all false by default; the class does not limit how many
        /// are true at once.
        /// </summary>
        private bool _reconciliationSources = false;
        private bool _reconciliationUser = false;
        private bool _reconciliationMidpoint = false;

        private bool _heatingValueLHV = false;
        private bool _heatingValueHHV = false;
        /// <summary>
        /// Wet and dry analysis basis flags; as with the heating-value pair, setting one does not
        /// clear the other.
        /// </summary>
        private bool _fuelGasAnalysisWet = false;
        private bool _fuelGasAnalysisDry = false;
        /// <summary>
        /// The range bounds are kept as text and never parsed here. An empty string means unset,
        /// and nothing compares From with To.
        /// </summary>
        private string _pseudoComponentRangeFrom = "";
        private string _pseudoComponentRangeTo = "";   

        private bool _siteMatrixStatusLoaded = false;
        private bool _siteMatrixStatusUnLoaded = false;

     
  
        #region constructors
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create an instance; the field
        /// initializers supply every default.
        /// </summary>
        public FuelSystem()
        {  }
        #endregion

        #region public properties
        public bool ModelConnectivityIntegrated
        {
            set { _modelConnectivityIntegrated = value; }
            get { return _modelConnectivityIntegrated; }
        }

        public bool ModelConnectivityStandalone
        {
            set { _modelConnectivityStandalone = value; }
            get { return _modelConnectivityStandalone; }
        }

        public bool ReconciliationSources
        {
            set { _reconciliationSources = value; }
            get { return _reconciliationSources; }
        }

        public bool ReconciliationUser
        {
            set { _reconciliationUser = value; }
            get { return _reconciliationUser; }
        }

        public bool ReconciliationMidpoint
        {
            set { _reconciliationMidpoint = value; }
            get { return _reconciliationMidpoint; }
        }

        public bool HeatingValueLHV
        {
            set { _heatingValueLHV = value; }
            get { return _heatingValueLHV; }
        }

        public bool HeatingValueHHV
        {
            set { _heatingValueHHV = value; }
            get { return _heatingValueHHV; }
        }

        public bool FuelGasAnalysisWet
        {
            set { _fuelGasAnalysisWet = value; }
            get { return _fuelGasAnalysisWet; }
        }

        public bool FuelGasAnalysisDry
        {
            set { _fuelGasAnalysisDry = value; }
            get { return _fuelGasAnalysisDry; }
        }

        public string PseudoComponentRangeFrom
        {
            set { _pseudoComponentRangeFrom = value;  }
            get { return _pseudoComponentRangeFrom; }
        }

        public string PseudoComponentRangeTo
        {
            set { _pseudoComponentRangeTo = value; }
            get { return _pseudoComponentRangeTo; }
        }

 
        public bool SiteMatrixStatusLoaded
        {
            set { _siteMatrixStatusLoaded = value;}
            get { return _siteMatrixStatusLoaded;}
        }
        
        public bool SiteMatrixStatusUnLoaded
        {
            set { _siteMatrixStatusUnLoaded = value; }
            get { return _siteMatrixStatusUnLoaded; }
        }

        
        #endregion
    }
}
