// Stand-in for the instrument controller's connection points, since the COM controller runs only on
// Windows: one object that is both the IConnectionPointContainer and the IConnectionPoint for
// ITallalorPicNotifySink. It keeps the advised sinks and sends them notifications; it does not play
// any of the controller's own calls.
namespace Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using LanneVik;

    public sealed class ControllerConnectionPoint : IConnectionPointContainer, IConnectionPoint
    {
        // CONNECT_E_NOCONNECTION: no connection point for that IID, or no connection for that cookie.
        private const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);

        private readonly Dictionary<int, ITallalorPicNotifySink> m_Sinks = new Dictionary<int, ITallalorPicNotifySink>();
        private int m_LastCookie;

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(ITallalorPicNotifySink).GUID)
            {
                throw new COMException("No connection point for " + riid, CONNECT_E_NOCONNECTION);
            }
            ppCP = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = ++m_LastCookie;
            m_Sinks.Add(pdwCookie, (ITallalorPicNotifySink)pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            if (!m_Sinks.Remove(dwCookie))
            {
                throw new COMException("No connection for cookie " + dwCookie, CONNECT_E_NOCONNECTION);
            }
        }

        /// <summary>
        /// Calls the notification on every advised sink, e.g.
        /// <c>Send(sink => sink.InitConnection(1, ref name, ref description))</c>; what the handlers
        /// write into by-ref arguments is in the caller's variables afterwards.
        /// </summary>
        public void Send(Action<ITallalorPicNotifySink> notification)
        {
            foreach (ITallalorPicNotifySink sink in m_Sinks.Values)
            {
                notification(sink);
            }
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotSupportedException();

        public void GetConnectionInterface(out Guid pIID) => throw new NotSupportedException();

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => throw new NotSupportedException();

        public void EnumConnections(out IEnumConnections ppEnum) => throw new NotSupportedException();
    }
}
