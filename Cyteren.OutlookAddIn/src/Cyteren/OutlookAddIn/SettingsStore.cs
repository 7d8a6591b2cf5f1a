/*
 * Persists Settings as settings.xml in the per-user data folder through AppDataStore.
 */
namespace Cyteren.OutlookAddIn
{
    public class SettingsStore : AppDataStore<Settings>
    {
        protected override string FileName => "settings.xml";
    }
}
