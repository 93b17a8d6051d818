/*
 * Starts payment transactions, each returning a Uri: settling debt, recharging balance, buying an
 * OV-pas and validating an IBAN. It also reads one transaction by invoice id and reason, and
 * checks whether debt settlement may start for an xbot.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
namespace Galrivan.ObbeZo.App.Implementation.Business;

public interface ITransactions
{
    Task<Uri> StartNewSettleDebtTransactionAsync(TransactionPaymentMethod paymentMethod, Guid xbot);

    Task<Uri> StartNewRechargeBalanceTransactionAsync(TransactionPaymentMethod paymentMethod, Guid xbot, int amount);

    Task<Uri> StartNewBuyOvPasTransactionAsync(TransactionPaymentMethod paymentMethod, int initialBalance, BuyOvPasType ovPasType);

    Task<Uri> StartNewIbanValidationTransactionAsync(string iban, int csn);

    Task<TransactionDetails> GetTransactionAsync(Guid invoiceId, TransactionReason transactionReason);

    Task<bool> GetIsAbleToStartDebtTransactionOnTokenAsync(Guid xbot);
}
