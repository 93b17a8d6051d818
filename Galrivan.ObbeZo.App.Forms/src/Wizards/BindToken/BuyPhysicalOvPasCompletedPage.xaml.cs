/*
 * Code-behind for a modal wizard page. The constructor builds the XAML, resolves its view model
 * from the application service provider, and gives it a next-page command that pops this modal
 * through the PopModalSafeAsync extension.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Shared.Extensions;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls.Xaml;
using System.Diagnostics.CodeAnalysis;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

[ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class BuyPhysicalOvPasCompletedPage : BaseModalPage, IRequirePaymentCardRefresh
{
    private readonly BuyPhysicalOvPasCompletedPageViewModel _viewModel;
    public BuyPhysicalOvPasCompletedPage()
    {
        InitializeComponent();
        _viewModel = Startup.ServiceProvider.GetService<BuyPhysicalOvPasCompletedPageViewModel>();
        
        _viewModel.NextPageCommand = new AsyncRelayCommand(
            async () =>
            {
                await Navigation.PopModalSafeAsync();
            });
        // The binding context is set after the command is assigned, so the first binding pass
        // already finds it.
        BindingContext = _viewModel;
    }
}
