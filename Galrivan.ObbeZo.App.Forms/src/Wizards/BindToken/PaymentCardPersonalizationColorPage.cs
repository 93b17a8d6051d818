/*
 * Runs the card-color step of the bind-token wizard. The constructor resolves the view model from
 * Startup's service provider, maps its card summary, reports the navigation and binds it. The
 * footer's primary button saves the color and moves on only if the view model reports success.
 * Skip resets the color to its default and always moves on. Which page comes next depends on the
 * view model's answer.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Shared.Extensions;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

[XamlCompilation(XamlCompilationOptions.Compile)]
[ExcludeFromCodeCoverage]
public partial class PaymentCardPersonalizationColorPage : BaseModalPageNoCancel, IRequirePaymentCardRefresh
{
    private readonly PaymentCardPersonalizeColorPageViewModel _viewModel;

    public PaymentCardPersonalizationColorPage()
    {
        InitializeComponent();

        _viewModel = Startup.ServiceProvider.GetService<PaymentCardPersonalizeColorPageViewModel>();

        _viewModel.PaymentCardViewModel.MapTokenSummaryWithXtat(_viewModel.PaymentCard);
        _viewModel.NavigatedToPage();

        // Assigned before BindingContext is set, so bindings read this command when they are first
        // evaluated.
        _viewModel.SkipCommand = new AsyncRelayCommand(SkipCommand);
        BindingContext = _viewModel;
        Footer.PrimaryButtonCommand = new AsyncRelayCommand(NextTapped);
    }

    private async Task NextTapped()
    {
        _viewModel.AnalyticsService.LogButtonPressed(Footer.PrimaryButtonText);
        // ConfigureAwait(false) may resume off the UI thread, which is why OpenNextPage posts
        // navigation through MainThread.
        await _viewModel.SavePaymentCardAsync().ConfigureAwait(false);
        if (_viewModel.PersonalizePaymentCardColorSuccessful)
        {
            await OpenNextPage();
        }
    }

    private async Task SkipCommand()
    {
        _viewModel.ResetColorToDefaultValue();
        await OpenNextPage();
    }

    private async Task OpenNextPage()
    {
        // True pushes the preferences page onto the current stack. False opens the card-added page
        // with the same PaymentCard through PushAndClearNavigationStackAsync.
        if (await _viewModel.ShowPushNotificationPage())
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PushAsync(new CardNotificationPreferencesPage(), true).ConfigureAwait(false);
            });
        }
        else
        {   
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Navigation.PushAndClearNavigationStackAsync(new CardAddedPage(_viewModel.PaymentCard), true).ConfigureAwait(false);
            });
        }
    }
}
