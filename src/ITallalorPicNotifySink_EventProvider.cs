/*
 * Connects the notifications of a connectable object to .NET delegates. The provider wraps the
 * object's connection point container. The first subscription to any of its nine events looks up
 * the connection point. Each add then creates a fresh sink helper holding that one delegate,
 * advises it, and keeps it with its cookie in one shared list. The source calls every advised
 * helper for every notification, and each helper forwards only the event whose delegate it holds.
 * Removing the last handler, or disposing, unadvises and releases the connection point, so the
 * next add starts over.
 */
namespace LanneVik
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    // Simple sink helper class for ITallalorPicNotifySink
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class ITallalorPicNotifySink_SinkHelper : ITallalorPicNotifySink
    {
        /// <summary>
        /// When a helper is created by one of the provider's add methods, exactly one of these nine
        /// delegates is assigned. The rest stay null, so the helper ignores every notification
        /// except the one it was advised for.
        /// </summary>
        public ITallalorPicNotifySink_InitConnectionEventHandler m_InitConnectionDelegate;
        public ITallalorPicNotifySink_NotifyCreatedEventHandler m_NotifyCreatedDelegate;
        public ITallalorPicNotifySink_NotifyDeletedEventHandler m_NotifyDeletedDelegate;
        public ITallalorPicNotifySink_NotifyChangedEventHandler m_NotifyChangedDelegate;
        public ITallalorPicNotifySink_NotifyMovedEventHandler m_NotifyMovedDelegate;
        public ITallalorPicNotifySink_NotifyExchangedEventHandler m_NotifyExchangedDelegate;
        public ITallalorPicNotifySink_NotifySetPointChangedEventHandler m_NotifySetPointChangedDelegate;
        public ITallalorPicNotifySink_NotifyExecutionCompleteEventHandler m_NotifyExecutionCompleteDelegate;
        public ITallalorPicNotifySink_NotifyStartRunSentEventHandler m_NotifyStartRunSentDelegate;
        /// <summary>
        /// Cookie that Advise hands back for this helper. The provider passes it to Unadvise to
        /// disconnect this particular helper and no other. It stays 0 until Advise fills it.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// The source calls this on every advised helper. name and description are passed by
        /// reference, so a handler can replace them and the new values flow back to the caller.
        /// With no handler, both come back unchanged.
        /// </summary>
        public void InitConnection(int connectionId, ref string name, ref string description)
        {
            // This null check makes helpers subscribed for other events do nothing here. It also
            // covers a notification that arrives after Advise but before the add method has stored
            // the delegate.
            if (m_InitConnectionDelegate != null)
            {
                m_InitConnectionDelegate(connectionId, ref name, ref description);
            }
        }

        /// <summary>
        /// itemData is passed by reference, as in NotifyChanged, so a handler can hand a different
        /// object back to the source.
        /// </summary>
        public void NotifyCreated(int itemType, string itemName, string parentName, ref object itemData)
        {
            if (m_NotifyCreatedDelegate != null)
            {
                m_NotifyCreatedDelegate(itemType, itemName, parentName, ref itemData);
            }
        }

        /// <summary>
        /// Unlike NotifyCreated and NotifyChanged, this passes no parent name and no data, only the
        /// type code and the name.
        /// </summary>
        public void NotifyDeleted(int itemType, string itemName)
        {
            if (m_NotifyDeletedDelegate != null)
            {
                m_NotifyDeletedDelegate(itemType, itemName);
            }
        }

        /// <summary>
        /// Same shape as NotifyCreated. Any change a handler makes to itemData is visible to the
        /// source after the call returns.
        /// </summary>
        public void NotifyChanged(int itemType, string itemName, string parentName, ref object itemData)
        {
            if (m_NotifyChangedDelegate != null)
            {
                m_NotifyChangedDelegate(itemType, itemName, parentName, ref itemData);
            }
        }

        /// <summary>
        /// Both names are forwarded exactly as received, null included. The helper does no lookup
        /// or validation of its own.
        /// </summary>
        public void NotifyMoved(int itemType, string itemName, string target)
        {
            if (m_NotifyMovedDelegate != null)
            {
                m_NotifyMovedDelegate(itemType, itemName, target);
            }
        }

        public void NotifyExchanged(int itemType, string itemName, string other)
        {
            if (m_NotifyExchangedDelegate != null)
            {
                m_NotifyExchangedDelegate(itemType, itemName, other);
            }
        }

        /// <summary>
        /// The single string argument is forwarded as is.
        /// </summary>
        public void NotifySetPointChanged(string setPoint)
        {
            if (m_NotifySetPointChangedDelegate != null)
            {
                m_NotifySetPointChangedDelegate(setPoint);
            }
        }

        /// <summary>
        /// result is typed as object, so whatever the source supplies reaches the handler without
        /// any conversion here.
        /// </summary>
        public void NotifyExecutionComplete(bool success, object result)
        {
            if (m_NotifyExecutionCompleteDelegate != null)
            {
                m_NotifyExecutionCompleteDelegate(success, result);
            }
        }

        /// <summary>
        /// Takes no arguments, so a handler learns only that the notification happened.
        /// </summary>
        public void NotifyStartRunSent()
        {
            if (m_NotifyStartRunSentDelegate != null)
            {
                m_NotifyStartRunSentDelegate();
            }
        }

        /// <summary>
        /// Being internal, helpers can only be created inside this assembly, which here means by
        /// the provider's add methods. The assignments match the default field values, so a new
        /// helper answers no notification until a delegate is stored.
        /// </summary>
        internal ITallalorPicNotifySink_SinkHelper()
        {
            m_dwCookie = 0;
            m_InitConnectionDelegate = null;
            m_NotifyCreatedDelegate = null;
            m_NotifyDeletedDelegate = null;
            m_NotifyChangedDelegate = null;
            m_NotifyMovedDelegate = null;
            m_NotifyExchangedDelegate = null;
            m_NotifySetPointChangedDelegate = null;
            m_NotifyExecutionCompleteDelegate = null;
            m_NotifyStartRunSentDelegate = null;
        }
    }

    // Notes: 
    // 1) We don't want to directly expose ITallalorPicNotifySink_Event to the user
    // 2) User subscribes to each event individually - we therefore need to help him get to
    // the connection point container, etc.
    // 3) We have to combine multiple ITallalorPicNotifySink_SinkHelper objects into one
    // 4) We need to store the delegates somewhere
    // The ITallalorPicNotifySink_EventProvider class takes care of 1-4 above
    internal sealed partial class ITallalorPicNotifySink_EventProvider : ITallalorPicNotifySink_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor and kept for the provider's lifetime. Its only use is to
        /// find the connection point again whenever m_ConnectionPoint is null.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one entry per successful add, across all nine events, in subscription order. It is
        /// null before the first add and again after the last remove or Finalize, which is why the
        /// remove methods check it before looping.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Also serves as the flag that Init has run: add methods call Init only while this is
        /// null. The remove paths and Finalize set it back to null after ReleaseComObject.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Runs lazily from inside an add method's lock, never from the constructor, so a provider
        /// with no subscribers holds no connection point. A new, empty helper list is created each
        /// time it runs.
        /// </summary>
        private void Init()
        {
            // This identifies the outgoing interface whose connection point is requested from the
            // container: the interface that the sink helper implements.
            Guid tmpGuid = typeof(ITallalorPicNotifySink).GUID;
            // The result goes straight into m_ConnectionPoint, so later adds see it as non-null
            // and skip Init.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out m_ConnectionPoint);
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Subscribes one handler. Adding the same delegate twice creates two helpers with two
        /// cookies, so the handler runs twice per notification until it has been removed twice.
        /// </summary>
        public void add_InitConnection(ITallalorPicNotifySink_InitConnectionEventHandler EventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    // This is the first subscription, or the first since the connection point was
                    // released. Fetch the connection point and start a new list.
                    Init();
                }
                ITallalorPicNotifySink_SinkHelper tmpEventSinkHelper = new ITallalorPicNotifySink_SinkHelper();
                // Advise runs before the delegate is stored and before the helper joins the list.
                // If Advise throws, the helper is never added, so every helper in the list has a
                // cookie.
                m_ConnectionPoint.Advise(tmpEventSinkHelper, out tmpEventSinkHelper.m_dwCookie);
                tmpEventSinkHelper.m_InitConnectionDelegate = EventSink;
                m_aEventSinkHelpers.Add(tmpEventSinkHelper);
            }
        }

        /// <summary>
        /// Removes at most one helper per call: the first in list order whose InitConnection
        /// delegate equals EventSink, meaning the same target and method. A handler that was never
        /// added, or a null one, matches nothing and changes nothing.
        /// </summary>
        public void remove_InitConnection(ITallalorPicNotifySink_InitConnectionEventHandler EventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // count is the size before removal. The loop breaks right after RemoveAt, so
                    // the shifted indices never matter.
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        ITallalorPicNotifySink_SinkHelper tmpEventSinkHelper = (ITallalorPicNotifySink_SinkHelper)m_aEventSinkHelpers[index];
                        // Helpers subscribed for other events fail the null test, because their
                        // InitConnection field was never set.
                        if ((tmpEventSinkHelper.m_InitConnectionDelegate != null) && (tmpEventSinkHelper.m_InitConnectionDelegate.Equals(EventSink)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // count was read before RemoveAt, so 1 means the list is now empty.
                            // Example: with two helpers, count is 2, one is removed, and the
                            // connection point is kept. Removing the other then sees count 1 and
                            // releases it.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                // Nulling both fields returns the provider to its starting state,
                                // so the next add of any event calls Init again.
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as add_InitConnection, but the new helper carries only the NotifyCreated
        /// delegate.
        /// </summary>
        public void add_NotifyCreated(ITallalorPicNotifySink_NotifyCreatedEventHandler EventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                ITallalorPicNotifySink_SinkHelper tmpEventSinkHelper = new ITallalorPicNotifySink_SinkHelper();
                m_ConnectionPoint.Advise(tmpEventSinkHelper, out tmpEventSinkHelper.m_dwCookie);
                // Stored after Advise, so a created notification delivered in that gap reaches a
                // helper with no delegate and is dropped.
                tmpEventSinkHelper.m_NotifyCreatedDelegate = EventSink;
                m_aEventSinkHelpers.Add(tmpEventSinkHelper);
            }
        }

        /// <summary>
        /// Matching looks only at m_NotifyCreatedDelegate. Helpers added for other events are
        /// skipped.
        /// </summary>
        public void remove_NotifyCreated(ITallalorPicNotifySink_NotifyCreatedEventHandler EventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        ITallalorPicNotifySink_SinkHelper tmpEventSinkHelper = (ITallalorPicNotifySink_SinkHelper)m_aEventSinkHelpers[index];
                        if ((tmpEventSinkHelper.m_NotifyCreatedDelegate != null) && (tmpEventSinkHelper.m_NotifyCreatedDelegate.Equals(EventSink)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            // The cookie saved during add picks out this helper's connection.
                            // Every other helper stays connected.
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every add, for any of the nine events, uses the same lock and the same list, so helpers
        /// for different events sit interleaved in one ArrayList.
        /// </summary>
        public void add_NotifyDeleted(ITallalorPicNotifySink_NotifyDeletedEventHandler EventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                ITallalorPicNotifySink_SinkHelper tmpEventSinkHelper = new ITallalorPicNotifySink_SinkHelper();
                m_ConnectionPoint.Advise(tmpEventSinkHelper, out tmpEventSinkHelper.m_dwCookie);
                tmpEventSinkHelper.m_NotifyDeletedDelegate = EventSink;
                m_aEventSinkHelpers.Add(tmpEventSinkHelper);
            }
        }

        /// <summary>
        /// Linear search. Its cost grows with the number of helpers across all events, not just the
        /// NotifyDeleted handlers.
        /// </summary>
        public void remove_NotifyDeleted(ITallalorPicNotifySink_NotifyDeletedEventHandler EventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        ITallalorPicNotifySink_SinkHelper tmpEventSinkHelper = (ITallalorPicNotifySink_SinkHelper)m_aEventSinkHelpers[index];
                        if ((tmpEventSinkHelper.m_NotifyDeletedDelegate != null) && (tmpEventSinkHelper.m_NotifyDeletedDelegate.Equals(EventSink)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                // The release happens only when the provider's last helper of any
                                // kind goes, not when the last NotifyDeleted handler goes.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// lock (this) serializes this method with every other add, remove and Finalize on the same
        /// provider, so Init and list changes never interleave.
        /// </summary>
        public void add_NotifyChanged(ITallalorPicNotifySink_NotifyChangedEventHandler EventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                ITallalorPicNotifySink_SinkHelper tmpEventSinkHelper = new ITallalorPicNotifySink_SinkHelper();
                m_ConnectionPoint.Advise(tmpEventSinkHelper, out tmpEventSinkHelper.m_dwCookie);
                tmpEventSinkHelper.m_NotifyChangedDelegate = EventSink;
                m_aEventSinkHelpers.Add(tmpEventSinkHelper);
            }
        }

        public void remove_NotifyChanged(ITallalorPicNotifySink_NotifyChangedEventHandler EventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        ITallalorPicNotifySink_SinkHelper tmpEventSinkHelper = (ITallalorPicNotifySink_SinkHelper)m_aEventSinkHelpers[index];
                        // Delegate equality compares invocation lists, so EventSink must wrap the
                        // same target and method as the delegate that was added.
                        if ((tmpEventSinkHelper.m_NotifyChangedDelegate != null) && (tmpEventSinkHelper.m_NotifyChangedDelegate.Equals(EventSink)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each subscription costs one Advise call on the connection point, even when other
        /// NotifyMoved handlers already exist.
        /// </summary>
        public void add_NotifyMoved(ITallalorPicNotifySink_NotifyMovedEventHandler EventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                ITallalorPicNotifySink_SinkHelper tmpEventSinkHelper = new ITallalorPicNotifySink_SinkHelper();
                m_ConnectionPoint.Advise(tmpEventSinkHelper, out tmpEventSinkHelper.m_dwCookie);
                tmpEventSinkHelper.m_NotifyMovedDelegate = EventSink;
                m_aEventSinkHelpers.Add(tmpEventSinkHelper);
            }
        }

        /// <summary>
        /// If the list is null, nothing is subscribed and the call does nothing.
        /// </summary>
        public void remove_NotifyMoved(ITallalorPicNotifySink_NotifyMovedEventHandler EventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        ITallalorPicNotifySink_SinkHelper tmpEventSinkHelper = (ITallalorPicNotifySink_SinkHelper)m_aEventSinkHelpers[index];
                        if ((tmpEventSinkHelper.m_NotifyMovedDelegate != null) && (tmpEventSinkHelper.m_NotifyMovedDelegate.Equals(EventSink)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The helper holds only the NotifyExchanged delegate, so the source's other notifications
        /// to it are ignored.
        /// </summary>
        public void add_NotifyExchanged(ITallalorPicNotifySink_NotifyExchangedEventHandler EventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                ITallalorPicNotifySink_SinkHelper tmpEventSinkHelper = new ITallalorPicNotifySink_SinkHelper();
                m_ConnectionPoint.Advise(tmpEventSinkHelper, out tmpEventSinkHelper.m_dwCookie);
                tmpEventSinkHelper.m_NotifyExchangedDelegate = EventSink;
                m_aEventSinkHelpers.Add(tmpEventSinkHelper);
            }
        }

        /// <summary>
        /// Only the first match is removed, so a handler added twice for NotifyExchanged needs two
        /// removes.
        /// </summary>
        public void remove_NotifyExchanged(ITallalorPicNotifySink_NotifyExchangedEventHandler EventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        ITallalorPicNotifySink_SinkHelper tmpEventSinkHelper = (ITallalorPicNotifySink_SinkHelper)m_aEventSinkHelpers[index];
                        if ((tmpEventSinkHelper.m_NotifyExchangedDelegate != null) && (tmpEventSinkHelper.m_NotifyExchangedDelegate.Equals(EventSink)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Like the other adds, this lazily runs Init and advises one new helper per handler.
        /// </summary>
        public void add_NotifySetPointChanged(ITallalorPicNotifySink_NotifySetPointChangedEventHandler EventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                ITallalorPicNotifySink_SinkHelper tmpEventSinkHelper = new ITallalorPicNotifySink_SinkHelper();
                m_ConnectionPoint.Advise(tmpEventSinkHelper, out tmpEventSinkHelper.m_dwCookie);
                tmpEventSinkHelper.m_NotifySetPointChangedDelegate = EventSink;
                m_aEventSinkHelpers.Add(tmpEventSinkHelper);
            }
        }

        /// <summary>
        /// Removal order does not need to follow subscription order; any matching helper can go
        /// first.
        /// </summary>
        public void remove_NotifySetPointChanged(ITallalorPicNotifySink_NotifySetPointChangedEventHandler EventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        ITallalorPicNotifySink_SinkHelper tmpEventSinkHelper = (ITallalorPicNotifySink_SinkHelper)m_aEventSinkHelpers[index];
                        if ((tmpEventSinkHelper.m_NotifySetPointChangedDelegate != null) && (tmpEventSinkHelper.m_NotifySetPointChangedDelegate.Equals(EventSink)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each advised helper gets every notification from the source, but only helpers holding
        /// this delegate pass success and result on.
        /// </summary>
        public void add_NotifyExecutionComplete(ITallalorPicNotifySink_NotifyExecutionCompleteEventHandler EventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                ITallalorPicNotifySink_SinkHelper tmpEventSinkHelper = new ITallalorPicNotifySink_SinkHelper();
                m_ConnectionPoint.Advise(tmpEventSinkHelper, out tmpEventSinkHelper.m_dwCookie);
                tmpEventSinkHelper.m_NotifyExecutionCompleteDelegate = EventSink;
                m_aEventSinkHelpers.Add(tmpEventSinkHelper);
            }
        }

        /// <summary>
        /// If EventSink was added for another event too, only the NotifyExecutionComplete
        /// subscription is removed here.
        /// </summary>
        public void remove_NotifyExecutionComplete(ITallalorPicNotifySink_NotifyExecutionCompleteEventHandler EventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        ITallalorPicNotifySink_SinkHelper tmpEventSinkHelper = (ITallalorPicNotifySink_SinkHelper)m_aEventSinkHelpers[index];
                        if ((tmpEventSinkHelper.m_NotifyExecutionCompleteDelegate != null) && (tmpEventSinkHelper.m_NotifyExecutionCompleteDelegate.Equals(EventSink)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The parameterless notification still needs its own helper and cookie per handler.
        /// </summary>
        public void add_NotifyStartRunSent(ITallalorPicNotifySink_NotifyStartRunSentEventHandler EventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                ITallalorPicNotifySink_SinkHelper tmpEventSinkHelper = new ITallalorPicNotifySink_SinkHelper();
                m_ConnectionPoint.Advise(tmpEventSinkHelper, out tmpEventSinkHelper.m_dwCookie);
                tmpEventSinkHelper.m_NotifyStartRunSentDelegate = EventSink;
                m_aEventSinkHelpers.Add(tmpEventSinkHelper);
            }
        }

        /// <summary>
        /// Same removal logic as the other eight events, keyed on m_NotifyStartRunSentDelegate.
        /// </summary>
        public void remove_NotifyStartRunSent(ITallalorPicNotifySink_NotifyStartRunSentEventHandler EventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        ITallalorPicNotifySink_SinkHelper tmpEventSinkHelper = (ITallalorPicNotifySink_SinkHelper)m_aEventSinkHelpers[index];
                        if ((tmpEventSinkHelper.m_NotifyStartRunSentDelegate != null) && (tmpEventSinkHelper.m_NotifyStartRunSentDelegate.Equals(EventSink)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                // Releasing here leaves the container untouched, so a later add
                                // can find the connection point again.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only stores the container. No connection point is looked up and nothing is advised until
        /// the first add. The cast throws InvalidCastException if RCWThis does not implement
        /// IConnectionPointContainer.
        /// </summary>
        public ITallalorPicNotifySink_EventProvider(Object RCWThis)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)RCWThis;
        }

        public void Dispose()
        {
            // Calling Dispose twice is harmless, because the second Finalize finds
            // m_ConnectionPoint null and does nothing.
            Finalize();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Explicit interface events let subscribers reach them through the event interface. Each
        /// add or remove forwards to the matching method above, which takes the lock.
        /// </summary>
        event ITallalorPicNotifySink_InitConnectionEventHandler ITallalorPicNotifySink_Event.InitConnection
        {
            add { add_InitConnection(value); }
            remove { remove_InitConnection(value); }
        }

        event ITallalorPicNotifySink_NotifyCreatedEventHandler ITallalorPicNotifySink_Event.NotifyCreated
        {
            add { add_NotifyCreated(value); }
            remove { remove_NotifyCreated(value); }
        }

        event ITallalorPicNotifySink_NotifyDeletedEventHandler ITallalorPicNotifySink_Event.NotifyDeleted
        {
            add { add_NotifyDeleted(value); }
            remove { remove_NotifyDeleted(value); }
        }

        event ITallalorPicNotifySink_NotifyChangedEventHandler ITallalorPicNotifySink_Event.NotifyChanged
        {
            add { add_NotifyChanged(value); }
            remove { remove_NotifyChanged(value); }
        }

        event ITallalorPicNotifySink_NotifyMovedEventHandler ITallalorPicNotifySink_Event.NotifyMoved
        {
            add { add_NotifyMoved(value); }
            remove { remove_NotifyMoved(value); }
        }

        event ITallalorPicNotifySink_NotifyExchangedEventHandler ITallalorPicNotifySink_Event.NotifyExchanged
        {
            add { add_NotifyExchanged(value); }
            remove { remove_NotifyExchanged(value); }
        }

        event ITallalorPicNotifySink_NotifySetPointChangedEventHandler ITallalorPicNotifySink_Event.NotifySetPointChanged
        {
            add { add_NotifySetPointChanged(value); }
            remove { remove_NotifySetPointChanged(value); }
        }

        event ITallalorPicNotifySink_NotifyExecutionCompleteEventHandler ITallalorPicNotifySink_Event.NotifyExecutionComplete
        {
            add { add_NotifyExecutionComplete(value); }
            remove { remove_NotifyExecutionComplete(value); }
        }

        /// <summary>
        /// The last of the nine events, with the same forwarding shape as the others.
        /// </summary>
        event ITallalorPicNotifySink_NotifyStartRunSentEventHandler ITallalorPicNotifySink_Event.NotifyStartRunSent
        {
            add { add_NotifyStartRunSent(value); }
            remove { remove_NotifyStartRunSent(value); }
        }

        /// <summary>
        /// Dispose calls this by name. Every helper still in the list is unadvised before the
        /// connection point is released; with no connection point held there is nothing to do.
        /// </summary>
        public void Finalize()
        {
            lock (this)
            {
                if (m_ConnectionPoint != null)
                {
                    // Unadvises each remaining helper with its own cookie, whatever event it
                    // carries.
                    foreach (ITallalorPicNotifySink_SinkHelper tmpEventSinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                    }
                    // Released only after the loop, because each Unadvise call goes through this
                    // connection point.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    // With both fields null, the provider can still be reused: a later add runs
                    // Init again.
                    m_aEventSinkHelpers = null;
                }
            }
        }
    }
}
