using Microsoft.Win32;
using System.ServiceModel;
using System.Windows.Forms;

namespace Cyteren.OutlookAddIn
{
    /// <summary>
    /// The sync choices follow the order never, daily, weekly, monthly, with SyncNever as the
    /// default value 0.
    /// </summary>
    public enum ContactSyncInterval
    {
        SyncNever,
        SyncOncePerDay,
        SyncOncePerWeek,
        SyncOncePerMonth
    }
}
