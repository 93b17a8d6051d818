/*
 * Base for pages where the user names a payment card: it validates the name on demand against a
 * 16-character and 8-digit limit and exposes an error text and flag. Once a name has failed,
 * ValidateProperties rechecks every later change so the error clears as soon as the input becomes
 * valid.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Content = Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels;

public abstract class BasePaymentCardNamePersonalizationViewModel : BasePageViewModel
{
    private const int MaxNameLength = 16;
    private const int MaximumNumberOfDigits = 8;

    private string _invalidNameErrorText;
    private string _name;
    private bool _invalidName;

    protected BasePaymentCardNamePersonalizationViewModel(IAnalyticsService analyticsService) : base(analyticsService)
    {
    }

    public event EventHandler NameValidationFailed;

    public string InvalidNameErrorText
    {
        get => _invalidNameErrorText;
        set => SetProperty(ref _invalidNameErrorText, value);
    }

    public string Name
    {
        get => _name;
        set
        {
            SetProperty(ref _name, value);
            // Every assignment, including the trim done during validation, reaches OnNameChanged
            // in the derived class.
            OnNameChanged();
        }
    }

    public int CharacterCounterMaxLength => MaxNameLength;

    public bool InvalidName
    {
        get => _invalidName;
        set => SetProperty(ref _invalidName, value);
    }

    protected abstract void OnNameChanged();

    /// <summary>
    /// Intended as a PropertyChanged handler. It revalidates only while InvalidName is set, so no
    /// error appears before the first explicit check.
    /// </summary>
    protected void ValidateProperties(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(Name))
        {
            if (InvalidName)
            {
                IsNameValid();
            }
        }
    }

    protected bool IsNameValid()
    {
        // Trimming writes back through the setter, so validation changes the stored name. For
        // example, "  Jan 123  " becomes "Jan 123", with length 7 and three digits, which passes;
        // a null or all-space name fails the length check.
        Name = Name?.Trim();
        var nameIsValid = (Name?.Length > 0) && (Name.Length <= MaxNameLength);
        var hasAllowedNumberOfDigits = (Name?.Count(char.IsDigit) ?? 0) <= MaximumNumberOfDigits;

        if (!nameIsValid)
        {
            InvalidNameErrorText = NameInvalid;
            InvalidName = true;
        }
        else if (!hasAllowedNumberOfDigits)
        {
            InvalidNameErrorText = NameContainsToManyDigits;
            InvalidName = true;
        }
        else
        {
            InvalidName = false;
        }

        if (InvalidName)
        {
            NameValidationFailed?.Invoke(this, EventArgs.Empty);
        }

        return !InvalidName;
    }

    /// <summary>
    /// Formatted once per instance with the UI culture current at construction, so a later culture
    /// change is not reflected in these texts.
    /// </summary>
    private readonly string NameInvalid =
        string.Format(CultureInfo.CurrentUICulture,
            Content.AppResources.Wizard_BindToken_PaymentCardPersonalizeNamePage_NameInvalid, MaxNameLength);

    private readonly string NameContainsToManyDigits =
        string.Format(CultureInfo.CurrentUICulture,
            Content.AppResources.Wizard_BindToken_PaymentCardPersonalizeNamePage_NameContainsToManyDigits,
            MaximumNumberOfDigits);
}
