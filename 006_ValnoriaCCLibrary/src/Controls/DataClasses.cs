using System;
using System.Runtime.CompilerServices;
using Valnoria.CCLibrary.Common;

namespace Valnoria.CCLibrary.Controls
{
    /// <summary>
    /// A public class to receive informations of a DataSource
    /// </summary>
    public class DataSrcConnectionInfo
    {
        /// <summary>
        /// Eventhandler to look for the change of the connection-state of a DataSource
        /// </summary>
        public event EventHandler LNKConnectionStateChanged;
        /// <summary>
        /// Event to look for the change of the state of the given runtimemessages
        /// </summary>
        public event EventHandler ACTConnectionStateChanged;

        /// <summary>
        /// Protected member for the name of the provider
        /// </summary>
        protected string _providerName;
        /// <summary>
        /// Protected member for the current connectionstate
        /// </summary>
        protected ProviderConnectionState _lnkConnectionState;
        /// <summary>
        /// Protected member for the current connectionstate
        /// </summary>
        protected ProviderConnectionState _actConnectionState; 
        /// <summary>
        /// Gets or sets the current connectionstate
        /// </summary>
        public ProviderConnectionState LNKConnectionState
        {
            // Synchronized locks on this instance, so all getters and setters of one object share
            // one lock and cannot interleave.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return (_lnkConnectionState);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lnkConnectionState = value;
                // Raised on every assignment, even when the value is unchanged, and while the
                // instance lock is still held, so handlers run on the setter's thread inside that
                // lock.
                if (LNKConnectionStateChanged != null)
                    LNKConnectionStateChanged(this, new EventArgs());
            }
        }
        /// <summary>
        /// Gets or sets the current state of the runtimemessages
        /// </summary>
        public ProviderConnectionState ACTConnectionState
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return (_actConnectionState);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _actConnectionState = value;
                // Same rule as the link state: the event fires on every set, inside the instance
                // lock.
                if (ACTConnectionStateChanged != null)
                    ACTConnectionStateChanged(this, new EventArgs());
            }
        }
        /// <summary>
        /// Gets or sets the name of the provider in the database of ValnoRia
        /// </summary>
        public string ProviderName
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return (_providerName);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _providerName = value;
            }
        }
    }
    /// <summary>
    /// A public class to manage the infos of the DataSources
    /// </summary>
    public class DataSrcConnectionInfos : System.Collections.CollectionBase
    {
        /// <summary>
        /// Creates a new instance of the DataSrcConnectionInfos class
        /// </summary>
        public DataSrcConnectionInfos()
        {
        }
        /// <summary>
        /// Adds a new ConnectionInfo to the list
        /// </summary>
        /// <param name="ConnectionInfo">The new ConnectionInfo to add</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void AddConnectionInfo(DataSrcConnectionInfo ConnectionInfo)
        {
            // CollectionBase rejects null here with ArgumentNullException, so the name lookup
            // below never meets a null entry.
            List.Add(ConnectionInfo);
        }
        /// <summary>
        /// Gets a ConnectionInfo that is identified by the int Index
        /// </summary>
        public DataSrcConnectionInfo this[int Index]
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return (DataSrcConnectionInfo)List[Index];
            }
        }
        /// <summary>
        /// Gets a ConnectionInfo that is identified by the name of the Providerobject
        /// </summary>
        public DataSrcConnectionInfo this[string ProviderName]
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                // Linear scan with case-sensitive ordinal string equality; the first match wins,
                // so a duplicate provider name hides later entries.
                for (int i = 0; i < List.Count; i++)
                {
                    DataSrcConnectionInfo info = (DataSrcConnectionInfo)List[i];
                    if (info.ProviderName == ProviderName)
                    {
                        return (DataSrcConnectionInfo)List[i];
                    }
                }
                // No match, including an empty list, yields null rather than an exception.
                return null;
            }
        }
        /// <summary>
        /// Removes an infoentry from the List
        /// </summary>
        /// <param name="index">Index of the item to remove</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Remove(int index)
        {
            // This guard only skips an empty list, where any index is ignored; on a non-empty list
            // an out-of-range index still throws ArgumentOutOfRangeException.
            if (Count > 0)
            {
                List.RemoveAt(index);
            }
        }
        /// <summary>
        /// Sets the connection state of all connections in the list
        /// </summary>
        /// <param name="state">The state to set the connection to</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetConnectionState(ProviderConnectionState state)
        {
            foreach (DataSrcConnectionInfo info in List)
            {
                // Activity is set before link, so each entry raises two notifications in that
                // order, even when its state already equals the new one.
                info.ACTConnectionState = state;
                info.LNKConnectionState = state;
            }
        }
    }
}
