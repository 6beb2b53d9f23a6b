/*
 * Declares the contract a component property exposes: identity, data type, precision and unit
 * strings, tracked and trended flags with change events, its value and group collections, a
 * per-mode value lookup, and conditional formatting held both as an object and as a byte array.
 * The byte array member carries SymViewField display metadata, and the interface itself sets no
 * link between the two formatting members.
 */
using System;
using System.Windows.Forms;
using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;
using Valnoria.Utils.Validator;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>Component Property Interface</summary>
	public interface IProperty
	{
        event EventHandler IsTrackedChanged;
        event EventHandler IsTrendedChanged;

        #region Methods
		string GetName();
        string GetID();
        string GetMasterPropertyID();
        string GetDataType();
        string GetUIPrecision();
        string GetUOMType();
        string GetUOM();
        string GetUIUOMID();
        string GetPropertyType();
        bool   GetModeDefinition();
		bool GetIsTrackedValue();
		void SetRecorded ( bool recordedState );
		bool GetTrended();
		void SetTrended ( bool trendedState );
		Valnoria.BusinessObjects.CustomCollection GetPropertyValues();
		Valnoria.BusinessObjects.CustomCollection GetGroupProperties();
        /// <summary>
        /// Takes a mode string and returns one value object for it; how the mode key is matched is
        /// up to the implementer.
        /// </summary>
        Valnoria.BusinessObjects.BaseObject GetPropertyValueForMode(string Mode);
		#endregion Methods

		#region Properties
        ConditionalFormats ConditionalFormatsObj
        {
            get;
            set;
        }

        [SymViewField(
            "ConditionalFormat",
            "ConditionalFormat",
            "SID_COND_FORMAT",
            false,
            6,
            Valnoria.Globals.Enums.DisplayTypes.Binary,
            Valnoria.Globals.Enums.DisplayEditTypes.Normal,
            0.8,
            typeof(ConditionalFormat)
        )]
        byte[] ConditionalFormatXML
        {
            get;
            set;
        }
        #endregion
    }
}
