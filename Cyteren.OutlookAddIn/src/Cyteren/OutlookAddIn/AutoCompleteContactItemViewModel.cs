/*
 * Represents one autocomplete suggestion: a person's name paired with one phone number, with
 * change notifications raised through ViewModelBase so bound views refresh. DisplayName falls back
 * to FullName, and NumberWithNumberName appends a translated number label to the number. Equality
 * and hashing use only the stored full name and number, while CompareTo orders by DisplayName and
 * then by number, so suggestions can be both sorted and deduplicated.
 */
#region

using System;

#endregion

namespace Cyteren.OutlookAddIn
{
    public class AutoCompleteContactItemViewModel : ViewModelBase, IComparable
    {
        private string _fullName;
        private string _number;
        private string _displayName;
        private string _numberName;

        public string DisplayName
        {
            // Returns the explicit display name when one was set, otherwise FullName, so while
            // _displayName is null the display name follows every FullName change.
            get => _displayName ?? FullName;

            set
            {
                _displayName = value;
                NotifyPropertyChanged(() => DisplayName);
                NotifyPropertyChanged(() => FullName);
            }
        }

        public string FullName
        {
            get => _fullName;

            set
            {
                _fullName = value;
                NotifyPropertyChanged(() => FullName);
                // DisplayName is announced too because it falls back to FullName while no display
                // name is set.
                NotifyPropertyChanged(() => DisplayName);
            }
        }

        public string Number
        {
            get => _number;

            set
            {
                _number = value;
                NotifyPropertyChanged(() => Number);
                NotifyPropertyChanged(() => NumberWithNumberName);
            }
        }

        public string NumberWithNumberName
        {
            get
            {
                // A null or empty NumberName skips translation; for example Number "123" with a
                // label that translates to "Mobile" yields "123 (Mobile)", and an empty
                // translation yields "123" alone.
                var translatedNumberName =
                    !string.IsNullOrEmpty(NumberName) ? ContactController.TranslatePhoneNumberField(NumberName) : string.Empty;
                return string.IsNullOrEmpty(translatedNumberName) ? _number : _number + " (" + translatedNumberName + ")";
            }
        }

        public string NumberName
        {
            get => _numberName;

            set
            {
                _numberName = value;
                NotifyPropertyChanged(() => NumberName);
                NotifyPropertyChanged(() => NumberWithNumberName);
            }
        }

        public override string ToString()
        {
            var translatedNumberName = !string.IsNullOrEmpty(NumberName) ? ContactController.TranslatePhoneNumberField(NumberName) : string.Empty;
            return $"{FullName ?? "null"} ({Number ?? "null"}, {translatedNumberName ?? "null"})";
        }

        /// <summary>
        /// Uses the backing fields rather than DisplayName, so two items with different display
        /// names but the same full name and number are equal.
        /// </summary>
        protected bool Equals(AutoCompleteContactItemViewModel other) => string.Equals(_fullName, other._fullName) && string.Equals(_number, other._number);

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((AutoCompleteContactItemViewModel)obj);
        }

        /// <summary>
        /// Combines the same two fields that Equals compares, with a null field contributing 0, so
        /// equal items always hash alike.
        /// </summary>
        public override int GetHashCode() => ((_fullName != null ? _fullName.GetHashCode() : 0) * 397) ^ (_number != null ? _number.GetHashCode() : 0);

        #region IComparable

        public int CompareTo(object obj)
        {
            // Any object that is not an AutoCompleteContactItemViewModel, including null, compares
            // as equal to this item.
            if (!(obj is AutoCompleteContactItemViewModel other))
            {
                return 0;
            }

            var cmp = string.Compare(DisplayName, other.DisplayName);
            if (cmp != 0)
            {
                return cmp;
            }

            // When display names tie, shorter numbers sort first: "99" comes before "100" here,
            // although a plain string comparison would put "100" first.
            cmp = (Number?.Length ?? 0) - (other.Number?.Length ?? 0);
            if (cmp != 0)
            {
                return cmp;
            }

            // Only numbers of equal length reach this culture-sensitive string comparison.
            cmp = string.Compare(Number, other.Number);
            return cmp;
        }

        #endregion
    }
}
