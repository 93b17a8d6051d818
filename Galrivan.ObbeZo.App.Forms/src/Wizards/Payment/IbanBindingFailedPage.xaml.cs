/*
 * Code-behind for a page that resolves its view model from the app service provider, makes the
 * view model's try-again command push a new IBAN binding page on the main thread, and enables the
 * Lottie animation shortly after construction.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Payment;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Payment;

[ExcludeFromCodeCoverage]
public partial class IbanBindingFailedPage
{
    private readonly IbanBindingFailedPageViewModel _ibanBindingFailedPageViewModel;
    private Task InitializeLottie { get; set; }
    
    public IbanBindingFailedPage()
    {
        InitializeComponent();
        // The task starts before the view model is bound, and its 50 ms delay means the animation
        // is only enabled after the constructor has returned.
        InitializeLottie = InitializeLottieAsync();
        
        // The null-forgiving operator assumes the view model is registered; if it is not, setting
        // TryAgainCommand throws.
        _ibanBindingFailedPageViewModel = Startup.ServiceProvider.GetService<IbanBindingFailedPageViewModel>()!;
        _ibanBindingFailedPageViewModel.TryAgainCommand = new Command(() =>
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PushAsync(new BindTokenByIbanPage()).ConfigureAwait(false);
            });
        });

        BindingContext = _ibanBindingFailedPageViewModel;
    }
    
    private async Task InitializeLottieAsync()
    {
        await Task.Delay(50);
        LottieAnimation.IsAnimationEnabled = true;
    }
}
