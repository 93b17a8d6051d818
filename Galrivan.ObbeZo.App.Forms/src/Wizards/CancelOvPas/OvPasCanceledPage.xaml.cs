using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.CancelOvPas;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.CancelOvPas;

/// <summary>
/// This page provides the view for the OvPas cancelation
/// process.
/// </summary>
[ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class OvPasCanceledPage : BaseModalPage,
    IRequirePaymentCardRefresh
{
    private readonly OvPasCanceledPageViewModel _viewModel;
    private Task InitializeLottie { get; set; }

    public OvPasCanceledPage()
    {
        InitializeComponent();

        // Started without awaiting, so the constructor does not wait for the delay.
        InitializeLottie = InitializeLottieAsync();

        _viewModel = Startup.ServiceProvider.GetService<OvPasCanceledPageViewModel>();
        // Closes the wizard, returning to the start screen (its stack holds only this page).
        _viewModel.NextPageCommand = new AsyncRelayCommand(async () =>
        {
            await Navigation.PopModalAsync();
        });

        BindingContext = _viewModel;
    }

    private async Task InitializeLottieAsync()
    {
        // The XAML starts the animation disabled; turning it on only after this short delay lets
        // the page render first.
        await Task.Delay(50);//allow UI to update
        LottieAnimation.IsAnimationEnabled = true;
    }
}
