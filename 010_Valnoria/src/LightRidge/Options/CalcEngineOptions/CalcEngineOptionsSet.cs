/*
 * Groups steam, fuel, power and water system option objects into one serializable set. The
 * constructor creates each of them, so a new set has no null member.
 */
using System;

namespace Valnoria.LightRidge.Options.CalcEngineOptions
{
    /// <summary>
    /// Serializing the set also serializes all four fields, so each of their types must be
    /// serializable as well.
    /// </summary>
    [Serializable]
    public class CalcEngineOptionsSet
    {
        #region Member Variable decleration
        private WaterSystem _waterSystem;
        private PowerSystem _powerSystem;
        private FuelSystem _fuelSystem;
        private SteamSystem _steamSystem;
        #endregion

        //Constructor
        public CalcEngineOptionsSet()
        {
            _steamSystem = new SteamSystem();
            _fuelSystem = new FuelSystem();
            _powerSystem = new PowerSystem();
            _waterSystem = new WaterSystem();
        }

        public SteamSystem SteamSystemObj
        {
            get { return _steamSystem; }
            // The setters accept null, which undoes the constructor's guarantee for that member.
            set { _steamSystem = value; }
        }

        public FuelSystem FuelSystemObj
        {
            get { return _fuelSystem; }
            set { _fuelSystem = value; }
        }

        public PowerSystem PowerSystemObj
        {
            get { return _powerSystem; }
            set { _powerSystem = value; }
        }

        public WaterSystem WaterSystemObj
        {
            get { return _waterSystem; }
            set { _waterSystem = value; }
        }
    }
}
