using System.Collections;
using System.Threading;
using Valnoria.LightRidge.MessageService;
using Xunit;

namespace Valnoria.Tests
{
    public class MessageServiceTests
    {
        [Fact]
        public void SubscriberGetsSourcesPropertyChangesOnlyForItsModes()
        {
            var source = new MessageComponent();
            var subscriber = new MessageComponent();
            source.RegisterClient("msgsrc", "Source");
            subscriber.RegisterClient("msgsub", "Subscriber");
            subscriber.SubscribeCurrentClientForSource("msgsrc", "msgsub", new ArrayList { "M1" });

            var received = new ArrayList();
            var got = new ManualResetEvent(false);
            subscriber.PropertyValueUpdate += (id, value, mode) => { lock (received) received.Add(id + "=" + value + "@" + mode); got.Set(); };

            source.BroadcastPropertyValueChangeForSubscribers("msgsrc", "P2", "9", "M2");
            source.BroadcastPropertyValueChangeForSubscribers("msgsrc", "P1", "42", "M1");
            Assert.True(got.WaitOne(5000));
            Thread.Sleep(200);
            lock (received) Assert.Equal(new ArrayList { "P1=42@M1" }, received);

            subscriber.Release();
            Assert.Empty(source.GetSubscribersForUser("msgsrc"));
            source.Release();
        }
    }
}
