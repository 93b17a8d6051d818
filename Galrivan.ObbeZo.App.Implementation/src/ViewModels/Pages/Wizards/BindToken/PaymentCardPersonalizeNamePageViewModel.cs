/*
 * Lets the user name a payment card during the bind-token wizard and saves that name, with the
 * card's medium and colour, through the tokens API. Name from the base class is mirrored into the
 * shared PaymentCardViewModel on each change, so the card preview follows typing. NavigatedToPage
 * resets the previous result and error and loads the stored name on arrival.
 * SavePaymentCardNameAsync then validates and saves, setting PersonalizePaymentCardNameSuccessful
 * or an error message. Suggested names depend on the flow held by IBindTokenContextService.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;

public class PaymentCardPersonalizeNamePageViewModel : BasePaymentCardNamePersonalizationViewModel
{
    private readonly ITokens _tokens;
    private readonly IBindTokenContextService _bindTokenContextService;
    private bool _personalizePaymentCardNameSuccessful;
    private PaymentCardViewModel _paymentCardViewModel;
    private string _errorMessage;

    public ICommand SkipCommand { get; set; }
    public bool PersonalizePaymentCardNameSuccessful
    {
        get => _personalizePaymentCardNameSuccessful;
        private set => SetProperty(ref _personalizePaymentCardNameSuccessful, value);
    }

    public bool ShowErrorMessage => !string.IsNullOrEmpty(ErrorMessage);

    public string ErrorMessage
    {
        get => _errorMessage;
        set
        {
            SetProperty(ref _errorMessage, value);
            OnPropertyChanged(nameof(ErrorMessage));
            // Also notifies ShowErrorMessage, which is derived from this value; null or empty
            // hides the error.
            OnPropertyChanged(nameof(ShowErrorMessage));
        }
    }

    public PaymentCardViewModel PaymentCardViewModel
    {
        get => _paymentCardViewModel;
        set
        {
            SetProperty(ref _paymentCardViewModel, value);
            // ShowNameTips reads PaymentCardViewModel.MediumType, so it is re-announced whenever
            // the card model is replaced.
            OnPropertyChanged(nameof(ShowNameTips));
        }
    }

    public bool ShowNameTips { get => !TokenHelper.IsEmvClt(PaymentCardViewModel.MediumType); }

    public TokenSummaryWithXtat PaymentCard { get => _bindTokenContextService.PaymentCard; }

    public IEnumerable<FrequentlyChosen> FrequentlyChosen => DetermineFrequentlyChosen();

    private IEnumerable<FrequentlyChosen> DetermineFrequentlyChosen()
    {
        // The EMV CLT flow gets its own suggestions, and the EMV, PAN and IBAN flows share the EMV
        // list. Any other flow gets an empty list. The list is rebuilt on every read of
        // FrequentlyChosen.
        var frequentlyChosen = _bindTokenContextService.CurrentBindTokenFlow switch
        {
            BindTokenFlow.ConnectEmvClt => DetermineFrequentlyChosenEmvClt(),
            BindTokenFlow.ConnectEmv or BindTokenFlow.ConnectPan or BindTokenFlow.ConnectIban => DetermineFrequentlyChosenEmv(),
            _ => Array.Empty<FrequentlyChosen>(),
        };
        return frequentlyChosen;
    }

    private static IEnumerable<FrequentlyChosen> DetermineFrequentlyChosenEmv()
    {
        // Each ';'-separated entry of the resource becomes one suggestion whose accessibility
        // label appends the hint text, so a resource holding two entries yields two suggestions.
        return AppResources.Wizard_BindToken_PaymentCardPersonalizeNamePage_EmvOptions
                   .Split(";")
                   .Select(option => new FrequentlyChosen
                   {
                       Label = option,
                       LabelAccessibility = $"{option}, {AppResources.Accessibility_Hint}"
                   })
        ;
    }

    private static IEnumerable<FrequentlyChosen> DetermineFrequentlyChosenEmvClt()
    {
        return AppResources.Wizard_BindToken_PaymentCardPersonalizeNamePage_EmvCltOptions
                   .Split(";")
                   .Select(option => new FrequentlyChosen
                   {
                       Label = option,
                       LabelAccessibility = $"{option}, {AppResources.Accessibility_Hint}"
                   })
        ;
    }

    public PaymentCardPersonalizeNamePageViewModel(IAnalyticsService analyticsService, ITokens tokens, IBindTokenContextService bindTokenContextService, PaymentCardViewModel paymentCardViewModel) : base(analyticsService)
    {
        _tokens = tokens;
        _bindTokenContextService = bindTokenContextService;
        PaymentCardViewModel = paymentCardViewModel;
        // Every property change on this instance, including Name, runs ValidateProperties.
        PropertyChanged += ValidateProperties;
    }

    public void NavigatedToPage()
    {
        PersonalizePaymentCardNameSuccessful = false;
        ErrorMessage = null;
        InvalidName = false;
        // Falls back to an empty name when the card has no personalization yet.
        Name = PaymentCardViewModel.PaymentCard.Personalization?.Name ?? string.Empty;
    }

    public async Task SavePaymentCardNameAsync()
    {
        ErrorMessage = null;
        PersonalizePaymentCardNameSuccessful = false;
        try
        {
            if (IsNameValid())
            {
                var paymentCard = PaymentCardViewModel.PaymentCard;
                // The card model takes the new name before the API call, so it keeps that name
                // even if the save throws.
                paymentCard.Personalization.Name = Name;

                // Medium and colour fall back to the context's default personalization when the
                // card has none.
                var personalization = new TokenPersonalization
                {
                    Medium = paymentCard.Personalization.Medium ?? _bindTokenContextService.DefaultPersonalization.Medium,
                    Name = paymentCard.Personalization.Name,
                    Color = paymentCard.Personalization.Color ?? _bindTokenContextService.DefaultPersonalization.Color
                };

                await _tokens.SavePersonalizationAsync(paymentCard.Xbot, personalization).ConfigureAwait(false);
                // Set only after the save returned; an invalid name leaves it false with no
                // message from this method.
                PersonalizePaymentCardNameSuccessful = true;
            }
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex);
            if (ex is ApiException<ValidationProblemDetails> validationEx)
            {
                // Only a 400 whose detail is InvalidCardName gets a specific message, worded for
                // EMV CLT cards or for the others. Every other failure falls through to the
                // technical error.
                if (validationEx.StatusCode == 400 && validationEx.Result?.Detail == "InvalidCardName")
                {
                    ErrorMessage = !TokenHelper.IsEmvClt(_paymentCardViewModel.PaymentCard?.MediumType) ? AppResources.SavePersonalization_InvalidEmvCardName : AppResources.SavePersonalization_InvalidEmvCltCardName;
                    return;
                }
            }

            ErrorMessage = AppResources.TechnicalError;
        }
    }

    public void ResetNameToDefaultValue()
    {
        // Changes the card model's stored name, not this page's Name property.
        PaymentCardViewModel.PaymentCard.Personalization.Name = _bindTokenContextService.DefaultPersonalization.Name;
    }

    protected override void OnNameChanged()
    {
        // Keeps the card preview text in step with the entered name.
        PaymentCardViewModel.MainText = Name;
    }
}
