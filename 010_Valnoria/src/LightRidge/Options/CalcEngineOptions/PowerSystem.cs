/*
 * Groups power-system calculation options: six item collections and five boolean connectivity and
 * reconciliation flags. The constructor creates every collection, so none of the collection
 * properties returns null unless a caller assigns null through a setter. The setters swap the
 * whole collection reference rather than copying items into the existing collection.
 */
using System;

namespace Valnoria.LightRidge.Options.CalcEngineOptions
{
    [Serializable]
    public class PowerSystem
    { 
        private SiteDemands _siteDemands;
        private PowerExports _powerExports;
        private PowerImports _powerImports;
        private OnSiteGenerations _onSiteGenerations;
        private UtilitiesInternalDemands _utilitiesInternalDemands;
        /// <summary>
        /// A public field holding the same reference that ConstraintsObj returns, so assigning
        /// through either one changes both.
        /// </summary>
        public Constraints _constraints;

        
        private bool _modelConnectivityIntegrated = false;
        private bool _modelConnectivityStandalone = false;
        private bool _reconciliationSources = false;
        private bool _reconciliationUser = false;
        private bool _reconciliationMidpoint = false;

        #region constructors
        /// <summary>
        /// Creating the collections here lets callers add to empty lists at once, without checking
        /// for null first.
        /// </summary>
        public PowerSystem()
        {
            _siteDemands = new SiteDemands();
            _powerExports = new PowerExports();
            _powerImports = new PowerImports();
            _onSiteGenerations = new OnSiteGenerations();
            _constraints = new Constraints();
            _utilitiesInternalDemands = new UtilitiesInternalDemands();
        }
        #endregion

        #region public properties
        public SiteDemands SiteDemandsObj
        {
            // Replacing the collection leaves any ListChanged handlers attached to the old
            // SiteDemands instance; subscribers must attach to the new one.
            set { _siteDemands = value; }
            get { return _siteDemands; }
        }

        public PowerExports PowerExportsObj
        {
            set { _powerExports = value; }
            get { return _powerExports; }
        }

        public PowerImports PowerImportsObj
        {
            set { _powerImports = value; }
            get { return _powerImports; }
        }

        public OnSiteGenerations OnSiteGenerationsObj
        {
            set { _onSiteGenerations = value; }
            get { return _onSiteGenerations; }
        }

        public UtilitiesInternalDemands UtilitiesInternalDemandsObj
        {
            set { _utilitiesInternalDemands = value; }
            get { return _utilitiesInternalDemands; }
        }

        public Constraints ConstraintsObj
        {
            set { _constraints = value; }
            get { return _constraints; }
        }

        /// <summary>
        /// The same five flags as the fuel and water option classes; each is independent and
        /// defaults to false.
        /// </summary>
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

        #endregion
    }
}
