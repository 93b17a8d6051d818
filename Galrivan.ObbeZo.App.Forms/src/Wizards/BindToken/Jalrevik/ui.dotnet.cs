/*
 * Builds a compiled-XAML modal page for the card-linking wizard, then takes its view model from
 * the app's service container as the binding source; CS0105 (duplicate using) warnings are muted
 * around the usings.
 */
#pragma warning disable CS0105
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
#pragma warning restore CS0105
namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Jalrevik {
    [global::Microsoft.Maui.Controls.Xaml.XamlCompilationAttribute (global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
    public partial class FindCardYouWantToLinkPage : global::Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts.ModalPage, global::Galrivan.ObbeZo.App.Forms.Pages.Wizards.IRequirePaymentCardRefresh {
        private readonly global::Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Jalrevik.FindCardYouWantToLinkPageViewModel _viewModel;

        public FindCardYouWantToLinkPage () : base (true) {
            // Runs before BindingContext is set so the bindings declared in XAML already exist
            // when their source arrives.
            InitializeComponent ();
            _viewModel = global::Galrivan.ObbeZo.App.Forms.Startup.ServiceProvider.GetService <global::Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Jalrevik.FindCardYouWantToLinkPageViewModel>();
            BindingContext = _viewModel;
        }
    }
}
