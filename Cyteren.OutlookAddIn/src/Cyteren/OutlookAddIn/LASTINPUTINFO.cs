using System.Windows.Forms;

namespace Cyteren.OutlookAddIn

{
    /// <summary>
    /// The field order and uint sizes make up the native memory layout.
    /// </summary>
    internal struct LASTINPUTINFO
    {
        /// <summary>
        /// cbSize must hold the size of the struct before it is passed to native code.
        /// </summary>
        public uint cbSize;

        public uint dwTime;
    }
}
