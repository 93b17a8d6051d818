/*
 * Base for the trip correction wizard pages; it adds to the shared page behaviour only a page
 * title that each subclass must supply.
 */
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Correction
{
    public abstract class TripCorrectionBasePageViewModel : BasePageViewModel
    {
        protected TripCorrectionBasePageViewModel(IAnalyticsService analyticsService)
            : base(analyticsService)
        {
        }

        public abstract string PageTitle { get; }
    }
}
