using Galrivan.ObbeZo.App.Implementation.Api;
namespace Galrivan.ObbeZo.App.Implementation.Business;

/// <summary>
/// Token order is saved as a whole list; the position of each xbot in the list sets its order.
/// </summary>
public interface ITokens
{
    Task<TokenDetails> RetrieveTokenDetailsAsync(Guid xbot);

    Task<TokenPersonalization> SavePersonalizationAsync(Guid xbot, TokenPersonalization personalization);

    Task<ICollection<TokenPersonalizationWithOrder>> SaveTokenOrderAsync(IList<Guid> xbots);

    /// <summary>
    /// Pays the amount (in cents) of the card's balance out to the IBAN in the account holder's name.
    /// </summary>
    Task WithdrawBalanceAsync(Guid xbot, int amount, string iban, string name);
}
