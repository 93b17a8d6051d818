/*
 * Kinds of payment flow that can be started, from settling debt to binding by IBAN.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model.Options;

public enum StartPaymentOptions
{
    SettleDebt,
    RechargeBalance,
    BuyPhysicalOvPas,
    BuyDigitalOvPas,
    BindTokenByIban
}
