// Test helper: stands in for a COM server's connection points, so that the managed event providers
// and sink helpers of the interop assemblies can be driven without COM.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;

namespace Ixdalin.VideoSDK.Tests
{
    internal sealed class ConnectionPointContainerFake : IConnectionPointContainer
    {
        public ConnectionPointFake Point { get; } = new ConnectionPointFake();

        public Guid RequestedIid { get; private set; }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            this.RequestedIid = riid;
            ppCP = this.Point;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class ConnectionPointFake : IConnectionPoint
    {
        private int nextCookie = 1;

        /// <summary>
        /// The sinks advised so far, by cookie; the "server" raises an event by calling each of them.
        /// </summary>
        public Dictionary<int, object> Sinks { get; } = new Dictionary<int, object>();

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = this.nextCookie++;
            this.Sinks.Add(pdwCookie, pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            this.Sinks.Remove(dwCookie);
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotSupportedException();
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            throw new NotSupportedException();
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotSupportedException();
        }
    }
}
