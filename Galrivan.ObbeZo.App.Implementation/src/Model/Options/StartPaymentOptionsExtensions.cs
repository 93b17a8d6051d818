/*
 * Maps an API transaction reason to StartPaymentOptions; for an OvPas purchase, the optional type
 * chooses between digital and physical.
 */
using Api = Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Model.Options;

public static class StartPaymentOptionsExtensions
{
    public static StartPaymentOptions ToStartPaymentOptions(this Api.TransactionReason transactionReason, Api.BuyOvPasType? buyOvPasType) =>
        transactionReason switch
        {
            Api.TransactionReason.Payment => StartPaymentOptions.SettleDebt,
            Api.TransactionReason.Loading => StartPaymentOptions.RechargeBalance,
            Api.TransactionReason.IbanBinding => StartPaymentOptions.BindTokenByIban,
            Api.TransactionReason.OvpasPurchase =>
                buyOvPasType is Api.BuyOvPasType.Digital
                    ? StartPaymentOptions.BuyDigitalOvPas
                    : StartPaymentOptions.BuyPhysicalOvPas,
            _ => throw new ArgumentOutOfRangeException(nameof(transactionReason), transactionReason, null)
        };
}
