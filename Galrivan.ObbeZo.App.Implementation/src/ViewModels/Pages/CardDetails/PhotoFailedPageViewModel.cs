/*
 * Backs the photo-failed page, holding the photo the capture step stored in the shared input
 * object and a try-again command assigned from outside.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails
{
    public class PhotoFailedPageViewModel : BasePageViewModel
    {
        public ICommand TryAgainCommand { get; set; }

        public byte[] Photo { get; set; }

        public PhotoFailedPageViewModel(PersonalAccountDataUserInput personalAccountDataUserInput, IAnalyticsService analyticsService)
            : base(analyticsService) => Photo = personalAccountDataUserInput.Photo;
    }
}
