/*
 * Resolves this page's view model from the app-wide service provider, wires its close command to
 * dismiss the modal this page sits in, then binds the page to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

public partial class TravelWithDigitalPaymentCardFirstPage : IRequirePaymentCardRefresh
{
    private readonly TravelWithDigitalPaymentCardFirstPageViewModel _viewModel;

    public TravelWithDigitalPaymentCardFirstPage() : base(true)
    {
        InitializeComponent();
        this._viewModel = Startup.ServiceProvider.GetService<TravelWithDigitalPaymentCardFirstPageViewModel>();
        // The close command is assigned before the binding context is set, so bindings already see
        // it when they first attach.
        this._viewModel.CloseButtonClickCommand = new Command(async () =>
        {
            await Navigation.PopModalSafeAsync(true).ConfigureAwait(false);
        });
        this.BindingContext = this._viewModel;
    }
}
