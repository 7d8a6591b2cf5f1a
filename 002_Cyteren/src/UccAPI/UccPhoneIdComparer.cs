using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Xml.Serialization;

namespace UccAPI
{
    internal class UccPhoneIdComparer : IComparer<string>
    {
        private string m_primaryPhoneId;

        internal UccPhoneIdComparer(string primarPhoneId)
        {
            m_primaryPhoneId = primarPhoneId;
        }
        /// <summary>
        /// Orders the primary phone id first, then softphones, then the rest, comparing by
        /// string.Compare within each group.
        /// </summary>
        public int Compare(string x, string y)
        {
            if(x == m_primaryPhoneId)
            {
                return y == m_primaryPhoneId ? 0 : -1;
            }
            if(y == m_primaryPhoneId)
            {
                return 1;
            }

            var isXSoftphone = UccUtils.IsPhoneIdOfWindowsSoftphone(x);
            var isYSoftPhone = UccUtils.IsPhoneIdOfWindowsSoftphone(y);

            if (isXSoftphone && isYSoftPhone)
            {
                return string.Compare(x, y);
            }
            else if(isXSoftphone)
            {
                return -1;
            }
            else if (isYSoftPhone)
            {
                return 1;
            }
            return String.Compare(x, y);
        }
    }
}
