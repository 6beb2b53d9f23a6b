/*
 * Delegate signatures for the message service. The first five are the shapes of the events that
 * MessageComponent exposes to clients. The Raise ones take the target MessageComponent as an extra
 * first argument, so that a static raise method can be started through BeginInvoke and run on a
 * pool thread for each target.
 */
namespace Valnoria.LightRidge.MessageService
{
	/// <summary>
	/// Summary description for EventDelegates.
	/// </summary>
	public delegate void PropertyValueChangedEvent(string propertyId,string propertyValue,string modeID);
	/// <summary>
	/// All four calibration values travel as strings, and MessageComponent passes them through
	/// unchanged.
	/// </summary>
	public delegate void CalibrationFactorEvent(string histTagID,string calibrationFactor,string preFilterUserOverride,string postFilterUserOverride);
	public delegate void GroupedPropertyValueEvent(string lookupQualifierID,string groupPropID,string modeID, string groupPropVal);
	public delegate void RequestCommitUpdatesEvent();
	public delegate void RaiseAlertEvent(string msg);


	public delegate void RaisePropertyValueChangedDel(MessageComponent msgCmponent, string propertyId,string propertyValue,string modeID);
	public delegate void RaiseGroupedPropertyValueChangedDel(MessageComponent msgCmponent, string lookupQualifierID,string groupPropID,string modeID, string groupPropVal);
	public delegate void RaiseCalibrtationFactorChangedDel(MessageComponent msgCmponent, string histTagID,string calibrationFactor,string preFilterUserOverride,string postFilterUserOverride);
	public delegate void RaiseCommitUpdatesEvent(MessageComponent msgCmponent);
	public delegate void RaiseAlertDel(MessageComponent msgCmponent, string msg);
}
