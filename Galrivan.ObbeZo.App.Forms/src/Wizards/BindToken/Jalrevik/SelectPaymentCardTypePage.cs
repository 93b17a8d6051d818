/*
 * Modal wizard page that lets the user choose a payment card type, binding to its view model and
 * wiring two view-model commands so each one pushes a different follow-up page onto this page's
 * navigation stack.
 */
namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Jalrevik
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Controls.Xaml;
    using Galrivan.ObbeZo.App.Content;
    using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Jalrevik;
    using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

    /// <summary>
    /// SelectPaymentCardTypePage.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectPaymentCardTypePage : ModalPage, IRequirePaymentCardRefresh
    {
        private readonly SelectPaymentCardTypePageViewModel _viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectPaymentCardTypePage"/> class.
        /// </summary>
        public SelectPaymentCardTypePage()
            : base(true)
        {
            this.InitializeComponent();

            // The view model comes from the app-wide service provider, so it must be registered
            // there; GetService returns null otherwise.
            this._viewModel = Startup.ServiceProvider.GetService<SelectPaymentCardTypePageViewModel>();
            this._viewModel.OpenHaveYouTraveledWithPaymentCardPage = this.CreateNavigationCommand<FindCardYouWantToLinkPage>();
            this._viewModel.OpenHaveYouTraveledWithDigitalPaymentCardPage = this.CreateNavigationCommand<HaveYouTraveledWithDigitalPaymentCardPage>();
            // Assigned after both commands are set, so bindings evaluated now already see them.
            this.BindingContext = this._viewModel;
        }

        private Command CreateNavigationCommand<TPage>() where TPage : Page, new()
        {
            // Builds a fresh TPage on every execution; nothing follows the await.
            return new Command(async () => await this.Navigation.PushAsync(new TPage()).ConfigureAwait(false));
        }
    }
}
