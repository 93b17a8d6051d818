/*
 * Data shapes for the app configuration answer. The root object carries settings, feature flags,
 * document updates and what's-new keys. The Anonymous variant's settings hold only a minimum
 * supported app version.
 */
namespace Galrivan.ObbeZo.App.Implementation.Api;

/// <summary>
/// Kept in Preferences with System.Text.Json, so every member round-trips there too.
/// </summary>
public class AppSettingsResponseData
{
    /// <summary>
    /// A JSON reader leaves this collection null when the answer omits it, so a reader of the
    /// stored settings cannot count on it being present.
    /// </summary>
    public ICollection<string> IbanBindingAllowedBankIdentifiersList { get; set; }

    /// <summary>
    /// The two terms are TimeSpan values. The exception for a failed card binding carries a term of
    /// the same name.
    /// </summary>
    public TimeSpan ProvisionalTokenTerm { get; set; }

    public TimeSpan BindPaymentCardBySrfidTerm { get; set; }

    public int MaxLinkedCardsCount { get; set; }

    /// <summary>
    /// Prices, limits and balances are whole ints, so each amount is a count of the smallest
    /// currency unit and has no fraction.
    /// </summary>
    public int DigitalOvPasPriceInCents { get; set; }

    public int PhysicalOvPasPriceInCents { get; set; }

    public int MinimumBalanceWithdrawalAmountInCents { get; set; }

    public int MaximumBalanceWithdrawalAmountInCents { get; set; }

    public int OVpasMinTopUpBalanceAmountInCents { get; set; }

    public int OVpasMaxTopUpBalanceAmountInCents { get; set; }

    public int OVpasMaxBalanceAmountInCents { get; set; }

    public string LastReleasedAppVersion { get; set; }

    public bool ShowAppUpdateReminder { get; set; }
}

/// <summary>
/// One switch per feature, with its name in Key. Features keeps them as a list, so looking one up
/// means searching by Key.
/// </summary>
public class FeatureFlagsResponseData
{
    public string Key { get; set; }

    public bool Enabled { get; set; }
}

public class HighlightResponseData
{
    /// <summary>
    /// Highlights is a collection, so a document update can carry one HighlightResponseData for
    /// each Lang value.
    /// </summary>
    public string Lang { get; set; }

    public ICollection<string> Items { get; set; }
}

public class DocumentUpdatesResponseData
{
    public string Key { get; set; }

    public string Version { get; set; }

    public ICollection<HighlightResponseData> Highlights { get; set; }

    /// <summary>
    /// Read and written through the EnumMember strings of DocumentUpdateType, not through its
    /// numbers.
    /// </summary>
    public DocumentUpdateType DocumentType { get; set; }
}

public class WhatIsNewResponseData
{
    public string Key { get; set; }
}

public class AppConfigResponseData
{
    public AppSettingsResponseData AppSettings { get; set; }

    public ICollection<FeatureFlagsResponseData> Features { get; set; }

    public ICollection<DocumentUpdatesResponseData> DocumentUpdates { get; set; }

    public ICollection<WhatIsNewResponseData> WhatIsNew { get; set; }
}

public class AppSettingsResponseDataAnonymous
{
    public string MinimumSupportedAppVersion { get; set; }
}

public class AppConfigResponseDataAnonymous
{
    public AppSettingsResponseDataAnonymous AppSettings { get; set; }
}
