/*
 * Builds a modal payment-method selection page: the constructor loads the XAML, resolves its view
 * model from the app-wide service provider, hands it the amount and options, then binds the page
 * to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Payment;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using System.Diagnostics.CodeAnalysis;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Payment
{
	[ExcludeFromCodeCoverage]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SelectPaymentMethodPage : BaseModalPage
	{
		#region Fields

		private readonly SelectPaymentMethodPageViewModel _viewModel;

		#endregion
		#region Constructors

		public SelectPaymentMethodPage(Amount amountToPay, StartPaymentOptions startPaymentOptions)
		{
			InitializeComponent();
			_viewModel = Startup.ServiceProvider.GetService<SelectPaymentMethodPageViewModel>();
			// Runs before BindingContext is set, so bindings first read a view model already
			// holding the amount and options.
			_viewModel.NavigatedToPage(amountToPay, startPaymentOptions);
			BindingContext = _viewModel;
		}

		#endregion
	}
}
