/*
 * Base class for client-side receivers of server notifications. Each public callback has the same
 * signature as one of MessageComponent's events, so it can be attached as a handler. Each one
 * forwards straight to a protected abstract method that a subclass implements. Deriving from
 * MarshalByRefObject means the object is passed to the server by reference, so the server's event
 * calls run back in the client's process.
 */
using System;

namespace Valnoria.LightRidge.MessageService
{
	/// <summary>
	/// Summary description for MessageComponentDelaigatable.
	/// </summary>
	public abstract class MessageComponentDelegatableObject : MarshalByRefObject
	{
		/// <summary>
		/// Callback for receiving the MessageComponent.CalibrationFactorEvent message and relaying it
		/// to the client
		/// </summary>
		/// <param name="histTagUID">unique id of the server data source</param>
		/// <param name="calibrationFactor"> calibratio factor bound to the source id </param>
		public void CalibrationFactorUpdateCallback(string histTagUID, string calibrationFactor, string preFilterUserOverride, string postFilterUserOverride)
		{
			InternalCalibrationFactorUpdateCallback(histTagUID,calibrationFactor,preFilterUserOverride,postFilterUserOverride);
		}
		protected abstract void InternalCalibrationFactorUpdateCallback(string histTagUID, string calibrationFactor, string preFilterUserOverride, string postFilterUserOverride);

		/// <summary>
		/// Matches PropertyValueChangedEvent and is reached by both the pool-wide broadcasts and
		/// the mode-filtered subscriber broadcasts.
		/// </summary>
		public void PropertyValueChangedUpdateCallback(string propertyId, string propertyValue,string modeID)
		{
			InternalPropertyValueChangedUpdateCallback(propertyId,propertyValue,modeID);
		}
		protected abstract void InternalPropertyValueChangedUpdateCallback(string propertyId, string propertyValue,string modeID);

		public void GroupedPropertyValueUpdateCallback(string lookupQualifierID,string groupPropID,string modeID, string groupPropVal)
		{
			InternalGroupedPropertyValueUpdateCallback(lookupQualifierID,groupPropID,modeID,groupPropVal);
		}
		protected abstract void InternalGroupedPropertyValueUpdateCallback(string lookupQualifierID,string groupPropID,string modeID, string groupPropVal);

		/// <summary>
		/// Takes no arguments, matching RequestCommitUpdatesEvent, which BroadcastCommitUpdates
		/// raises.
		/// </summary>
		public void CommitUpdatesCallback()
		{
			InternalCommitUpdate();
		}
		protected abstract void InternalCommitUpdate();


		public void RaiseAletCallback(string msg)
		{
			InternalRaiseAlertCallback(msg);
		}
		protected abstract void InternalRaiseAlertCallback(string msg);

	}
}
