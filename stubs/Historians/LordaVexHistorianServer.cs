// Stands in for the remote LordaVex historian service (the PI historian server that
// OnLineHistorian reaches over .NET remoting at tcp://ServerName:Port/ServiceName).
// It serves the points that a test, or the command line of its program (Program.cs), gives it;
// it keeps no data of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Text;
using LordaVex;

namespace Valnoria.Stubs.Historians
{
    /// <summary>
    /// The historian's archive: for each server and tag, the values recorded at given times.
    /// Reads answer from what is recorded: an archive value is the last one recorded at or
    /// before the time asked, the current value is the latest, and a calculated value is the
    /// mean of the values recorded within the period.
    /// </summary>
    public class LordaVexArchive : MarshalByRefObject, ILordaVex
    {
        private readonly Dictionary<string, SortedList<DateTime, string>> _values = new Dictionary<string, SortedList<DateTime, string>>();
        private readonly Dictionary<string, string> _units = new Dictionary<string, string>();
        private readonly List<string> _servers = new List<string>();

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void AddServer(string serverName)
        {
            lock (_values) if (!_servers.Contains(serverName)) _servers.Add(serverName);
        }

        public void AddValue(string serverName, string tagName, DateTime time, string value)
        {
            lock (_values)
            {
                AddServer(serverName);
                SortedList<DateTime, string> values;
                if (!_values.TryGetValue(Key(tagName, serverName), out values))
                    _values[Key(tagName, serverName)] = values = new SortedList<DateTime, string>();
                values[time] = value;
            }
        }

        public void SetUnit(string serverName, string tagName, string unit)
        {
            lock (_values) _units[Key(tagName, serverName)] = unit;
        }

        public HistValue GetArchiveValue(DateTime time, string tagName, string serverName)
        {
            lock (_values)
            {
                SortedList<DateTime, string> values = Values(tagName, serverName);
                string found = null;
                if (values != null)
                    foreach (KeyValuePair<DateTime, string> v in values)
                    {
                        if (v.Key > time) break;
                        found = v.Value;
                    }
                return found == null ? null : Value(found);
            }
        }

        public HistValue GetCurrentValue(string tagName, string serverName)
        {
            lock (_values)
            {
                SortedList<DateTime, string> values = Values(tagName, serverName);
                return values == null || values.Count == 0 ? null : Value(values.Values[values.Count - 1]);
            }
        }

        public HistValue GetCalculateValue(DateTime startTime, DateTime endTime, string tagName, string serverName)
        {
            lock (_values)
            {
                SortedList<DateTime, string> values = Values(tagName, serverName);
                double sum = 0;
                int count = 0;
                if (values != null)
                    foreach (KeyValuePair<DateTime, string> v in values)
                    {
                        double d;
                        if (v.Key >= startTime && v.Key <= endTime && double.TryParse(v.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d))
                        {
                            sum += d;
                            count++;
                        }
                    }
                return count == 0 ? null : Value((sum / count).ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        public bool PutValue(string tagName, string serverName, DateTime time, float val)
        {
            lock (_values)
            {
                if (!_servers.Contains(serverName)) return false;
                AddValue(serverName, tagName, time, val.ToString(System.Globalization.CultureInfo.InvariantCulture));
                return true;
            }
        }

        public DateTime GetPointCreationDateTime(string tagName, string serverName)
        {
            lock (_values)
            {
                SortedList<DateTime, string> values = Values(tagName, serverName);
                return values == null || values.Count == 0 ? new DateTime(1, 1, 1) : values.Keys[0];
            }
        }

        public string GetPointUnitString(string tagName, string serverName)
        {
            lock (_values)
            {
                string unit;
                return _units.TryGetValue(Key(tagName, serverName), out unit) ? unit : "";
            }
        }

        public int Connect(string serverName, StringBuilder errString, int maxErrorStringCount)
        {
            lock (_values)
            {
                if (_servers.Contains(serverName)) return 0;
                string error = "Unknown server " + serverName;
                errString.Append(error.Length > maxErrorStringCount ? error.Substring(0, maxErrorStringCount) : error);
                return errString.Length;
            }
        }

        public void Terminate()
        {
        }

        private SortedList<DateTime, string> Values(string tagName, string serverName)
        {
            SortedList<DateTime, string> values;
            return _values.TryGetValue(Key(tagName, serverName), out values) ? values : null;
        }

        private static string Key(string tagName, string serverName)
        {
            return serverName + "\n" + tagName;
        }

        private static HistValue Value(string value)
        {
            HistValue histValue = new HistValue();
            histValue.Value = value;
            return histValue;
        }
    }

    /// <summary>
    /// Publishes a LordaVexArchive at tcp://127.0.0.1:port/serviceName. The client side of
    /// OnLineHistorian unregisters every channel of its application domain, so the server is
    /// meant to live in an application domain of its own (see HistorianServerDomain).
    /// </summary>
    public class LordaVexHistorianServer : MarshalByRefObject
    {
        private TcpChannel _channel;
        private LordaVexArchive _archive;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>Starts serving on the given port (0 takes a free one) and returns the port.</summary>
        public int Start(int port, string serviceName)
        {
            IDictionary props = new Hashtable();
            props["port"] = port;
            props["bindTo"] = "127.0.0.1";
            props["name"] = "LordaVexHistorianServer";
            BinaryServerFormatterSinkProvider server = new BinaryServerFormatterSinkProvider();
            server.TypeFilterLevel = TypeFilterLevel.Low;
            _channel = new TcpChannel(props, new BinaryClientFormatterSinkProvider(), server);
            ChannelServices.RegisterChannel(_channel, false);
            _archive = new LordaVexArchive();
            RemotingServices.Marshal(_archive, serviceName);
            string uri = _channel.GetUrlsForUri(serviceName)[0];
            return int.Parse(uri.Substring(uri.LastIndexOf(':') + 1).Split('/')[0]);
        }

        public LordaVexArchive Archive
        {
            get { return _archive; }
        }

        public void Stop()
        {
            RemotingServices.Disconnect(_archive);
            ChannelServices.UnregisterChannel(_channel);
        }
    }

    /// <summary>
    /// Runs a LordaVexHistorianServer in an application domain of its own, as the historian
    /// would run on another host.
    /// </summary>
    public class HistorianServerDomain : IDisposable
    {
        private readonly AppDomain _domain;
        private readonly LordaVexHistorianServer _server;
        private readonly int _port;

        public HistorianServerDomain(string serviceName)
        {
            _domain = AppDomain.CreateDomain("LordaVexHistorianServer", null, AppDomain.CurrentDomain.SetupInformation);
            _server = (LordaVexHistorianServer)_domain.CreateInstanceAndUnwrap(typeof(LordaVexHistorianServer).Assembly.FullName, typeof(LordaVexHistorianServer).FullName);
            _port = _server.Start(0, serviceName);
        }

        public int Port
        {
            get { return _port; }
        }

        public LordaVexArchive Archive
        {
            get { return _server.Archive; }
        }

        public void Dispose()
        {
            _server.Stop();
            AppDomain.Unload(_domain);
        }
    }
}
