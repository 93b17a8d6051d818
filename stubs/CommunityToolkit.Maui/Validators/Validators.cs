// Stand-in for CommunityToolkit.Maui's validators as ObbeZoCustomValidators builds them (not served here): each
// tells whether a text is valid, and carries the message to show when it is not.
using System.Net.Mail;
using System.Text.RegularExpressions;

namespace CommunityToolkit.Maui.Validators;

public abstract class BaseValidator<T>
{
    public string MessageFormat { get; set; }

    public abstract bool IsValid(T value);
}

public class RegexValidator : BaseValidator<string>
{
    private readonly Regex _regex;

    public RegexValidator(Regex regex)
    {
        _regex = regex;
    }

    public override bool IsValid(string value) => value is not null && _regex.IsMatch(value);
}

public class EmailValidator : BaseValidator<string>
{
    public override bool IsValid(string value) => MailAddress.TryCreate(value, out var address) && address.Address == value;
}

public class DateValidator : BaseValidator<string>
{
    public override bool IsValid(string value) => DateTime.TryParse(value, out _);
}

public class NotEmptyValidator : BaseValidator<string>
{
    public override bool IsValid(string value) => !string.IsNullOrWhiteSpace(value);
}
