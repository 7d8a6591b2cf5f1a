using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
/// <summary>
///   <para>Represents the Outlook 'NameSpace' object; its members are those of _NameSpace.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("00063002-0000-0000-C000-000000000046")]
public interface NameSpace : _NameSpace {
}
}
