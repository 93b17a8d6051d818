using System.Numerics;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

/// <summary>
/// A Dutch IBAN typed without its "NL" prefix, e.g. "91ABNA0417164300".
/// </summary>
public class IbanEntryViewModel : BaseViewModel
{
    private const string IbanAccountNumberText = "IBAN";
    private const int DutchIbanLengthWithoutPrefix = 16;

    private string _iban;
    private string _errorMessage;

    public string Iban
    {
        get => _iban;
        set
        {
            SetProperty(ref _iban, value);
            OnPropertyChanged(nameof(AccessibilityLabel));
        }
    }

    public string IbanWithPrefix => AppResources.IbanEntry_Prefix + Iban?.Replace(" ", "", StringComparison.Ordinal).ToUpperInvariant();

    /// <summary>
    /// Null while there is nothing to report; the entry shows the message when set.
    /// </summary>
    public string ErrorMessage
    {
        get => _errorMessage;
        set => SetProperty(ref _errorMessage, value);
    }

    /// <summary>
    /// Replaces the field's label for a bank that names the account number its own way.
    /// </summary>
    public string CustomAccountNumberText { get; set; }

    public string AccountNumberText => CustomAccountNumberText ?? IbanAccountNumberText;

    /// <summary>
    /// Replaces the card-binding text an invalid IBAN shows, for a page that adds no card.
    /// </summary>
    public string CustomInvalidIbanText { get; set; }

    public string AccessibilityLabel => $"{AccountNumberText} {IbanWithPrefix}";

    /// <summary>
    /// Checks the length, the layout (check digits, bank code of four letters, account number)
    /// and the check digits (the mod 97 rule), and sets or clears the error message.
    /// </summary>
    public bool Validate()
    {
        var valid = IsValidIban(IbanWithPrefix);
        ErrorMessage = valid ? null : CustomInvalidIbanText ?? AppResources.Wizard_BindToken_BindTokenByIbanPage_UnsupportedIbanError;
        return valid;
    }

    private static bool IsValidIban(string iban)
    {
        if (iban.Length != AppResources.IbanEntry_Prefix.Length + DutchIbanLengthWithoutPrefix
            || !iban[2..4].All(char.IsAsciiDigit)
            || !iban[4..8].All(char.IsAsciiLetterUpper)
            || !iban[8..].All(char.IsAsciiDigit))
        {
            return false;
        }

        // The first four characters go to the end and each letter becomes its number (A = 10).
        var digits = string.Concat((iban[4..] + iban[..4]).Select(c => char.IsAsciiLetter(c) ? (c - 'A' + 10).ToString() : c.ToString()));
        return BigInteger.Parse(digits) % 97 == 1;
    }
}
