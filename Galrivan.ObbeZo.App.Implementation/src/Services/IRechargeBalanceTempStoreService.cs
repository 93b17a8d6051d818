/*
 * Holds an initial balance as a decimal for the recharge flow.
 */
namespace Galrivan.ObbeZo.App.Implementation.Services
{
    public interface IRechargeBalanceTempStoreService
    {
        decimal InitialBalance { get; set; }
    }
}
