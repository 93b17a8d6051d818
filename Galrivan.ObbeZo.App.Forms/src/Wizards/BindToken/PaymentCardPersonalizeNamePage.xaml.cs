/*
 * Lets the user name a payment card in a modal wizard step, then pushes the color page. The
 * constructor resolves the view model and wires the skip and next commands. Next saves the name
 * and advances only on success, while skip resets the name and advances anyway. Validation
 * failures refocus the name entry while the page is shown.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PaymentCardPersonalizeNamePage : BaseModalPageNoCancel, IRequirePaymentCardRefresh
{
	private readonly PaymentCardPersonalizeNamePageViewModel _viewModel;

	public PaymentCardPersonalizeNamePage()
	{
		InitializeComponent();

		_viewModel = Startup.ServiceProvider.GetService<PaymentCardPersonalizeNamePageViewModel>()!;
		_viewModel.PaymentCardViewModel.MapTokenSummaryWithXtat(_viewModel.PaymentCard);
		_viewModel.PaymentCardViewModel.CurrentState = Implementation.Model.LayoutState.None;
		_viewModel.SkipCommand = new Command(SkipCommand);

		_viewModel.NavigatedToPage();

		BindingContext = _viewModel;
		Footer.PrimaryButtonCommand = new AsyncRelayCommand(NextTapped);
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();
		// Subscribed only while visible and removed on disappearing, so a hidden page never takes
		// focus and the handler is not added twice when the page reappears.
		_viewModel.NameValidationFailed += NameValidationFailed;
	}

	protected override void OnDisappearing()
	{
		base.OnDisappearing();
		_viewModel.NameValidationFailed -= NameValidationFailed;
	}

	private void NameValidationFailed(object sender, EventArgs e)
	{
		NameEntry.Focus();
	}

	private void OnPopularOptionTapped(object sender, EventArgs e)
	{
		// A missing tap parameter sets the name to null.
		_viewModel.Name = ((TappedEventArgs)e)?.Parameter?.ToString();
	}

	private async Task NextTapped()
	{
		// ConfigureAwait(false) may resume off the main thread, which is why navigation is sent
		// back to the main thread before pushing the next page.
		await _viewModel.SavePaymentCardNameAsync().ConfigureAwait(false);
		if (_viewModel.PersonalizePaymentCardNameSuccessful)
		{
			OpenPaymentCardPersonalizationColorPage();
		}
	}

	private void SkipCommand()
	{
		_viewModel.ResetNameToDefaultValue();
		OpenPaymentCardPersonalizationColorPage();
	}

	private void OpenPaymentCardPersonalizationColorPage()
	{
		MainThread.BeginInvokeOnMainThread(async () =>
		{
			await Navigation.PushAsync(new PaymentCardPersonalizationColorPage());
		});
	}
}
