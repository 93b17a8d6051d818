/*
 * Shows a payment receipt bound to a view model, which is resolved from the app's service provider
 * and initialized with the given identifiers. The page supplies the view model's correction
 * action, which opens the trip correction intro as a modal. While the page is visible, it also
 * listens for the view model's clipboard-copy event. Handlers are attached in OnAppearing and
 * removed in OnDisappearing, so repeated appearances do not stack duplicate subscriptions.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Extensions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Extensions;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.Correction;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.DesignSystem.Forms.Behaviors;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class PaymentReceiptPage : BaseContentPage
{
	private readonly PaymentReceiptPageViewModel _paymentReceiptPageViewModel;

	public PaymentReceiptPage(Guid xbot, string paymentId)
	{
		InitializeComponent();

		_paymentReceiptPageViewModel = Startup.ServiceProvider.GetService<PaymentReceiptPageViewModel>();

		_paymentReceiptPageViewModel.Initialize(xbot, paymentId);

		// The view model gets the command from the page, and the page performs the navigation.
		_paymentReceiptPageViewModel.ActionStartCorrection = new Command<TripSummaryViewModel>(async tripSummaryViewModel =>
		{
			await StartCorrectionAsync(tripSummaryViewModel).ConfigureAwait(false);
		});

		// Set last, so bindings see a view model that is already initialized and has its
		// correction command.
		BindingContext = _paymentReceiptPageViewModel;
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();

		_paymentReceiptPageViewModel.CopyToClipboard += OnCopyToClipboard;
		InfoButton.Clicked += OnInfoButtonClicked;
	}

	protected override void OnDisappearing()
	{
		base.OnDisappearing();

		_paymentReceiptPageViewModel.CopyToClipboard -= OnCopyToClipboard;
		InfoButton.Clicked -= OnInfoButtonClicked;
	}

	private async Task StartCorrectionAsync(TripSummaryViewModel tripSummaryViewModel)
	{
		// The named style comes from the app resources and styles the modal navigation page.
		var modalPageStyle = ResourceDictionaryHelper.GetResourceValue<Style>("ModalNavigationPage");

		await this.PushModalAsync(new TripCorrectionIntroPage(tripSummaryViewModel), hideNavigationBarForRoot: true, modalPageStyle: modalPageStyle).ConfigureAwait(false);
	}

	private async void OnInfoButtonClicked(object sender, EventArgs e)
	{
		// Detaching first means extra taps push no second help page until OnAppearing attaches the
		// handler again.
		InfoButton.Clicked -= OnInfoButtonClicked;

		await this.PushModalAsync(new PaymentReceiptOverviewHelpPage(), hideNavigationBarForRoot: true).ConfigureAwait(false);
	}

	private static async void OnCopyToClipboard(object sender, CopyServiceReferenceIdToClipboardEventArgs e)
	{
		// Clipboard, screen-reader and toast calls are marshalled to the main thread because the
		// event may be raised elsewhere.
		await MainThread.InvokeOnMainThreadAsync(async () =>
		{
			await Clipboard.SetTextAsync(e.ServiceReferenceId).ConfigureAwait(false);
			ObbeZoSemanticScreenReader.AnnounceWithDelay(AppResources.PaymentReceiptPage_SrfidCopiedToClipboard);
			await Toast.Make(AppResources.PaymentReceiptPage_SrfidCopiedToClipboard, fontSize: 14).Show();
		}).ConfigureAwait(false);
	}

	public void RefreshReceipt()
	{
		// Public so code outside the page can make the view model fetch the receipt again.
		_paymentReceiptPageViewModel.RetrievePaymentReceiptCommand.Execute(true);
	}
}
