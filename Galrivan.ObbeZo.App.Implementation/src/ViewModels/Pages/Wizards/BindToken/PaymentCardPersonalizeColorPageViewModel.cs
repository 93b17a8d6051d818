/*
 * Lets the user pick a color for the card being bound and saves it as part of the card's
 * personalization. The selected color lives in the injected PaymentCardViewModel's
 * PaymentCard.Personalization, which the picker reads and writes through SelectedColorCode.
 * SavePaymentCardAsync sends that color to the token service along with the card's medium and
 * name, taking the context defaults for either one when it is unset. NavigatedToPage clears the
 * result flags on each visit, and the success and technical-error flags report how the last save
 * went.
 */
using Microsoft.AppCenter.Crashes;
using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken
{
    public class PaymentCardPersonalizeColorPageViewModel : BasePageViewModel
    {

        private PaymentCardViewModel _paymentCardViewModel;
        private readonly ITokens _tokens;
        private readonly IBindTokenContextService _bindTokenContextService;

        public PaymentCardPersonalizeColorPageViewModel(
          IAnalyticsService analyticsService,
          ITokens tokens,
          IBindTokenContextService bindTokenContextService,
          PaymentCardViewModel paymentCardViewModel) : base(analyticsService)
        {
            _tokens = tokens;
            _bindTokenContextService = bindTokenContextService;
            PaymentCardViewModel = paymentCardViewModel;
        }

        // Payment Card of BindToken Context
        public TokenSummaryWithXtat PaymentCard
        {
            get => _bindTokenContextService.PaymentCard;
        }

        public ICommand SkipCommand { get; set; }

        public string PickAColorAccessibilityLabelText =>
            $"{AppResources.Wizard_BindToken_PaymentCardPersonalizeColorPage_Title} {SelectedColorCode} {(SelectedColorCode == PaymentCardViewModel.PaymentCard.Personalization?.Color.ToString() ? AppResources.DefaultColorSelected : "")}";

        public PaymentCardViewModel PaymentCardViewModel
        {
            get => _paymentCardViewModel;
            set => SetProperty(ref _paymentCardViewModel, value);
        }

        public async Task<bool> ShowPushNotificationPage()
        {
            return await _bindTokenContextService.ShowPushNotificationPage();
        }

        public string SelectedColorCode
        {
            get => PaymentCardViewModel.PaymentCard.Personalization?.Color.ToString();
            set
            {
                // A null or unparseable value falls back to Blue; this Enum.TryParse overload is
                // case-sensitive and also accepts numeric strings. Unlike the getter, this setter
                // needs a non-null Personalization.
                PaymentCardViewModel.PaymentCard.Personalization.Color = Enum.TryParse(value, out PersonalizedColor color) ? color : PersonalizedColor.Blue;
                // Also copies the chosen color's name into CardColor on the card view model.
                PaymentCardViewModel.CardColor = PaymentCardViewModel.PaymentCard.Personalization.Color.ToString();
                OnPropertyChanged(nameof(SelectedColorCode));
            }
        }

        public ObservableCollection<string> PickerColorCodes
        {
            // A new collection on every read holding all PersonalizedColor names, ordered by the
            // enum's underlying values.
            get => new ObservableCollection<string>(Enum.GetNames(typeof(PersonalizedColor)));
        }

        private bool _showTechnicalError;
        public bool ShowTechnicalError
        {
            get => _showTechnicalError;
            set => SetProperty(ref _showTechnicalError, value);
        }

        private bool _personalizePaymentCardColorSuccessful;
        public bool PersonalizePaymentCardColorSuccessful
        {
            get => _personalizePaymentCardColorSuccessful;
            private set => SetProperty(ref _personalizePaymentCardColorSuccessful, value);
        }

        public void NavigatedToPage()
        {
            PersonalizePaymentCardColorSuccessful = false;
            ShowTechnicalError = false;
        }

        public async Task SavePaymentCardAsync()
        {
            // Both flags are cleared before the call, so a retry never shows the outcome of the
            // previous attempt.
            ShowTechnicalError = false;
            PersonalizePaymentCardColorSuccessful = false;
            try
            {
                TokenPersonalization personalization = new TokenPersonalization();
                // Medium and name fall back to the context defaults when null; color is taken as
                // set by the picker.
                personalization.Medium = PaymentCardViewModel.PaymentCard.Personalization.Medium ?? _bindTokenContextService.DefaultPersonalization.Medium;
                personalization.Name = PaymentCardViewModel.PaymentCard.Personalization.Name ?? _bindTokenContextService.DefaultPersonalization.Name;
                personalization.Color = PaymentCardViewModel.PaymentCard.Personalization.Color;
                // ConfigureAwait(false) means the success flag below may be set off the captured
                // context.
                await _tokens.SavePersonalizationAsync(PaymentCardViewModel.PaymentCard.Xbot, personalization).ConfigureAwait(false);
                PersonalizePaymentCardColorSuccessful = true;
            }
            catch (Exception ex)
            {
                // Any exception is recorded with App Center crash tracking and shown as the
                // technical error; nothing propagates to the caller.
                Crashes.TrackError(ex);
                ShowTechnicalError = true;
            }
        }

        public void ResetColorToDefaultValue()
        {
            // Reverts only the local card model; nothing is saved, and no change notification is
            // raised for SelectedColorCode.
            PaymentCardViewModel.PaymentCard.Personalization.Color = _bindTokenContextService.DefaultPersonalization.Color;
        }
    }
}
