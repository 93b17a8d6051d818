/*
 * Builds a modal page for a payment not yet completed: it resolves its view model from the
 * app-wide service provider, gives it the transaction id and reason, then binds it.
 */
using System;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.Payment;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Payment;
using System.Diagnostics.CodeAnalysis;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Payment
{
    [ExcludeFromCodeCoverage]
    public partial class PaymentNotYetCompletedPage : BaseModalPage, IRequirePaymentCardRefresh
    {
        private readonly PaymentNotYetCompletedPageViewModel _paymentNotYetCompletedPageViewModel;

        public PaymentNotYetCompletedPage(Guid transActionId,TransactionReason transactionReason)
        {
            InitializeComponent();
            // GetService returns null when the view model is not registered, and the next line
            // would then throw.
            _paymentNotYetCompletedPageViewModel = Startup.ServiceProvider.GetService<PaymentNotYetCompletedPageViewModel>();
            _paymentNotYetCompletedPageViewModel.TransactionId = transActionId;
            _paymentNotYetCompletedPageViewModel.TransactionReason = transactionReason;
            // Set last, so bindings first read a view model that already holds both values.
            BindingContext = _paymentNotYetCompletedPageViewModel;
        }
    }
}
