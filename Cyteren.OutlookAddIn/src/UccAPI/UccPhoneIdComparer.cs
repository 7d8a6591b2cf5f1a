/*
 * Sorts phone ids with the id given as primary first, then softphone ids, then all others;
 * string.Compare orders ids within each group.
 */
using System;
using System.Collections.Generic;

namespace UccAPI
{
    internal class UccPhoneIdComparer : IComparer<string>
    {
        private string m_primaryPhoneId;

        internal UccPhoneIdComparer(string primaryPhoneId)
        {
            m_primaryPhoneId = primaryPhoneId;
        }
        public int Compare(string x, string y)
        {
            if(x == m_primaryPhoneId)
            {
                // Returning 0 when both ids are the primary keeps the comparer consistent, so
                // Compare(p, p) is 0 rather than -1.
                return y == m_primaryPhoneId ? 0 : -1;
            }
            if(y == m_primaryPhoneId)
            {
                return 1;
            }

            var isXSoftphone = UccUtils.IsPhoneIdOfWindowsSoftphone(x);
            var isYSoftphone = UccUtils.IsPhoneIdOfWindowsSoftphone(y);

            if (isXSoftphone && isYSoftphone)
            {
                return string.Compare(x, y);
            }
            else if(isXSoftphone)
            {
                return -1;
            }
            else if (isYSoftphone)
            {
                return 1;
            }
            return string.Compare(x, y);
        }
    }
}
