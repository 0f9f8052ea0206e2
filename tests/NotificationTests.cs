namespace LanneVik.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using Stubs;
    using Xunit;

    // The provider is created as the .NET runtime does: from ITallalorPicNotifySink_Event's
    // [ComEventInterface], over a stand-in controller that sends the notifications.
    public class NotificationTests
    {
        private readonly ControllerConnectionPoint m_Controller = new ControllerConnectionPoint();
        private readonly ITallalorPicNotifySink_Event m_Events;
        /// <summary>
        /// Collects one formatted string per handler call, in the order the handlers run.
        /// </summary>
        private readonly List<string> m_Received = new List<string>();

        public NotificationTests()
        {
            Type provider = typeof(ITallalorPicNotifySink_Event).GetCustomAttribute<ComEventInterfaceAttribute>().EventProvider;
            m_Events = (ITallalorPicNotifySink_Event)Activator.CreateInstance(provider, m_Controller);
        }

        /// <summary>
        /// Pairs each of the nine sink calls with the string its AddAllNine handler records. The
        /// ref arguments are locals inside each lambda. For example, NotifyExecutionComplete(false,
        /// 7) gives "NotifyExecutionComplete False 7", because a bool formats as "False".
        /// </summary>
        private static readonly (Action<ITallalorPicNotifySink> Send, string Expected)[] s_AllNine =
        {
            (s => { string n = "n", d = "d"; s.InitConnection(1, ref n, ref d); }, "InitConnection 1 n d"),
            (s => { object o = 2.5; s.NotifyCreated(2, "Pump", "Rack", ref o); }, "NotifyCreated 2 Pump Rack 2.5"),
            (s => s.NotifyDeleted(3, "Oven"), "NotifyDeleted 3 Oven"),
            (s => { object o = "x"; s.NotifyChanged(4, "Valve", "Stack", ref o); }, "NotifyChanged 4 Valve Stack x"),
            (s => s.NotifyMoved(5, "Vial", "B2"), "NotifyMoved 5 Vial B2"),
            (s => s.NotifyExchanged(6, "Col1", "Col2"), "NotifyExchanged 6 Col1 Col2"),
            (s => s.NotifySetPointChanged("Flow"), "NotifySetPointChanged Flow"),
            (s => s.NotifyExecutionComplete(false, 7), "NotifyExecutionComplete False 7"),
            (s => s.NotifyStartRunSent(), "NotifyStartRunSent"),
        };

        /// <summary>
        /// Adds one handler to each event, each formatting its arguments in the same order as the
        /// expected strings in s_AllNine.
        /// </summary>
        private void AddAllNine()
        {
            m_Events.InitConnection += (int connectionId, ref string name, ref string description) => m_Received.Add($"InitConnection {connectionId} {name} {description}");
            m_Events.NotifyCreated += (int itemType, string itemName, string parentName, ref object itemData) => m_Received.Add($"NotifyCreated {itemType} {itemName} {parentName} {itemData}");
            m_Events.NotifyDeleted += (itemType, itemName) => m_Received.Add($"NotifyDeleted {itemType} {itemName}");
            m_Events.NotifyChanged += (int itemType, string itemName, string parentName, ref object itemData) => m_Received.Add($"NotifyChanged {itemType} {itemName} {parentName} {itemData}");
            m_Events.NotifyMoved += (itemType, itemName, target) => m_Received.Add($"NotifyMoved {itemType} {itemName} {target}");
            m_Events.NotifyExchanged += (itemType, itemName, other) => m_Received.Add($"NotifyExchanged {itemType} {itemName} {other}");
            m_Events.NotifySetPointChanged += setPoint => m_Received.Add($"NotifySetPointChanged {setPoint}");
            m_Events.NotifyExecutionComplete += (success, result) => m_Received.Add($"NotifyExecutionComplete {success} {result}");
            m_Events.NotifyStartRunSent += () => m_Received.Add("NotifyStartRunSent");
        }

        [Fact]
        public void EachNotificationReachesOnlyTheHandlerOfItsKind()
        {
            AddAllNine();
            foreach ((Action<ITallalorPicNotifySink> send, string expected) in s_AllNine)
            {
                // Cleared before each send, so each assert sees only the handlers that one
                // notification reached.
                m_Received.Clear();
                m_Controller.Send(send);
                // Exactly one string means the notification reached its own handler once and no
                // handler of another kind.
                Assert.Equal(new[] { expected }, m_Received);
            }
        }

        [Fact]
        public void WhatHandlersWriteIntoByRefArgumentsComesBackToTheSender()
        {
            // Traced: connectionId 9 gives name "Client9", and description "Controller" becomes
            // "Controller seen".
            m_Events.InitConnection += (int connectionId, ref string name, ref string description) => { name = "Client" + connectionId; description = description + " seen"; };
            m_Events.NotifyCreated += (int itemType, string itemName, string parentName, ref object itemData) => itemData = itemName + " created";
            // changed starts as a boxed 40 and itemType is 2, so the handler writes back a boxed
            // 42.
            m_Events.NotifyChanged += (int itemType, string itemName, string parentName, ref object itemData) => itemData = (int)itemData + itemType;

            string name = "", description = "Controller";
            object created = null, changed = 40;
            m_Controller.Send(s => s.InitConnection(9, ref name, ref description));
            m_Controller.Send(s => s.NotifyCreated(1, "Pump", "Rack", ref created));
            m_Controller.Send(s => s.NotifyChanged(2, "Pump", "Rack", ref changed));

            // Tuple equality compares each element with Equals, so the boxed int 42 matches
            // (object)42.
            Assert.Equal(("Client9", "Controller seen", "Pump created", (object)42), (name, description, created, changed));
        }

        [Fact]
        public void RemovingAHandlerStopsOnlyThatHandler()
        {
            // Held in a variable because -= must get this same delegate to remove it.
            ITallalorPicNotifySink_NotifyDeletedEventHandler first = (t, n) => m_Received.Add("first " + n);
            m_Events.NotifyDeleted += first;
            m_Events.NotifyDeleted += (t, n) => m_Received.Add("second " + n);
            m_Events.NotifyMoved += (t, n, target) => m_Received.Add("moved " + n);

            // The second NotifyDeleted handler and the NotifyMoved handler remain, so only "first"
            // stops hearing notifications.
            m_Events.NotifyDeleted -= first;
            m_Controller.Send(s => s.NotifyDeleted(1, "Oven"));
            m_Controller.Send(s => s.NotifyMoved(1, "Vial", "A1"));

            Assert.Equal(new[] { "second Oven", "moved Vial" }, m_Received);
        }

        [Fact]
        public void RemovingAHandlerThatWasNeverAddedChangesNothing()
        {
            // Removing before anything was added, with a new lambda that matches nothing, must not
            // throw.
            m_Events.NotifyStartRunSent -= () => m_Received.Add("never added");
            m_Events.NotifySetPointChanged += p => m_Received.Add("added " + p);
            // This lambda is a different delegate from the one added above, so the "added" handler
            // stays.
            m_Events.NotifySetPointChanged -= p => m_Received.Add("never added");
            m_Events.NotifyStartRunSent -= () => m_Received.Add("never added");

            m_Controller.Send(s => s.NotifySetPointChanged("Flow"));

            Assert.Equal(new[] { "added Flow" }, m_Received);
        }

        [Fact]
        public void AHandlerAddedTwiceNeedsTwoRemoves()
        {
            ITallalorPicNotifySink_NotifyStartRunSentEventHandler handler = () => m_Received.Add("started");
            // Keeps one handler on the provider after both NotifyStartRunSent removes, so neither
            // remove is the last one, which would release the connection point and throw here.
            m_Events.NotifyDeleted += (t, n) => m_Received.Add("keeps the connection point");
            m_Events.NotifyStartRunSent += handler;
            m_Events.NotifyStartRunSent += handler;

            // One of the two copies remains, so the first send records "started" once and the
            // second send records nothing.
            m_Events.NotifyStartRunSent -= handler;
            m_Controller.Send(s => s.NotifyStartRunSent());
            m_Events.NotifyStartRunSent -= handler;
            m_Controller.Send(s => s.NotifyStartRunSent());

            Assert.Equal(new[] { "started" }, m_Received);
        }

        // Marshal.ReleaseComObject exists only where COM does (Windows); here it throws
        // PlatformNotSupportedException, and no handler hears a notification sent after it, which
        // shows that every helper was unadvised before the connection point was released.
        [Fact]
        public void TheLastRemoveUnadvisesBeforeReleasingTheConnectionPoint()
        {
            ITallalorPicNotifySink_NotifyMovedEventHandler handler = (t, n, target) => m_Received.Add("moved");
            m_Events.NotifyMoved += handler;

            // The remove throws from the release step, which comes after the unadvise.
            Assert.Throws<PlatformNotSupportedException>(() => m_Events.NotifyMoved -= handler);
            // Nothing is recorded, so no sink for NotifyMoved is still advised.
            m_Controller.Send(s => s.NotifyMoved(1, "Vial", "A1"));

            Assert.Empty(m_Received);
        }

        [Fact]
        public void DisposeUnadvisesEveryHelperBeforeReleasingTheConnectionPoint()
        {
            AddAllNine();

            // Dispose with all nine events having handlers throws at the release, after all nine
            // are unadvised.
            Assert.Throws<PlatformNotSupportedException>(() => ((IDisposable)m_Events).Dispose());
            // Every one of the nine notifications is sent again, and none may reach a handler.
            foreach ((Action<ITallalorPicNotifySink> send, string _) in s_AllNine)
            {
                m_Controller.Send(send);
            }

            Assert.Empty(m_Received);
        }

        /// <summary>
        /// With no handlers there is nothing advised, so Dispose must finish without reaching the
        /// release that throws here.
        /// </summary>
        [Fact]
        public void DisposeWithNothingAddedDoesNothing()
        {
            ((IDisposable)m_Events).Dispose();
        }
    }
}
