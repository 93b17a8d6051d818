/*
 * Resolves the onboarding view model from the app's service provider and binds it to the page;
 * when it raises OnboardingFinished, the page switches to the main thread and replaces the
 * navigation stack with a new IdentityPage.
 */
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Onboarding;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class OnboardingPage : BaseContentPage
{
	public OnboardingPage()
	{
		InitializeComponent();

		var viewModel = Startup.ServiceProvider.GetService<OnboardingPageViewModel>();
		// Finished onboarding hands over to sign-in, as the splash screen does once onboarding is completed.
		viewModel.OnboardingFinished += async (_, _) => await MainThread.InvokeOnMainThreadAsync(async () =>
			await Navigation.PushAndClearNavigationStackAsync(new IdentityPage()).ConfigureAwait(false));
		// The binding is set only after the finish handler is attached.
		BindingContext = viewModel;
	}
}
