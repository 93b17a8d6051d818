using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Helpers;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

/// <summary>
/// A card shown in a list: its name, medium and the icon that goes with them.
/// </summary>
public abstract class TokenViewModelBase : BaseViewModel
{
    protected TokenViewModelBase(TokenSummaryWithXtat token)
    {
        Token = token;
    }

    public TokenSummaryWithXtat Token { get; }

    public string Name => TokenHelper.DetermineTokenName(Token?.Personalization);

    public MediumType? MediumType => Token?.MediumType;

    public PersonalizedType? PersonalizedMediumType => Token?.Personalization?.Medium;

    /// <summary>
    /// Lists show the outlined icon.
    /// </summary>
    public bool TokenIconOutline => true;
}
