/*
 * Displays a TripCorrectionResult in a modal page without a cancel option. The constructor
 * resolves its view model from the app's service provider, initializes it with the result, sets
 * its close command to pop the modal, and binds it as the page's data source.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Correction;
using Galrivan.ObbeZo.App.Shared.Extensions;
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Correction;

public partial class TripCorrectionCompletedPage : BaseModalPageNoCancel, IRequireRefreshAfterTripCorrection
{
    private readonly TripCorrectionCompletedPageViewModel _viewModel;

    public TripCorrectionCompletedPage(TripCorrectionResult tripCorrectionResult)
    {
        InitializeComponent();
        _viewModel = Startup.ServiceProvider.GetService<TripCorrectionCompletedPageViewModel>();
        _viewModel.Initialize(tripCorrectionResult);

        _viewModel.CloseButtonCommand = new Command(async () => { await Navigation.PopModalSafeAsync().ConfigureAwait(false); });
        // Bound last, so the first binding pass already sees the initialized result and the close
        // command.
        BindingContext = _viewModel;
    }
}
