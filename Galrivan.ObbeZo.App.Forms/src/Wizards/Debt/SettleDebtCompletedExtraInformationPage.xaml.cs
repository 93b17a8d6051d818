/*
 * Modal wizard page that gets its view model from the app's service provider, binds to it, and
 * closes itself when Done is tapped. The footer's primary button and the Done button share one
 * command, so both close the page the same way.
 */
using CommunityToolkit.Maui;
using CommunityToolkit.Mvvm.Input;
using InputKit.Shared.Validations;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Debt;
using Galrivan.ObbeZo.App.Shared.Extensions;
using static Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Debt.SettleDebtCompletedExtraInformationPageViewModel;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Debt;

public partial class SettleDebtCompletedExtraInformationPage : BaseModalPageNoCancel, IRequirePaymentCardRefresh
{
	private readonly SettleDebtCompletedExtraInformationPageViewModel _settleDebtCompletedExtraInformationPageViewModel;

	public SettleDebtCompletedExtraInformationPage()
	{
		InitializeComponent();

		_settleDebtCompletedExtraInformationPageViewModel = Startup.ServiceProvider.GetService<SettleDebtCompletedExtraInformationPageViewModel>();
		BindingContext = _settleDebtCompletedExtraInformationPageViewModel;

		// Footer and DoneButton exist only after InitializeComponent, and sharing one
		// AsyncRelayCommand disables both buttons while it runs.
		Footer.PrimaryButtonCommand = new AsyncRelayCommand(Done_Tapped);
		DoneButton.Command = Footer.PrimaryButtonCommand;
	}

	private async Task Done_Tapped()
	{
		// No code follows this await, so leaving the UI context has no effect.
		await Navigation.PopModalSafeAsync(true).ConfigureAwait(false);
	}
}
