/*
 * Tests that MessageComponent instances deliver a source's property changes to subscribers through
 * their registered client names. A subscriber registers, subscribes to a source for a list of
 * modes, and receives PropertyValueUpdate events on another thread. Each test waits for a delivery
 * with a timeout and then sleeps briefly, so that any delivery that should not happen has time to
 * land in the list before it is checked. Every component a test creates is released at the end.
 */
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
            // The handler runs off the test thread, so the list is locked on both sides and the
            // event marks the first delivery.
            subscriber.PropertyValueUpdate += (id, value, mode) => { lock (received) received.Add(id + "=" + value + "@" + mode); got.Set(); };

            // M2 is not among the subscribed modes, so this change must never arrive. It is sent
            // first, so it would already be in the list if it were delivered.
            source.BroadcastPropertyValueChangeForSubscribers("msgsrc", "P2", "9", "M2");
            source.BroadcastPropertyValueChangeForSubscribers("msgsrc", "P1", "42", "M1");
            Assert.True(got.WaitOne(5000));
            Thread.Sleep(200);
            lock (received) Assert.Equal(new ArrayList { "P1=42@M1" }, received);

            // Release on the subscriber is expected to remove its subscription at the source.
            subscriber.Release();
            Assert.Empty(source.GetSubscribersForUser("msgsrc"));
            source.Release();
        }

        [Fact]
        public void SubscriberThatConnectsAgainGetsTheSourcesChangesOnItsNewConnection()
        {
            var source = new MessageComponent();
            var earlier = new MessageComponent();
            source.RegisterClient("msgsrc2", "Source");
            earlier.RegisterClient("msgsub2", "Subscriber");
            earlier.SubscribeCurrentClientForSource("msgsrc2", "msgsub2", new ArrayList { "M1" });

            // The subscriber's program starts again while the server still holds its first connection.
            var later = new MessageComponent();
            // The same client name is registered on a new component while the first component
            // still holds that name.
            later.RegisterClient("msgsub2", "Subscriber");
            var received = new ArrayList();
            // An AutoResetEvent resets after each wait, so the second WaitOne waits for the second
            // delivery instead of returning at once.
            var got = new AutoResetEvent(false);
            later.PropertyValueUpdate += (id, value, mode) => { lock (received) received.Add(id + "=" + value); got.Set(); };

            source.BroadcastPropertyValueChangeForSubscribers("msgsrc2", "P1", "42", "M1");
            Assert.True(got.WaitOne(5000));

            // Releasing the first connection leaves the new one registered.
            earlier.Release();
            // The subscription is renewed after the first connection is released, and the later
            // broadcast must still reach the new connection.
            later.SubscribeCurrentClientForSource("msgsrc2", "msgsub2", new ArrayList { "M1" });
            source.BroadcastPropertyValueChangeForSubscribers("msgsrc2", "P1", "43", "M1");
            Assert.True(got.WaitOne(5000));
            Thread.Sleep(200);
            lock (received) Assert.Equal(new ArrayList { "P1=42", "P1=43" }, received);

            later.Release();
            source.Release();
        }
    }
}
