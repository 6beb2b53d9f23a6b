// Stands in for the messaging server program that PEAdvisor's MessagingClient reaches over
// .NET remoting at tcp://ServerIP:ServerPort/ApplicationName (Tools > Options > Msg Server):
// it registers 014's own MessageComponent as a client-activated type on a TCP channel bound
// to 127.0.0.1 and serves it until it is stopped. Usage: MessageServer PORT APPLICATIONNAME
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using Valnoria.LightRidge.MessageService;

namespace Valnoria.Stubs.MessageServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length != 2 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: Valnoria.Stubs.MessageServer.exe PORT APPLICATIONNAME");
                return 2;
            }
            // The clients hand their callbacks (delegates on their own objects) to the
            // component's events, which only the full filter level lets through.
            BinaryServerFormatterSinkProvider server = new BinaryServerFormatterSinkProvider();
            server.TypeFilterLevel = TypeFilterLevel.Full;
            IDictionary props = new Hashtable();
            props["port"] = port;
            props["bindTo"] = "127.0.0.1";
            props["machineName"] = "127.0.0.1";
            ChannelServices.RegisterChannel(new TcpChannel(props, new BinaryClientFormatterSinkProvider(), server), false);
            RemotingConfiguration.ApplicationName = args[1];
            RemotingConfiguration.RegisterActivatedServiceType(typeof(MessageComponent));
            Console.WriteLine("listening on tcp://127.0.0.1:" + port + "/" + args[1]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
