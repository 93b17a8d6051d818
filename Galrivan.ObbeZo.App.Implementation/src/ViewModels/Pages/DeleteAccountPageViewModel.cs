/*
 * Backs the account-deletion page. It checks the typed email address against a pattern from the
 * app resources, asks the passenger accounts service to delete the account for that address, and
 * then signs the user out. The page lifecycle commands attach and detach a PropertyChanged handler
 * that re-checks the address while it is marked invalid. NavigatedToPage resets the visible state
 * for each visit. The FAQ list is built once in the constructor from a feature flag and is
 * returned unchanged after that.
 */
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Authentication;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

public class DeleteAccountPageViewModel : BasePageViewModel
{
    /// <summary>
    /// All instances share this regex. The five-second match timeout makes IsMatch throw
    /// RegexMatchTimeoutException rather than run without limit on a pathological input.
    /// </summary>
    private static readonly Regex EmailAddressValidationExpression = new(
        AppResources.EmailAddressValidationRegex,
        RegexOptions.IgnoreCase | RegexOptions.Compiled,
        TimeSpan.FromSeconds(5)
    );

    private readonly IAuthenticationService _authenticationService;
    private readonly IPassengerAccounts _passengerAccounts;
    private readonly IFeatureFlagService _featureFlagService;

    private bool _busyWithDeleteAccount;
    private bool _showTechnicalError;
    private string _technicalErrorMessage;
    private bool _deleteAccountSuccessful;
    private string _emailAddress;
    private bool _emailAddressInvalid;

    /// <summary>
    /// Each read builds a new Command. Paired with OnDisappearingCommand, it keeps exactly one
    /// ValidateProperties subscription while the page is visible. Invoking it twice without a
    /// disappearance in between attaches the handler twice, so validation would then run twice per
    /// change.
    /// </summary>
    public ICommand OnAppearingCommand => new Command(() =>
    {
        PropertyChanged += ValidateProperties;
    });

    public ICommand OnDisappearingCommand => new Command(() =>
    {
        PropertyChanged -= ValidateProperties;
    });

    /// <summary>
    /// Starts empty and is replaced once in the constructor. FaqItems returns this same sequence.
    /// </summary>
    private IEnumerable<FaqItemViewModel> _deleteAccountQuestions = Array.Empty<FaqItemViewModel>();

    public DeleteAccountPageViewModel(
        IAuthenticationService authenticationService,
        IPassengerAccounts passengerAccounts,
        IAnalyticsService analyticsService,
        IFeatureFlagService featureFlagService)
        : base(analyticsService)
    {
        _authenticationService = authenticationService ?? throw new ArgumentNullException(nameof(authenticationService));
        _passengerAccounts = passengerAccounts ?? throw new ArgumentNullException(nameof(passengerAccounts));
        _featureFlagService = featureFlagService;
        InitializeFaqItems(analyticsService);
    }

    private void InitializeFaqItems(IAnalyticsService analyticsService)
    {
        // The flag is read only here, so toggling it later does not change the FAQ of an existing
        // instance. The list has two items when the flag is on and three otherwise.
        if (_featureFlagService.IsEnabled(FeatureFlags.AccountBasedAgeDiscountEnabled))
        {
            FaqItemViewModel whatWeDelete = new(analyticsService)
            {
                Question = AppResources.DeleteAccountPage_Faq_WhatWeDeleteTitle,
                Answer = AppResources.DeleteAccountPage_Faq_WhatWeDeleteBody
            };

            FaqItemViewModel notEverythingDeleted = new(analyticsService)
            {
                Question = AppResources.DeleteAccountPage_Faq_NotEverythingDeletedTitle,
                Answer = AppResources.DeleteAccountPage_Faq_NotEverythingDeletedBody
            };

            _deleteAccountQuestions = new[] { whatWeDelete, notEverythingDeleted };
        }
        else
        {
            FaqItemViewModel firstQuestion = new(analyticsService)
            {
                Question = AppResources.DeleteAccountPage_FaqFirstQuestion,
                Answer = AppResources.DeleteAccountPage_FaqFirstAnswer
            };

            FaqItemViewModel secondQuestion = new(analyticsService)
            {
                Question = AppResources.DeleteAccountPage_FaqSecondQuestion,
                Answer = AppResources.DeleteAccountPage_FaqSecondAnswer
            };

            FaqItemViewModel thirdQuestion = new(analyticsService)
            {
                Question = AppResources.DeleteAccountPage_FaqThirdQuestion,
                Answer = AppResources.DeleteAccountPage_FaqThirdAnswer
            };
            _deleteAccountQuestions = new[] { firstQuestion, secondQuestion, thirdQuestion };
        }
    }

