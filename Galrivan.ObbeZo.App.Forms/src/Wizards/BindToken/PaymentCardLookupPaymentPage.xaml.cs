/*
 * Sets up a modal wizard page: its view model comes from the app's service provider, gets two
 * commands that push the next wizard page for the payment-found and not-found outcomes, and is
 * then bound as the page's data context.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common;

#nullable disable

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PaymentCardLookupPaymentPage : BaseModalPage, IRequirePaymentCardRefresh
	{
		private readonly PaymentCardLookupPaymentPageViewModel _viewModel;

		public PaymentCardLookupPaymentPage()
		{
			InitializeComponent();

			// GetService returns null when the type is not registered, and the assignments below
			// would then throw.
			_viewModel = Startup.ServiceProvider.GetService<PaymentCardLookupPaymentPageViewModel>();
			_viewModel.ActionPaymentNotFound = new AsyncRelayCommand(
				async () => await Navigation.PushAsync(new PaymentCardInstructionPaymentPage()).ConfigureAwait(false));
			_viewModel.ActionPaymentFound = new AsyncRelayCommand(
				async () => await Navigation.PushAsync(new PaymentCardBindByServiceReferenceIdPage()).ConfigureAwait(false));
			// Set after both commands are assigned, so bindings read them when first evaluated.
			BindingContext = _viewModel;
		}
	}
}
