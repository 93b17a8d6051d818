/*
 * Modal failure page whose close command pops the modal and whose view model comes from the
 * service provider.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.RechargeBalance;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.RechargeBalance;

public partial class ShowRechargedBalanceFailedPage : BaseModalPageNoCancel, IRequirePaymentCardRefresh
{
    public ShowRechargedBalanceFailedPage()
    {
        // Set before InitializeComponent, because the get-only property gives no change notice and
        // must already hold the command when the XAML is loaded.
        CloseCommand = new Command(async () => await Navigation.PopModalSafeAsync());
        InitializeComponent();
        BindingContext = Startup.ServiceProvider.GetService<ShowRechargedBalanceFailedPageViewModel>();
    }

    public Command CloseCommand { get; }
}
