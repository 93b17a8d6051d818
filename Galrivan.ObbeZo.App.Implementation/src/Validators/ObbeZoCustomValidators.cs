/*
 * Builds text-input validators for forms, pairing compiled regular expressions or library
 * validators with default error texts from AppResources. Each public factory creates a fresh
 * validator, so callers never share validator state. When the errorMessage argument is null or
 * empty, the factory sets the validator's MessageFormat to a resource string. The regex methods
 * are source-generated partial methods, so each pattern is compiled at build time rather than
 * parsed at run time.
 */
using System.Text.RegularExpressions;
using CommunityToolkit.Maui.Validators;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.Validators;

public static partial class ObbeZoCustomValidators
{
    // we use source generators for compiled regexes to improve performance
    [GeneratedRegex(@"^[\x00-\x7F]*$")]
    private static partial Regex AsciiRegex();

    // Basic phone number validation of the whole text, allows for (+)nn extensions and (0)nn-nnn-nnnn formats
    [GeneratedRegex(@"^(?:(?:\+|0)\d{1,3}[ -]?)?\d{3,4}-?\d{3,4}-?\d{0,2}$")]
    private static partial Regex PhoneRegex();

    // Dutch postal code validation (1234 AB)
    [GeneratedRegex(@"^[1-9][0-9]{3} ?(?!sa|sd|ss|SA|SD|SS)[a-zA-Z]{2}$")]
    private static partial Regex PostalCodeRegex();

    // Allowed characters for first and last names
    [GeneratedRegex(@"^[A-Za-zÀ-ÖØ-öø-įĴ-őŔ-žǍ-ǰǴ-ǵǸ-țȞ-ȟȤ-ȳɃɆ-ɏḀ-ẞƀ-ƓƗ-ƚƝ-ơƤ-ƥƫ-ưƲ-ƶẠ-ỿ .,-]*$")]
    private static partial Regex FirstLastNameRegex();

    // Initials only, each letter followed by a dot
    [GeneratedRegex(@"^([a-zA-Z\u00C0-\u024F\u1E00-\u1EFF]\.)+$")]
    private static partial Regex SingleSurnameRegex();

    /// <summary>
    /// Requires exactly 14 ASCII letters or digits: "AB12CD34EF56GH" matches, while 13 or 15
    /// characters fail.
    /// </summary>
    [GeneratedRegex("^[A-Za-z\\d]{14}$")]
    private static partial Regex Alphanumeric14Regex();

    /// <summary>
    /// Seven uppercase characters from a set without B, I, O, 0, 1 and 8; lowercase fails. The
    /// lookahead is tried before every character, but ^ only holds at the start, so only a leading
    /// "35" is rejected: "35ACDEF" fails while "A35CDEF" matches.
    /// </summary>
    [GeneratedRegex(@"^((?!^35)[AC-HJ-NP-Z2-79]){7}$")]
    private static partial Regex MinimalTagRegex();

    /// <summary>
    /// Same character set as the seven-character tag, but exactly four characters and with no
    /// leading-"35" check.
    /// </summary>
    [GeneratedRegex(@"^[AC-HJ-NP-Z2-79]{4}$")]
    private static partial Regex CardTagRegex();

    public static EmailValidator CreateEmailValidator(string errorMessage = null)
    {
        var validator = new EmailValidator();
        // The default message is applied only when errorMessage is null or empty; every factory
        // below repeats this check.
        if (string.IsNullOrEmpty(errorMessage))
        {
            validator.MessageFormat = AppResources.IncorrectEmail;
        }

        return validator;
    }

    /// <summary>
    /// The pattern uses *, so an empty string matches and passes this validator.
    /// </summary>
    public static BaseValidator<string> CreateAsciiValidator(string errorMessage = null)
    {
        var validator = new RegexValidator(AsciiRegex());
        if (string.IsNullOrEmpty(errorMessage))
        {
            validator.MessageFormat = AppResources.IncorrectValue;
        }

        return validator;
    }

