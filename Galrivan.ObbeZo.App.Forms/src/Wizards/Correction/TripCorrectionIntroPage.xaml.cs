/*
 * Shows the intro step of a trip-correction wizard. The constructor takes its view model from the
 * app's service provider, attaches two navigation commands, initializes the view model with the
 * given trip summary and only then binds it.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Correction;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Correction;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TripCorrectionIntroPage : BaseModalPage, IRequireRefreshAfterTripCorrection
{
    private readonly TripCorrectionIntroPageViewModel _viewModel;

    public TripCorrectionIntroPage(TripSummaryViewModel tripSummaryViewModel)
    {
        InitializeComponent();

        _viewModel = Startup.ServiceProvider.GetService<TripCorrectionIntroPageViewModel>();

        _viewModel.ActionHowRefundHelp = new Command(async () =>
        {
            await Navigation.PushAsync(new TripCorrectionHowRefundHelpPage()).ConfigureAwait(false);
        });

        // The trip summary is read from the view model when the command runs, not when the
        // constructor runs, so it reflects what Initialize stored.
        _viewModel.ActionContinue = new Command(async () =>
        {
            await Navigation.PushAsync(new TripCorrectionCorrectPage(_viewModel.TripSummaryViewModel)).ConfigureAwait(false);
        });

        _viewModel.Initialize(tripSummaryViewModel);
        // Binding comes last, so the first binding pass already sees both commands and the
        // initialized data.
        BindingContext = _viewModel;
    }
}
