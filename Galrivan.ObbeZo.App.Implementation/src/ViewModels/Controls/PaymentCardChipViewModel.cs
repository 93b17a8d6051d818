/*
 * Drives one selectable payment-card chip: Initialize copies a card summary into bindable
 * properties, and every visual value (colors, icon, border style, accessibility text) is computed
 * on each read from those properties plus the active card id. Active is true only when
 * ActivePaymentcardXtat equals the chip's own Xtat, so the owner of a set of chips selects one by
 * giving them all the same active id. Each setter raises change notifications for the computed
 * properties that read it, which is how bound views refresh. Taps arrive through
 * InternalTapCommand, which forwards to the caller-supplied TapCommand and, on Android, announces
 * the label to the screen reader.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Input;
using Microsoft.Maui;
using Microsoft.Maui.Accessibility;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

public class PaymentCardChipViewModel : BaseViewModel
{
    private const string WhiteColor = "ObbeZoWhite";

    private const string Grey800Color = "ObbeZoGrey800";

    /// <summary>
    /// Looks up colors and styles by resource key; every color and style property reads through it
    /// on each get, so nothing is cached.
    /// </summary>
    private readonly IResourceHelper _resourceHelper;

    /// <summary>
    /// Fixed once in the constructor from DeviceInfo.Platform; decides which of the two
    /// platform-specific accessibility labels returns text.
    /// </summary>
    private readonly bool isAndroid;

    private bool _showInfoIcon;

    private bool _isAddButton;

    private Thickness _customMargin;

    private double _height;

    private ICommand? _heightChangedCommand;

    private ICommand? _internalTapCommand;

    private ICommand? _tapCommand;

    private Guid _xtat;

    private string _mainText;

    private int _paymentCardNumber;

    private int _paymentCardCount;

    private MediumType _mediumType;

    private PersonalizedType _personalizedMediumType;

    private PersonalizedColor _personalizedPrimaryColor;

    private bool _alert;

    private Guid? _activePaymentcardXtat;

    private bool _scrolled;

    public bool IsAddButton
    {
        get
        {
            return _isAddButton;
        }
        set
        {
            SetProperty(ref _isAddButton, value, null, "IsAddButton");
        }
    }

    public Thickness CustomMargin
    {
        get
        {
            return _customMargin;
        }
        set
        {
            SetProperty(ref _customMargin, value, null, "CustomMargin");
        }
    }

    public double Height
    {
        get
        {
            return _height;
        }
        set
        {
            SetProperty(ref _height, value, null, "Height");
            // Executed unconditionally after SetProperty with a null parameter, so a listener
            // hears about every height assignment.
            HeightChangedCommand?.Execute(null);
        }
    }

    public ICommand? HeightChangedCommand
    {
        get
        {
            return _heightChangedCommand;
        }
        set
        {
            SetProperty(ref _heightChangedCommand, value, null, "HeightChangedCommand");
        }
    }

    public ICommand? InternalTapCommand
    {
        get
        {
            return _internalTapCommand;
        }
        set
        {
            SetProperty(ref _internalTapCommand, value, null, "InternalTapCommand");
        }
    }

    public ICommand? TapCommand
    {
        get
        {
            return _tapCommand;
        }
        set
        {
            SetProperty(ref _tapCommand, value, null, "TapCommand");
        }
    }

    /// <summary>
    /// Identifier of the card this chip shows. Changing it can flip Active, so every property
    /// derived from Active is re-notified here.
    /// </summary>
    public Guid Xtat
    {
        get
        {
            return _xtat;
        }
        set
        {
            SetProperty(ref _xtat, value, null, "Xtat");
            OnPropertyChanged("Active");
            OnPropertyChanged("Icon");
            OnPropertyChanged("CardColor");
            OnPropertyChanged("IconColor");
            OnPropertyChanged("InfoIconColor");
            OnPropertyChanged("TextColor");
            OnPropertyChanged("AlertColor");
            OnPropertyChanged("AccessibilityLabel");
            OnPropertyChanged("AndroidAccessibilityLabel");
            OnPropertyChanged("IosAccessibilityActiveLabel");
            OnPropertyChanged("IosAccessibilityLabel");
            OnPropertyChanged("BorderStyle");
        }
    }

    /// <summary>
    /// Among the computed properties only the accessibility labels include this text, so only those
    /// four are re-notified.
    /// </summary>
    public string MainText
    {
        get
        {
            return _mainText;
        }
        set
        {
            SetProperty(ref _mainText, value, null, "MainText");
            OnPropertyChanged("AccessibilityLabel");
            OnPropertyChanged("AndroidAccessibilityLabel");
            OnPropertyChanged("IosAccessibilityActiveLabel");
            OnPropertyChanged("IosAccessibilityLabel");
        }
    }

    /// <summary>
    /// Position of this chip and the total number of chips; only the card-count part of the
    /// accessibility label reads them, e.g. number 2 with count 3.
    /// </summary>
    public int PaymentCardNumber
    {
        get
        {
            return _paymentCardNumber;
        }
        set
        {
            SetProperty(ref _paymentCardNumber, value, null, "PaymentCardNumber");
            OnPropertyChanged("AccessibilityLabel");
            OnPropertyChanged("AndroidAccessibilityLabel");
            OnPropertyChanged("IosAccessibilityActiveLabel");
            OnPropertyChanged("IosAccessibilityLabel");
        }
    }

    public int PaymentCardCount
    {
        get
        {
            return _paymentCardCount;
        }
        set
        {
            SetProperty(ref _paymentCardCount, value, null, "PaymentCardCount");
            OnPropertyChanged("AccessibilityLabel");
            OnPropertyChanged("AndroidAccessibilityLabel");
            OnPropertyChanged("IosAccessibilityActiveLabel");
            OnPropertyChanged("IosAccessibilityLabel");
        }
    }

    /// <summary>
    /// Together with PersonalizedMediumType this picks the icon and sub text through TokenHelper,
    /// so both setters notify the same set.
    /// </summary>
    public MediumType MediumType
    {
        get
        {
            return _mediumType;
        }
        set
        {
            SetProperty(ref _mediumType, value, null, "MediumType");
            OnPropertyChanged("Icon");
            OnPropertyChanged("IconColor");
            OnPropertyChanged("SubText");
            OnPropertyChanged("AccessibilityLabel");
            OnPropertyChanged("AndroidAccessibilityLabel");
            OnPropertyChanged("IosAccessibilityActiveLabel");
            OnPropertyChanged("IosAccessibilityLabel");
        }
    }

    public PersonalizedType PersonalizedMediumType
    {
        get
        {
            return _personalizedMediumType;
        }
        set
        {
            SetProperty(ref _personalizedMediumType, value, null, "PersonalizedMediumType");
            OnPropertyChanged("Icon");
            OnPropertyChanged("IconColor");
            OnPropertyChanged("SubText");
            OnPropertyChanged("AccessibilityLabel");
            OnPropertyChanged("AndroidAccessibilityLabel");
            OnPropertyChanged("IosAccessibilityActiveLabel");
            OnPropertyChanged("IosAccessibilityLabel");
        }
    }

    /// <summary>
    /// The enum value's name doubles as the resource key for PrimaryColor, and it also decides
    /// which key AlternateColor uses.
    /// </summary>
    public PersonalizedColor PersonalizedPrimaryColor
    {
        get
        {
            return _personalizedPrimaryColor;
        }
        set
        {
            SetProperty(ref _personalizedPrimaryColor, value, null, "PersonalizedPrimaryColor");
            OnPropertyChanged("PrimaryColor");
            OnPropertyChanged("CardColor");
            OnPropertyChanged("IconColor");
            OnPropertyChanged("TextColor");
            OnPropertyChanged("AlertColor");
        }
    }

    public bool Alert
    {
        get
        {
            return _alert;
        }
        set
        {
            SetProperty(ref _alert, value, null, "Alert");
            OnPropertyChanged("AccessibilityLabel");
            OnPropertyChanged("AndroidAccessibilityLabel");
            OnPropertyChanged("IosAccessibilityActiveLabel");
            OnPropertyChanged("IosAccessibilityLabel");
        }
    }

    /// <summary>
    /// Id of the currently selected card, null when none; a null value never equals a Guid, so
    /// Active stays false.
    /// </summary>
    public Guid? ActivePaymentcardXtat
    {
        get
        {
            return _activePaymentcardXtat;
        }
        set
        {
            SetProperty(ref _activePaymentcardXtat, value, null, "ActivePaymentcardXtat");
            OnPropertyChanged("Active");
            OnPropertyChanged("Icon");
            OnPropertyChanged("CardColor");
            OnPropertyChanged("IconColor");
            OnPropertyChanged("InfoIconColor");
            OnPropertyChanged("TextColor");
            OnPropertyChanged("AlertColor");
            OnPropertyChanged("AccessibilityLabel");
            OnPropertyChanged("AndroidAccessibilityLabel");
            OnPropertyChanged("IosAccessibilityActiveLabel");
            OnPropertyChanged("IosAccessibilityLabel");
            OnPropertyChanged("BorderStyle");
        }
    }

    /// <summary>
    /// Stored and notified only; no computed property here reads it.
    /// </summary>
    public bool Scrolled
    {
        get
        {
            return _scrolled;
        }
        set
        {
            SetProperty(ref _scrolled, value, null, "Scrolled");
        }
    }

    /// <summary>
    /// Lifted comparison of Guid? to Guid: true only when the active id has a value and that value
    /// equals Xtat.
    /// </summary>
    public bool Active => ActivePaymentcardXtat == Xtat;

    /// <summary>
    /// Active is passed in so the helper can choose a different icon for the selected chip.
    /// </summary>
    public string Icon => TokenHelper.DetermineTokenIcon(MediumType, PersonalizedMediumType, Active);

    /// <summary>
    /// Uses the enum member name as the resource key, e.g. EnergyGreen looks up the resource named
    /// EnergyGreen.
    /// </summary>
    public Color? PrimaryColor => _resourceHelper.GetResource<Color>(PersonalizedPrimaryColor.ToString());

    /// <summary>
    /// Inactive chips get a neutral background whose key ThemeValue.DisplayValue picks from the two
    /// names; the active chip is filled with the card's own primary color.
    /// </summary>
    public Color CardColor
    {
        get
        {
            if (!Active)
            {
                return _resourceHelper.GetResource<Color>(new ThemeValue<string>("ObbeZoWhite", "ObbeZoGrey800").DisplayValue);
            }

            return PrimaryColor;
        }
    }

    /// <summary>
    /// Foreground and background swap with the state: the icon takes the primary color on the
    /// neutral inactive card and AlternateColor on the primary-colored active card.
    /// </summary>
    public Color IconColor
    {
        get
        {
            if (!Active)
            {
                return PrimaryColor;
            }

            return AlternateColor;
        }
    }

    public Color TextColor
    {
        get
        {
            if (!Active)
            {
                return _resourceHelper.GetResource<Color>(new ThemeValue<string>("ObbeZoBlue700", "ObbeZoWhite").DisplayValue);
            }

            return AlternateColor;
        }
    }

    /// <summary>
    /// Inactive chips show the alert in ObbeZoRed500; on the active card the alert uses
    /// AlternateColor like the rest of the foreground.
    /// </summary>
    public Color AlertColor
    {
        get
        {
            if (!Active)
            {
                return _resourceHelper.GetResource<Color>("ObbeZoRed500");
            }

            return AlternateColor;
        }
    }

    /// <summary>
    /// Passes false as the third argument whatever Active is, unlike Icon.
    /// </summary>
    public string SubText => TokenHelper.DetermineMediumTypeText(MediumType, PersonalizedMediumType, false);

    /// <summary>
    /// Contrast color for content on an active card: Luminous and EnergyGreen get ObbeZoBlue700,
    /// every other color ObbeZoWhite.
    /// </summary>
    public Color? AlternateColor => _resourceHelper.GetResource<Color>((PersonalizedPrimaryColor == PersonalizedColor.Luminous || PersonalizedPrimaryColor == PersonalizedColor.EnergyGreen) ? "ObbeZoBlue700" : "ObbeZoWhite");

    /// <summary>
    /// When active, both theme variants are ObbeZoWhite, so the theme makes no difference.
    /// </summary>
    public Color InfoIconColor => _resourceHelper.GetResource<Color>((Active ? new ThemeValue<string>("ObbeZoWhite", "ObbeZoWhite") : new ThemeValue<string>("ObbeZoBlue500", "ObbeZoWhite")).DisplayValue);

    /// <summary>
    /// The active chip uses Border-12 and inactive chips BorderNoShadow-12.
    /// </summary>
    public Style? BorderStyle
    {
        get
        {
            if (!Active)
            {
                return _resourceHelper.GetResource<Style>("BorderNoShadow-12");
            }

            return _resourceHelper.GetResource<Style>("Border-12");
        }
    }

    /// <summary>
    /// Joins main text, sub text, the optional alert text, the active or inactive text and the card
    /// count, filled from the resource format with e.g. 2 and 3, using single spaces. Trim removes
    /// only outer spaces, so with Alert false the empty alert part leaves two adjacent spaces
    /// inside.
    /// </summary>
    public string AccessibilityLabel => $"{MainText} {SubText} {(Alert ? AppResources.PaymentCardChip_AccessibilityLabel_Alert : string.Empty)} {(Active ? AppResources.PaymentCardChip_AccessibilityLabel_Active : AppResources.PaymentCardChip_AccessibilityLabel_Inactive)} {string.Format(CultureInfo.CurrentUICulture, AppResources.PaymentCardChip_AccessibilityLabel_CardCount, PaymentCardNumber, PaymentCardCount)}".Trim();

    /// <summary>
    /// Empty on other platforms, so only the label for the current platform carries text.
    /// </summary>
    public string AndroidAccessibilityLabel
    {
        get
        {
            if (!isAndroid)
            {
                return string.Empty;
            }

            return AccessibilityLabel;
        }
    }

    /// <summary>
    /// The tap-twice hint is given only for chips that are not yet selected.
    /// </summary>
    public string IosAccessibilityActiveLabel
    {
        get
        {
            if (!Active)
            {
                return AppResources.PaymentCardChip_AccessibilityLabel_TapTwice;
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Empty on Android; elsewhere the shared label plus the hint, leaving a trailing space when
    /// the hint is empty.
    /// </summary>
    public string IosAccessibilityLabel
    {
        get
        {
            if (isAndroid)
            {
                return string.Empty;
            }

            return string.Format(CultureInfo.CurrentUICulture, "{0} {1}", AccessibilityLabel, IosAccessibilityActiveLabel);
        }
    }

    public PaymentCardChipViewModel(IResourceHelper resourceHelper)
    {
        _resourceHelper = resourceHelper;
        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            isAndroid = true;
        }

        // Created once here; Initialize can later replace TapCommand without rebuilding this
        // wrapper, because TapCommand is read on every execution.
        InternalTapCommand = new Command(() =>
        {
            TapCommand?.Execute(null);
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                // AccessibilityLabel is read after TapCommand has run, so state the command
                // changes synchronously, such as a new active id, is in the announcement.
                SemanticScreenReader.Default.Announce(AccessibilityLabel);
            }
        });
    }

    /// <summary>
    /// A null card returns early and leaves every property at its previous value. Xtat is set
    /// before ActivePaymentcardXtat, so the Active-related notifications from the later setter
    /// carry the final comparison.
    /// </summary>
    public void Initialize(TokenSummaryWithXtat paymentCard, Guid? activePaymentcardXtat, ICommand? tapCommand, bool isScrolling = false)
    {
        if (paymentCard == null)
        {
            return;
        }

        Xtat = paymentCard.Xtat;
        // A missing Personalization or a missing color both fall back to the enum default.
        PersonalizedPrimaryColor = paymentCard.Personalization?.Color.GetValueOrDefault() ?? default;
        MainText = paymentCard.Personalization?.Name ?? string.Empty;
        MediumType = paymentCard.MediumType;
        PersonalizedMediumType = paymentCard.Personalization?.Medium.GetValueOrDefault() ?? default;
        ActivePaymentcardXtat = activePaymentcardXtat;
        Alert = IsAlertEnabled(paymentCard);
        TapCommand = tapCommand;
        Scrolled = isScrolling;
        ShowInfoIcon = IsInfoIconEnabled(paymentCard);
    }

    /// <summary>
    /// True when the token is on the bad-debt deny list, with null counting as not listed;
    /// otherwise the tagged flag of the personal account data, false when that data is absent.
    /// </summary>
    private static bool IsAlertEnabled(TokenSummaryWithXtat paymentCard)
    {
        if (!paymentCard.TokenOnDenyListForBadDebt.GetValueOrDefault())
        {
            return paymentCard.PersonalAccountData?.IsTagged ?? false;
        }

        return true;
    }

    public bool ShowInfoIcon
    {
        get
        {
            return _showInfoIcon;
        }
        set
        {
            SetProperty(ref _showInfoIcon, value, null, "ShowInfoIcon");
        }
    }

    /// <summary>
    /// Only a Provisional status shows the info icon.
    /// </summary>
    private static bool IsInfoIconEnabled(TokenSummaryWithXtat paymentCard)
    {
        return paymentCard.Status == MediumStatus.Provisional;
    }
}
