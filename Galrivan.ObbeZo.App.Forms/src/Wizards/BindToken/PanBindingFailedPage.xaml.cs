/*
 * Modal page shown when card-number binding fails: the constructor starts a delayed animation
 * start-up, gets its view model from the service provider, and gives it a retry command that opens
 * the cards overview page.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Microsoft.Extensions.DependencyInjection;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

[ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PanBindingFailedPage : BaseModalPage
{
    private readonly PanBindingFailedPageViewModel _panBindingFailedPageViewModel;

    /// <summary>
    /// Holds the task started in the constructor, which does not await it.
    /// </summary>
    private Task InitializeLottie { get; set; }

    public PanBindingFailedPage()
    {
        InitializeComponent();

        InitializeLottie = InitializeLottieAsync();

        _panBindingFailedPageViewModel = Startup.ServiceProvider.GetService<PanBindingFailedPageViewModel>();
        // The command is assigned before BindingContext is set, so bindings find it when the
        // context is attached.
        _panBindingFailedPageViewModel.TryAgainCommand = new Command(() =>
        {
            // Navigation runs on the main thread, as UI navigation requires.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PushAsync(new CardsOverviewPage()).ConfigureAwait(false);
            });
        });

        BindingContext = _panBindingFailedPageViewModel;
    }

    private async Task InitializeLottieAsync()
    {
        // Give a little delay when page if freshly opened
        await Task.Delay(50);

        LottieAnimation.IsAnimationEnabled = true;
    }
}
