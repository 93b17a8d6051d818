/*
 * Holds the shared form state for entering or editing initials, name prefix, last name and birth
 * date. Each text setter normalizes the value before storing it. Derived page view models compute
 * the validity flags on submit. Once a field has been flagged invalid, its setter re-checks it on
 * every change, so the flag clears as the user corrects it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails
{
    public abstract partial class BaseAccountDataPageViewModel : BasePageViewModel
    {
        private string _errorMessage;
        private string _buttonText;
        private ICommand _buttonCommand;
        private string _initials;
        private string _prefix;
        private string _lastName;
        private DateTime _birthDate;
        private const int MIN_BIRTH_DATE_YEAR = 1900;
        private bool _datePickerTouched;
        private bool _invalidInitials;
        private bool _invalidPrefix;
        private bool _invalidLastName;
        private bool _invalidBirthDate;
        private bool _showBirthDateValidationMessage;

        protected BaseAccountDataPageViewModel(IAnalyticsService analyticsService)
            : base(analyticsService)
        {
            // Starts on today's date, which equals MaximumDate, so an untouched picker sits at its
            // upper bound.
            _birthDate = DateTime.Now.Date;
            DatePickerTouched = false;
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            set => SetProperty(ref _errorMessage, value);
        }

        public string ButtonText
        {
            get => _buttonText;
            set => SetProperty(ref _buttonText, value);
        }

        public ICommand ButtonCommand
        {
            get => _buttonCommand;
            set => SetProperty(ref _buttonCommand, value);
        }

        public string Initials
        {
            get => _initials;
            set
            {
                // The parser receives the length of the value stored before this update, or null
                // when none is stored yet.
                SetProperty(ref _initials, ParseInitials(value));
                // Raised unconditionally, so a bound view re-reads the parsed value even when
                // SetProperty saw no change, instead of keeping the raw text it sent.
                OnPropertyChanged(nameof(Initials));
                // Re-validates only after a failed check, so no error appears while a field is
                // first being typed.
                if (InvalidInitials)
                {
                    InvalidInitials = !IsValidInitials();
                }
            }
        }

        public string Prefix
        {
            get => _prefix;
            set
            {
                // Null stays null; otherwise the whole prefix is lower-cased with the current
                // culture, e.g. "Van Der" becomes "van der".
                var prefix = value?.ToLower(CultureInfo.CurrentCulture);
                SetProperty(ref _prefix, prefix);
            }
        }

        public string LastName
        {
            get => _lastName;
            set
            {
                // Only the first character is upper-cased and the rest is kept, e.g. "dijk"
                // becomes "Dijk"; null and empty pass through unchanged.
                var lastName = string.IsNullOrEmpty(value)
                    ? value
                    : char.ToUpper(value[0], CultureInfo.CurrentCulture) + value[1..];
                SetProperty(ref _lastName, lastName);
                if (InvalidLastName)
                {
                    InvalidLastName = !IsValidLastName();
                }
            }
        }

        public DateTime BirthDate
        {
            get => _birthDate;
            set => SetProperty(ref _birthDate, value);
        }

        public bool DatePickerTouched
        {
            get => _datePickerTouched;
            set => SetProperty(ref _datePickerTouched, value);
        }

        public bool InvalidInitials
        {
            get => _invalidInitials;
            set => SetProperty(ref _invalidInitials, value);
        }

        public bool InvalidPrefix
        {
            get => _invalidPrefix;
            set => SetProperty(ref _invalidPrefix, value);
        }

        public bool InvalidLastName
        {
            get => _invalidLastName;
            set => SetProperty(ref _invalidLastName, value);
        }

        public bool InvalidBirthDate
        {
            get => _invalidBirthDate;
            set
            {
                SetProperty(ref _invalidBirthDate, value);
                // Hides the birth date message as soon as the date becomes valid; nothing here
                // ever switches the message on.
                if (ShowBirthDateValidationMessage && !InvalidBirthDate)
                {
                    ShowBirthDateValidationMessage = false;
                }
            }
        }

        public bool ShowBirthDateValidationMessage
        {
            get => _showBirthDateValidationMessage;
            set => SetProperty(ref _showBirthDateValidationMessage, value);
        }

        /// <summary>
        /// The picker range runs from 1 January 1900 to today's local date, and both bounds are
        /// rebuilt on each read.
        /// </summary>
        public DateTime MinimumDate => new(MIN_BIRTH_DATE_YEAR, 1, 1);

        public DateTime MaximumDate => DateTime.Now.Date;

        protected bool IsValidInitials()
        {
            Regex regex = InitialsRegex();
            // Needs one or more letter-period pairs, e.g. "J." and "J.K." pass while "JK", "J.K"
            // and "J. K." fail.
            return !string.IsNullOrWhiteSpace(Initials) && regex.IsMatch(Initials);
        }

        /// <summary>
        /// A blank value fails, and so does any digit, e.g. "Dijk2"; every other character passes.
        /// </summary>
        protected bool IsValidLastName() => !string.IsNullOrWhiteSpace(LastName) && !LastName.Any(char.IsDigit);

        /// <summary>
        /// The prefix is optional: blank passes, and otherwise it fails only if it contains a
        /// digit.
        /// </summary>
        protected bool IsValidPrefix() => string.IsNullOrWhiteSpace(Prefix) || !Prefix.Any(char.IsDigit);

        private string ParseInitials(string value) => InitialsExtensions.ParseInitials(value, Initials?.Length);

        /// <summary>
        /// The letter ranges cover ASCII plus Latin-1 Supplement, Latin Extended-A/B and Latin
        /// Extended Additional, so accented initials such as "É." match.
        /// </summary>
        [GeneratedRegex(@"^([a-zA-Z\u00C0-\u024F\u1E00-\u1EFF]\.)+$")]
        private static partial Regex InitialsRegex();
    }
}
