/*
 * Defines enumerations serialized by data contract, which classify a phone number's parsed form,
 * its output format and the source it came from.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    #region Enums

    /// <summary>
    /// The DataContract Name fixes the contract name used in serialized data, so renaming the C#
    /// type does not change that data.
    /// </summary>
    [DataContract(Name = "UccParsedNumberFormat")]
    public enum UccParsedNumberFormat
    {
        /// <summary>
        /// EnumMember without a Value serializes each member by its C# name, so renaming a member
        /// changes the serialized value while reordering members does not.
        /// </summary>
        [EnumMember]
        IsEmpty,
        [EnumMember]
        IsAsteriskCode,
        [EnumMember]
        IsFunctionKeyId,
        [EnumMember]
        IsCanonicalNumber,
        [EnumMember]
        IsDtmfCode,
        [EnumMember]
        IsInternalNumber,
        [EnumMember]
        IsInternationalNumber,
        [EnumMember]
        IsNationalNumber,
        [EnumMember]
        IsMsn,
        [EnumMember]
        IsServiceNumber,
        [EnumMember]
        IsInvalidNumber,
        [EnumMember]
        IsUnknown
    }

    [DataContract(Name = "UccPhoneNumberFormat")]
    public enum UccPhoneNumberFormat
    {
        [EnumMember]
        PhoneNumberCanonical,
        [EnumMember]
        PhoneNumberInternational,
        [EnumMember]
        PhoneNumberNational
    }

    /// <summary>
    /// Only members marked EnumMember can be serialized, so a new member added without the
    /// attribute would fail when a value of it is serialized.
    /// </summary>
    [DataContract(Name = "UccPhoneNumberSource")]
    public enum UccPhoneNumberSource
    {
        [EnumMember]
        IsUciCallerId,
        [EnumMember]
        IsUciCallList,
        [EnumMember]
        IsUserInput,
        [EnumMember]
        IsFromTapi,
        [EnumMember]
        IsFromOffice,
        [EnumMember]
        IsFromAddressbook,
        [EnumMember]
        IsFromCRM,
        [EnumMember]
        IsFromUnknownSource,
        [EnumMember]
        ExchangeCalendar
    }

    #endregion
}
