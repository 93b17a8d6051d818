/*
 * Page that takes its view model from the app service provider, points the view model's add-card
 * command at a modal cards overview page, and tells the view model to load whenever the page
 * appears.
 */
#nullable disable
using Maui.Skeleton;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Forms.Extensions;
using Microsoft.Extensions.DependencyInjection;

namespace Galrivan.ObbeZo.App.Forms.Pages.Settings;

public partial class NotificationSettingsPage : BaseContentPage
{
    private NotificationSettingsPageViewModel ViewModel => BindingContext as NotificationSettingsPageViewModel;

    public NotificationSettingsPage()
	{
		InitializeComponent();
		// The view model must be registered with the service provider, because the next line uses
		// it at once.
		BindingContext = Startup.ServiceProvider.GetService<NotificationSettingsPageViewModel>();
		ViewModel.AddPaymentCardCommand = new Command(async () => await this.PushModalAsync(new CardsOverviewPage()));
	}

	protected override async void OnAppearing()
	{
		base.OnAppearing();
		// This runs on every appearance, not only the first, so the view model is asked to load
		// each time.
		await ViewModel.NavigatedToPage();
	}
}
