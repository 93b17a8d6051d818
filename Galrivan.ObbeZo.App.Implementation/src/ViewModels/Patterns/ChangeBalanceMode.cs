/*
 * Whether a balance change is a recharge or a withdrawal.
 */
namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;

public enum ChangeBalanceMode
{
    Recharge,
    Withdraw
}
