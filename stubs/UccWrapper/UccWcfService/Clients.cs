// Stand-in for the UC client's client library (UccWrapper): the service clients. Instead of a WCF channel each call goes
// to the in-process UC client stand-in found by the endpoint address; a missing or stopped one throws EndpointNotFoundException.
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;

namespace UccWrapper.UccWcfService
{
    public class ConnectionApiClientBase
    {
        private readonly ConnectionApiCallback m_callback;
        private readonly EndpointAddress m_remoteAddress;

        /// <summary>
        /// The binding argument is ignored in this stub, whereas a WCF duplex client built from
        /// these arguments uses it to open its channel to the address.
        /// </summary>
        public ConnectionApiClientBase(InstanceContext callbackInstance, Binding binding, EndpointAddress remoteAddress)
        {
            m_callback = (ConnectionApiCallback)callbackInstance.GetServiceInstance();
            m_remoteAddress = remoteAddress;
        }

        public void RegisterCallback(int eventMask) => UcClientStandIn.Find(m_remoteAddress).RegisterCallback(m_callback, eventMask);

        public bool IsCallbackRegistered() => UcClientStandIn.Find(m_remoteAddress).IsRegistered(m_callback);

        public UccServerConnectionState ConnectionState() => UcClientStandIn.Find(m_remoteAddress).ServerConnectionState;

        public string GetUiCulture() => UcClientStandIn.Find(m_remoteAddress).UiCulture;

        public int GetLogLevel() => UcClientStandIn.Find(m_remoteAddress).LogLevel;

        public int GetMaxCountArchiveFiles() => UcClientStandIn.Find(m_remoteAddress).MaxCountArchiveFiles;
    }

    public class ContactResolverApiClientBase
    {
        private readonly ContactResolverApiCallback m_callback;
        private readonly EndpointAddress m_remoteAddress;

        public ContactResolverApiClientBase(InstanceContext callbackInstance, Binding binding, EndpointAddress remoteAddress)
        {
            m_callback = (ContactResolverApiCallback)callbackInstance.GetServiceInstance();
            m_remoteAddress = remoteAddress;
        }

        public void RegisterResolverCallback(string clientName) => UcClientStandIn.Find(m_remoteAddress).RegisterCallback(m_callback, clientName);

        public bool IsResolverCallbackRegistered() => UcClientStandIn.Find(m_remoteAddress).IsRegistered(m_callback);

        public void ResolverReady(bool isReady) => UcClientStandIn.Find(m_remoteAddress).ResolverReady = isReady;
    }

    public class CalendarStateApiClientBase
    {
        private readonly CalendarStateApiCallback m_callback;
        private readonly EndpointAddress m_remoteAddress;

        public CalendarStateApiClientBase(InstanceContext callbackInstance, Binding binding, EndpointAddress remoteAddress)
        {
            m_callback = (CalendarStateApiCallback)callbackInstance.GetServiceInstance();
            m_remoteAddress = remoteAddress;
        }

        public void RegisterCalendarStateCallback(string clientName) => UcClientStandIn.Find(m_remoteAddress).RegisterCallback(m_callback, clientName);

        public bool IsCalendarStateCallbackRegistered() => UcClientStandIn.Find(m_remoteAddress).IsRegistered(m_callback);

        public bool IsClientInterestedInCalendarState() => UcClientStandIn.Find(m_remoteAddress).UseOfficeCalendarState;

        public void OfficeCalendarStateChanged(UccOfficeCalendarState oldState, UccOfficeCalendarState newState, string source) =>
            UcClientStandIn.Find(m_remoteAddress).OfficeCalendarStateChanged(oldState, newState, source);
    }

    public class TelephonyApiClient
    {
        private readonly EndpointAddress m_remoteAddress;

        public TelephonyApiClient(Binding binding, EndpointAddress remoteAddress)
        {
            m_remoteAddress = remoteAddress;
        }

        public string GetCountryCode() => UcClientStandIn.Find(m_remoteAddress).CountryCode;

        public string GetAreaCode() => UcClientStandIn.Find(m_remoteAddress).AreaCode;

        public int GetInternalNumberLength() => UcClientStandIn.Find(m_remoteAddress).InternalNumberLength;

        /// <summary>source is the add-in's UccAPI.UccPhoneNumberSource (object here: the stand-in cannot reference the add-in).</summary>
        public void PlaceCallEx(string number, object source) => UcClientStandIn.Find(m_remoteAddress).PlaceCall(number, true, null);

        public void HangupCall(string callId) => UcClientStandIn.Find(m_remoteAddress).HangupCall(callId);
    }

    public class CallListApiClient
    {
        private readonly EndpointAddress m_remoteAddress;

        public CallListApiClient(Binding binding, EndpointAddress remoteAddress)
        {
            m_remoteAddress = remoteAddress;
        }

        /// <summary>The answer comes back as a RedialListUpdated event through OnUccEvent.</summary>
        public Task RequestCallProtocolAsync(int maxCount, bool showGroupCalls, bool answerByEvent, string requestId, bool isManualRequest)
        {
            UcClientStandIn.Find(m_remoteAddress).RequestCallProtocol(maxCount, showGroupCalls);
            return Task.CompletedTask;
        }
    }

    public class SearchApiClient
    {
        private readonly EndpointAddress m_remoteAddress;

        public SearchApiClient(Binding binding, EndpointAddress remoteAddress)
        {
            m_remoteAddress = remoteAddress;
        }

        /// <summary>
        /// The search runs before Task.FromResult wraps its result, so an EndpointNotFoundException
        /// escapes at the call rather than inside the returned task.
        /// </summary>
        public Task<UccFunctionKeySearchResult> SearchFunctionKeysAsync(string searchString, bool exactMatch) =>
            Task.FromResult(UcClientStandIn.Find(m_remoteAddress).SearchFunctionKeys(searchString, exactMatch));
    }
}
