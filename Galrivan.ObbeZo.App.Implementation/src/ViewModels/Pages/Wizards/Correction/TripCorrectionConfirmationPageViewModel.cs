/*
 * Drives the final step of the trip correction wizard: it shows the chosen stop against the trip
 * summary, sends the correction once confirmed and maps the outcome either to
 * CorrectionCompletedCommand or to an error with a new button layout. Initialize must run first;
 * it prepares the summary for the chosen stop, resets the button flags and error, and wires
 * ConfirmButtonCommand. ConfirmTripCorrectionAsync blocks double submission with
 * BusyWithTripCorrection and routes 400 validation problems to HandleBadRequest, whose Detail code
 * decides the message and which buttons remain.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Correction
{
    public class TripCorrectionConfirmationPageViewModel : TripCorrectionBasePageViewModel
    {
        private readonly ITripCorrection _tripCorrection;
        private LocalizedStop _selectedStop;
        private bool _busyWithTripCorrection;
        private TripSummaryViewModel _tripSummaryViewModel;
        private string _errorMessage;
        private bool _showConfirmButton;
        private bool _showChangeButton;
        private bool _showCloseButton;

        public override string PageTitle => AppResources.Wizard_Correction_TripCorrectionConfirmationPage_PageTitle;
        /// <summary>
        /// Generic error text, used for unknown codes, non-400 failures and codes the page does not
        /// explain further.
        /// </summary>
        private static string TechnicalErrorMessage => AppResources.Wizard_Correction_TripCorrectionConfirmationPage_Errors_TechnicalError;

        /// <summary>
        /// Title and the other text properties below each pick a line or network variant from
        /// IsLineTrip.
        /// </summary>
        public string Title
        {
            get
            {
                if (IsLineTrip)
                {
                    return AppResources.Wizard_Correction_TripCorrectionConfirmationPage_Line_Title;
                }

                return AppResources.Wizard_Correction_TripCorrectionConfirmationPage_Network_Title;
            }
        }

        public bool IsLineTrip
        {
            get
            {
                // IsLineTrip on the summary is a nullable bool; a missing summary and a null value
                // both count as a network trip, so the network texts are the default.
                return TripSummaryViewModel?.IsLineTrip == true;
            }
        }

        public string IntroductionPartOne
        {
            get
            {
                if (IsLineTrip)
                {
                    return AppResources.Wizard_Correction_TripCorrectionConfirmationPage_Introduction_Line_PartOne;
                }

                return AppResources.Wizard_Correction_TripCorrectionConfirmationPage_Introduction_Network_PartOne;
            }
        }

        public string ChangeStop
        {
            get
            {
                if (IsLineTrip)
                {
                    return AppResources.Wizard_Correction_TripCorrectionConfirmationPage_Line_ChangeStop;
                }

                return AppResources.Wizard_Correction_TripCorrectionConfirmationPage_Network_ChangeStop;
            }
        }

        public string NoStopsFullRefundContent
        {
            get
            {
                if (IsLineTrip)
                {
                    return AppResources.Wizard_Correction_TripCorrectionConfirmationPage_Automatic_Introduction_Line_Content;
                }

                return AppResources.Wizard_Correction_TripCorrectionConfirmationPage_Automatic_Introduction_Content;
            }
        }

        public static string ConfirmButtonText
        {
            get { return AppResources.Wizard_Correction_TripCorrectionConfirmationPage_Confirm; }
        }

        public ICommand WhyNoAmountHelpCommand { get; set; }
        public ICommand ConfirmButtonCommand { get; set; }
        public ICommand ChangeStopCommand { get; set; }
        public ICommand CorrectionCompletedCommand { get; set; }
        public ICommand CloseButtonCommand { get; set; }

        public bool BusyWithTripCorrection
        {
            get => _busyWithTripCorrection;
            set => SetProperty(ref _busyWithTripCorrection, value);
        }

        /// <summary>
        /// Depends on Initialize having stored the stop; its change event is raised there by hand
        /// because _selectedStop has no notifying setter.
        /// </summary>
        public string SelectedStopName => _selectedStop.Name;

        public TripSummaryViewModel TripSummaryViewModel
        {
            get => _tripSummaryViewModel;
            set => SetProperty(ref _tripSummaryViewModel, value);
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            set => SetProperty(ref _errorMessage, value);
        }

        public bool ShowConfirmButton
        {
            get => _showConfirmButton;
            set => SetProperty(ref _showConfirmButton, value);
        }

        public bool ShowChangeButton
        {
            get => _showChangeButton;
            set => SetProperty(ref _showChangeButton, value);
        }

        public bool ShowCloseButton
        {
            get => _showCloseButton;
            set => SetProperty(ref _showCloseButton, value);
        }

        public TripCorrectionConfirmationPageViewModel(
            IAnalyticsService analyticsService,
            ITripCorrection tripCorrection)
            : base(analyticsService)
        {
            _tripCorrection = tripCorrection ?? throw new ArgumentNullException(nameof(tripCorrection));
        }

        public void Initialize(TripSummaryViewModel tripSummaryViewModel, LocalizedStop selectedStop)
        {
            // The property holds whatever ReInitializeForTripCorrectionConfirmation returns, and
            // the accessibility label is then updated on that returned object.
            TripSummaryViewModel = tripSummaryViewModel.ReInitializeForTripCorrectionConfirmation(selectedStop);
            TripSummaryViewModel.UpdateAccessibilityLabel(selectedStop, false);

            // Start in the normal state: confirm and change are offered, close is hidden, and any
            // error from an earlier attempt is cleared.
            ShowConfirmButton = true;
            ShowChangeButton = true;
            ShowCloseButton = false;

            ErrorMessage = null;

            _selectedStop = selectedStop;

            OnPropertyChanged(nameof(SelectedStopName));

            // Re-created on every Initialize so the command runs ConfirmTripCorrectionAsync on
            // this instance.
            ConfirmButtonCommand = new Command(async () => await ConfirmTripCorrectionAsync().ConfigureAwait(false));
        }

        public async Task ConfirmTripCorrectionAsync()
        {
            // A second tap while a request is in flight is ignored; the flag is reset in finally,
            // so it clears after success and failure alike.
            if (BusyWithTripCorrection)
                return;

            BusyWithTripCorrection = true;

            try
            {
                // Sends the trip's Xbot and Id with the chosen stop's PrivateCode; the result is
                // forwarded with the Successful state.
                var correctionResult = await _tripCorrection.SendTripCorrectionAsync(this.TripSummaryViewModel.Xbot, this.TripSummaryViewModel.Id, _selectedStop.PrivateCode).ConfigureAwait(false);

                CorrectionCompletedCommand.Execute(new TripCorrectionResult
                {
                    CorrectionResult = correctionResult,
                    TripCorrectionState = TripCorrectionState.Successful
                });
            }
            catch (ApiException<ValidationProblemDetails> ex)
            {
                // Only 400 responses carry a Detail code that is interpreted; other status codes
                // show the generic error and leave the buttons unchanged.
                if (ex.StatusCode == 400)
                {
                    HandleBadRequest(ex);
                }
                else
                {
                    ErrorMessage = TechnicalErrorMessage;
                }
            }
            catch (Exception ex)
            {
                // Any other exception shows the generic error and is also reported to App Center;
                // the validation branch above is not reported.
                ErrorMessage = TechnicalErrorMessage;

                Crashes.TrackError(ex);
            }
            finally
            {
                BusyWithTripCorrection = false;
            }
        }

        /// <summary>
        /// Maps the problem Detail code to an outcome; some codes finish the wizard through
        /// CorrectionCompletedCommand instead of showing an error. The buttons change only where a
        /// Buttons helper is called, so the limit, duplicate-tap and unknown cases keep the current
        /// layout.
        /// </summary>
        private void HandleBadRequest(ApiException<ValidationProblemDetails> apiException)
        {
            switch (apiException.Result.Detail)
            {
                case "TripDoesNotHaveCorrectableStatus":

                    // A trip already in CORRECTED status counts as done and is reported as
                    // AlreadyCorrected; any other status gets the not-correctable message, and
                    // both paths then leave only close.
                    if (apiException.Result.AdditionalProperties.TryGetValue("ActualTripStatus", out var actualTripStatus)
                        && (string)actualTripStatus == "CORRECTED")
                    {
                        CorrectionCompletedCommand.Execute(new TripCorrectionResult
                        {
                            TripCorrectionState = TripCorrectionState.AlreadyCorrected
                        });

                    }
                    else
                    {
                        ErrorMessage = AppResources.Wizard_Correction_TripCorrectionConfirmationPage_Errors_NotCorrectable;
                    }

                    ButtonsAllowCancelOnly();
                    break;
                case "TripNotSupported":
                case "TripIsInLateTapWindow":
                    ErrorMessage = TechnicalErrorMessage;
                    ButtonsAllowCancelOnly();
                    break;
                case "TripCorrectionTermExpired":
                    ErrorMessage = AppResources.Wizard_Correction_TripCorrectionConfirmationPage_Errors_TermExpired;
                    ButtonsAllowCancelOnly();
                    break;
                // A wrong stop can be fixed by picking another, so only the change button stays.
                case "InCorrectStopPrivateCode":
                    ErrorMessage = TripSummaryViewModel.IsLineTrip.HasValue && TripSummaryViewModel.IsLineTrip.Value
                        ? AppResources.Wizard_Correction_TripCorrectionConfirmationPage_Errors_Line_IncorrectStop
                        : AppResources.Wizard_Correction_TripCorrectionConfirmationPage_Errors_Network_IncorrectStop;
                    ButtonsAllowChangeStopOnly();
                    break;
                case "TripCorrectionLimitExceeded":
                    // Needs a TimeOfNextAllowedAttempt that parses as a DateTimeOffset; it is
                    // forwarded with NumberOfRemainingAttempts null. A missing or unparseable
                    // value shows the generic error instead.
                    if (apiException.Result.AdditionalProperties.TryGetValue("TimeOfNextAllowedAttempt", out var timeOfNextAllowedAttempt)
                        && DateTimeOffset.TryParse(timeOfNextAllowedAttempt.ToString(), out var dateOfNextAllowedAttempt))
                    {
                        CorrectionCompletedCommand.Execute(new TripCorrectionResult
                        {
                            CorrectionResult = new CorrectionResult
                            {
                                NumberOfRemainingAttempts = null,
                                TimeOfNextAllowedAttempt = dateOfNextAllowedAttempt
                            },
                            TripCorrectionState = TripCorrectionState.CorrectionLimitReached
                        });
                    }
                    else
                    {
                        ErrorMessage = TechnicalErrorMessage;
                    }

                    break;
                // A duplicate tap is reported the same way as an already corrected trip.
                case "TripCorrectionDuplicateTap":
                    CorrectionCompletedCommand.Execute(new TripCorrectionResult
                    {
                        TripCorrectionState = TripCorrectionState.AlreadyCorrected
                    });
                    break;
                default:
                    ErrorMessage = TechnicalErrorMessage;
                    break;
            }
        }

        /// <summary>
        /// Leaves close as the only action, for errors the user cannot resolve on this page.
        /// </summary>
        private void ButtonsAllowCancelOnly()
        {
            ShowConfirmButton = false;
            ShowChangeButton = false;
            ShowCloseButton = true;
        }

        /// <summary>
        /// Hides confirm and close, so the user must choose another stop before trying again.
        /// </summary>
        private void ButtonsAllowChangeStopOnly()
        {
            ShowConfirmButton = false;
            ShowChangeButton = true;
            ShowCloseButton = false;
        }
    }
}
