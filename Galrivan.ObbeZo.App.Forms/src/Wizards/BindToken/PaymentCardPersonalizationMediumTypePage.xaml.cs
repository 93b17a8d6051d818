/*
 * Wizard page where the user picks a personalization medium for a payment card before moving on to
 * the name page. The constructor resolves its view model, prepares the card preview and wires the
 * footer and skip commands. Next saves first and moves on only if the save succeeds. Skip resets
 * the medium and moves on without saving.
 */
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using CommunityToolkit.Mvvm.Input;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PaymentCardPersonalizationMediumTypePage : BaseModalPageNoCancel, IRequirePaymentCardRefresh
{
    private readonly PaymentCardPersonalizeMediumTypePageViewModel _viewModel;

    public PaymentCardPersonalizationMediumTypePage()
    {
        InitializeComponent();
        _viewModel = Startup.ServiceProvider.GetService<PaymentCardPersonalizeMediumTypePageViewModel>();
        // Fills the card preview from the view model's own card before the page binds to it.
        _viewModel.PaymentCardViewModel.MapTokenSummaryWithXtat(_viewModel.PaymentCard);
        _viewModel.PaymentCardViewModel.CurrentState = LayoutState.None;
        _viewModel.NavigatedToPage();
        _viewModel.SkipCommand = new Command(SkipCommand);
        BindingContext = _viewModel;
        Footer.PrimaryButtonCommand = new AsyncRelayCommand(NextTapped);
    }

    private async Task NextTapped()
    {
        _viewModel.AnalyticsService.LogButtonPressed(Footer.PrimaryButtonText);
        await _viewModel.SavePaymentCardAsync().ConfigureAwait(false);
        // If the save fails, the user stays on this page.
        if (_viewModel.PersonalizePaymentCardMediumTypeSuccessful)
        {
            OpenPaymentCardPersonalizeNamePage();
        }
    }

    private void SkipCommand()
    {
        // Skipping drops any chosen medium, so the default value is kept.
        _viewModel.ResetMediumToDefaultValue();
        OpenPaymentCardPersonalizeNamePage();
    }

    private void OpenPaymentCardPersonalizeNamePage()
    {
        // The main thread is needed because callers may arrive off the UI thread after
        // ConfigureAwait(false).
        MainThread.BeginInvokeOnMainThread(async () => { await Navigation.PushAsync(new PaymentCardPersonalizeNamePage()).ConfigureAwait(false); });
    }
}
