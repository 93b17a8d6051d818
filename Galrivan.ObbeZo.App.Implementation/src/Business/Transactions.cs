/*
 * Starts payment and validation transactions through ITransactionsClient and reads them back. Each
 * Start method builds a request object stamped with the current UI culture name (for example
 * "en-US") as Locale and returns the Uri the client gives back. The two reads pass their arguments
 * through unchanged.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Business
{
    public class Transactions : ITransactions
    {
        private readonly ITransactionsClient _transactionClient;

        public Transactions(ITransactionsClient transactionClient)
        {
            _transactionClient = transactionClient;
        }

        /// <summary>
        /// Settling debt is tied to one token through xbot, which goes to the client beside the
        /// request rather than inside it.
        /// </summary>
        public Task<Uri> StartNewSettleDebtTransactionAsync(TransactionPaymentMethod paymentMethod, Guid xbot)
        {
            var transaction = new Transaction { PaymentMethod = paymentMethod, Locale = CultureInfo.CurrentUICulture.Name };
            return _transactionClient.StartSettleDebtTransactionAsync(xbot, transaction);
        }

        /// <summary>
        /// Recharging sends the amount inside the request and the token's xbot beside it. The
        /// amount is not checked here, so zero or negative values reach the client as given.
        /// </summary>
        public Task<Uri> StartNewRechargeBalanceTransactionAsync(TransactionPaymentMethod paymentMethod, Guid xbot, int amount)
        {
            var transaction = new RechargeBalanceTransaction { PaymentMethod = paymentMethod, Amount = amount, Locale = CultureInfo.CurrentUICulture.Name };
            return _transactionClient.StartRechargeBalanceTransactionAsync(xbot, transaction);
        }

        /// <summary>
        /// Buying an OV-pas names no token, since the pass does not exist yet. The initial balance
        /// and pass type travel in the request.
        /// </summary>
        public Task<Uri> StartNewBuyOvPasTransactionAsync(TransactionPaymentMethod paymentMethod, int initialBalance, BuyOvPasType ovPasType)
        {
            var transaction = new BuyOvPasTransaction
            {
                PaymentMethod = paymentMethod,
                Locale = CultureInfo.CurrentUICulture.Name,
                InitialOvPasBalance = initialBalance,
                BuyOvPasType = ovPasType
            };

            return _transactionClient.StartBuyOvPasTransactionAsync(transaction);
        }

        /// <summary>
        /// IBAN validation is keyed by csn rather than by a token Guid, and it also carries the
        /// culture name as Locale.
        /// </summary>
        public Task<Uri> StartNewIbanValidationTransactionAsync(string iban, int csn)
        {
            var transaction = new ValidateIbanTransaction { Iban = iban, Csn = csn, Locale = CultureInfo.CurrentUICulture.Name };
            return _transactionClient.StartIbanValidationTransactionAsync(transaction);
        }

        /// <summary>
        /// The reason is passed along with the invoice id, so the client can tell which kind of
        /// transaction the invoice belongs to.
        /// </summary>
        public Task<TransactionDetails> GetTransactionAsync(Guid invoiceId, TransactionReason transactionReason)
        {
            return _transactionClient.GetTransactionAsync(invoiceId, transactionReason);
        }

        public Task<bool> GetIsAbleToStartDebtTransactionOnTokenAsync(Guid xbot)
        {
            return _transactionClient.GetIsAbleToStartDebtTransactionOnTokenAsync(xbot);
        }
    }
}
