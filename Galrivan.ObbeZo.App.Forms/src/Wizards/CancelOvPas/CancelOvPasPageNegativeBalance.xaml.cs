using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.CancelOvPas;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.CancelOvPas
{
    public partial class CancelOvPasPageNegativeBalance : BaseModalPage
    {
        public CancelOvPasPageNegativeBalance()
        {
            InitializeComponent();

            // The view model comes from the service container; the command is attached before it
            // becomes the binding context, so the binding sees it set from the start.
            var viewModel = Startup.ServiceProvider.GetService<CancelOvPasPageNegativeBalanceViewModel>();
            viewModel.NextPageCommand = new Command(async () =>
            {
                // A negative balance is settled by topping up, and clearing the stack stops
                // back-navigation into the cancel wizard.
                await Navigation.PushAndClearNavigationStackAsync(new ChangeBalancePage(Implementation.ViewModels.Patterns.ChangeBalanceMode.Recharge));
            });
            BindingContext = viewModel;
        }
    }
}