    /// <summary>
    /// Example: "06-1234-5678" matches the optional "06-" prefix, then 1234, hyphen, 5678. "+31
    /// 612345678" also matches: the prefix is "+31 " and the nine digits split as 4+4+1.
    /// </summary>
    public static BaseValidator<string> CreatePhoneValidator(string errorMessage = null)
    {
        var validator = new RegexValidator(PhoneRegex());
        if (string.IsNullOrEmpty(errorMessage))
        {
            validator.MessageFormat = AppResources.IncorrectPhoneNumber;
        }

        return validator;
    }

    public static BaseValidator<string> CreateBirthValidator(string errorMessage = null)
    {
        var validator = new DateValidator();
        if (string.IsNullOrEmpty(errorMessage))
        {
            validator.MessageFormat = AppResources.Wizard_CardDetails_AccountData_InvalidBirthDate;
        }

        return validator;
    }

    /// <summary>
    /// Example: "1234 AB" and "1234AB" match, "0123 AB" fails on the leading zero, and "1234 SS"
    /// fails on the lookahead.
    /// </summary>
    public static BaseValidator<string> CreatePostalCodeValidator(string errorMessage = null)
    {
        var validator = new RegexValidator(PostalCodeRegex());
        if (string.IsNullOrEmpty(errorMessage))
        {
            validator.MessageFormat = AppResources.IncorrectPostalCode;
        }

        return validator;
    }

    /// <summary>
    /// Letters, spaces, periods, commas and hyphens are allowed; the * means an empty name also
    /// passes, so pair it with the not-empty validator when a value is required.
    /// </summary>
    public static BaseValidator<string> CreateFirstLastNameValidator(string errorMessage = null)
    {
        var validator = new RegexValidator(FirstLastNameRegex());
        if (string.IsNullOrEmpty(errorMessage))
        {
            validator.MessageFormat = AppResources.IncorrectFirstNameLastName;
        }

        return validator;
    }

    /// <summary>
    /// Needs at least one letter-plus-dot pair: "J.K." matches, while "JK", "J.K" and the empty
    /// string fail.
    /// </summary>
    public static BaseValidator<string> CreateSingleSurnameValidator(string errorMessage = null)
    {
        var validator = new RegexValidator(SingleSurnameRegex());
        if (string.IsNullOrEmpty(errorMessage))
        {
            validator.MessageFormat = AppResources.IncorrectSingleSurname;
        }

        return validator;
    }

    public static BaseValidator<string> CreateNotNullOrEmptyValidator(string errorMessage = null)
    {
        var validator = new NotEmptyValidator();
        if (string.IsNullOrEmpty(errorMessage))
        {
            validator.MessageFormat = AppResources.EmptyValue;
        }

        return validator;
    }

    public static BaseValidator<string> CreateMinimalTagFormatValidator(string errorMessage = null)
    {
        var validator = new RegexValidator(MinimalTagRegex());
        if (string.IsNullOrEmpty(errorMessage))
        {
            validator.MessageFormat = AppResources.IncorrectMinimalTagFormat;
        }

        return validator;
    }

    public static BaseValidator<string> CreateCardTagFormatValidator(string errorMessage = null)
    {
        var validator = new RegexValidator(CardTagRegex());
        if (string.IsNullOrEmpty(errorMessage))
        {
            validator.MessageFormat = AppResources.IncorrectCardTagFormat;
        }

        return validator;
    }

    /// <summary>
    /// Uses the 14-character pattern, so surrounding spaces or hyphens make the value fail.
    /// </summary>
    public static BaseValidator<string> Create14AlphanumericValidator(string errorMessage = null)
    {
        var validator = new RegexValidator(Alphanumeric14Regex());
        if (string.IsNullOrEmpty(errorMessage))
        {
            validator.MessageFormat = AppResources.IncorrectAlphanumeric14Format;
        }

        return validator;
    }
}
