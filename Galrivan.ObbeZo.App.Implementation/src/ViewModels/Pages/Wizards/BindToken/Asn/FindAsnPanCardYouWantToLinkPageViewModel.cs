/*
 * Backs the page that starts PAN binding for an ASN card. The next button calls the PAN binding
 * service and passes it a callback; if the service invokes that callback, ErrorMessage is set to
 * the technical error. ShowErrorMessage follows ErrorMessage so the view can show or hide the
 * message.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Asn
{
    /// <summary>
    ///     VieWmodel for 'Which card do you want to add' page.
    /// </summary>
    public class FindAsnPanCardYouWantToLinkPageViewModel : BasePageViewModel
    {
        private string? _errorMessage;

        public ICommand NextButtonClickCommand { get; set; }

        public static string AccessibilityLabel => AppResources.FindAsnPanCardYouWantToLinkPage_Title + " " + AppResources.FindAsnPanCardYouWantToLinkPage_Introduction;

        public bool ShowErrorMessage => !string.IsNullOrEmpty(ErrorMessage);

        public string? ErrorMessage
        {
            get => _errorMessage;
            set
            {
                SetProperty(ref _errorMessage, value);
                // ShowErrorMessage is derived, so it needs its own notification. Any non-empty
                // message makes it true, and null or empty makes it false.
                OnPropertyChanged(nameof(ShowErrorMessage));
            }
        }

        public FindAsnPanCardYouWantToLinkPageViewModel(IAnalyticsService analyticsService, IPanBindingService panBindingService) : base(analyticsService)
        {
            NextButtonClickCommand = new Command(async () =>
            {
                // The lambda sets only ErrorMessage. When and whether it runs is up to the binding
                // service.
                await panBindingService.StartPanBindingAsync(()=> ErrorMessage = AppResources.TechnicalError).ConfigureAwait(false);
            });
        }
    }
}
