using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
/// <summary>
///   <para>Represents a meeting, a one-time appointment, or an occurrence of a recurring appointment.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("00063033-0000-0000-C000-000000000046")]
public interface AppointmentItem {
    [global::System.Runtime.InteropServices.DispIdAttribute(33285)]
    OlBusyStatus BusyStatus { get; }

    /// <summary>
    ///   <para>Returns the start in local time.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(33293)]
    System.DateTime Start { get; }

    /// <summary>
    ///   <para>Returns the end in local time.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(33294)]
    System.DateTime End { get; }

    /// <summary>
    ///   <para>Returns the start in Coordinated Universal Time.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(64200)]
    System.DateTime StartUTC { get; }

    /// <summary>
    ///   <para>Returns the end in Coordinated Universal Time.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(64201)]
    System.DateTime EndUTC { get; }

    [global::System.Runtime.InteropServices.DispIdAttribute(33301)]
    bool AllDayEvent { get; }
}
}
