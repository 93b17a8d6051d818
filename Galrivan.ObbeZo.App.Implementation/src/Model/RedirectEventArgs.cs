/*
 * RedirectEventArgs carries a RedirectPage chosen at construction, plus optional init-only
 * details: transaction id and reason, transaction details and passenger account. Any detail not
 * set in an object initializer keeps its default: an empty Guid, the enum's default value, or
 * null.
 */
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Model;

/// <summary>
/// The page a link back from the browser leads to; the app shows it.
/// </summary>
public enum RedirectPage
{
    PaymentCompleted,
    PaymentNotSuccessful,
    PaymentNotYetCompleted,
    PaymentRetrieveFailed,
    IbanBindingCompleted,
    IbanBindingFailed,
    PanBindingCompleted,
    PanBindingFailed,
    PanBindingFailedTryAnotherMethod,
    CardAlreadyAdded
}

public class RedirectEventArgs : EventArgs
{
    public RedirectEventArgs(RedirectPage page)
    {
        Page = page;
    }

    public RedirectPage Page { get; }

    public Guid TransactionId { get; init; }

    public TransactionReason TransactionReason { get; init; }

    public TransactionDetails? Transaction { get; init; }

    public PassengerAccountsResponseData? PassengerAccount { get; init; }
}
