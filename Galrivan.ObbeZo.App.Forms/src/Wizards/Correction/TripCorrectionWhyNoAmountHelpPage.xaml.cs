/*
 * Code-behind for a modal help page that takes its view model from the app's service provider and
 * replaces the view model's finish command, so that finishing pops this page off the navigation
 * stack.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Correction;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Correction;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TripCorrectionWhyNoAmountHelpPage : BaseModalPageNoCancel, IRequireRefreshAfterTripCorrection
{
    private readonly TripCorrectionWhyNoAmountHelpPageViewModel _viewModel;

    public TripCorrectionWhyNoAmountHelpPage()
    {
        InitializeComponent();
        _viewModel = Startup.ServiceProvider.GetService<TripCorrectionWhyNoAmountHelpPageViewModel>();

        // Override to close this help page when finishing
        _viewModel.FinishButtonCommand = new AsyncRelayCommand(async () => { await Navigation.PopAsync().ConfigureAwait(false); });

        // The binding context is set after the command is replaced, so the bindings see the
        // popping command when they are first evaluated.
        BindingContext = _viewModel;
    }
}
