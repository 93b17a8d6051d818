/*
 * Fills the result page of a trip correction from a TripCorrectionResult. Initialize clears the
 * flags and message parts, then one branch picks the title, subtitle and an optional validation
 * message from the correction state and the number of remaining attempts. Each validation message
 * comes from a resource label split around its "{0}" placeholder into start, middle and end parts.
 * The middle part is a date or an attempt count, so the view can show it apart from the fixed
 * text. Initialize has to run before the page reads these values.
 */
using System;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Correction
{
    public class TripCorrectionCompletedPageViewModel : TripCorrectionBasePageViewModel
    {
        private readonly ITimeService _timeService;

        public override string PageTitle => AppResources.Wizard_Correction_TripCorrectionCompletedPage_PageTitle;

        public ICommand CloseButtonCommand { get; set; }

        public bool ShowErrorAnimation { get; set; }

        public string Title { get; set; }

        public string Subtitle { get; set; }

        public string ValidationMessageStart { get; set; }

        public string ValidationMessageMiddle { get; set; }

        public string ValidationMessageEnd { get; set; }

        public bool ShowValidationMessage { get; set; }

        public bool IsErrorValidationMessage { get; set; }

        public bool ShowAlreadyCorrected { get; set; }

        public TripCorrectionCompletedPageViewModel(IAnalyticsService analyticsService, ITimeService timeService)
            : base(analyticsService)
        {
            _timeService = timeService;
        }

        /// <summary>
        /// Clears the visibility flags and message parts so that a reused instance keeps none of
        /// them from an earlier result. The branches below then set only what their case needs.
        /// </summary>
        public void Initialize(TripCorrectionResult tripCorrectionResult)
        {
            ShowErrorAnimation = false;
            ShowAlreadyCorrected = false;
            ShowValidationMessage = false;
            ValidationMessageStart = null;
            ValidationMessageMiddle = null;
            ValidationMessageEnd = null;
            InitializeAllowedAttemptsLabels(tripCorrectionResult);
        }

        private void InitializeAllowedAttemptsLabels(TripCorrectionResult tripCorrectionResult)
        {
            // The limit-reached case fills the no-attempts message parts and shows the error
            // animation. ShowValidationMessage keeps the false value set by the reset, and
            // Subtitle is not assigned here.
            if (tripCorrectionResult.TripCorrectionState == TripCorrectionState.CorrectionLimitReached)
            {
                ShowErrorAnimation = true;
                Title = AppResources.Wizard_Correction_TripCorrectionCompletedPage_ErrorTitle;
                SetNoAttemptsLeftValidationMessage(tripCorrectionResult.CorrectionResult.TimeOfNextAllowedAttempt);
                return;
            }

            // An already corrected trip gets its own title and subtitle and no validation message.
            if (tripCorrectionResult.TripCorrectionState == TripCorrectionState.AlreadyCorrected)
            {
                ShowAlreadyCorrected = true;
                Title = AppResources.Wizard_Correction_TripCorrectionCompletedPage_AlreadyCorrectedTitle;
                Subtitle = AppResources.Wizard_Correction_TripCorrectionCompletedPage_AlreadyCorrectedSubtitle;
                return;
            }

            // Any other state counts as a completed correction. The remaining attempts then choose
            // the message: 0 gives an error-styled message with the next allowed time, 1 gives a
            // plain one-attempt message, and 2 or more give none.
            Title = AppResources.Wizard_Correction_TripCorrectionCompletedPage_Title;
            Subtitle = AppResources.Wizard_Correction_TripCorrectionCompletedPage_Introduction;

            if (tripCorrectionResult.CorrectionResult.NumberOfRemainingAttempts == 0)
            {
                SetNoAttemptsLeftValidationMessage(tripCorrectionResult.CorrectionResult.TimeOfNextAllowedAttempt);
                ShowValidationMessage = true;
                IsErrorValidationMessage = true;
                return;
            }

            if (tripCorrectionResult.CorrectionResult.NumberOfRemainingAttempts == 1)
            {
                SetOneAttemptLeftValidationMessage();
                ShowValidationMessage = true;
                IsErrorValidationMessage = false;
                return;
            }
        }

        private void SetNoAttemptsLeftValidationMessage(DateTimeOffset? timeOfNextAllowedAttempt)
        {
            // The label is split on the literal "{0}". The resource must contain that placeholder
            // so that labelParts[1] exists. If it is missing, the index throws
            // IndexOutOfRangeException, and any text after a second placeholder is dropped.
            var labelParts = AppResources.Wizard_Correction_TripCorrectionCompletedPage_NoRemainingAttemptsLabel.Split(new[] { "{0}" }, StringSplitOptions.None);
            ValidationMessageStart = labelParts[0];
            // The next allowed attempt time goes between the two label parts, formatted by the
            // time service with the short date format.
            ValidationMessageMiddle = _timeService.GetDateTimeLabel(timeOfNextAllowedAttempt, AppResources.DateFormatShort, false);
            ValidationMessageEnd = labelParts[1];
        }

        private void SetOneAttemptLeftValidationMessage()
        {
            var label = AppResources.Wizard_Correction_TripCorrectionCompletedPage_WithRemainingAttemptsLabel;
            var remainingAttempts = AppResources.Wizard_Correction_TripCorrectionCompletedPage_RemainingAttemptsTimes;
            var labelParts = label.Split(new[] { "{0}" }, StringSplitOptions.None);
            ValidationMessageStart = labelParts[0];
            // The count is fixed at "1" because this method runs only in the one-remaining-attempt
            // branch. The result is "1", a space and the resource's unit word.
            ValidationMessageMiddle = string.Concat("1", " ", remainingAttempts);
            ValidationMessageEnd = labelParts[1];
        }
    }
}
