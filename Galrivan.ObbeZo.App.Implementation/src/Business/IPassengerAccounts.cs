/*
 * Contract for passenger account operations: binding an EMV payment card, an OV-pas or a PAN-based
 * transit account, unbinding a card by xtat, deleting an account by email, and fetching the
 * account.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
namespace Galrivan.ObbeZo.App.Implementation.Business;

public interface IPassengerAccounts
{
    Task<PassengerAccountsResponseData> BindEmvPaymentCardAsync(string serviceReferenceId, int amountInCents);

    Task UnbindEmvPaymentCardAsync(Guid xtat);

    Task DeleteAccountAsync(string email);

    Task<GetPassengerAccountResponseData> GetPassengerAccountAsync();

    Task<PassengerAccountsResponseData> BindOvPasAsync(string cardNumber, string cardSequenceNumber);

    Task<PassengerAccountsResponseData> BindTransitAccountOfCardBasedOnPanAsync(string eToken);
}
