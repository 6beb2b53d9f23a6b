/*
 * Stores water-system calculation options as seven independent boolean flags. Five are the
 * connectivity and reconciliation flags shared with the power and fuel option classes; the other
 * two switch pump and cooling optimization. Each setter writes only its own field, so mutually
 * exclusive choices are not enforced here. Every flag starts false.
 */
using System;

namespace Valnoria.LightRidge.Options.CalcEngineOptions
{
    [Serializable]
    public class WaterSystem
    {
        /// <summary>
        /// Integrated and standalone may both be true or both false; callers make the choice by
        /// setting each flag.
        /// </summary>
        private bool _modelConnectivityIntegrated = false;
        private bool _modelConnectivityStandalone = false;
        private bool _reconciliationSources = false;
        private bool _reconciliationUser = false;
        private bool _reconciliationMidpoint = false;

        /// <summary>
        /// Optimization switches, independent of each other and of the connectivity flags.
        /// </summary>
        private bool _pumpOptimization = false;
        private bool _coolingOptimization = false;

  
        #region constructors
        /// <summary>
        /// Parameterless so serializers can construct an instance; the defaults come from the field
        /// initializers.
        /// </summary>
        public WaterSystem()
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

        public bool PumpOptimization
        {
            set { _pumpOptimization = value; }
            get { return _pumpOptimization; }
        }

        public bool CoolingOptimization
        {
            set { _coolingOptimization = value; }
            get { return _coolingOptimization; }
        }
        #endregion
    }
}
