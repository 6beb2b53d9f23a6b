/*
 * Holds the three values a message system client needs: an application name, a server name and a
 * port. Nothing is validated, and ServerPort stays 0 until set.
 */
namespace Valnoria.LightRidge.Options
{
    public class MessageSystemClientConfig
    {
        string _applicationName;
        int _serverPort;
        string _serverName;
        public MessageSystemClientConfig()
        {
        }

        public string ApplicationName
        {
            get { return _applicationName; }
            set { _applicationName = value; }
        }

        public int ServerPort
        {
            get { return _serverPort; }
            set { _serverPort = value; }
        }

        public string ServerName
        {
            get { return _serverName; }
            set { _serverName = value; }
        }
    }
}
