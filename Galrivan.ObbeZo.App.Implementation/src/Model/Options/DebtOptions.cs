/*
 * Options from the Debt section holding the period in which a debt settlement counts as recent.
 */
using System.Diagnostics.CodeAnalysis;

namespace Galrivan.ObbeZo.App.Implementation.Model.Options;

[ExcludeFromCodeCoverage(Justification = "Options for configuration do not need tests")]
public class DebtOptions
{
    public static readonly string Position = "Debt";

    public TimeSpan RecentDebtSettlementTerm { get; set; }
}
