// Stand-in for the UC client's client library (UccWrapper): the data types and events of its service contracts.
using System;

namespace UccWrapper.UccWcfService
{
    /// <summary>
    /// Each event subclass sets its own UccEventType in its parameterless constructor, so EventType
    /// matches the subclass unless it is reassigned through its public setter.
    /// </summary>
    public enum UccCallState { Unknown, Dialing, Ringing, Connected, OnHold, Disconnected }

    public enum UccCdrCallResult { Connected, NotConnected, Busy, Rejected }

    public enum UccServerConnectionState { Disconnected, Connecting, Connected }

    public enum UccOfficeCalendarState { Free, Busy, Away }

    public enum UccEventType
    {
        ConnectionStateChanged,
        NewCall,
        CallRemoved,
        CallStateChanged,
        CdrListUpdated,
        RedialListUpdated,
        ClientSettingsChanged,
        LineConfigChanged
    }

    public class UccCall
    {
        public string UciCallId { get; set; }
        public UccCallState CallState { get; set; }
        public bool IsCaller { get; set; }
        public bool IsInternalCall { get; set; }
        public string PeerNumberOutlook { get; set; }
        public string PeerName { get; set; }
    }

    public class UccCallListEntry
    {
        public string Id { get; set; }
        public string PhoneNumber { get; set; }
        public string Name { get; set; }
        public DateTime Timestamp { get; set; }
        public TimeSpan Duration { get; set; }
        public string GroupName { get; set; }
        public bool Inbound { get; set; }
        public UccCdrCallResult CallResult { get; set; }
    }

    /// <summary>One contact with one of its numbers; NumberType is the Outlook field name, e.g. "BusinessTelephoneNumber".</summary>
    public class UccResolvedContact
    {
        public string Name { get; set; }
        public string CompanyName { get; set; }
        public string Number { get; set; }
        public string NumberType { get; set; }
        public string MapiEntryId { get; set; }
        public string MapiStoreId { get; set; }
        public string AddressbookEntryId { get; set; }
        public string PicturePath { get; set; }
    }

    public class UccFunctionKey
    {
        public string Name { get; set; }
        public string Number { get; set; }
    }

    public class UccFunctionKeySearchResult
    {
        public UccFunctionKey[] FunctionKeys { get; set; }
    }

    public class UccLineConfigNumberRange
    {
        public string From { get; set; }
        public string To { get; set; }
    }

    public abstract class UccEventBase
    {
        protected UccEventBase(UccEventType eventType)
        {
            EventType = eventType;
        }

        public UccEventType EventType { get; set; }
    }

    public class UccServerConnectionStateEvent : UccEventBase
    {
        public UccServerConnectionStateEvent() : base(UccEventType.ConnectionStateChanged) { }
        public UccServerConnectionState ConnectionState { get; set; }
    }

    public class UccNewCallEvent : UccEventBase
    {
        public UccNewCallEvent() : base(UccEventType.NewCall) { }
        public UccCall CallEventParams { get; set; }
    }

    public class UccCallRemovedEvent : UccEventBase
    {
        public UccCallRemovedEvent() : base(UccEventType.CallRemoved) { }
        public string CallId { get; set; }
    }

    public class UccCallStateChangedEvent : UccEventBase
    {
        public UccCallStateChangedEvent() : base(UccEventType.CallStateChanged) { }
        public UccCall CallEventParams { get; set; }
    }

    public class UccCdrListChangedEvent : UccEventBase
    {
        public UccCdrListChangedEvent() : base(UccEventType.CdrListUpdated) { }
        public UccCallListEntry NewEntry { get; set; }
        public string[] DeletedEntryIds { get; set; }
    }

    public class UccRedialListChangedEvent : UccEventBase
    {
        public UccRedialListChangedEvent() : base(UccEventType.RedialListUpdated) { }
        public UccCallListEntry[] CallListEntries { get; set; }
        public bool MoreDataAvailable { get; set; }
    }

    public class UccClientSettingsChangedEvent : UccEventBase
    {
        public UccClientSettingsChangedEvent() : base(UccEventType.ClientSettingsChanged) { }
    }

    public class UccLineConfigChangedEvent : UccEventBase
    {
        public UccLineConfigChangedEvent() : base(UccEventType.LineConfigChanged) { }
        public string CountryCode { get; set; }
        public string AreaCode { get; set; }
        public int InternalNumberLength { get; set; }
        public UccLineConfigNumberRange[] NumberRanges { get; set; }
    }
}
