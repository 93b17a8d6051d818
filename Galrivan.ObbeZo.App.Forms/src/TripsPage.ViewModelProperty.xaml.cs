using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

namespace Galrivan.ObbeZo.App.Forms.Pages
{
    /// <summary>
    /// Defines the trips page.
    /// </summary>
    public partial class TripsPage : TabContentPage
    {
        /// <summary>
        /// Gets the trips page view model.
        /// </summary>
        public TripsPageViewModel TripsPageViewModel { get; }
    }
}
