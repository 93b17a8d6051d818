/*
 * Turns one TokenSummaryWithXtat into the display values of a payment card tile.
 * MapTokenSummaryWithXtat copies the card's colour, name, medium type, balance and traveled-today
 * amount into backing fields, and the computed properties derive colours, labels and visibility
 * flags from those fields. Each setter raises change notifications for the computed properties
 * that read its field, so a bound view refreshes them without extra calls. CurrentState and
 * CurrentCustomState are set by the owning view model and only drive IsSkeletonVisible. Colour
 * properties resolve resource keys through IResourceHelper, so a new colour name needs a matching
 * resource.
 */
using System.Globalization;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

public class PaymentCardViewModel : BaseViewModel
{
    /// <summary>
    /// nameof makes this constant's value equal to its own name, so it doubles as the resource key
    /// for white.
    /// </summary>
    private const string ObbeZoWhite = nameof(ObbeZoWhite);

    private readonly IResourceHelper _resourceHelper;
    private readonly ITheme _theme;

    private string _cardColor;
    private MediumType _mediumType;
    private string _balance;
    private string _traveledToday;
    private PersonalizedType _personalizedMediumType;
    private string _mainText;
    private LayoutState _currentState;
    private string _currentCustomState;
    private bool _balanceTooLow;

    /// <summary>
    /// Spacing between the card image and its text: 12 for medium types accepted by
    /// TokenHelper.MediumTypeIsOvChipKaartOrIsEmvClt and 5 for all others, chosen in
    /// ImageTextSpacing.
    /// </summary>
    private const int ImageTextSpacingEmvClt = 12;
    private const int ImageTextSpacingEmv = 5;

    public string CardColor
    {
        get => _cardColor;
        // The colour name is also used directly as a resource key by BackgroundColor and as the
        // switch input of GetTextColor, so both are re-raised here.
        set
        {
            SetProperty(ref _cardColor, value);
            OnPropertyChanged(nameof(BackgroundColor));
            OnPropertyChanged(nameof(TextColor));
        }
    }

    public MediumType MediumType
    {
        get => _mediumType;
        // Most appearance rules branch on the medium type, so every computed property that reads
        // it is notified here. A new property that depends on MediumType must be added to this
        // list, or the view keeps showing its old value.
        set
        {
            SetProperty(ref _mediumType, value);
            OnPropertyChanged(nameof(AccessibilityTextCardName));
            OnPropertyChanged(nameof(ShowBalance));
            OnPropertyChanged(nameof(BackgroundColor));
            OnPropertyChanged(nameof(MediumImageBackgroundColor));
            OnPropertyChanged(nameof(TextColor));
            OnPropertyChanged(nameof(ShadowVisible));
            OnPropertyChanged(nameof(BorderVisible));
            OnPropertyChanged(nameof(ImageTextSpacing));
        }
    }

    public string Balance
    {
        get => _balance;
        set
        {
            SetProperty(ref _balance, value);
            OnPropertyChanged(nameof(BalanceAccessibilityLabel));
            OnPropertyChanged(nameof(BalanceLabel));
        }
    }

    public bool BalanceTooLow
    {
        get => _balanceTooLow;
        // BalanceTooLow switches three balance styles between their normal and red or bold
        // variants, so all three are re-raised.
        set
        {
            SetProperty(ref _balanceTooLow, value);
            OnPropertyChanged(nameof(BalanceTextColor));
            OnPropertyChanged(nameof(MyCardsPageBalanceTextColor));
            OnPropertyChanged(nameof(BalanceTextAttributes));
        }
    }

    public string TraveledToday
    {
        get => _traveledToday;
        set
        {
            SetProperty(ref _traveledToday, value);
            OnPropertyChanged(nameof(TraveledTodayAccessibilityLabel));
            OnPropertyChanged(nameof(TraveledTodayLabel));
        }
    }

    public PersonalizedType PersonalizedMediumType
    {
        get => _personalizedMediumType;
        set
        {
            SetProperty(ref _personalizedMediumType, value);
            OnPropertyChanged(nameof(AccessibilityTextCardName));
        }
    }

