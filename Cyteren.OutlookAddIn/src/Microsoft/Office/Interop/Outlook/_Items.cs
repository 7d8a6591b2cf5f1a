/*
 * Declares the managed view of Outlook's item collection COM interface: a count, an indexer, a
 * recurrence flag, filtering through Restrict and ordering through Sort. Restrict returns a
 * separate collection and leaves this one unchanged, while Sort returns nothing and acts on the
 * object it is called on. Because the interface extends IEnumerable, code can run foreach over it
 * as well as loop by index up to Count.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System;
using System.Collections;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Outlook
{
/// <summary>
///   <para>Represents the Outlook interface to a 'Items' object.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("00063041-0000-0000-C000-000000000046")]
public interface _Items : System.Collections.IEnumerable {
    /// <summary>
    /// Outlook collections are 1-based, so valid indexes run from 1 to Count. An empty collection
    /// has a Count of 0 and no valid index at all.
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(80)]
    int Count {
    // A COM long maps directly to a 32-bit int, so no MarshalAs attribute is needed. Each read
    // makes a fresh call, so the value can change between reads if the collection changes.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(80)]
    get;
    }

    /// <summary>
    ///   <para>Returns an Outlook interface to an item in the collection.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(0)]
    object this[[global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Index] {
    // Index travels as a VARIANT, so callers may pass a number, or a string where the collection
    // supports lookup by name. The result comes back through IDispatch as object and must be cast
    // to a specific interface such as _ContactItem; if the item does not support that interface,
    // the cast throws InvalidCastException.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(0)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
    get;
    }

    /// <summary>
    ///   <para>Returns or sets whether the Items collection contains the occurrences of recurring Outlook items.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(206)]
    bool IncludeRecurrences {
    // The bool crosses as a VARIANT_BOOL, with -1 meaning true and 0 meaning false.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(206)]
    get;
    // The setter takes the same dispatch id, 206, as the getter. The In attribute marks the flag
    // as flowing only into the COM object.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(206)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    set;
    }

    /// <summary>
    ///   <para>Returns a new Items collection that contains a subset of items in a rowset based on an SQL-like query string.</para>
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(100)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
    Items Restrict([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Filter);

    /// <summary>
    /// Property is a BSTR naming the field to sort by. Descending is an optional VARIANT, so
    /// leaving it out passes Type.Missing and leaves the direction to the COM object's default. The
    /// method returns nothing, so any new order can only appear on this same collection object.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(97)]
    void Sort([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Property, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Descending);
}
}
