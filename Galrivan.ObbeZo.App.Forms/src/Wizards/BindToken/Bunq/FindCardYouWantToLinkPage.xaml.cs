/*
 * Modal page that builds its XAML layout, takes its view model from the app-wide service provider
 * and binds the layout to it.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Bunq;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Bunq;

public partial class FindCardYouWantToLinkPage : ModalPage, IRequirePaymentCardRefresh
{
    private readonly FindCardYouWantToLinkPageViewModel _viewModel;

    public FindCardYouWantToLinkPage() : base(true)
    {
        InitializeComponent();
        // GetService returns null when the view model type is not registered, so the page would
        // then have no binding source.
        _viewModel = Startup.ServiceProvider.GetService<FindCardYouWantToLinkPageViewModel>();
        // This runs after InitializeComponent, so the bindings declared in the XAML resolve
        // against this view model once the controls exist.
        BindingContext = _viewModel;
    }
}
