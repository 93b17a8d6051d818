using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Galrivan.ObbeZo.App.Forms.Extensions;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.Correction;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.DesignSystem.Forms;
using Galrivan.ObbeZo.DesignSystem.Forms.Behaviors;

#pragma warning disable CA1822 // Mark members as static

namespace Galrivan.ObbeZo.App.Forms.Pages;

/// <summary>
/// Page responsible for displaying the details of a single trip.
/// </summary>
/// <remarks>
/// This page is used to view trip details and initiate corrections.
/// </remarks>
public partial class TripDetailsPage : BaseContentPage
{
    private readonly TripDetailsPageViewModel _tripDetailsPageViewModel;

    /// <summary>
    /// Initializes a new instance of the <see cref="TripDetailsPage"/> class.
    /// </summary>
    /// <param name="xbot">XBot identifier.</param>
    /// <param name="tripId">Trip identifier to load details.</param>
    public TripDetailsPage(Guid xbot, string tripId)
    {
        InitializeComponent();

        // GetService returns null when the view model is not registered, and the calls below would
        // then throw. The container decides whether each page gets its own instance.
        _tripDetailsPageViewModel = Startup.ServiceProvider.GetService<TripDetailsPageViewModel>();
        _tripDetailsPageViewModel.Initialize(xbot, tripId);
        _tripDetailsPageViewModel.ActionStartCorrection = new Command<TripSummaryViewModel>(
            async tripSummaryViewModel => await StartCorrectionAsync(tripSummaryViewModel).ConfigureAwait(false));

        // Assigned last so bindings first evaluate against a view model that is already
        // initialized and has its correction command set.
        BindingContext = _tripDetailsPageViewModel;
    }
    
    private async Task StartCorrectionAsync(TripSummaryViewModel tripSummaryViewModel)
    {
        var resource = ResourceDictionaryHelper.GetResourceValue<Style>("ModalNavigationPage");
        // A new intro page is built for every correction, so each wizard starts from the given
        // trip summary. FullScreen is an iOS-specific presentation setting.
        await this.PushModalAsync(new TripCorrectionIntroPage(tripSummaryViewModel), true, false,
                UIModalPresentationStyle.FullScreen, resource)
            .ConfigureAwait(false);
    }
    
    public void RefreshDetails()
    {
        _tripDetailsPageViewModel.RetrieveTripDetailsCommand.Execute(true);
    }
}
