/*
 * Builds a wizard page that takes its view model from the app's service provider, points the view
 * model's next-button command at a page for binding by IBAN, then binds the view model.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.RegioBank;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.RegioBank;

public partial class
    FindRegioBankIbanCardYouWantToLinkPage : IRequirePaymentCardRefresh
{
    private readonly FindRegioBankIbanCardYouWantToLinkPageViewModel _viewModel;

    public FindRegioBankIbanCardYouWantToLinkPage() : base(true)
    {
        InitializeComponent();

        this._viewModel = Startup.ServiceProvider.GetService<FindRegioBankIbanCardYouWantToLinkPageViewModel>();

        // The command is set before the binding context, so the bindings read it when the context
        // is applied.
        this._viewModel.NextButtonClickCommand = new Command(async () => { await this.Navigation.PushAsync(new BindTokenByIbanPageRegioBank()).ConfigureAwait(false); });

        this.BindingContext = this._viewModel;
    }
}
