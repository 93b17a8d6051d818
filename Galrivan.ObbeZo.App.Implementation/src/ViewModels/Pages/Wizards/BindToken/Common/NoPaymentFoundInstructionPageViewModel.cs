/*
 * Supplies a title, an introduction, two labelled cause descriptions and a finish caption for an
 * instruction page, plus a finish command set from outside.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common
{
	[ExcludeFromCodeCoverage(Justification = "This viewmodel does not contain any logic")]
	public class NoPaymentFoundInstructionPageViewModel : BasePageViewModel
    {
        /// <summary>
        /// Each text is read from AppResources on every access rather than cached.
        /// </summary>
        public static string Title => AppResources.Wizard_BindToken_NoPaymentFoundInstructionPage_Title;
        public static string Introduction => AppResources.Wizard_BindToken_NoPaymentFoundInstructionPage_Introduction;
        public static string CauseOneLabel => AppResources.Wizard_BindToken_NoPaymentFoundInstructionPage_CauseOneLabel;
        public static string CauseOneDescription => AppResources.Wizard_BindToken_NoPaymentFoundInstructionPage_CauseOneDescription;
        public static string CauseTwoLabel => AppResources.Wizard_BindToken_NoPaymentFoundInstructionPage_CauseTwoLabel;
        public static string CauseTwoDescription => AppResources.Wizard_BindToken_NoPaymentFoundInstructionPage_CauseTwoDescription;
		public static string Finish => AppResources.Wizard_BindToken_NoPaymentFoundInstructionPage_OptionFinish;

        /// <summary>
        /// Not assigned in this class; the finish behavior comes from whoever sets it.
        /// </summary>
        public ICommand ActionFinish { get; set; }


        public NoPaymentFoundInstructionPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
        {
        }
    }
}
