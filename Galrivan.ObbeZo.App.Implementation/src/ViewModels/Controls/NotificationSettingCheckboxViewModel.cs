using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Helpers;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

/// <summary>
/// Whether one card gets a kind of notification. Ticking the box changes the card's setting in
/// the preferences, which are then saved as a whole.
/// </summary>
public class NotificationSettingCheckboxViewModel : BaseViewModel, ISettingCheckboxViewModel
{
    public const bool TokenIconOutline = true;

    private readonly NotificationTokenSetting _tokenSetting;

    public NotificationSettingCheckboxViewModel(NotificationTokenSetting tokenSetting, TokenSummary tokenDetails)
    {
        Id = tokenSetting.Xbot;
        _tokenSetting = tokenSetting;
        Description = TokenHelper.DetermineTokenName(tokenDetails?.Personalization);
        TokenMediumType = tokenDetails?.MediumType;
        TokenPersonalizationMedium = tokenDetails?.Personalization?.Medium;
    }

    public Guid Id { get; }

    public string Description { get; }

    public MediumType? TokenMediumType { get; }

    public PersonalizedType? TokenPersonalizationMedium { get; }

    public string AccessibilityLabel => $"{Description}, {TokenHelper.DetermineMediumTypeText(TokenMediumType, TokenPersonalizationMedium, true)}";

    public bool Enabled
    {
        get => _tokenSetting.Enabled;
        set
        {
            _tokenSetting.Enabled = value;
            OnPropertyChanged();
        }
    }
}
