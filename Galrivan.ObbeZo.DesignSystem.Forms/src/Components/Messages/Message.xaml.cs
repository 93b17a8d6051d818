/*
 * Displays a bordered message whose formatted text is scanned for a phone number each time Text
 * changes, so the text can be shown split into the part before the number, the number itself and
 * the part after it. The text-change callback stores that split in three bindable string
 * properties, which are either all filled from one match or all reset to empty. Tapping the label
 * dials the found number through the platform phone dialer. A failed dial is reported to App
 * Center Crashes instead of being thrown. The remaining bindable properties hold appearance
 * settings such as colours, icon, spacing and font size.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Graphics;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.DesignSystem.Forms.Controls;
using Microsoft.AppCenter.Crashes;


#nullable disable

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Messages;
public partial class Message : Border
{
    public static readonly BindableProperty ColumnSpacingProperty =
            BindableProperty.Create(nameof(ColumnSpacing), typeof(double), typeof(Message), null);

    public static readonly BindableProperty IconSourceProperty =
            BindableProperty.Create(nameof(IconSource), typeof(string), typeof(Message), null);

    /// <summary>
    /// Setting Text runs OnTextPropertyChanged, which recomputes the three phone-number parts
    /// below.
    /// </summary>
    public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(FormattedString), typeof(Message), null, propertyChanged: OnTextPropertyChanged);

    /// <summary>
    /// CheckForRegexMatch writes this value, not callers. With the two properties below, it holds
    /// the split of Text around a found phone number.
    /// </summary>
    public static readonly BindableProperty BeforePhoneNumberMatchProperty =
            BindableProperty.Create(nameof(BeforePhoneNumberMatch), typeof(string), typeof(Message), null);

    public static readonly BindableProperty PhoneNumberMatchProperty =
            BindableProperty.Create(nameof(PhoneNumberMatch), typeof(string), typeof(Message), null);

    public static readonly BindableProperty AfterPhoneNumberMatchProperty =
            BindableProperty.Create(nameof(AfterPhoneNumberMatch), typeof(string), typeof(Message), null);

    public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(Message), null);

    public static readonly BindableProperty IconColorProperty =
            BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(Message), null);

    /// <summary>
    /// Defaults to 28 when not set.
    /// </summary>
    public static readonly BindableProperty IconSizeInPixelsProperty =
            BindableProperty.Create(nameof(IconSizeInPixels), typeof(int), typeof(Message), 28);

    /// <summary>
    /// Defaults to true.
    /// </summary>
    public static readonly BindableProperty IsInAccessibilityTreeProperty =
            BindableProperty.Create(nameof(IsInAccessibilityTree), typeof(bool), typeof(Message), true);

    public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(double), typeof(Message), null);

    public double ColumnSpacing
    {
        get => (double)GetValue(ColumnSpacingProperty);
        set => SetValue(ColumnSpacingProperty, value);
    }

    public string IconSource
    {
        get => (string)GetValue(IconSourceProperty);
        set => SetValue(IconSourceProperty, value);
    }

    public FormattedString Text
    {
        get => (FormattedString)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public string BeforePhoneNumberMatch
    {
        get => (string)GetValue(BeforePhoneNumberMatchProperty);
        set => SetValue(BeforePhoneNumberMatchProperty, value);
    }

    public string PhoneNumberMatch
    {
        get => (string)GetValue(PhoneNumberMatchProperty);
        set => SetValue(PhoneNumberMatchProperty, value);
    }

    public string AfterPhoneNumberMatch
    {
        get => (string)GetValue(AfterPhoneNumberMatchProperty);
        set => SetValue(AfterPhoneNumberMatchProperty, value);
    }
    private static void OnTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is Message messageView)
        {
            messageView.CheckForRegexMatch((FormattedString)newValue);
        }
    }

    private void CheckForRegexMatch(FormattedString newFormattedString)
    {
        // A null Text returns here without touching the three parts, so they keep whatever values
        // an earlier text produced.
        if (newFormattedString is null)
        {
            return;
        }

        // The slices below index this plain string with the match position. The helper's match
        // must therefore refer to the same characters that ToString() yields.
        var fullText = newFormattedString.ToString() ?? string.Empty;

        Match match = RegexHelper.FindPhoneNumberInFormattedString(newFormattedString);
        if (match.Success)
        {
            // For a fullText of "Call 0201234567 now" with a match at index 5 of length 10, before
            // is "Call ", phone is "0201234567" and after is " now".
            string before = fullText[..match.Index];
            string phone = match.Value;
            string after = fullText[(match.Index + match.Length)..];

            SetValue(BeforePhoneNumberMatchProperty, before);
            SetValue(PhoneNumberMatchProperty, phone);
            SetValue(AfterPhoneNumberMatchProperty, after);
        }
        else
        {
            // Clearing all three makes IsPhoneNumberInText false and makes OnLabelTapped ignore
            // taps.
            SetValue(BeforePhoneNumberMatchProperty, string.Empty);
            SetValue(PhoneNumberMatchProperty, string.Empty);
            SetValue(AfterPhoneNumberMatchProperty, string.Empty);
        }
    }

    private void OnLabelTapped(object sender, EventArgs e)
    {
        // Taps on text without a detected number do nothing.
        if (!string.IsNullOrEmpty(PhoneNumberMatch))
        {
            OnOpenPhoneNumberClicked(PhoneNumberMatch);
        }
    }

    [ExcludeFromCodeCoverage]
    private static void OnOpenPhoneNumberClicked(string phoneNumber)
    {
        // The match is converted with ToPhoneNumber using the ServicePage_DutchPhoneCountryCode
        // resource before the dialer opens it. Any exception from conversion or dialing goes to
        // Crashes.TrackError and is swallowed, so a failed call never leaves the tap handler.
        try
        {
            PhoneDialer.Open(phoneNumber.ToPhoneNumber(App.Content.AppResources.ServicePage_DutchPhoneCountryCode));
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex);
        }
    }

    /// <summary>
    /// Derived from PhoneNumberMatch on each read rather than stored.
    /// </summary>
    public bool IsPhoneNumberInText => !string.IsNullOrEmpty(PhoneNumberMatch);

    public Color TextColor
    {
        get => (Color)GetValue(TextColorProperty);
        set => SetValue(TextColorProperty, value);
    }

    public Color IconColor
    {
        get => (Color)GetValue(IconColorProperty);
        set => SetValue(IconColorProperty, value);
    }

    public int IconSizeInPixels
    {
        get => (int)GetValue(IconSizeInPixelsProperty);
        set => SetValue(IconSizeInPixelsProperty, value);
    }

    public bool IsInAccessibilityTree
    {
        get => (bool)GetValue(IsInAccessibilityTreeProperty);
        set => SetValue(IsInAccessibilityTreeProperty, value);
    }

    /// <summary>
    /// The converter lets FontSize be set in XAML from named sizes as well as numbers.
    /// </summary>
    [TypeConverter(typeof(FontSizeConverter))]
    public double FontSize
    {
        get => (double)GetValue(FontSizeProperty);
        set => SetValue(FontSizeProperty, value);
    }

    public Message()
    {
        // Loads the markup declared in the XAML half of this partial class.
        InitializeComponent();
    }
}
