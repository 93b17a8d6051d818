/*
 * Edits a payment card's personalization: its name, medium type and color. SetDefaultValues copies
 * the card's stored personalization into the editable properties, and name edits are mirrored into
 * the shared PaymentCardViewModel as they happen. SavePaymentCardAsync writes the selections back
 * onto the card object and sends them through the tokens service. Failures are reported to crash
 * tracking and turned into a user message, with a specific message for a rejected card name. The
 * medium and color selections are held as strings and parsed into their enums only when read or
 * saved.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.AppCenter.Crashes;
using Galrivan.ObbeZo.App.Client.Services;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages
{
    public class EditCardPageViewModel : BasePaymentCardNamePersonalizationViewModel
    {
        private readonly ITokens _tokens;

        public PaymentCardViewModel PaymentCardViewModel { get; set; }

        private bool _busyWithPersonalizingPaymentCard;
        private bool _isNotEmvClt;
        private string _selectedColorCode;
        private string _selectedPersonalizedType;
        private bool _personalizePaymentCardNameSuccessful;
        private string _errorMessage;

        /// <summary>
        /// Every read creates a new collection copied from RadioButtonStaticDataHelper.MediumTypes,
        /// so bindings never share one instance.
        /// </summary>
        public ObservableCollection<RadioButtonViewModel> MediumTypes => new(RadioButtonStaticDataHelper.MediumTypes);

        public bool IsNotEmvClt
        {
            get => _isNotEmvClt;
            set
            {
                _isNotEmvClt = value;
                OnPropertyChanged(nameof(IsNotEmvClt));
            }
        }

        /// <summary>
        /// Derived from ErrorMessage: null or an empty string gives false. The ErrorMessage setter
        /// raises the change notification for this property.
        /// </summary>
        public bool ShowErrorMessage => !string.IsNullOrEmpty(ErrorMessage);

        public string SelectedColorCode
        {
            get => _selectedColorCode;
            set
            {
                _selectedColorCode = value;
                OnPropertyChanged(nameof(SelectedColorCode));
                // The accessibility label includes the selected color, so it is refreshed together
                // with it.
                OnPropertyChanged(nameof(PickAColorAccessibilityLabelText));
            }
        }

        public string SelectedPersonalizedType
        {
            get => _selectedPersonalizedType;
            set
            {
                _selectedPersonalizedType = value;
                OnPropertyChanged(nameof(SelectedPersonalizedType));
                OnPropertyChanged(nameof(SelectedPersonalizedTypeAsEnum));
            }
        }

        public PersonalizedType SelectedPersonalizedTypeAsEnum
        {
            get
            {
                // Any value that does not parse maps to PersonalizedType.Gereserveerd. This
                // includes null, which occurs when the card has no personalization. For example,
                // "Foo" gives Gereserveerd, while a valid member name gives that member.
                if (!Enum.TryParse(SelectedPersonalizedType, out PersonalizedType personalizedType))
                {
                    return PersonalizedType.Gereserveerd;
                }

                return personalizedType;
            }
        }

        public bool PersonalizePaymentCardNameSuccessful
        {
            get => _personalizePaymentCardNameSuccessful;
            private set => SetProperty(ref _personalizePaymentCardNameSuccessful, value);
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                SetProperty(ref _errorMessage, value);
                OnPropertyChanged(nameof(ErrorMessage));
                OnPropertyChanged(nameof(ShowErrorMessage));
            }
        }

        /// <summary>
        /// Builds the title, then the selected code, then the DefaultColorSelected suffix when the
        /// selection equals the card's stored color. When there is no stored personalization and no
        /// selection, both sides are null, so the suffix is appended in that case too.
        /// </summary>
        public string PickAColorAccessibilityLabelText => $"{AppResources.Wizard_BindToken_PaymentCardPersonalizeColorPage_Title} {SelectedColorCode}{(SelectedColorCode == PaymentCardViewModel.PaymentCard.Personalization?.Color.ToString() ? AppResources.DefaultColorSelected : "")}";

        /// <summary>
        /// Offers every name defined in PersonalizedColor, rebuilt on each read.
        /// </summary>
        public ObservableCollection<string> PickerColorCodes => new(Enum.GetNames(typeof(PersonalizedColor)));

        public EditCardPageViewModel(IAnalyticsService analyticsService, ITokens tokens, PaymentCardViewModel paymentCardViewModel) : base(analyticsService)
        {
            _tokens = tokens ?? throw new ArgumentNullException(nameof(tokens));
            PaymentCardViewModel = paymentCardViewModel;
            // The handler stays attached for the life of this instance; nothing here removes it.
            PropertyChanged += ValidateProperties;
        }

        public void SetDefaultValues()
        {
            // When there is no stored personalization, all three selections become null. Saving
            // then gives Gereserveerd for the medium and keeps the personalization's existing
            // color value.
            Name = PaymentCardViewModel.PaymentCard.Personalization?.Name;
            SelectedPersonalizedType = PaymentCardViewModel.PaymentCard.Personalization?.Medium.ToString();
            SelectedColorCode = PaymentCardViewModel.PaymentCard.Personalization?.Color.ToString();
            ErrorMessage = null;
            // IsNotEmvClt decides which invalid-name message a save error shows.
            IsNotEmvClt = !TokenHelper.IsEmvClt(PaymentCardViewModel.MediumType);
        }

        public async Task SavePaymentCardAsync()
        {
            // A plain field guard, not a bindable property. The check and the set both happen
            // before any await, so repeated calls on the UI thread during a save return
            // immediately.
            if (_busyWithPersonalizingPaymentCard)
            {
                return;
            }

            _busyWithPersonalizingPaymentCard = true;

            ErrorMessage = null;
            PersonalizePaymentCardNameSuccessful = false;

            try
            {
                // If the name check fails, nothing is saved, no error message is set here, and
                // PersonalizePaymentCardNameSuccessful stays false.
                if (IsNameValid())
                {
                    var card = PaymentCardViewModel.PaymentCard;
                    // The card's personalization is changed in place before the API call. If the
                    // call fails, the card object still holds the edited values.
                    card.Personalization ??= new TokenPersonalizationWithOrder();
                    card.Personalization.Name = Name;
                    card.Personalization.Medium = SelectedPersonalizedTypeAsEnum;
                    // A null or unparsable color selection keeps the previous color. For a newly
                    // created personalization, that is the enum's default value.
                    card.Personalization.Color = Enum.TryParse<PersonalizedColor>(_selectedColorCode, out var parsedColor) ? parsedColor : card.Personalization.Color;

                    await _tokens.SavePersonalizationAsync(card.Xbot, card.Personalization).ConfigureAwait(false);

                    PersonalizePaymentCardNameSuccessful = true;
                }
            }
            catch (Exception exception)
            {
                // Every failure is reported here, before it is classified, including the handled
                // invalid-name case.
                Crashes.TrackError(exception);
                if (exception is ApiException<ValidationProblemDetails> validationException && validationException.StatusCode == 400)
                {
                    // Only a 400 validation result whose Detail is exactly InvalidCardName gets a
                    // name-specific message, chosen by the kind of card. Returning here still runs
                    // the finally block. Every other failure falls through to the technical error.
                    if (validationException.Result?.Detail == "InvalidCardName")
                    {
                        ErrorMessage = IsNotEmvClt ? AppResources.SavePersonalization_InvalidEmvCardName : AppResources.SavePersonalization_InvalidEmvCltCardName;

                        return;
                    }
                }

                ErrorMessage = AppResources.TechnicalError;
            }
            finally
            {
                _busyWithPersonalizingPaymentCard = false;
            }
        }

        /// <summary>
        /// Writes each name change into the shared PaymentCardViewModel given to the constructor,
        /// independently of SavePaymentCardAsync. Anything bound to its MainText therefore sees the
        /// unsaved name.
        /// </summary>
        protected override void OnNameChanged()
        {
            PaymentCardViewModel.MainText = Name;
        }
    }
}
