/*
 * Shows the selected card's debt: its trip groups fill DebtTripsLayout and the footer button pays.
 * Both commands are shared with BlockedPaymentCardDebtCausePage.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Debt;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Debt
{
    /// <summary>
    /// The open debt of the selected card, its unpaid trips behind a toggle, and the way to pay it.
    /// </summary>
    public partial class BlockedPaymentActionPage
    {
        private readonly BlockedPaymentCardActionPageViewModel _viewModel;

        public BlockedPaymentActionPage()
        {
            InitializeComponent();

            _viewModel = Startup.ServiceProvider.GetService<BlockedPaymentCardActionPageViewModel>();
            // When no debt turns up, NoDebtPage replaces the whole navigation stack, on the main
            // thread.
            _viewModel.NoDebtCommand = BlockedPaymentCardDebtCausePage.CreateNoDebtCommand(Navigation);
            BindableLayout.SetItemTemplate(DebtTripsLayout, new DataTemplate(new DebtTripGroupTemplate().LoadDataTemplate));
            // The amount is read from OpenDebt when the button is tapped, not when the command is
            // made.
            Footer.PrimaryButtonCommand = BlockedPaymentCardDebtCausePage.CreatePaymentCommand(Navigation, _viewModel);
            BindingContext = _viewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // NavigatedToPage and NavigatedFromPage are paired with appearing and disappearing,
            // and run each time the page shows or hides.
            _viewModel.NavigatedToPage();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _viewModel.NavigatedFromPage();
        }

        private void OnTripsToggleTapped(object sender, TappedEventArgs e)
        {
            _viewModel.IsOpen = !_viewModel.IsOpen;
        }
    }
}
