/*
 * Builds the trip correction confirmation page by resolving its view model from the service
 * provider and giving it navigation commands. These push a help page, pop back one page, close the
 * modal, or replace the stack with a completed page that carries the correction result. The view
 * model is then initialized with the trip summary and selected stop, and only then bound.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Correction;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Correction;

/// <summary>
/// Represents the trip correction confirmation page
/// </summary>
public partial class TripCorrectionConfirmationPage : BaseModalPage, IRequireRefreshAfterTripCorrection
{
    #region attributes

    private readonly TripCorrectionConfirmationPageViewModel _viewModel;

    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    public TripCorrectionConfirmationPage(TripSummaryViewModel tripSummaryViewModel, LocalizedStop selectedStop)
    {
        InitializeComponent();

        _viewModel = Startup.ServiceProvider.GetService<TripCorrectionConfirmationPageViewModel>();
        _viewModel.WhyNoAmountHelpCommand = new Command(async () =>
        {
            // Pushed inside the current navigation stack, so the user can come back here.
            await Navigation.PushAsync(new TripCorrectionWhyNoAmountHelpPage()).ConfigureAwait(false);
        });

        _viewModel.ChangeStopCommand = new Command(async () =>
        {
            // Pops only this page, returning to the page beneath it within the modal.
            await Navigation.PopAsync().ConfigureAwait(false);
        });

        _viewModel.CloseButtonCommand = new Command(async () =>
        {
            // Dismisses the whole modal rather than a single page.
            await Navigation.PopModalSafeAsync().ConfigureAwait(false);
        });

        _viewModel.CorrectionCompletedCommand = new Command<TripCorrectionResult>((TripCorrectionResult correctionResult) =>
        {
            // Need to switch to main thread to push the success page
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // Clearing the stack stops back navigation from reaching this confirmation page.
                await Navigation.PushAndClearNavigationStackAsync(new TripCorrectionCompletedPage(correctionResult), false);
            });
        });

        // Called after every command is assigned, so the commands already exist when
        // initialization runs.
        _viewModel.Initialize(tripSummaryViewModel, selectedStop);

        // Bound last, so the view first sees the view model fully initialized.
        BindingContext = _viewModel;
    }
}
