/*
 * Shows a modal page whose XAML bindings read from a view model taken from the application's
 * service provider and set as the binding context.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Milaria;
using Galrivan.ObbeZo.App.Forms.Pages;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Milaria;

public partial class FindCardYouWantToLinkPage : ModalPage, IRequirePaymentCardRefresh
{
    private readonly FindCardYouWantToLinkPageViewModel _viewModel;

    public FindCardYouWantToLinkPage() : base(true)
    {
        InitializeComponent();
        // GetService returns null when this view model type is not registered, which would leave
        // the page's bindings without a source.
        _viewModel = Startup.ServiceProvider.GetService<FindCardYouWantToLinkPageViewModel>();
        BindingContext = _viewModel;
    }
}
