namespace Galrivan.ObbeZo.App.Implementation.Model;

/// <summary>
/// Card states that set the colouring and screens for a payment card; some are combined, as the
/// comments below note.
/// </summary>
public enum PaymentCardCustomState
{
    /// <summary>
    /// Default/Neutral state. No coloring hints to user.
    /// </summary>
    None,

    /// <summary>
    /// Card is in blocked state.
    /// </summary>
    Blocked,

    /// <summary>
    /// Card is blocked due to term expired.
    /// This combined with <see cref="WaitingForDebtSettlement"/> will result in the 'block term has expired' screen.
    /// </summary>
    BlockedTermExpired,

    /// <summary>
    /// The balance is to low for using the card.
    /// </summary>
    BalanceTooLow,

    /// <summary>
    /// A trip is Highlighted for this Payment Card. For example as response of Trip Export on Address/description.
    /// </summary>
    HighlightTrip,

    /// <summary>
    /// The Payment Card is in the process of being deactivated.
    /// </summary>
    Unbinding,

    /// <summary>
    /// The Debt is recently settled, but not yet unblocked
    /// </summary>
    WaitingForDebtSettlement,

    /// <summary>
    /// Digital Ov-Pas not yet picked up.
    /// </summary>
    Provisional,

    /// <summary>
    /// Digital Ov-Pas that has a previous DebtSettlement (State changes until the next app start up).
    /// </summary>
    DebtSettledRecently,

    /// <summary>
    /// The Payment Card is in the process of being retired.
    /// </summary>
    Retired,
}
