/*
 * Shows the cancel wizard's positive-balance step by resolving its view model from the service
 * provider, giving it a next command that opens the balance page in withdraw mode, and binding it
 * to the page.
 */
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.CancelOvPas;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.CancelOvPas
{
    public partial class CancelOvPasPagePositiveBalance : BaseModalPage
    {
        private readonly CancelOvPasPagePositiveBalanceViewModel _viewModel;

        public CancelOvPasPagePositiveBalance()
        {
            InitializeComponent();
            
            _viewModel = Startup.ServiceProvider.GetService<CancelOvPasPagePositiveBalanceViewModel>();

            _viewModel.NextPageCommand = new Command(async () =>
            {
                // Withdraw mode pays out the positive balance, and clearing the stack leaves no
                // way back into the wizard.
                await Navigation.PushAndClearNavigationStackAsync(new ChangeBalancePage(Implementation.ViewModels.Patterns.ChangeBalanceMode.Withdraw));
            });
            BindingContext = _viewModel;
        }
    }
}