    public string MainText
    {
        // The getter returns the stored name after it passes through
        // TokenHelper.DetermineTokenName, so it can differ from the assigned value. SetProperty
        // compares the raw stored value, not the converted one.
        get => TokenHelper.DetermineTokenName(_mainText);
        set
        {
            SetProperty(ref _mainText, value);
            OnPropertyChanged(nameof(AccessibilityTextCardName));
        }
    }

    public LayoutState CurrentState
    {
        get => _currentState;
        set
        {
            SetProperty(ref _currentState, value);
            OnPropertyChanged(nameof(IsSkeletonVisible));
            OnPropertyChanged(nameof(CurrentCustomState));
        }
    }

    public string CurrentCustomState
    {
        get => _currentCustomState;
        set
        {
            SetProperty(ref _currentCustomState, value);
            OnPropertyChanged(nameof(IsSkeletonVisible));
        }
    }

    public string AccessibilityTextCardName =>
        TokenHelper.DetermineMediumTypeText(MediumType, PersonalizedMediumType, true) + " " + MainText;

    /// <summary>
    /// A screen reader gets "€ 0" instead of the exact text "€ 0,00". Any other balance text is
    /// passed unchanged into the localized template.
    /// </summary>
    public string BalanceAccessibilityLabel =>
        string.Format(CultureInfo.CurrentUICulture, AppResources.BalanceAccessibilityLabel,
            Balance == "€ 0,00" ? "€ 0" : Balance);

    public string BalanceLabel =>
        string.Format(CultureInfo.CurrentUICulture, AppResources.PaymentCard_Balance,
            Balance);

    public string TraveledTodayAccessibilityLabel =>
        string.Format(CultureInfo.CurrentUICulture, AppResources.TraveledTodayAccessibilityLabel,
            TraveledToday == "€ 0,00" ? "€ 0" : TraveledToday);

    public string TraveledTodayLabel =>
        string.Format(CultureInfo.CurrentUICulture, AppResources.PaymentCard_TraveledToday,
            TraveledToday);

    /// <summary>
    /// The skeleton shows while loading, or when the custom state string equals "Unbinding"
    /// exactly, using a case-sensitive comparison.
    /// </summary>
    public bool IsSkeletonVisible => CurrentState == LayoutState.Loading || CurrentCustomState == "Unbinding";

    public bool UseOutlinedIcons => false;

    /// <summary>
    /// For the matched medium types the tile uses a fixed white or grey resource chosen through
    /// ThemeValue. Other cards use the personalization colour name directly as the key; for
    /// example, CardColor "Yellow" resolves the resource keyed "Yellow".
    /// </summary>
    public Color BackgroundColor =>
        TokenHelper.MediumTypeIsOvChipKaartOrIsEmvClt(MediumType)
            ? _resourceHelper.GetResource<Color>(new ThemeValue<string>(ObbeZoWhite, "ObbeZoGrey700").DisplayValue)
            : _resourceHelper.GetResource<Color>(CardColor);

    public Color MediumImageBackgroundColor =>
        TokenHelper.MediumTypeIsOvChipKaartOrIsEmvClt(MediumType)
            ? _resourceHelper.GetResource<Color>("ObbeZoPink500")
            : _resourceHelper.GetResource<Color>("ObbeZoTransparent000");

    public Color TextColor =>
        TokenHelper.MediumTypeIsOvChipKaartOrIsEmvClt(MediumType)
            ? _resourceHelper.GetResource<Color>(new ThemeValue<string>("ObbeZoBlue700", ObbeZoWhite).DisplayValue)
            : _resourceHelper.GetResource<Color>(GetTextColor());
    
    /// <summary>
    /// Follows the same rule as BalanceTextColor but uses a different normal colour pair. When
    /// BalanceTooLow is set, both properties use the same red pair.
    /// </summary>
    public Color MyCardsPageBalanceTextColor =>
        !BalanceTooLow
            ? _resourceHelper.GetResource<Color>(new ThemeValue<string>("ObbeZoBlue700", ObbeZoWhite).DisplayValue)
            : _resourceHelper.GetResource<Color>(new ThemeValue<string>("ObbeZoRed500", "ObbeZoRed400").DisplayValue);

