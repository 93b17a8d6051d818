/*
 * Shows a modal page, with no cancel, for a failed payment-card bind identified by a service
 * reference ID and an amount in cents. The constructor resolves a view model from the app's
 * service provider, copies both values into it, gives it a close command, and only then binds it.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

/// <summary>
/// PaymentCardBindByServiceReferenceIdFailedPage
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PaymentCardBindByServiceReferenceIdFailedPage :
    BaseModalPageNoCancel, IRequirePaymentCardRefresh
{
    private readonly PaymentCardBindByServiceReferenceIdFailedPageViewModel _viewModel;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="serviceReferenceId"></param>
    /// <param name="amountInCents"></param>
    public PaymentCardBindByServiceReferenceIdFailedPage(string serviceReferenceId, int amountInCents)

    {
        InitializeComponent();

        // GetService returns null when the type is not registered, and the ! only silences the
        // compiler, so a missing registration fails at the next line.
        _viewModel = Startup.ServiceProvider.GetService<PaymentCardBindByServiceReferenceIdFailedPageViewModel>()!;

        _viewModel.ServiceReferenceId = serviceReferenceId;
        _viewModel.AmountInCents = amountInCents;

        _viewModel.ActionCloseCommand = new Command(async void () =>
            await Navigation.PopModalSafeAsync(true).ConfigureAwait(false));

        // Assigned last so the bindings see the ID, the amount and the command already set.
        BindingContext = _viewModel;
    }
}
