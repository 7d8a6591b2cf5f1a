namespace Cyteren
{
    /// <summary>
    /// This struct only holds constants and is never meant to be created.
    /// </summary>
    internal struct Constants
    {
        /// <summary>
        /// This is a registry path relative to a hive, given as a verbatim string so the
        /// backslashes stay literal.
        /// </summary>
        public const string CYTEREN_APP_REGISTRY_KEYPATH = @"SOFTWARE\CYTEREN\WinApp";
    }
}
