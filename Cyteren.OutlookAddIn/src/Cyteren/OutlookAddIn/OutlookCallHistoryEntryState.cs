namespace Cyteren.OutlookAddIn
{
    /// <summary>
    /// MoreDataAvailable is a paging marker rather than a call outcome.
    /// </summary>
    public enum OutlookCallHistoryEntryState
    {
        InboundOk,
        InboundMissed,
        OutboundOk,
        OutboundMissed,
        MoreDataAvailable
    }
}
