/*
 * Shows a modal wizard page that takes its view model from the app's service container and sets
 * the view model's next command to push the IBAN bind-token page.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Sns;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Sns;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FindSnsIbanCardYouWantToLinkPage : ModalPage, IRequirePaymentCardRefresh
{
    private readonly FindSnsIbanCardYouWantToLinkPageViewModel _viewModel;

    public FindSnsIbanCardYouWantToLinkPage()
        : base(true)
    {
        InitializeComponent();
        _viewModel = Startup.ServiceProvider.GetService<FindSnsIbanCardYouWantToLinkPageViewModel>();
        // The command is assigned before BindingContext, so bindings see it as soon as the context
        // is attached, without needing a change notification.
        _viewModel.NextButtonClickCommand = new Command(async () =>
        {
            // Nothing runs after the push, so the continuation need not resume on the UI thread.
            await Navigation
                .PushAsync(new BindTokenByIbanPageSns(), animated: true)
                .ConfigureAwait(false);
        });
        BindingContext = _viewModel;
    }
}
