/*
 * Options from the BindToken section: time limits for card binding and provisional tokens, a cap
 * on linked cards, and the bank identifiers allowed for IBAN binding.
 */
using System.Diagnostics.CodeAnalysis;

namespace Galrivan.ObbeZo.App.Implementation.Model.Options;

[ExcludeFromCodeCoverage(Justification = "Options for configuration do not need tests")]
public class BindTokenOptions
{
    public static readonly string Position = "BindToken";

    public TimeSpan BindPaymentCardBySrfidTerm { get; set; }

    public int MaxLinkedCardsCount { get; set; }

    public TimeSpan ProvisionalTokenTerm { get; set; }

    public IList<string> IbanBindingAllowedBankIdentifiersList { get; set; }
}
