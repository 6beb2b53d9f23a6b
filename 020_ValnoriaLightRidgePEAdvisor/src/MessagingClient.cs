/*
 * Keeps this process's single connection to a remote MessageComponent over .NET Remoting TCP and
 * relays local changes to other connected clients. The static constructor reads the application
 * object from the AppDomain data slot and caches the current user ID. InitializeClient or
 * ReInitializeClient must run next: it registers a TCP channel, activates the remote object at a
 * URL built from the messaging server options, hooks its events to a CallbackClass and registers
 * this user. Every broadcast method checks _isInitialized first and does nothing while it is
 * false. A failed remote call logs the error and clears the flag, so later calls stay local until
 * a re-initialization succeeds; Terminate releases the remote object.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters;
using System.Collections.Specialized;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

using System.Windows.Forms;
using Valnoria.LightRidge.MessageService;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.Alert.Messages;
namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// All members are static, so the proxy, callback object, connection flag and user list are
	/// shared by the whole AppDomain.
	/// </summary>
	public class MessagingClient
	{
		/// <summary>
		/// Rebuilt on every initialization, so each new server proxy is wired to a fresh callback
		/// instance.
		/// </summary>
		private static CallbackClass _callback;
		private static BELLATORApp _app;
		

		public static bool IsInitialized
		{
			get{return _isInitialized;}
		}
		/// <summary>
		/// Proxy to the remote object. Null until an initialization reaches
		/// Activator.CreateInstance, and still pointing at that proxy if a later step of the same
		/// initialization throws.
		/// </summary>
		public static MessageComponent SrvObj;
		/// <summary>
		/// Gate for every remote call. It is set true only after the whole connect sequence
		/// succeeds, and set false by any failed broadcast or by Terminate.
		/// </summary>
		private static bool _isInitialized = false;
		private static string _userID = null;
		/// <summary>
		/// Each read queries the server afresh and refills one shared list, so a list returned
		/// earlier changes under its holder.
		/// </summary>
		public static ArrayList AvailableUsers
		{
			get{return GetAvailableUsers();}
		}
		public static ArrayList Subscriptions
		{
			get{return _subscriptions;}
		}
		static ArrayList _subscriptions = new ArrayList();

		static ArrayList _availableUsers = new ArrayList();
		/// <summary>
		/// Requires the "AppObject" data slot to hold a BELLATORApp whose DBManagerObj is set,
		/// because _app is dereferenced at once; otherwise the first use of the class fails with
		/// TypeInitializationException.
		/// </summary>
		static MessagingClient()
		{
			SrvObj = null;
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_userID = _app.DBManagerObj.AccessControlModel.UserID;

		}

		/// <summary>
		/// The channel must be registered before activation so the proxy has a transport. The
		/// server raises events back through that channel, so registration must also come before
		/// the handlers are attached.
		/// </summary>
		public static void InitializeClient()
		{
			_callback = new CallbackClass(_app);

			try
			{
				
				BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
				BinaryServerFormatterSinkProvider prov = new BinaryServerFormatterSinkProvider();
				provider.TypeFilterLevel = TypeFilterLevel.Low;

				BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();

				// Port 0 makes the channel listen on any free local port, on which server
				// callbacks arrive.
				IDictionary propBag = new ListDictionary();
				propBag.Add("port", 0);

				TcpChannel channel = new TcpChannel(propBag, clientProvider, provider);
				
				try
				{
					// Removes every registered channel before registering the new one, so a repeat
					// call does not collide with an earlier channel. A channel that is not a
					// TcpChannel fails the foreach cast; the inner catch logs that and the
					// sequence continues.
					IChannel[] channels = ChannelServices.RegisteredChannels;
					foreach(TcpChannel registeredChannel in channels)
					{
						ChannelServices.UnregisterChannel(registeredChannel);
					}
				}
				catch(Exception exx)
				{
					Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(MessagingClient),"InitializeClient:" + exx.Message,Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
				}

				ChannelServices.RegisterChannel(channel);

				object[] attributes = new object[]
				{
					new UrlAttribute("tcp://"+_app.GetOptions().MessagingServerInfoObj.ServerIP+":"+_app.GetOptions().MessagingServerInfoObj.ServerPort+"/"+_app.GetOptions().MessagingServerInfoObj.ApplicationName)
				};


				// Activation with a UrlAttribute creates the object on the server and returns a
				// proxy. Connection errors raised here or in the calls below fall to the outer
				// catch, which leaves _isInitialized false.
				SrvObj = (MessageComponent)Activator.CreateInstance(typeof(MessageComponent), null, attributes);


				ILease lease = (ILease)RemotingServices.GetLifetimeService(SrvObj);
				SrvObj.CalibrationFactorUpdate+= new CalibrationFactorEvent(_callback.CalibrationFactorUpdateCallback);
				SrvObj.PropertyValueUpdate+= new PropertyValueChangedEvent(_callback.PropertyValueChangedUpdateCallback);
				SrvObj.GroupedPropertyValueUpdate+= new GroupedPropertyValueEvent(_callback.GroupedPropertyValueUpdateCallback);
				SrvObj.CommitUpdates+= new RequestCommitUpdatesEvent(_callback.CommitUpdatesCallback);
				SrvObj.RaiseAlertUpdate+= new RaiseAlertEvent(_callback.RaiseAletCallback);
				// The user is registered only after every event handler is attached.
				MessagingClient.SrvObj.RegisterClient(_app.DBManagerObj.AccessControlModel.UserID,_app.DBManagerObj.AccessControlModel.UserName);

				_isInitialized = true;
			}
			catch(Exception ex)
			{
				Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(MessagingClient),"InitializeClient:" + ex.Message,Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
				_isInitialized = false;
			}
		}

		/// <summary>
		/// Runs the same sequence as InitializeClient; only the failure handling differs, logging a
		/// warning that the program continues in standalone mode.
		/// </summary>
		public static void ReInitializeClient()
		{
			_callback = new CallbackClass(_app);

			try
			{
				BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
				BinaryServerFormatterSinkProvider prov = new BinaryServerFormatterSinkProvider();
				provider.TypeFilterLevel = TypeFilterLevel.Low;

				BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();

				IDictionary propBag = new ListDictionary();
				propBag.Add("port", 0);

				TcpChannel channel = new TcpChannel(propBag, clientProvider, provider);
				
				try
				{
					IChannel[] channels = ChannelServices.RegisteredChannels;
					foreach(TcpChannel registeredChannel in channels)
					{
						ChannelServices.UnregisterChannel(registeredChannel);
					}
				}
				catch(Exception exx)
				{
					Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(MessagingClient),"ReInitializeClient:" + exx.Message,Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
				}

				ChannelServices.RegisterChannel(channel);

				object[] attributes = new object[]
					{
						new UrlAttribute("tcp://"+_app.GetOptions().MessagingServerInfoObj.ServerIP+":"+_app.GetOptions().MessagingServerInfoObj.ServerPort+"/"+_app.GetOptions().MessagingServerInfoObj.ApplicationName)
					};


				SrvObj = (MessageComponent)Activator.CreateInstance(typeof(MessageComponent), null, attributes);


				ILease lease = (ILease)RemotingServices.GetLifetimeService(SrvObj);
				SrvObj.CalibrationFactorUpdate+= new CalibrationFactorEvent(_callback.CalibrationFactorUpdateCallback);
				SrvObj.PropertyValueUpdate+= new PropertyValueChangedEvent(_callback.PropertyValueChangedUpdateCallback);
				SrvObj.GroupedPropertyValueUpdate+= new GroupedPropertyValueEvent(_callback.GroupedPropertyValueUpdateCallback);
				SrvObj.CommitUpdates+= new RequestCommitUpdatesEvent(_callback.CommitUpdatesCallback);
				SrvObj.RaiseAlertUpdate+= new RaiseAlertEvent(_callback.RaiseAletCallback);
				MessagingClient.SrvObj.RegisterClient(_app.DBManagerObj.AccessControlModel.UserID,_app.DBManagerObj.AccessControlModel.UserName);

				_isInitialized = true;
			}
			catch(Exception ex)
			{
				Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(MessagingClient),"Could Not Connect to the Server! \n Make sure Server is Configured and Running \n\n Running PE-Advisor in Standalone Mode....:" + ex.Message,Valnoria.Utils.MessageLogger.Logger.Level.WARN);
				_isInitialized = false;
			}
		}

		/// <summary>
		/// The server returns an n-by-2 array of user ID and user name rows. Length counts every
		/// cell, so i steps by 2 and i/2 gives the row: for 3 users Length is 6, i takes 0, 2 and
		/// 4, and rows 0, 1 and 2 are read. The current user is skipped and null cells become empty
		/// strings. Any exception is swallowed, and the users added before it are returned.
		/// </summary>
		private static System.Collections.ArrayList GetAvailableUsers()
		{
			_availableUsers.Clear();
			try
			{
				if(_isInitialized)
				{
					object[,] users = MessagingClient.SrvObj.GetAvailabelUsers();	
					if(users != null)
					{
						for(int i=0;i<users.Length;i+=2)
						{
							UserMap map = new UserMap();
							map.UserID = users.GetValue(i/2,0)==null?"":users.GetValue(i/2,0).ToString();
							map.UserName = users.GetValue(i/2,1)==null?"":users.GetValue(i/2,1).ToString();
							if((map.UserID!=null) && (map.UserID!=_userID))
								_availableUsers.Add(map);
						}
					}
				}
			}
			catch(Exception)
			{
			}
			return _availableUsers;
		}

		/// <summary>
		/// The alert is always recorded locally first, so it appears even with no connection; only
		/// the broadcast depends on _isInitialized.
		/// </summary>
		public static void RaiseAlert(string msg)
		{
			BELLATORAlert.AddAlert(Valnoria.Globals.Enums.MessageType.Violation,msg);
			if(_isInitialized)
			{
				try
				{
					MessagingClient.SrvObj.BroadcastAlert(msg);
				}
				catch(Exception ex)
				{
					Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(MessagingClient),msg+":"+ex.Message,Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
					_isInitialized = false;
				}
			}
		}

		/// <summary>
		/// Raises the CalibrationFactorChanged message to the other clients who are connected.
		/// </summary>
		public static void CalibrationFactorChanged(string histTagUID,string calibrationFactor,string preFilterUserOverride, string postFilterUserOverride)
		{
			if(_isInitialized)
			{
				try
				{
					MessagingClient.SrvObj.BroadcastCalibrationFactorChanged(histTagUID,calibrationFactor,preFilterUserOverride,postFilterUserOverride);
				}
				catch(Exception ex)
				{
					Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(MessagingClient),"CalibrationFactorChanged:" + ex.Message,Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
					_isInitialized = false;
				}
			}
		}
		/// <summary>
		/// Raises the CalibrationFactorChanged message to the only subscribed client who are users connected.
		/// </summary>
		public static void CalibrationFactorChangedForUsers(string histTagUID,string calibrationFactor,string preFilterUserOverride, string postFilterUserOverride)
		{
			if(_isInitialized)
			{
				try
				{
					// Unlike CalibrationFactorChanged, this call also sends the cached user ID to
					// the server with the change.
					MessagingClient.SrvObj.BroadcastCalibrationFactorChangeForSubscribers(_userID,histTagUID,calibrationFactor,preFilterUserOverride,postFilterUserOverride);
				}
				catch(Exception ex)
				{
					Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(MessagingClient),"CalibrationFactorChanged:" + ex.Message,Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
					_isInitialized = false;
				}
			}
		}

		public static	void GroupedPropertyValueChanged(string lookupQualifierID,string groupPropID, string modeID, string groupPropVal)
		{
			if(_isInitialized)
			{
				try
				{
					MessagingClient.SrvObj.BroadcastGroupedPropertyValueChanged(lookupQualifierID,groupPropID,modeID,groupPropVal);
				}
				catch(Exception ex)
				{
					Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(MessagingClient),"GroupedPropertyValueChanged:" + ex.Message,Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
					_isInitialized = false;
				}
			}
		}
		public static	void GroupedPropertyValueChangeForUsers(string lookupQualifierID,string groupPropID, string modeID, string groupPropVal)
		{
			if(_isInitialized)
			{
				try
				{
					// Passes the cached user ID ahead of the change, unlike
					// GroupedPropertyValueChanged.
					MessagingClient.SrvObj.BroadcastGroupedPropertyValueChangeForSubscribers(_userID,lookupQualifierID,groupPropID,modeID,groupPropVal);
				}
				catch(Exception ex)
				{
					Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(MessagingClient),"GroupedPropertyValueChanged:" + ex.Message,Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
					_isInitialized = false;
				}
			}
		}

		public static	void PropertyValueChanged(string propId, string propValue, string modeID)
		{
			if(_isInitialized)
			{
				try
				{
					MessagingClient.SrvObj.BroadcastPropertyValueChanged(propId,propValue,modeID);
				}
				catch(Exception ex)
				{
					Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(MessagingClient),"PropertyValueChanged:" + ex.Message,Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
					_isInitialized = false;
				}
			}
		}

		/// <summary>
		/// Synchronized on a static method locks on the MessagingClient type. Concurrent calls to
		/// CommitUpdates and PropertyValueChangeForUser therefore run one at a time, while the
		/// other broadcast methods take no lock.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void CommitUpdates()
		{
			if(_isInitialized)
			{
				try
				{
					// Sends only the cached user ID; no change data travels with this message.
					MessagingClient.SrvObj.BroadcastCommitUpdates(MessagingClient._userID);
				}
				catch(Exception ex)
				{
					Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(MessagingClient),"CommitUpdates:" + ex.Message,Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
					_isInitialized = false;
				}
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static	void PropertyValueChangeForUser(string propId,string propValue, string modeID)
		{
			if(_isInitialized)
			{
				try
				{
					MessagingClient.SrvObj.BroadcastPropertyValueChangeForSubscribers(_userID,propId,propValue,modeID);
				}
				catch(Exception ex)
				{
					Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(MessagingClient),"PropertyValueChanged:" + ex.Message,Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
					_isInitialized = false;
				}
			}
		}

		/// <summary>
		/// Clears the flag only when a proxy exists. If Release throws, the error is logged and
		/// _isInitialized keeps its previous value.
		/// </summary>
		public static void Terminate()
		{
			try
			{
				if(SrvObj != null)
				{
					SrvObj.Release();
					_isInitialized = false;
				}
			}
			catch (Exception ex)
			{
				Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(Options),"Exception In  Saving Options:" + ex.Message,Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
				return;
			}
		}
	}
}
