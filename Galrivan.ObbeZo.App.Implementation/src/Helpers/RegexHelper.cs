/*
 * Finds the first phone-number-like text in a MAUI FormattedString by running a source-generated
 * regex over its string form.
 */
using System.Text.RegularExpressions;
using Microsoft.Maui.Controls;

namespace Galrivan.ObbeZo.App.Implementation.Helpers
{
    public static partial class RegexHelper
    {
        [GeneratedRegex(@"(?:(?:\+|0)\d{1,3} ?)?\d{3,4}-?\d{3,4}-?\d{0,2}")]
        private static partial Regex PhoneNumberRegex();

        public static Match FindPhoneNumberInFormattedString(FormattedString formattedString)
        {
            // Match returns only the first hit; check Success, since no match yields an
            // unsuccessful Match.
            return PhoneNumberRegex().Match(formattedString.ToString());
        }
    }
}
