/*
 * Declares the contract for one property value, which keeps a current value and a separate
 * override value with its own override flag. It also carries trust state, data confidence level,
 * unit of measure and display colours. Callers read these through getter methods and subscribe to
 * three EventHandler events and one PropertyChanged event.
 */
using System;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using System.Drawing;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Handlers get the sender and the changed property's name as a string, not EventArgs.
    /// </summary>
    public delegate void PropertyChanged(object sender, string propertyName);
    public interface IPropertyValue {
        void SetTrustedState( string trustedState);
        void SetOverrideState( bool overrideState);
        void SetOverrideState( string currentPropertyValue);
        string GetPropertyValue();
        void SetPropertyValue(string propertyValue);
        void SetOverrideValue( string propertyValue);
        bool GetOverrideState();
        bool GetEditableState();
        string GetOverridedValue();
        string GetActualPropertyValue();
        string GetActualOverridedValue();
        string GetPropertyID();
        string GetDataConfidenceLevelID();
        void SetDataConfidenceLevelID(string dataConfidenceLevelID);
        event EventHandler DataConfidenceValueChanged;
        Color GetBackColor();
        Color GetGraphicsBackColor();
        Color GetForeColor();
        Color GetBorderColor();
        int GetBorderThickness();
        event EventHandler ForeColorChanged;
        event EventHandler BackColorChanged;
        string GetVaidatorCode();
        string GetDataType();
        /// <summary>
        /// ErrorCode is a Flags enum, so several bits can come back together: OVERRIDED (1) | HIGH
        /// (64) gives 65, which is HighDCLOverridenState.
        /// </summary>
        ErrorCode GetErrorCode ();
        bool SupportsOverride();
        event PropertyChanged PropertyValueChanged;
        bool GetIsRecorded();
        bool GetIsTrended();
        bool GetUnderLine();
        string GetID();
        string GetDerivation();
        string GetModeID();
        string GetUOMID();
        void Validate();
        Type GetObjectType();
        string GetPropertyValueForUOM(string fromUOMID, string newUOMID, string propertyValue);
    }
    
}
