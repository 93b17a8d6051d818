using System.Globalization;

namespace Galrivan.ObbeZo.App.Implementation.Extensions;

public static class StringExtensions
{
    public static string FirstCharToUpper(this string input) =>
        string.IsNullOrEmpty(input)
            ? input
            : char.ToUpper(input[0], CultureInfo.CurrentCulture) + input[1..];

    /// <summary>
    /// Makes a number the dialer takes: only digits, and a national number (leading 0) gets the
    /// country code instead, e.g. "088 - 123 45 67" with "+31" gives "+31881234567".
    /// </summary>
    public static string ToPhoneNumber(this string phoneNumber, string countryCode)
    {
        var digits = new string(phoneNumber.Where(char.IsDigit).ToArray());
        if (phoneNumber.TrimStart().StartsWith('+'))
        {
            return "+" + digits;
        }

        return digits.StartsWith('0') ? countryCode + digits[1..] : digits;
    }
}
