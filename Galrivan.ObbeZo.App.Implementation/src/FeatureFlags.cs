/*
 * Names the feature toggles. Their numeric values follow declaration order from zero, so
 * reordering changes any value stored or compared as a number.
 */
namespace Galrivan.ObbeZo.App.Implementation
{
    public enum FeatureFlags
    {
        OVpasKoppelenEnabled,
        RequestPhysicalOVpasEnabled,
        WithdrawBalanceEnabled,
        TopUpBalanceEnabled,
        IbanKoppelenEnabled,
        AccountBasedAgeDiscountEnabled,
        OrderOVpasWithBalanceEnabled,
        RequestDigitalAppleOVpasEnabled,
        RequestDigitalGoogleOVpasEnabled,
        TestRequestDigitalOVpasEnabled,
        EndOVpasEnabled,
        OVpasLowBalanceNotificationEnabled
    }
}
