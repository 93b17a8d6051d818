using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Forms.Controls;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.Payment;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Debt;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Debt
{
    public partial class BlockedPaymentCardDebtCausePage
    {
        private readonly BlockedPaymentCardDebtCausePageViewModel _viewModel;

        public BlockedPaymentCardDebtCausePage()
        {
            InitializeComponent();

            _viewModel = Startup.ServiceProvider.GetService<BlockedPaymentCardDebtCausePageViewModel>();
            _viewModel.NoDebtCommand = CreateNoDebtCommand(Navigation);
            _viewModel.PaymentButtonCommand = CreatePaymentCommand(Navigation, _viewModel);
            BindingContext = _viewModel;
        }

        /// <summary>
        /// The load finds no debt on a pool thread, so the hand-off returns to the main thread.
        /// </summary>
        internal static Command CreateNoDebtCommand(INavigation navigation) => new(() => MainThread.BeginInvokeOnMainThread(async () =>
            await navigation.PushAndClearNavigationStackAsync(new NoDebtPage())));

        internal static Command CreatePaymentCommand(INavigation navigation, BlockedPaymentCardBasePageViewModel viewModel) => new(async () =>
            await navigation.PushAsync(new SelectPaymentMethodPage(new Amount(viewModel.OpenDebt), StartPaymentOptions.SettleDebt)));

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _viewModel.NavigatedToPage();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _viewModel.NavigatedFromPage();
        }

        /// <summary>
        /// The page and the values around the template, as the page's InitializeComponent hands
        /// them over.
        /// </summary>
        private abstract class TemplateLoader
        {
            internal BlockedPaymentCardDebtCausePage root;
            internal object[] parentValues;

            /// <summary>
            /// The trip row: the view showing the trip it is bound to.
            /// </summary>
            protected static View Bind(View view, BindableProperty tripViewModelProperty)
            {
                view.SetBinding(tripViewModelProperty, new Binding("."));
                return view;
            }
        }

        private sealed class TripItemTemplateLoader : TemplateLoader
        {
            internal object LoadDataTemplate() => Bind(new TripItemView(), TripItemView.TripViewModelProperty);
        }

        private sealed class TripSupplementItemTemplateLoader : TemplateLoader
        {
            internal object LoadDataTemplate() => Bind(new TripSupplementItemView(), TripSupplementItemView.TripViewModelProperty);
        }

        /// <summary>
        /// A group of debt trips: the group's name above its trips.
        /// </summary>
        private sealed class DebtTripTemplateLoader : TemplateLoader
        {
            internal object LoadDataTemplate() => root.CreateTripSummaryGroupTemplate().CreateContent();
        }
    }
}
