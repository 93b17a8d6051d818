/*
 * Resolves this modal page's view model and gives it a next-page command that ends the token
 * order, then replaces the navigation stack with the canceled page on success.
 */
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.CancelOvPas;
using Galrivan.ObbeZo.App.Shared.Extensions;
using Microsoft.Extensions.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.CancelOvPas;

public partial class CancelOvPasPage : BaseModalPage
{
	public CancelOvPasPage()
	{
		InitializeComponent();

		var viewModel = Startup.ServiceProvider.GetService<CancelOvPasPageViewModel>();
		viewModel.NextPageCommand = new AsyncRelayCommand(async () =>
		{ 
			var result = await viewModel.EndTokenOrderAsync();

			// Navigates only when the call returned true and left no error message set.
			if(viewModel.ErrorMessage == null && result)
			{
				// Navigation runs on the main thread because it follows an awaited call.
				MainThread.BeginInvokeOnMainThread(async () =>
				{
					await Navigation.PushAndClearNavigationStackAsync(new OvPasCanceledPage()).ConfigureAwait(false);
				});
			}
		});
		viewModel.SetDefaultValues();

		BindingContext = viewModel;
	}
}
