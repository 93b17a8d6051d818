/*
 * Supplies the customer service page with localized FAQ entries, phone numbers and screen-reader
 * labels, most of them static properties read straight from the resources. The constructor builds
 * the FAQ web address from the configured web base URL and a resource path, then wires two
 * commands. One dials a phone number through the platform dialer, and the other opens the FAQ
 * address through a BrowserCommand. IsOvPasPilotUser is true when at least one of four feature
 * flags is enabled. Dialing failures are reported to crash tracking and swallowed, so a failed
 * call does not propagate out of the command.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Service;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages
{
    /// <summary>
    /// ViewModel for ServicePage
    /// </summary>
    public class ServicePageViewModel : BasePageWithNoticesViewModel
    {
        private readonly IFeatureFlagService _featureService;
        /// <summary>
        /// Unlike the neighbouring FAQ properties, this exposes only the short question text, not a
        /// FaqItem.
        /// </summary>
        public static string HowToPreventFaultyBankCardTravelQuestion => AppResources.ServicePage_Faq_HowToPreventFaultyBankCardTravelQuestion_ShortText;
        /// <summary>
        /// The short-text resource is passed as both the first and second constructor argument,
        /// with the full text third, and every read builds a new FaqItem instance.
        /// </summary>
        public static FaqItem HowToHandleMissedCheckoutQuestion => new FaqItem(AppResources.ServicePage_Faq_HowToHandleMissedCheckout_ShortText, AppResources.ServicePage_Faq_HowToHandleMissedCheckout_ShortText, AppResources.ServicePage_Faq_HowToHandleMissedCheckout_FullText);

        public static FaqItem HowDoTokensGetCheckedQuestion => new FaqItem(AppResources.ServicePage_Faq_HowDoTokensGetChecked_ShortText, AppResources.ServicePage_Faq_HowDoTokensGetChecked_ShortText, AppResources.ServicePage_Faq_HowDoTokensGetChecked_FullText);

        public Uri FrequentlyAskedQuestionsUrl { get; set; }
   
        public static string FrequentlyAskedQuestions => AppResources.ServicePage_FrequentlyAskedQuestions;
   
        public static string ServicePhoneNumber => AppResources.ServicePage_CustomerServicePhoneNumber;

        public static string OvPasPilotCustomerServicePhoneNumber => AppResources.ServicePage_OvPasPilotCustomerServicePhoneNumber;

        /// <summary>
        /// Joins five resource strings with single spaces into one accessibility label: call-us
        /// text, number, opening times, button role and tap-twice hint, so "A","B","C","D","E"
        /// becomes "A B C D E".
        /// </summary>
        public static string ContactUsAccessibilityText => string.Join(" ", [AppResources.ServicePage_ContactCard_CallUs, ServicePhoneNumber, AppResources.ServicePage_CustomerServiceOpeningTimes, AppResources.Accessibility_Button, AppResources.Accessibility_TapTwiceToCall]);

        /// <summary>
        /// Same five-part shape as ContactUsAccessibilityText, but with the pilot number and the
        /// pilot opening times.
        /// </summary>
        public static string OvPasPilotContactUsAccessibilityText => string.Join(" ", [AppResources.ServicePage_ContactCard_CallUs, OvPasPilotCustomerServicePhoneNumber, AppResources.ServicePage_OvPasPilotCustomerServiceOpeningTimes, AppResources.Accessibility_Button, AppResources.Accessibility_TapTwiceToCall]);

        /// <summary>
        /// Evaluated on every read with no caching, and the || chain stops at the first enabled
        /// flag.
        /// </summary>
        public bool IsOvPasPilotUser => _featureService.IsEnabled(FeatureFlags.RequestPhysicalOVpasEnabled) || _featureService.IsEnabled(FeatureFlags.OVpasKoppelenEnabled) || _featureService.IsEnabled(FeatureFlags.RequestDigitalGoogleOVpasEnabled) || _featureService.IsEnabled(FeatureFlags.RequestDigitalAppleOVpasEnabled);

        public ICommand OpenPhoneNumberCommand { get; set; }
        public ICommand FrequentlyAskedQuestionCommand { get; set; }
        public ICommand ShowMoreFrequentlyAskedQuestionsCommand { get; set; }
        public ICommand ShowAdditionalSupportOptionsCommand { get; set; }
        public ICommand NavigateToHowToPreventFaultyBankCardTravelPageCommand { get; set; }

        [ExcludeFromCodeCoverage]
        private static void OnOpenPhoneNumberClicked(string phoneNumber)
        {

                                   try
                        {
                            // The extension receives the Dutch country code resource along with
                            // the raw number, and its result is what the MAUI PhoneDialer opens.
                            PhoneDialer.Open(phoneNumber.ToPhoneNumber(AppResources.ServicePage_DutchPhoneCountryCode));
                        }
                        catch (Exception ex)
                        {
                            // Any exception, such as the dialer not being supported on the device,
                            // is sent to App Center and not rethrown, so the tap cannot crash the
                            // page.
                            Crashes.TrackError(ex);
                        }

        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="noticesViewModel">Notice stuff</param>
        /// <param name="analyticsService">To track the page visits</param>
        /// <param name="browserService">To open urls in the browser</param>
        /// <param name="featureService">To open features logic</param>
        public ServicePageViewModel(NoticesViewModel noticesViewModel, IAnalyticsService analyticsService, IBrowserService browserService, IFeatureFlagService featureService,ObbeZoApiConfiguration configuration) : base(noticesViewModel, analyticsService)
        {
            _featureService = featureService;
            // The resource path is appended by plain string concatenation with no separator added,
            // so a base of "B/" and a path "p" give "B/p".
            var baseUrl = configuration.ApiOptions.WebBaseUrl.ToString();
            // Uri's string constructor throws if the combined text is not a valid absolute URI,
            // which would fail construction of the whole view model.
            FrequentlyAskedQuestionsUrl = new Uri($"{baseUrl}{AppResources.ServicePage_FrequentlyAskedQuestionsUrl}");
            // Command<string> passes the binding's CommandParameter string straight to the static
            // handler.
            OpenPhoneNumberCommand = new Command<string>(OnOpenPhoneNumberClicked);

            // Relies on FrequentlyAskedQuestionsUrl already being set above, and reuses the FAQ
            // resource text as the command's label.
            ShowMoreFrequentlyAskedQuestionsCommand =
            new BrowserCommand(FrequentlyAskedQuestions, FrequentlyAskedQuestionsUrl, analyticsService,
                               browserService);
        }
    }
}