    /// <summary>
    /// EmailAddressInvalid is cleared last on purpose. Clearing EmailAddress while the field is
    /// flagged invalid fires ValidateProperties, and whatever that check sets is then overwritten
    /// with false, so a fresh visit shows no error.
    /// </summary>
    public void NavigatedToPage()
    {
        ShowTechnicalError = false;
        DeleteAccountSuccessful = false;
        EmailAddress = string.Empty;
        EmailAddressInvalid = false;
    }

    public bool BusyWithDeleteAccount
    {
        get => _busyWithDeleteAccount;
        set => SetProperty(ref _busyWithDeleteAccount, value);
    }

    public bool DeleteAccountSuccessful
    {
        get => _deleteAccountSuccessful;
        private set => SetProperty(ref _deleteAccountSuccessful, value);
    }

    public bool ShowTechnicalError
    {
        get => _showTechnicalError;
        set => SetProperty(ref _showTechnicalError, value);
    }

    public string TechnicalErrorMessage
    {
        get => _technicalErrorMessage;
        set => SetProperty(ref _technicalErrorMessage, value);
    }

    public string EmailAddress
    {
        get => _emailAddress;
        set => SetProperty(ref _emailAddress, value);
    }

    public bool EmailAddressInvalid
    {
        get => _emailAddressInvalid;
        set => SetProperty(ref _emailAddressInvalid, value);
    }

    public IEnumerable<FaqItemViewModel> FaqItems => _deleteAccountQuestions;

    public async Task DeleteAccountAsync()
    {
        // There is no await between this check and setting the flag below, because validation is
        // synchronous. A second tap on the UI thread during a deletion therefore returns here.
        if (BusyWithDeleteAccount)
        {
            return;
        }

        // Clears the outcome of any previous attempt so it is not shown while this attempt runs.
        ShowTechnicalError = false;
        DeleteAccountSuccessful = false;

        // Validate email address. If invalid, return
        if (!ValidateEmailAddress())
        {
            return;
        }

        BusyWithDeleteAccount = true;

        try
        {
            // Sign-out runs only after the delete call completes without throwing. If sign-out
            // itself throws, the catch below shows the generic error and DeleteAccountSuccessful
            // stays false, even though the delete call returned.
            await _passengerAccounts.DeleteAccountAsync(EmailAddress).ConfigureAwait(false);

            await _authenticationService.SignOutAsync(true).ConfigureAwait(false);

            DeleteAccountSuccessful = true;
        }
        catch (Exception ex)
        {
            // Only a 403 carrying ProblemDetails gets its own message. Every other exception,
            // including other status codes and network failures, gets the generic message.
            if (ex is ApiException<ProblemDetails> { StatusCode: 403 })
            {
                // Not the same email address.
                TechnicalErrorMessage = AppResources.DeleteAccountPage_Incorrect;
            }
            else
            {
                TechnicalErrorMessage = AppResources.DeleteAccountPage_Error;
            }

            ShowTechnicalError = true;
        }
        finally
        {
            // Runs after both success and failure, so the action can be used again. The early
            // returns above exit before the flag was set, so they need no reset.
            BusyWithDeleteAccount = false;
        }
    }

    /// <summary>
    /// Only re-checks while the address is already marked invalid. The error therefore clears as
    /// soon as the typed text matches, but no error appears while the user is typing for the first
    /// time. The EmailAddressInvalid change raised by the check has a different property name, so
    /// it does not re-enter this branch.
    /// </summary>
    private void ValidateProperties(object sender, PropertyChangedEventArgs e)
    {
        if (EmailAddressInvalid &&
            e.PropertyName == nameof(EmailAddress))
        {
            ValidateEmailAddress();
        }
    }

    private bool ValidateEmailAddress()
    {
        // A null address fails without reaching the regex. The result is also written to
        // EmailAddressInvalid, so the caller and the UI see the same outcome.
        var valid = EmailAddress != null && EmailAddressValidationExpression.IsMatch(EmailAddress);
        EmailAddressInvalid = !valid;

        return valid;
    }
}
