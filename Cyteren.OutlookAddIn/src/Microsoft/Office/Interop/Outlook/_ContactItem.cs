/*
 * Declares the managed view of Outlook's contact item COM interface, so code can read and write
 * contact fields through a runtime callable wrapper. Each property has one dispatch id, and its
 * getter and setter both carry it, while every accessor is a stub the runtime supplies, with no
 * managed body. Strings cross the boundary as BSTRs, the two collection properties come back as
 * interface pointers wrapped in runtime callable wrappers, and Display takes its argument as a
 * VARIANT. The interface is a ComImport with no InterfaceType attribute, so it is treated as dual:
 * early-bound calls go through vtable slots in declaration order, which makes member order part of
 * the binary contract.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Outlook
{
/// <summary>
///   <para>Represents Outlook interface to a 'ContactItem' object.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("00063021-0000-0000-C000-000000000046")]
public interface _ContactItem {
    /// <summary>
    ///   <para>Returns an Attachments collection that represents all the attachments for the specified Outlook item.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(63509)]
    Attachments Attachments {
    // The returned interface pointer is wrapped in a runtime callable wrapper, which holds a COM
    // reference until it is finalized or released with Marshal.ReleaseComObject. No setter is
    // declared, so the Attachments property itself can only be read.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(63509)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
    get;
    }

    /// <summary>
    ///   <para>Returns a string representing the entry identifier, defined by the messaging application programming interface (MAPI), for the current Outlook item.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(61470)]
    string EntryID {
    // The object returns a BSTR, which the marshaler copies into a managed string and then frees,
    // so the caller owns no unmanaged memory afterwards. With only a getter declared, assigning
    // EntryID does not compile.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(61470)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    }

    /// <summary>
    /// Modal is marshaled as a VARIANT. Because it is marked Optional, a C# caller may leave it
    /// out, and the compiler then passes Type.Missing, which reaches COM as a VARIANT meaning the
    /// argument was not supplied. A bool passed here is boxed into the VARIANT as a VARIANT_BOOL,
    /// so true travels as -1 and false as 0.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(61606)]
    void Display([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Modal);

    /// <summary>
    ///   <para>Returns or sets the telephone number of the contact's assistant.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(14894)]
    string AssistantTelephoneNumber {
    // Getter and setter of one property share a dispatch id, 14894 here, because IDispatch tells a
    // read from a write by the invoke flag and not by the id.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14894)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // On a write the marshaler allocates a BSTR copy of the managed string, passes it in and frees
    // it once the call returns. The In attribute keeps anything the COM side does to that buffer
    // from being copied back. A null string is passed as a null BSTR pointer.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14894)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets a string value that represents the second business telephone number for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(14875)]
    string Business2TelephoneNumber {
    // Calls made through this interface type use the vtable, since the interface is dual by
    // default; the dispatch id matters only to late-bound callers that go through IDispatch.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14875)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // A BSTR stores its length as a byte count in front of the characters. Writing "abc" produces
    // a prefix of 6, then three UTF-16 units and a terminating null, so the length comes from the
    // prefix and not from a scan for null.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14875)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets a string value that represents the primary fax number for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(14884)]
    string BusinessFaxNumber {
    // The InternalCall flag marks the accessor as provided by the runtime, so there is no managed
    // body to step into. Because PreserveSig is not set, a failing HRESULT from the COM object is
    // turned into a thrown exception and is not returned as a value.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14884)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // A failed write surfaces as an exception, a COMException or a mapped type such as
    // ArgumentException, so callers assigning several fields may need to catch around each
    // assignment.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14884)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets a string value that represents the business telephone number for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(14856)]
    string BusinessTelephoneNumber {
    // Every read is a separate call across the COM boundary that allocates a new managed string,
    // so reading the same field repeatedly in a loop repeats that cost; holding the value in a
    // local avoids it.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14856)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // Each assignment is its own call. If one of several assignments fails, the earlier calls have
    // already completed on the object.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14856)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets a string that represents the callback telephone number for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(14850)]
    string CallbackTelephoneNumber {
    // A null BSTR coming back from the object is converted to a null managed string and not to an
    // empty one, so callers that compare or trim the result must allow for null.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14850)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // An empty managed string and null are marshaled differently: "" becomes a real zero-length
    // BSTR with prefix 0, while null becomes a null pointer.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14850)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets a string value that represents the car telephone number for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(14878)]
    string CarTelephoneNumber {
    // BSTR is already the default for strings in COM interface members, so this return attribute
    // states that default explicitly. Changing it to another string type would change the binary
    // calling contract.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14878)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // The param: target applies the attributes to value, the hidden parameter of the setter,
    // because a property setter has no parameter of its own to decorate.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14878)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets a string value that represents the company's main telephone number for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(14935)]
    string CompanyMainTelephoneNumber {
    // The return: target applies the marshaling attribute to the getter's result; putting it on
    // the property itself would not affect how the result is marshaled.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14935)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // A string passed by value is already marshaled in one direction only, so the In attribute
    // here repeats that default.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14935)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets a string value that represents the company name for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(14870)]
    string CompanyName {
    // In C#, reading CompanyName compiles to a call to the getter, so it pays the same COM-call
    // and string-allocation cost as an explicit method call.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14870)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // Setting the same value twice still makes two calls; the interface gives no way to learn
    // whether the stored value actually changed.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14870)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets the name displayed in the Address Book as the File As name for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(32773)]
    string FileAs {
    // Dispatch ids need not be contiguous or follow declaration order; 32773 sits among ids in a
    // different range, and each is matched by its number alone.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(32773)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // The setter repeats the dispatch id 32773 from the property, keeping the accessor's id in
    // step with the property's.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(32773)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets a string that represents the first name for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(14854)]
    string FirstName {
    // When a cast to this interface on a COM object fails, the runtime throws InvalidCastException
    // after its QueryInterface call fails, before any accessor such as this one runs.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14854)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // The new value is handed to the COM object as is; this declaration itself enforces no length
    // or format on it.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14854)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets a string value representing the full name for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(12289)]
    string FullName {
    // The getter returns whatever text the COM object currently holds for this field, converted
    // from BSTR; no caching happens on the managed side.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(12289)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // Dispatch id 12289 is repeated on the setter so that both accessors are tied to the same
    // dispatch member.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(12289)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets a string value that represents the 2nd home telephone number for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(14895)]
    string Home2TelephoneNumber {
    // Like the other string getters, this returns a freshly allocated managed string on each read,
    // so comparing two reads with == compares contents and not identity.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14895)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // A string containing characters outside the Basic Multilingual Plane crosses as surrogate
    // pairs, two UTF-16 units each, and counts as 4 bytes in the BSTR length prefix.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14895)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets a string value that represents the primary home fax number for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(14885)]
    string HomeFaxNumber {
    // The get and set for this property are declared in the same order as the other properties, so
    // inserting a new member anywhere shifts the vtable slots of every member declared after it.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14885)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // The write returns void on the managed side; the HRESULT is checked by the runtime and
    // becomes an exception only on failure.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14885)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets a string value that represents the home telephone number for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(14857)]
    string HomeTelephoneNumber {
    // Reads through an RCW that has already been released with Marshal.ReleaseComObject throw
    // InvalidComObjectException instead of reaching the COM object.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14857)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // Writing through a released wrapper fails the same way as reading, before any value is
    // marshaled.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14857)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets a string value that represents the last name for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(14865)]
    string LastName {
    // The getter takes no arguments and returns a BSTR; on success, the only data exchanged is the
    // returned string.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14865)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // A value with embedded null characters is passed in full, since the BSTR prefix carries the
    // length and the marshaler copies every character.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14865)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets a string value that represents the mobile telephone number for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(14876)]
    string MobileTelephoneNumber {
    // Dispatch id 14876 identifies this member to late-bound callers; early-bound code using the
    // interface type reaches it through its vtable position.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14876)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // The managed string is copied, not pinned, during marshaling, so the caller's string stays
    // unchanged whatever the COM side does with its BSTR copy.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14876)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets a string value that represents the other fax number for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(14883)]
    string OtherFaxNumber {
    // The returned BSTR is freed by the marshaler right after copying, so no cleanup call is
    // needed after reading.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14883)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // Assigning to this property through an interface reference typed as object does not compile;
    // the reference must be typed as _ContactItem or used through dynamic.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14883)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets a string value that represents the other telephone number for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(14879)]
    string OtherTelephoneNumber {
    // When a COM call fails, the thrown exception's HResult property holds the failing HRESULT the
    // object returned.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14879)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // Each setter has one value parameter and returns nothing on the managed side; on the COM side
    // the signature is the usual HRESULT-returning put method taking a BSTR.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14879)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets a string value that represents the pager number for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(14881)]
    string PagerNumber {
    // Reading here yields the field's current text; the interface itself neither validates nor
    // normalizes the result.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14881)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // Marshaling cost grows with string length: each write allocates a BSTR of 4 bytes of prefix
    // plus 2 bytes per UTF-16 unit plus a 2-byte terminator.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14881)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets a string value that represents the primary telephone number for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(14874)]
    string PrimaryTelephoneNumber {
    // The id 14874 is shared by the getter and the setter below, and differs from every other
    // property's id in this interface.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14874)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // As with every setter here, the value goes to the COM object exactly as given; any rules
    // about the number's format are applied, if at all, on the COM side.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14874)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets a string value that represents the radio telephone number for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(14877)]
    string RadioTelephoneNumber {
    // A getter that returns an empty string and one that returns null reach managed code as
    // different values, so callers comparing against "" alone may miss the null case.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14877)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // Attribute order on the accessor does not matter; the runtime reads InAttribute and MarshalAs
    // as separate pieces of metadata.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14877)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns or sets a string value that represents the TTY/TDD telephone number for the contact.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(14923)]
    string TTYTDDTelephoneNumber {
    // Like the other string getters, the result is marshaled from BSTR; code reading many fields
    // should expect one COM call for each field read.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14923)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    get;
    // The setter's dispatch id, 14923, must equal the property's id so that late-bound writes and
    // reads go to the same member.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(14923)]
    [param:global::System.Runtime.InteropServices.InAttribute()]
    [param:global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
    set;
    }

    /// <summary>
    ///   <para>Returns an ItemProperties collection that represents the properties of the Outlook item.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(64009)]
    ItemProperties ItemProperties {
    // Each read returns an interface pointer wrapped by the runtime, which keeps one wrapper per
    // COM object identity, so repeated reads of the same underlying object reuse that wrapper.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(64009)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
    get;
    }

    /// <summary>
    ///   <para>Returns whether a Contact item has a picture attached to it.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(64191)]
    bool HasPicture {
    // Without a MarshalAs attribute, the bool crosses as a VARIANT_BOOL: -1 becomes true and 0
    // becomes false. There is no setter, so the value can only be read.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(64191)]
    get;
    }
}
}
