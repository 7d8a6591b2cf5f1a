using System.Runtime.InteropServices;

namespace UcClient
{
    /// <summary>
    /// Union of a 32-bit number and its low and high 16-bit halves.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct HighLowUnion
    {
        /// <summary>
        /// Low and High overlap Number. On little-endian x86, 0x00020001 gives Low = 1 and High =
        /// 2.
        /// </summary>
        [FieldOffset(0)] public uint Number;
        [FieldOffset(0)] public ushort Low;
        [FieldOffset(2)] public ushort High;
    }
}
