/*
 * Shows a modal page for a failed payment retrieval, resolving its view model from the app's
 * service provider, giving it the transaction id and reason, and binding the page to it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Payment;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Payment;

[ExcludeFromCodeCoverage]
public partial class PaymentRetrieveFailed : BaseModalPage,  IRequirePaymentCardRefresh
{
    private readonly PaymentNotYetCompletedPageViewModel _paymentNotYetCompletedPageViewModel;

    public PaymentRetrieveFailed(Guid transActionId, TransactionReason reason)
    {
        InitializeComponent();
        // The view model must be registered in Startup.ServiceProvider, since GetService returns
        // null otherwise.
        _paymentNotYetCompletedPageViewModel = Startup.ServiceProvider.GetService<PaymentNotYetCompletedPageViewModel>() ;
        _paymentNotYetCompletedPageViewModel!.TransactionId = transActionId;
        _paymentNotYetCompletedPageViewModel.TransactionReason = reason;
        // Binding comes after both properties are set, so the bindings first read the filled-in
        // transaction values.
        BindingContext = _paymentNotYetCompletedPageViewModel;
    }
}
