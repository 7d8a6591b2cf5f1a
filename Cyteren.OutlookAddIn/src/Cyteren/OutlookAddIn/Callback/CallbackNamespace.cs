namespace Cyteren.OutlookAddIn.Callback
{
    /// <summary>
    /// Holds the namespace of the UC client's callbacks that MainControl imports; the callbacks
    /// themselves are implemented by CallController.
    /// </summary>
    internal static class CallbackNamespace
    {
    }
}
