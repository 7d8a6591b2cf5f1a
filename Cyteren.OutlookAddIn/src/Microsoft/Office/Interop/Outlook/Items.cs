using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
/// <summary>
///   <para>Represents the Outlook 'Items' object with the events raised when its items change.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("00063041-0000-0000-C000-000000000046")]
public interface Items : _Items {
    /// <summary>
    ///   <para>Occurs when one or more items are added to the collection.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(61441)]
    event ItemsEvents_ItemAddEventHandler ItemAdd;

    /// <summary>
    ///   <para>Occurs when an item in the collection is changed.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(61442)]
    event ItemsEvents_ItemChangeEventHandler ItemChange;

    /// <summary>
    ///   <para>Occurs when an item is deleted from the collection; the removed item is not passed.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(61443)]
    event ItemsEvents_ItemRemoveEventHandler ItemRemove;
}

public delegate void ItemsEvents_ItemAddEventHandler(object Item);

public delegate void ItemsEvents_ItemChangeEventHandler(object Item);

public delegate void ItemsEvents_ItemRemoveEventHandler();
}
