/*
 * The abstract base fills an overlay, which defaults to a new MessageOverlay, with an icon, title
 * and body. It then wraps the overlay in a padded stack. A tap gesture on the overlay is bound to
 * the given command path against the inherited BindingContext. Each concrete message fixes its
 * icon file, command name and resource texts, except the highlighted-trip message, which passes
 * nulls and binds its overlay values instead.
 */
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.PaymentCardOverlays;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens.PaymentCardMessages;

/// <summary>
/// A payment-card state message: an overlay with the state's icon and texts; tapping it runs the
/// message view model's command for that state.
/// </summary>
public abstract class PaymentCardStateMessage : ContentView
{
    /// <summary>
    /// The icon string becomes an ImageSource and a plain body string becomes a FormattedString
    /// through their implicit conversions, so subclasses can pass file names and resource strings
    /// directly.
    /// </summary>
    protected PaymentCardStateMessage(string icon, string commandPath, OverlayBase overlay = null, string title = null, FormattedString body = null)
    {
        overlay ??= new MessageOverlay();
        overlay.Icon = icon;
        overlay.Title = title;
        overlay.Body = body;
        var tap = new TapGestureRecognizer();
        // With a null path the gesture has no command, so tapping the overlay does nothing; the
        // recognizer is still added.
        if (commandPath != null)
        {
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath));
        }

        overlay.GestureRecognizers.Add(tap);
        // The stack adds 16 on left and right and 12 on top, with no bottom margin.
        Content = new VerticalStackLayout { Margin = new Thickness(16, 12, 16, 0), Children = { overlay } };
    }
}

public class PaymentCardBlockedStateMessage : PaymentCardStateMessage
{
    public PaymentCardBlockedStateMessage() : base("alert_fill.png", "BlockedInfoCommand", null,
        AppResources.Notifications_TokenOnDenyListForBadDebtTitleWithoutCardName, AppResources.DebtCausePage_PayButtonSubtitle) { }
}

public class PaymentCardBlockedTermExpiredStateMessage : PaymentCardStateMessage
{
    /// <summary>
    /// Any {0} placeholder in the resource text is filled with an empty string.
    /// </summary>
    public PaymentCardBlockedTermExpiredStateMessage() : base("alert_fill.png", "BlockedActionCommand", null,
        AppResources.Notifications_TokenOnDenyListForBadDebtTitleWithoutCardName, string.Format(AppResources.PaymentTermExpired, string.Empty)) { }
}

public class PaymentCardBalanceTooLowStateMessage : PaymentCardStateMessage
{
    /// <summary>
    /// No body is passed, so this overlay shows only the icon and title.
    /// </summary>
    public PaymentCardBalanceTooLowStateMessage() : base("alert_fill.png", "InternalBalanceToLowCommand", null,
        AppResources.RechargeBalancePage_BalanceZeroOrLess) { }
}

public class PaymentCardDebtSettledRecentlyMessage : PaymentCardStateMessage
{
    /// <summary>
    /// No command path, so this message reacts to no tap.
    /// </summary>
    public PaymentCardDebtSettledRecentlyMessage() : base("checkmark_outline_bold.png", null, null,
        AppResources.SettleDebtCompletedExtraInformationPage_ContentTitle, AppResources.SettleDebtCompletedExtraInformationPage_Description) { }
}

/// <summary>
/// The highlighted trip: icon, title, body and spoken label come from the message view model.
/// </summary>
public class PaymentCardHighlightTripMessage : PaymentCardStateMessage
{
    /// <summary>
    /// Chaining through the private constructor lets the same overlay instance go to the base and
    /// stay available for the bindings set afterwards.
    /// </summary>
    public PaymentCardHighlightTripMessage() : this(new HighlightedTripOverlay()) { }

    private PaymentCardHighlightTripMessage(HighlightedTripOverlay overlay) : base(null, null, overlay)
    {
        // These bindings resolve against the BindingContext the overlay inherits. Once they
        // resolve, they take over from the null icon, title and body the base assigned.
        overlay.SetBinding(OverlayBase.IconProperty, new Binding("TripHighlightIcon"));
        overlay.SetBinding(OverlayBase.TitleProperty, new Binding("TripHighlightTitle"));
        overlay.SetBinding(OverlayBase.BodyProperty, new Binding("TripHighlightBody"));
        overlay.SetBinding(OverlayBase.AccessibilityLabelProperty, new Binding("TripHighlightAccessibilityLabel"));
    }
}
