/*
 * Holds one phone number and its type label, serialized as the attributes Number and NumberType;
 * the empty constructor is the one XmlSerializer needs.
 */
using System.ServiceModel;
using System.Xml.Serialization;

namespace Cyteren.OutlookAddIn
{
    public class ContactPhoneNumber
    {
        public ContactPhoneNumber()
        { }

        public ContactPhoneNumber(string numberType, string numberValue)
        {
            NumberType = numberType;
            NumberValue = numberValue;
        }

        [XmlAttribute("Number")]
        public string NumberValue { get; set; }

        [XmlAttribute("NumberType")]
        public string NumberType { get; set; }
    }
}