    public Color BalanceTextColor =>
        !BalanceTooLow
            ? _resourceHelper.GetResource<Color>(new ThemeValue<string>("ObbeZoGreyBlue500", "ObbeZoGrey400").DisplayValue)
            : _resourceHelper.GetResource<Color>(new ThemeValue<string>("ObbeZoRed500", "ObbeZoRed400").DisplayValue);

    public FontAttributes BalanceTextAttributes =>
        !BalanceTooLow
            ? FontAttributes.None
            : FontAttributes.Bold;
    
    public bool ShowBalance => TokenHelper.MediumTypeIsOvChipKaartOrIsEmvClt(MediumType);

    public bool ShadowVisible => TokenHelper.MediumTypeIsOvChipKaartOrIsEmvClt(MediumType);

    /// <summary>
    /// The border requires both the light theme and a matched medium type. The theme is read each
    /// time the property is evaluated.
    /// </summary>
    public bool BorderVisible => _theme.CurrentTheme() == AppThemeOptions.Light &&
                                 TokenHelper.MediumTypeIsOvChipKaartOrIsEmvClt(MediumType);

    public int ImageTextSpacing => TokenHelper.MediumTypeIsOvChipKaartOrIsEmvClt(MediumType)
        ? ImageTextSpacingEmvClt
        : ImageTextSpacingEmv;

    public TokenSummaryWithXtat PaymentCard { get; private set; }

    public ICommand AddClickedCommand { get; set; }
    public FailedAndTryAgainViewModel FailedAndTryAgainViewModel { get; }

    public PaymentCardViewModel(
        IResourceHelper resourceHelper,
        ITheme theme,
        FailedAndTryAgainViewModel failedAndTryAgainViewModel)
    {
        _resourceHelper = resourceHelper;
        _theme = theme;
        FailedAndTryAgainViewModel = failedAndTryAgainViewModel;
    }

    /// <summary>
    /// The card is stored before the null check, so PaymentCard becomes null on null input. The
    /// early return then leaves every other property at its previous value.
    /// </summary>
    public void MapTokenSummaryWithXtat(TokenSummaryWithXtat paymentCard)
    {
        PaymentCard = paymentCard;

        if (paymentCard is null)
        {
            return;
        }

        // A missing balance never counts as too low, but a balance of exactly zero does. For
        // example, 0.00 gives true and 0.01 gives false.
        BalanceTooLow = paymentCard.Balance.HasValue && paymentCard.GetBalance() <= Galrivan.ObbeZo.App.Implementation.Model.Currency.Money.Zero;

        // Without personalization, the enum's default member name becomes the colour key, MainText
        // falls back to empty and PersonalizedMediumType to its default.
        CardColor = (paymentCard.Personalization?.Color ?? default).ToString();
        MainText = paymentCard.Personalization?.Name ?? string.Empty;
        MediumType = paymentCard.MediumType;
        PersonalizedMediumType = paymentCard.Personalization?.Medium ?? default;
        // Both amounts use the same cent format, so the balance and traveled-today labels are
        // formatted alike.
        Balance = paymentCard.BalanceToPresentableCurrency(Galrivan.ObbeZo.App.Implementation.Model.Currency.CentFormat.IncludeCentsOnNonZeroFractional);
        TraveledToday = paymentCard.TraveledTodayToPresentableCurrency(Galrivan.ObbeZo.App.Implementation.Model.Currency.CentFormat.IncludeCentsOnNonZeroFractional);
    }
    
    private string GetTextColor()
    {
        // Yellow and Silver cards get dark grey text. Every other colour name, including unknown
        // ones, gets white.
        switch (CardColor)
        {
            case "Yellow":
            case "Silver":
                return "ObbeZoGrey800";
            default:
                return ObbeZoWhite;
        }
    }
}
