/*
 * Gives an instruction page of the bind-token wizard its localized texts: a title, an
 * introduction, two cause labels with descriptions, and a finish label. The texts are static and
 * read from the resources on each access, so they follow the current resource culture. The finish
 * command holds no logic here and is assigned from outside.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken
{
    public class PaymentCardInstructionPaymentPageViewModel : BasePageViewModel
    {
        public PaymentCardInstructionPaymentPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
        {
        }

        public static string Title => Content.AppResources.Wizard_BindToken_PaymentCardInstructionPaymentPage_Title;

        public static string Introduction => Content.AppResources.Wizard_BindToken_PaymentCardInstructionPaymentPage_Introduction;

        public static string CauseOneLabel => Content.AppResources.Wizard_BindToken_PaymentCardInstructionPaymentPage_CauseOneLabel;

        public static string CauseOneDescription => Content.AppResources.Wizard_BindToken_PaymentCardInstructionPaymentPage_CauseOneDescription;

        public static string CauseTwoLabel => Content.AppResources.Wizard_BindToken_PaymentCardInstructionPaymentPage_CauseTwoLabel;

        public static string CauseTwoDescription => Content.AppResources.Wizard_BindToken_PaymentCardInstructionPaymentPage_CauseTwoDescription;

        public static string Finish => Content.AppResources.Wizard_BindToken_PaymentCardInstructionPaymentPage_OptionFinish;

        /// <summary>
        /// Stays null until a caller assigns it; nothing happens on finish inside this class.
        /// </summary>
        public ICommand ActionFinish { get; set; }
    }
}
