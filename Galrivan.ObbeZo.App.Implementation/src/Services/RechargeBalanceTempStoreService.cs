/*
 * Holds a starting balance in memory only; nothing is persisted beyond this instance.
 */
using System.Diagnostics.CodeAnalysis;

namespace Galrivan.ObbeZo.App.Implementation.Services
{
    [ExcludeFromCodeCoverage]
    public class RechargeBalanceTempStoreService : IRechargeBalanceTempStoreService
    {
        public decimal InitialBalance { get; set; }
    }
}
