/*
 * Builds a modal page that takes its view model from the app's service provider, gives it a close
 * command that pops this modal, and binds the page to it.
 */
using CommunityToolkit.Maui.Extensions;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Shared.Extensions;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Microsoft.Maui.Controls;
using System.Windows;
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

public partial class IbanCsnAlreadyKnownPage : BaseModalPage
{
    private readonly IbanCsnAlreadyKnownPageViewModel _viewModel;

    public IbanCsnAlreadyKnownPage()
    {
        InitializeComponent();
        // The view model must be registered with the container; otherwise GetService returns null
        // and the next line throws.
        _viewModel = Startup.ServiceProvider.GetService<IbanCsnAlreadyKnownPageViewModel>();
        // Assigned before BindingContext, so the bindings find the close command already set.
        _viewModel.ActionClose = new Command(async void () => await Navigation.PopModalSafeAsync(true));
        BindingContext = _viewModel;
    }
}
