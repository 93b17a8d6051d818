/*
 * Passes the binding service a failure callback that sets ErrorMessage to the technical-error
 * text; the ErrorMessage setter then also signals ShowErrorMessage, which is true for any
 * non-empty message.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Milaria
{
    /// <summary>
    /// Milaria wizard page that starts card binding from its next button.
    /// </summary>
    public class FindCardYouWantToLinkPageViewModel : BasePageViewModel
    {
        private string _errorMessage;

        public ICommand NextButtonClickCommand { get; set; }

        public bool ShowErrorMessage { get { return !string.IsNullOrEmpty(ErrorMessage); } }

        public string ErrorMessage
		{
			get { return _errorMessage; }
			set 
			{
				SetProperty(ref _errorMessage, value);
				// Raised by hand because ShowErrorMessage is derived from ErrorMessage and has no
				// setter of its own.
				OnPropertyChanged(nameof(ShowErrorMessage));
			}
        }

        public FindCardYouWantToLinkPageViewModel(IAnalyticsService analyticsService, IPanBindingService panBindingService) : base(analyticsService)
        {
            // The lambda given to StartPanBindingAsync is how a failure reaches this page's error
            // text.
            NextButtonClickCommand = new Command(() => panBindingService.StartPanBindingAsync(() => ErrorMessage = AppResources.TechnicalError).ConfigureAwait(false));
        }
    }
}
