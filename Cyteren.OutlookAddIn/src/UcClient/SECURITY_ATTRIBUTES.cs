using System;

namespace UcClient
{
    /// <summary>
    /// The security attributes structure contains the security descriptor for an object and specifies whether the handle retrieved by specifying this structure is inheritable
    /// </summary>
    public struct SECURITY_ATTRIBUTES
    {
        /// <summary>
        /// nLength must be set to the struct size before native use, and bInheritHandle is a 32-bit
        /// BOOL.
        /// </summary>
        public int nLength;
        public IntPtr lpSecurityDescriptor;
        public int bInheritHandle;
    }
}
