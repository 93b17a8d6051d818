/*
 * Shows the confirmation step of the card-details wizard and binds it to a view model taken from
 * the service provider. When the user continues, it builds an AccountDataCompletedPage for the
 * Create action and passes it to PushAndClearNavigationStackAsync.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;
using Command = Microsoft.Maui.Controls.Command;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.CardDetails;

[ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ConfirmAccountDataPage : BaseModalPage, IRequirePaymentCardRefresh
{
    private readonly ConfirmAccountDataPageViewModel _viewModel;

    public ConfirmAccountDataPage()
    {
        InitializeComponent();
        _viewModel = Startup.ServiceProvider.GetService<ConfirmAccountDataPageViewModel>();
        _viewModel.NextPageCommand = new Command(async void () =>
        {
            // The completed page is built inside the handler, so each run of the command makes a
            // new page that asks the service provider again for its view model.
            await Navigation.PushAndClearNavigationStackAsync(new AccountDataCompletedPage(AccountDataAction.Create));
        });
        BindingContext = _viewModel;
    }
}
