namespace Galrivan.ObbeZo.App.Implementation.Exceptions;

/// <summary>
/// No payment matched the service reference id and amount of a card binding.
/// </summary>
public class PaymentNotFoundException : Exception
{
    /// <summary>
    /// How long after a payment the card can be bound with its service reference id.
    /// </summary>
    public TimeSpan BindPaymentCardBySrfidTerm { get; init; }

    /// <summary>
    /// The payment was found but made with a medium that is not a bank card.
    /// </summary>
    public bool ReasonIsMediumTypeIsNotEmv { get; init; }
}
