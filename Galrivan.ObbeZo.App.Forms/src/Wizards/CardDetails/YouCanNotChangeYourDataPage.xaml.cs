/*
 * Shows a modal page with no cancel option that tells the user a named attribute can't be changed,
 * and offers a back command that closes the modal.
 */
namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.CardDetails;

using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;

[SuppressMessage("ReSharper", "PossibleInvalidOperationException")]
[ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class YouCanNotChangeYourDataPage : BaseModalPageNoCancel
{
    private readonly YouCanNotChangeYourDataPageViewModel _viewModel;

    public YouCanNotChangeYourDataPage(string attributeName)
    {
        InitializeComponent();

        // The view model comes from the app-wide service provider, not from constructor injection.
        _viewModel = Startup.ServiceProvider.GetService<YouCanNotChangeYourDataPageViewModel>();
        _viewModel.AttributeName = attributeName;
        // Back pops this page off the modal stack.
        _viewModel.BackCommand = new Command(async () => await Navigation.PopModalAsync());

        // Bound after the attribute name and command are set.
        BindingContext = _viewModel;
    }
}
