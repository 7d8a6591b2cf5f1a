using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
/// <summary>
///   <para>Represents an Outlook contact item; its members are those of _ContactItem.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("00063021-0000-0000-C000-000000000046")]
public interface ContactItem : _ContactItem {
}
}
