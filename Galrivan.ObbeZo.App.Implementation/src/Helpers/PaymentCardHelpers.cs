/*
 * Converts a token's balance in cents to Money; a null token or balance gives zero.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;

namespace Galrivan.ObbeZo.App.Implementation.Helpers;

public static class PaymentCardHelpers
{
    public static Money GetBalance(this TokenSummaryWithXtat token)
        => Money.FromCents((long)(token?.Balance ?? 0));
}
