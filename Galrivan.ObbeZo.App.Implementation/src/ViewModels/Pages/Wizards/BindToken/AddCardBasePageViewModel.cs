/*
 * Base for the add-card wizard pages that holds the error, info and request-button state their
 * views bind to. The state is derived in two ways: from the number of linked payment cards
 * compared with a configured maximum, or from an exception thrown by a request. Subclasses call
 * CheckCardStatusAndSetErrorMessage before offering a request and
 * SetErrorMessageAfterExceptionInRequest from their catch blocks. Setters raise notifications for
 * the derived Show* properties so bindings refresh.
 */
using System;
using System.Globalization;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;

public abstract class AddCardBasePageViewModel : BasePageViewModel
{
    /// <summary>
    /// Read from the options on every access, so the limit is not cached in this instance.
    /// </summary>
    protected int MaxLinkedCardsCount => _bindTokenOptions.Value.MaxLinkedCardsCount;
    private bool _showRequestButton;

    public bool ShowRequestButton
    {
        get => _showRequestButton;
        protected set
        {
            SetProperty(ref _showRequestButton, value);
            OnPropertyChanged(nameof(ShowRequestButton));
        }
    }

    /// <summary>
    /// Computed from ErrorMessage, so it only refreshes because the ErrorMessage setter raises its
    /// notification.
    /// </summary>
    public bool ShowErrorMessage => !string.IsNullOrEmpty(ErrorMessage);
    private string _errorMessage;

    public string ErrorMessage
    {
        get => _errorMessage;
        set
        {
            SetProperty(ref _errorMessage, value);
            OnPropertyChanged(nameof(ShowErrorMessage));
        }
    }

    private string _errorType;

    public string ErrorType
    {
        get => _errorType;
        protected set => SetProperty(ref _errorType, value);
    }

    public bool ShowInfoMessage => !string.IsNullOrEmpty(InfoMessage);
    private string _infoMessage;

    public string InfoMessage
    {
        get => _infoMessage;
        protected set
        {
            SetProperty(ref _infoMessage, value);
            OnPropertyChanged(nameof(InfoMessage));
            OnPropertyChanged(nameof(ShowInfoMessage));
        }
    }

    private readonly ITransitAccounts _transitAccounts;
    private readonly IOptions<BindTokenOptions> _bindTokenOptions;

    protected AddCardBasePageViewModel(IAnalyticsService analyticsService,
        ITransitAccounts transitAccounts,
        IOptions<BindTokenOptions> bindTokenOptions)
        : base(analyticsService)
    {
        _transitAccounts = transitAccounts;
        _bindTokenOptions = bindTokenOptions;
    }

    /// <summary>
    /// Resets all messages and shows the button, then applies the limit. With a maximum of 5, five
    /// or more linked cards set the error and hide the button, and exactly four cards only set the
    /// "one more card" info. The two checks cannot both match, because a count of max - 1 is below
    /// max.
    /// </summary>
    public void CheckCardStatusAndSetErrorMessage()
    {
        ShowRequestButton = true;
        InfoMessage = null;
        ErrorMessage = null;
        // The count comes from the card list that ITransitAccounts currently holds.
        var numberOfCardsLinked = _transitAccounts.PaymentCards.Count;
        if (numberOfCardsLinked >= MaxLinkedCardsCount)
        {
            ErrorType = "MaxLinkedCardCountReached";
            ErrorMessage = string.Format(CultureInfo.CurrentCulture, AppResources.AddCard_MaxLinkedCardCountReachedErrorMessage, MaxLinkedCardsCount);
            ShowRequestButton = false;
        }
        if (numberOfCardsLinked == MaxLinkedCardsCount - 1)
        {
            InfoMessage = string.Format(CultureInfo.CurrentCulture, AppResources.AddCard_AddOneMoreCardInfoMessage);
        }
    }

    /// <summary>
    /// Only a 400 ApiException carrying ValidationProblemDetails, whose Detail is one of the two
    /// known keys, gets a specific message. Any other exception, including a null Result, gets the
    /// technical error with the button shown. ErrorType is left untouched here.
    /// </summary>
    protected void SetErrorMessageAfterExceptionInRequest(Exception exception)
    {
        InfoMessage = null;
        switch (exception)
        {
            case ApiException<ValidationProblemDetails> { StatusCode: 400 } apiException:
            {
                switch (apiException.Result?.Detail)
                {
                    case "MaxLinkedCardCountReached":
                        ErrorMessage = string.Format(CultureInfo.CurrentCulture, AppResources.AddCard_MaxLinkedCardCountReachedErrorMessage, MaxLinkedCardsCount);
                        ShowRequestButton = false;
                        return;
                    case "CardAlreadyAdded":
                        ErrorMessage = string.Format(CultureInfo.CurrentCulture, AppResources.AddCard_CardAlreadyAddedErrorMessage, MaxLinkedCardsCount);
                        ShowRequestButton = true;
                        return;
                }

                // Leaves the outer switch for an unrecognised Detail, so the generic technical
                // error below applies.
                break;
            }
        }
        ShowRequestButton = true;
        ErrorMessage = string.Format(CultureInfo.CurrentCulture, AppResources.TechnicalError);
    }
}
