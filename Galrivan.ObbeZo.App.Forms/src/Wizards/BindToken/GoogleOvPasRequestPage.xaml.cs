/*
 * Shows a modal wizard page that gets its view model from the app service provider, sets up its
 * retry and next-step commands, and starts the card request each time the page appears. The
 * next-step command runs on the main thread. On Android it goes to the add-to-wallet page; on
 * other platforms it closes the modal.
 */
#pragma warning disable CA1416
#pragma warning disable
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken
{
	[global::Microsoft.Maui.Controls.Xaml.XamlCompilation(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
	public partial class GoogleOvPasRequestPage : global::Galrivan.ObbeZo.App.Forms.Pages.BasePages.BaseModalPageNoCancel, global::Galrivan.ObbeZo.App.Forms.Pages.Wizards.IRequirePaymentCardRefresh
	{
		private readonly global::Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.GoogleOvPasRequestPageViewModel _viewModel;

		public GoogleOvPasRequestPage()
		{
			InitializeComponent();

			_viewModel = global::Galrivan.ObbeZo.App.Forms.Startup.ServiceProvider.GetService<global::Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.GoogleOvPasRequestPageViewModel>();
			// Retry calls the same request method that OnAppearing starts.
			_viewModel.TryAgainCommand = new global::CommunityToolkit.Mvvm.Input.AsyncRelayCommand(_viewModel.RequestOvCardAsync);

			// Navigation is sent to the main thread because the command may be run from the
			// background request.
			_viewModel.NavigateToNextPageCommand = new global::Microsoft.Maui.Controls.Command(() => global::Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(async () =>
			{
				if (global::Microsoft.Maui.Devices.DeviceInfo.Platform == global::Microsoft.Maui.Devices.DevicePlatform.Android)
				{
					await global::Galrivan.ObbeZo.App.Shared.Extensions.INavigationExtensions.PushAndClearNavigationStackAsync(Navigation, new global::Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.OvPasAddToWalletPage()).ConfigureAwait(false);
				}
				else
				{
					await global::Galrivan.ObbeZo.App.Shared.Extensions.INavigationExtensions.PopModalSafeAsync(Navigation, true).ConfigureAwait(false);
				}
			}));

			BindingContext = _viewModel;
		}

		protected override bool OnBackButtonPressed()
		{
			// Returning true consumes the hardware back press, so it does not leave this page.
			return true;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// The request is not awaited, so OnAppearing returns at once.
			Task.Run(_viewModel.RequestOvCardAsync);
		}
	}
}
#pragma warning restore
#pragma warning restore CA1416
