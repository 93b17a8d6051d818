/*
 * Sets up a modal trip-correction step: it resolves its view model from the app's service
 * provider, attaches commands that push the stop-selection and confirmation pages, initializes the
 * view model with the given trip summary, and only then binds it.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Correction;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Correction;

public partial class TripCorrectionCorrectPage : BaseModalPage, IRequireRefreshAfterTripCorrection
{
    private readonly TripCorrectionCorrectPageViewModel _viewModel;

    public TripCorrectionCorrectPage(TripSummaryViewModel tripSummaryViewModel)
    {
        InitializeComponent();
        _viewModel = Startup.ServiceProvider.GetService<TripCorrectionCorrectPageViewModel>();

        _viewModel.ActionSearchStop = new Command(async () =>
        {
            // The stop options are read when the command runs, so they come from the trip summary
            // set by Initialize.
            await Navigation.PushAsync(
                    new TripCorrectionSelectStopPage(_viewModel.TripSummaryViewModel.CorrectionStopOptions))
                .ConfigureAwait(false);
        });

        _viewModel.ActionContinue = new Command(async () =>
        {
            // Continue does nothing until a stop has been chosen.
            if (_viewModel.SelectedStop != null)
            {
                await Navigation.PushAsync(new TripCorrectionConfirmationPage(_viewModel.TripSummaryViewModel,
                        _viewModel.SelectedStop))
                    .ConfigureAwait(false);
            }
        });

        _viewModel.Initialize(tripSummaryViewModel);

        BindingContext = _viewModel;
    }
}
