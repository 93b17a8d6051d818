/*
 * Final page of the trip-export wizard: it resolves its view model from the app service provider,
 * initializes it with the email, binds it, makes Continue close the modal, and enables the Lottie
 * animation shortly after construction.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.TripExport;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.TripExport;

[ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TripExportCompletePage
{
    private readonly TripExportCompletePageViewModel _viewModel;

    /// <summary>
    /// Keeps the startup task begun in the constructor, which cannot await it.
    /// </summary>
    private Task InitializeLottie { get; set; }

    public TripExportCompletePage(string email)
    {
        InitializeComponent();
        _viewModel = Startup.ServiceProvider.GetService<TripExportCompletePageViewModel>();
        _viewModel.Initialize(email);
        // Continue pops the modal page instead of pushing another wizard step.
        _viewModel.ContinueButtonCommand = new AsyncRelayCommand(async () =>
        {
            await Navigation.PopModalSafeAsync(true).ConfigureAwait(false);
        });
        BindingContext = _viewModel;

        InitializeLottie = InitializeLottieAsync();
    }

    private async Task InitializeLottieAsync()
    {
        // Waits 50 ms so the animation is enabled after the constructor has returned, not during
        // it.
        await Task.Delay(50);
        LottieAnimation.IsAnimationEnabled = true;
    }
}
