/*
 * Holds one steam-system calculation mode: a name, three enum-valued choices, an auto-adjust flag
 * and a Parent reference. SteamSystemInfos sets Parent to itself while the item is in that list.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel;

namespace Valnoria.LightRidge.Options.CalcEngineOptions
{
    [Serializable]
    public class SteamSystemInfo
    {
        private string _modeName = "";
        /// <summary>
        /// The enum fields have no initializer, so a new instance holds each enum's zero value
        /// until a setter runs.
        /// </summary>
        private Valnoria.Globals.Enums.OptionBalanceControl _balanceControlSystemBalance;
  
        private Valnoria.Globals.Enums.BoilerVentTypes _boilerVentSelection;

        private Valnoria.Globals.Enums.LetDownLostValues _letdownLostValue;
        private bool _autoAdjust = false;

        /// <summary>
        /// Null while the item belongs to no SteamSystemInfos list; reset to null when that list
        /// removes, replaces or clears the item.
        /// </summary>
        private object _parent = null;

        #region constructors
        public SteamSystemInfo()
        {
        }
        #endregion

        #region public properties
        public string ModeName
        {
            set { _modeName = value; }
            get { return _modeName; }
        }

        public Valnoria.Globals.Enums.OptionBalanceControl BalanceControlSystemBalance
        {
            set { _balanceControlSystemBalance = value; }
            get { return _balanceControlSystemBalance; }
        }

        public Valnoria.Globals.Enums.BoilerVentTypes BoilerVentSelection
        {
            set { _boilerVentSelection = value; }
            get { return _boilerVentSelection; }
        }
        #endregion
        

        public Valnoria.Globals.Enums.LetDownLostValues LetdownLostValue
        {
            set { _letdownLostValue = value; }
            get { return _letdownLostValue; }
        }

            /// <summary>
            /// Defaults to false; nothing in this class changes it except the setter.
            /// </summary>
            public bool AutoAdjust
        {
            set { _autoAdjust = value; }
            get { return _autoAdjust; }
        }

        [XmlIgnoreAttribute, Browsable(false)] // <-- No XML serialize, no Object Explorer
        public object Parent
        {
            set { _parent = value; }
            get { return _parent; }
        }
    }


  
}
