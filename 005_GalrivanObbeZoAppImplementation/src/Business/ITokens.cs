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
}
