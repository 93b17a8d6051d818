/*
 * Resolves the page's view model from the app's service provider, gives it two commands, then
 * binds the page to it. Each command pushes a newly built wizard page onto this page's navigation
 * stack, animated.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Shapes;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Bunq;
using Galrivan.ObbeZo.DesignSystem.Forms;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Bunq;

public partial class SelectPaymentCardTypePage : ModalPage, IRequirePaymentCardRefresh
{
    private readonly SelectPaymentCardTypePageViewModel _viewModel;

    public SelectPaymentCardTypePage() : base(true)
    {
        InitializeComponent();

        _viewModel = Startup.ServiceProvider.GetService<SelectPaymentCardTypePageViewModel>();

        // The first command opens FindCardYouWantToLinkPage; the second opens
        // HaveYouTraveledWithDigitalPaymentCardPage.
        _viewModel.OpenHaveYouTraveledWithPaymentCardPage = CreateNavigationCommand(
            () => new FindCardYouWantToLinkPage());

        _viewModel.OpenHaveYouTraveledWithDigitalPaymentCardPage = CreateNavigationCommand(
            () => new HaveYouTraveledWithDigitalPaymentCardPage());

        // Set after both commands are assigned, so the bindings' first read already finds them.
        BindingContext = _viewModel;
    }

    /// <summary>
    /// The factory runs on every execution, so each tap pushes a new page instance rather than
    /// reusing one.
    /// </summary>
    private Command CreateNavigationCommand(Func<Page> pageFactory)
    {
        return new Command(async () =>
        {
            var page = pageFactory.Invoke();
            await Navigation.PushAsync(page, true).ConfigureAwait(false);
        });
    }
}
