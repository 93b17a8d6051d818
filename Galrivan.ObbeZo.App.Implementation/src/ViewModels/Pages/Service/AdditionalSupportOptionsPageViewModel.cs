/*
 * Backs the additional support page by exposing the alternative contact phone number, a spoken
 * label for it, and a command that opens the device dialer with the number passed as the command
 * parameter. If the dialer fails, the error goes to crash tracking and does not propagate.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.ApplicationModel.Communication;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Service;

public class AdditionalSupportOptionsPageViewModel : BasePageViewModel
{
    public AdditionalSupportOptionsPageViewModel(IAnalyticsService analyticsService, IBrowserService browserService) : base(analyticsService)
    {
        OpenPhoneNumberCommand = new Command<string>((phoneNumber) =>
        {
            OnOpenPhoneNumberClicked(phoneNumber);
        });
    }

    public static string AlternativeContactPhoneNumber => AppResources.AdditionalSupportOptionsPage_AlternativeContactPhoneNumber;

    /// <summary>
    /// Joins three strings with commas for screen readers, e.g. "explanation, number, tap-twice
    /// hint".
    /// </summary>
    public static string PhoneNumberAccessibilityText => string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}", AppResources.AdditionalSupportOptionsPage_PhoneExplanation, AlternativeContactPhoneNumber, AppResources.Accessibility_TapTwiceToCall);

    public ICommand OpenPhoneNumberCommand { get; private set; }

    [ExcludeFromCodeCoverage]
    private static void OnOpenPhoneNumberClicked(string phoneNumber)
    {
        // PhoneDialer.Open can throw, for example on a device without a dialer. The error is
        // logged and the tap then does nothing.
        try
        {
            PhoneDialer.Open(phoneNumber);
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex);
        }
    }
}
