/*
 * Drives the tap-instruction page of the bind-token wizard. It picks the title and both step texts
 * from CardType and offers a command that opens a help page in the preferred browser. The
 * constructor captures the web base URL as a string once, and the more-info command builds each
 * URL from that string plus a resource path. Debit and DigitalDebit each have their own texts,
 * while Credit and any other value yield null.
 */
using System;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken
{
    public class PaymentCardInstructionTapPageViewModel : BasePageViewModel
    {
        public PaymentCardInstructionTapPageViewModel(
            IAnalyticsService analyticsService,
            IBrowserService browserService,
            ObbeZoApiConfiguration configuration
            ) : base(analyticsService)
        {
            // Read once at construction, so the command keeps this string even if the
            // configuration's URL changes later.
            var baseurl = configuration.ApiOptions.WebBaseUrl.ToString();
            ActionMoreInfo = new Command(async () =>
            {
                // Plain string concatenation, so the separator must come from the base or the
                // path, e.g. a base ending in "/" plus the path "help" gives the base followed by
                // "help"; a malformed result makes the Uri constructor throw.
                var url = new Uri(baseurl + Content.AppResources.Wizard_BindToken_PaymentCardInstructionTapPage_UrlMoreInfo);
                await browserService.OpenInPreferredBrowserAsync(url).ConfigureAwait(false);
            });
        }

        public ICommand ActionMoreInfo { get; private set; }
        public ICommand ActionFinish { get; set; }

        /// <summary>
        /// Has no change notification, so it must be set before the page reads the derived texts.
        /// </summary>
        public CardType CardType { get; set; }
        /// <summary>
        /// Credit has an explicit null arm, the same result as the default arm, so no title is
        /// shown for it.
        /// </summary>
        public string Title => CardType switch
        {
            CardType.Credit => null,
            CardType.Debit => Content.AppResources.Wizard_BindToken_PaymentCardInstructionTapPage_Title_Debit,
            CardType.DigitalDebit => Content.AppResources.Wizard_BindToken_PaymentCardInstructionTapPage_Title_DigitalDebit,
            _ => null
        };
        public string StepOneDescription => CardType switch
        {
            CardType.Credit => null,
            CardType.Debit => Content.AppResources.Wizard_BindToken_PaymentCardInstructionTapPage_StepOneDescription_Debit,
            CardType.DigitalDebit => Content.AppResources.Wizard_BindToken_PaymentCardInstructionTapPage_StepOneDescription_DigitalDebit,
            _ => null
        };
        public string StepTwoDescription => CardType switch
        {
            CardType.Credit => null,
            CardType.Debit => Content.AppResources.Wizard_BindToken_PaymentCardInstructionTapPage_StepTwoDescription_Debit,
            CardType.DigitalDebit => Content.AppResources.Wizard_BindToken_PaymentCardInstructionTapPage_StepTwoDescription_DigitalDebit,
            _ => null
        };
    }
}
