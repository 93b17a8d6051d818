/*
 * Drives the last two pages of the trip correction wizard without a back office. The confirmation
 * page gets a Refusing service that throws a 400 ApiException carrying a ValidationProblemDetails.
 * Each theory row sets that problem's Detail and an optional extra property, then checks one of
 * two outcomes: the wizard ends through CorrectionCompletedCommand with a given state, or the page
 * shows a mapped error message. It also checks whether the close button appears. The
 * completed-page test calls Initialize on one view model three times and reads its message flags
 * after each call.
 */
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Correction;
using Microsoft.Maui.Controls;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Implementation;

/// <summary>The correction's last steps: the back office's refusals mapped on the confirmation page, the attempts left on the completed page.</summary>
public class TripCorrectionTests
{
    /// <summary>
    /// Used both as the time of the next allowed attempt, sent as an "O" round-trip string, and as
    /// a reference point for the trip's check-in two days earlier.
    /// </summary>
    private static readonly DateTimeOffset NextAttempt = new(2026, 12, 14, 9, 0, 0, TimeSpan.FromHours(1));

    /// <summary>
    /// Each row holds the refusal detail, the value of its extra property, the TripCorrectionState
    /// name the wizard should end with (null if it should not end), and the expected error message
    /// (null if none). The same status refusal splits on the actual status: COMPLETE shows the
    /// not-correctable message, while CORRECTED ends the wizard as AlreadyCorrected.
    /// </summary>
    public static TheoryData<string, string, string, string> Refusals => new()
    {
        { "TripDoesNotHaveCorrectableStatus", "COMPLETE", null, AppResources.Wizard_Correction_TripCorrectionConfirmationPage_Errors_NotCorrectable },
        { "TripDoesNotHaveCorrectableStatus", "CORRECTED", nameof(TripCorrectionState.AlreadyCorrected), null },
        { "TripCorrectionTermExpired", null, null, AppResources.Wizard_Correction_TripCorrectionConfirmationPage_Errors_TermExpired },
        { "TripCorrectionLimitExceeded", NextAttempt.ToString("O"), nameof(TripCorrectionState.CorrectionLimitReached), null },
        { "InCorrectStopPrivateCode", null, null, AppResources.Wizard_Correction_TripCorrectionConfirmationPage_Errors_Network_IncorrectStop },
    };

    [Theory]
    [MemberData(nameof(Refusals))]
    public async Task ARefusalEndsTheWizardOrShowsTheMessageMappedForIt(string detail, string property, string completedAs, string message)
    {
        var problem = new ValidationProblemDetails { Detail = detail };
        if (property != null)
        {
            // The key depends on the refusal: the limit refusal carries TimeOfNextAllowedAttempt
            // and the status refusal carries ActualTripStatus. Rows with a null property add no
            // key at all.
            problem.AdditionalProperties[detail == "TripCorrectionLimitExceeded" ? "TimeOfNextAllowedAttempt" : "ActualTripStatus"] = property;
        }

        TripCorrectionResult completed = null;
        // The command stands in for navigation; it records the result so the test can see whether
        // the wizard ended and how.
        var confirmation = new TripCorrectionConfirmationPageViewModel(new AnalyticsService(), new Refusing(problem))
        {
            CorrectionCompletedCommand = new Command<TripCorrectionResult>(result => completed = result)
        };
        var trip = new TripSummaryViewModel(new TimeService()).InitializeForOverview(new CroTrip
        {
            Trip = new Trip { Id = 1001, Xbot = Guid.NewGuid(), Status = TripStatus.CheckOutMissing, CheckInTimestamp = NextAttempt.AddDays(-2) }
        });
        // The stop and trip reach Refusing's arguments, but the fake ignores them.
        confirmation.Initialize(trip, new LocalizedStop(new Stop { PrivateCode = "RET-04", LocalizedNames = [] }) { Name = "Zuidplein" });

        await confirmation.ConfirmTripCorrectionAsync();

        // When the wizard did not end, both sides are null, so the rows without a completion
        // compare equal.
        Assert.Equal(completedAs, completed?.TripCorrectionState.ToString());
        Assert.Equal(message, confirmation.ErrorMessage);
        // Of the five rows, the status refusal and the expired term show the close button; the
        // limit and wrong-stop refusals do not.
        Assert.Equal(detail is "TripDoesNotHaveCorrectableStatus" or "TripCorrectionTermExpired", confirmation.ShowCloseButton);
        if (completedAs == nameof(TripCorrectionState.CorrectionLimitReached))
        {
            // The "O" string parsed back must give the same instant, offset included.
            Assert.Equal(NextAttempt, completed.CorrectionResult.TimeOfNextAllowedAttempt);
        }
    }

    [Fact]
    public void TheCompletedPageTellsTheLastAttemptAndWhenNoneIsLeft()
    {
        var completed = new TripCorrectionCompletedPageViewModel(new AnalyticsService(), new TimeService());
        // One attempt left is shown as a plain, non-error message of the count followed by the
        // times text.
        completed.Initialize(new TripCorrectionResult { TripCorrectionState = TripCorrectionState.Successful, CorrectionResult = new CorrectionResult { NumberOfRemainingAttempts = 1 } });
        Assert.Equal((true, false, "1 " + AppResources.Wizard_Correction_TripCorrectionCompletedPage_RemainingAttemptsTimes),
            (completed.ShowValidationMessage, completed.IsErrorValidationMessage, completed.ValidationMessageMiddle));

        // No attempts left turns the message into an error that names the next allowed moment; the
        // test finds its day of the month in the text.
        completed.Initialize(new TripCorrectionResult
        {
            TripCorrectionState = TripCorrectionState.Successful, CorrectionResult = new CorrectionResult { NumberOfRemainingAttempts = 0, TimeOfNextAllowedAttempt = NextAttempt }
        });
        // A successful correction keeps the error animation off even when no attempts are left.
        Assert.Equal((true, true, false), (completed.ShowValidationMessage, completed.IsErrorValidationMessage, completed.ShowErrorAnimation));
        Assert.Contains("14", completed.ValidationMessageMiddle);

        // Reaching the limit hides the validation message and switches the page to the error
        // animation and error title.
        completed.Initialize(new TripCorrectionResult { TripCorrectionState = TripCorrectionState.CorrectionLimitReached, CorrectionResult = new CorrectionResult { TimeOfNextAllowedAttempt = NextAttempt } });
        Assert.Equal((false, true, AppResources.Wizard_Correction_TripCorrectionCompletedPage_ErrorTitle),
            (completed.ShowValidationMessage, completed.ShowErrorAnimation, completed.Title));
    }

    /// <summary>
    /// A fake correction service that refuses every request. Its expression body throws on the call
    /// itself rather than returning a faulted task; an await in the caller meets both cases the
    /// same way.
    /// </summary>
    private sealed class Refusing(ValidationProblemDetails problem) : ITripCorrection
    {
        public Task<CorrectionResult> SendTripCorrectionAsync(Guid xbot, long tripId, string stopPrivateCode) =>
            throw new ApiException<ValidationProblemDetails>("Bad Request", 400, null, problem);
    }
}
