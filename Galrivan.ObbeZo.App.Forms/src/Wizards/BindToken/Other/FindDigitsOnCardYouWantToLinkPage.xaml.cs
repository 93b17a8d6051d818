/*
 * Sets up a modal card-linking wizard page: it resolves its view model from the service provider,
 * makes the view model's no command push the next page for the same bank, then binds the view
 * model.
 */
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Other;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Other;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FindDigitsOnCardYouWantToLinkPage : ModalPage, IRequirePaymentCardRefresh
{
    private readonly FindDigitsOnCardYouWantToLinkPageViewModel _viewModel;

    public FindDigitsOnCardYouWantToLinkPage(Banks selectedBank) : base(true)
    {
        InitializeComponent();

        // GetService returns null for an unregistered type, so the view model must be registered
        // or the assignment below throws.
        _viewModel = Startup.ServiceProvider.GetService<FindDigitsOnCardYouWantToLinkPageViewModel>();

        // The lambda captures selectedBank, so the pushed page receives the bank chosen when this
        // page was built.
        _viewModel.NoButtonClickCommand = new Command(async () => 
        {
            await Navigation.PushAsync(new HaveYouTraveledWithPaymentCardPage(selectedBank)).ConfigureAwait(false);
        });

        BindingContext = _viewModel;
    }
}
