/*
 * View model for a money-amount entry field, holding the Amount, its optional minimum and maximum,
 * and the error text shown below it. Validate relies on IsValid, where an invalid-input mark set
 * by Invalidate takes precedence over the range checks. Both OnValidate and Invalidate report the
 * current amount to StateChanged afterwards. ValidateWhen decides, per validation moment, whether
 * a failure shows its message or stays silent. ShowInputInvalid combines HasErrorMessage and
 * HasFocus, so both setters raise its change.
 */
using System.Globalization;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

public class CurrencyEntryViewModel : BaseViewModel
{
    /// <summary>
    /// Starting value for MaxLength until a caller sets another.
    /// </summary>
    private const int DefaultMaxLength = 1000;
    /// <summary>
    /// Set by Invalidate and cleared only by ResetValidation; while it is set, every check fails
    /// with InvalidInputMessage whatever the amount.
    /// </summary>
    private bool _isInvalid;

    private bool _useSimpleErrorMessageStyle;

    /// <summary>
    /// Flags compared with the moment given to OnValidate; a moment missing from this value makes
    /// that validation silent.
    /// </summary>
    public ValidationMoments ValidateWhen { get; set; } = ValidationMoments.Always;

    private static string Separator
    {
        get { return CultureInfo.CurrentUICulture.NumberFormat.CurrencyDecimalSeparator; }
    }

    public decimal? MinValue { get; set; }
    public decimal? MaxValue { get; set; }

    public string TooSmallMessage { get; set; }
    public string TooLargeMessage { get; set; }
    public string InvalidInputMessage { get; set; }

    /// <summary>
    /// Null or empty input hides the message but leaves the previous ErrorMessage text in place.
    /// </summary>
    public void SetCustomErrorMessage(string value)
    {
        if (value?.Length > 0)
        {
            HasErrorMessage = true;
            ErrorMessage = value;
            return;
        }

        HasErrorMessage = false;
    }

    /// <summary>
    /// Without this setting the error message uses the same style as labels in a shell frame at the bottom of a piggy
    /// with the orange/yellow background. Setting this to true makes it behave like regular validation error messages.
    /// </summary>
    public bool UseSimpleErrorMessageStyle
    {
        get => _useSimpleErrorMessageStyle;
        set => SetProperty(ref _useSimpleErrorMessageStyle, value);
    }

    public IRelayCommand<Money> StateChanged { get; set; }

    private Money _amount;

    public Money Amount
    {
        get => _amount;
        set => SetProperty(ref _amount, value);
    }

    private int _maxLength = DefaultMaxLength;

    public int MaxLength
    {
        get => _maxLength;
        set => SetProperty(ref _maxLength, value);
    }

    /// <summary>
    /// The invalid look only appears once the field has lost focus, even if a message already
    /// exists.
    /// </summary>
    public bool ShowInputInvalid => HasErrorMessage && !HasFocus;

    private bool _hasErrorMessage;

    public bool HasErrorMessage
    {
        get => _hasErrorMessage;
        set
        {
            SetProperty(ref _hasErrorMessage, value);
            OnPropertyChanged(nameof(ShowInputInvalid));
        }
    }

    private string _errorMessage;

    public string ErrorMessage
    {
        get => _errorMessage;
        set
        {
            SetProperty(ref _errorMessage, value);
            // Announces a new, non-empty message only while the user is on the field.
            if (!string.IsNullOrEmpty(value) && HasFocus)
            {
                ObbeZoSemanticScreenReader.AnnounceWithDelay(value);
            }
        }
    }

    private string _accessibilityLabel = string.Empty;

    public string AccessibilityLabel
    {
        get => _accessibilityLabel;
        set => SetProperty(ref _accessibilityLabel, value);
    }

    private string _label;

    public string Label
    {
        get => _label;
        set => SetProperty(ref _label, value);
    }

    private bool _hasFocus;

    public bool HasFocus
    {
        get => _hasFocus;
        set
        {
            SetProperty(ref _hasFocus, value);
            OnPropertyChanged(nameof(ShowInputInvalid));
        }
    }

    public static string Placeholder
    {
        // Built from the current UI culture's currency separator, e.g. "0,00" where the separator
        // is a comma.
        get { return "0" + Separator + "00"; }
    }

    /// <summary>
    /// Setting ErrorMessage to "" announces nothing, because only non-empty values are spoken.
    /// </summary>
    public void ResetValidation()
    {
        _isInvalid = false;
        HasErrorMessage = false;
        ErrorMessage = "";
    }

    public void Invalidate()
    {
        _isInvalid = true;
        // Without the InvalidInput flag no message is shown now, but the mark still makes every
        // later validation fail.
        if (ValidateWhen.HasFlag(ValidationMoments.InvalidInput))
        {
            Validate(Amount);
        }
        StateChanged?.Execute(Amount);
    }

    public void OnValidate(Money value, ValidationMoments moment)
    {
        // Passing validation clears HasErrorMessage even when silent, while a silent failure
        // leaves the current message as it is.
        Validate(value, !ValidateWhen.HasFlag(moment));
        StateChanged?.Execute(value);
    }

    private bool IsValid(decimal value, out string errorMessage)
    {
        errorMessage = null;

        if (_isInvalid)
        {
            errorMessage = InvalidInputMessage;
            return false;
        }

        // Lifted comparison with a null limit yields false, so an unset limit never fails; e.g.
        // MinValue 10 with value 5 gives TooSmallMessage.
        if (value < MinValue)
        {
            errorMessage = TooSmallMessage;
            return false;
        }

        if (value > MaxValue)
        {
            errorMessage = TooLargeMessage;
            return false;
        }

        return true;
    }

    public bool Validate(Money value, bool silent = false)
    {
        // Only AmountInEuros is checked against the limits.
        var valid = IsValid(value.AmountInEuros, out var errorMessage);
        if (valid)
        {
            HasErrorMessage = false;
            return valid;
        }

        if (!silent)
        {
            // The text is assigned before HasErrorMessage so it is already present, and announced
            // if focused, when the message becomes visible.
            ErrorMessage = errorMessage;
            HasErrorMessage = true;
        }

        return valid;
    }
}
