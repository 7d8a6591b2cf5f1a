// Stand-in for the UC client's client library (UccWrapper): the watcher that tells whether the UC client runs and where
// it listens. Here it watches the in-process UC client stand-in (UcClientStandIn).
using System;
using System.ServiceModel;

namespace UccWrapper
{
    public class UccClientWatcher : IDisposable
    {
        public UccClientWatcher(bool watchTcpEndpoint)
        {
            UcClientStandIn.RunningStateChanged += OnRunningStateChanged;
        }

        public bool IsUccClientRunning => UcClientStandIn.Running != null;

        public EndpointAddress TcpEndpointAddress => UcClientStandIn.Running?.EndpointAddress;

        public event Action<bool, EndpointAddress> UccClientRunningStateChanged;

        private void OnRunningStateChanged(bool isRunning, EndpointAddress tcpEndpointAddress)
        {
            UccClientRunningStateChanged?.Invoke(isRunning, tcpEndpointAddress);
        }

        public void Dispose()
        {
            UcClientStandIn.RunningStateChanged -= OnRunningStateChanged;
        }
    }
}
