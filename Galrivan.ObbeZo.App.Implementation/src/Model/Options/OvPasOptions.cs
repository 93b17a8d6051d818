/*
 * Options from the OvPas section with digital and physical OvPas prices and the bounds for balance
 * withdrawal, top-up and total balance.
 */
using System.Diagnostics.CodeAnalysis;

namespace Galrivan.ObbeZo.App.Implementation.Model.Options;

[ExcludeFromCodeCoverage(Justification = "Options for configuration do not need tests")]
public class OvPasOptions
{
    public static readonly string Position = "OvPas";

    /// <summary>
    /// All amounts are int cents; for example, 750 means 7.50 euro.
    /// </summary>
    public int DigitalOvPasPriceInCents { get; set; }

    public int PhysicalOvPasPriceInCents { get; set; }

    public int MinimumBalanceWithdrawalAmountInCents { get; set; }

    public int MaximumBalanceWithdrawalAmountInCents { get; set; }

    public int MinTopUpBalanceAmountInCents { get; set; }

    public int MaxTopUpBalanceAmountInCents { get; set; }

    public int MaxBalanceAmountInCents { get; set; }
}
