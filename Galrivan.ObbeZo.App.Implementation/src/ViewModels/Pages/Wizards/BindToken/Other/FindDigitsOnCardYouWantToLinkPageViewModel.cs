/*
 * Starts card binding from the yes command and shows the technical-error text when the binding
 * service invokes the failure callback; ErrorMessage also raises a change for the derived
 * ShowErrorMessage. OtherPanImage picks an illustration by the current language.
 * NoButtonClickCommand is settable and not assigned in this class.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Other
{
    public class FindDigitsOnCardYouWantToLinkPageViewModel : BasePageViewModel
    {
        private readonly ILanguageInfo _languageInfo;
        private string _errorMessage;

        public ICommand YesButtonClickCommand { get; set; }

        public ICommand NoButtonClickCommand { get; set; }

        public bool ShowErrorMessage { get { return !string.IsNullOrEmpty(ErrorMessage); } }

        public string OtherPanImage
		{
            // 'nl' selects other_pan_nl.png, and every other language code falls back to
            // other_pan_en.png. Evaluated on each read.
            get { return _languageInfo.CurrentLanguage().TwoLetterIsoLanguage == "nl" ? "other_pan_nl.png" : "other_pan_en.png"; }
        }
	
		public string ErrorMessage {
			get { return _errorMessage; }
			set {
				SetProperty(ref _errorMessage, value);
				OnPropertyChanged(nameof(ShowErrorMessage));
			}
        }

        public FindDigitsOnCardYouWantToLinkPageViewModel(IAnalyticsService analyticsService, IPanBindingService panBindingService, ILanguageInfo languageInfo) : base(analyticsService)
        {
            _languageInfo = languageInfo;
            YesButtonClickCommand = new Command(async () => await panBindingService.StartPanBindingAsync(() => ErrorMessage = AppResources.TechnicalError).ConfigureAwait(false));
        }
    }
}
