/*
 * Code-behind for a MAUI view showing one notification type, with an on/off switch, title,
 * subtext, loading flag and a list of per-token checkboxes. The host supplies state through
 * bindable properties. Changes to Title, Subtext or NotificationTypeEnabled re-raise the computed
 * accessibility label. Tapping the switch area flips NotificationTypeEnabled, which announces the
 * new state through the screen reader. Tapping a token row toggles the matching view model and
 * passes its id on to the host's TokenCheckChangedCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Notifications;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class NotificationTypeTokenSettings
{
    public static readonly BindableProperty NotificationTypeEnabledProperty = BindableProperty.Create(
        nameof(NotificationTypeEnabled),
        typeof(bool),
        typeof(NotificationTypeTokenSettings));

    /// <summary>
    /// The CLR setter is private, so outside this class the list can only be supplied through the
    /// bindable property, for example by a XAML binding.
    /// </summary>
    public static readonly BindableProperty NotificationTypeSettingsPerTokenProperty = BindableProperty.Create(
        nameof(NotificationTypeSettingsPerToken),
        typeof(IList<NotificationSettingCheckboxViewModel>),
        typeof(NotificationTypeTokenSettings));

    public static readonly BindableProperty TokenCheckChangedCommandProperty = BindableProperty.Create(
        nameof(TokenCheckChangedCommand),
        typeof(ICommand),
        typeof(NotificationTypeTokenSettings));

    public static readonly BindableProperty LoadingProperty = BindableProperty.Create(
        nameof(Loading),
        typeof(bool),
        typeof(NotificationTypeTokenSettings));

    public static readonly BindableProperty TitleProperty = BindableProperty.Create(
        nameof(Title),
        typeof(string),
        typeof(NotificationTypeTokenSettings));

    public static readonly BindableProperty SubtextProperty = BindableProperty.Create(
        nameof(Subtext),
        typeof(string),
        typeof(NotificationTypeTokenSettings));

    public bool NotificationTypeEnabled
    {
        get => (bool)GetValue(NotificationTypeEnabledProperty);
        set
        {
            // Skips both the store and the announcement when the value is unchanged, so assigning
            // the same state twice is silent. Only this CLR setter announces; a binding that
            // writes through SetValue changes the value without an announcement.
            if (value != NotificationTypeEnabled)
            {
                SetValue(NotificationTypeEnabledProperty, value);

                ObbeZoSemanticScreenReader.AnnounceWithDelay(value
                    ? $"{Title} {AppResources.Accessibility_TurnedOn}."
                    : $"{Title} {AppResources.Accessibility_TurnedOff}.");
            }
        }
    }

    public IList<NotificationSettingCheckboxViewModel> NotificationTypeSettingsPerToken
    {
        get => (IList<NotificationSettingCheckboxViewModel>)GetValue(NotificationTypeSettingsPerTokenProperty);
        private set => SetValue(NotificationTypeSettingsPerTokenProperty, value);
    }

    public ICommand TokenCheckChangedCommand
    {
        get => (ICommand)GetValue(TokenCheckChangedCommandProperty);
        set => SetValue(TokenCheckChangedCommandProperty, value);
    }

    public bool Loading
    {
        get => (bool)GetValue(LoadingProperty);
        set => SetValue(LoadingProperty, value);
    }

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public string Subtext
    {
        get => (string)GetValue(SubtextProperty);
        set => SetValue(SubtextProperty, value);
    }

    /// <summary>
    /// There is no backing field: the label is rebuilt on every read, and bindings only refresh
    /// because OnPropertyChanged raises this name.
    /// </summary>
    public string NotificationTypeAccessibilityLabel => CreateNotificationTypeAccessibilityLabel();

    /// <summary>
    /// Each read builds a new Command instance wrapping the same handler.
    /// </summary>
    public ICommand SwitchAreaTappedCommand => new Microsoft.Maui.Controls.Command(SwitchAreaTapped);

    public ICommand TokenCheckAreaTappedCommand => new Microsoft.Maui.Controls.Command(TokenCheckAreaTapped);

    public NotificationTypeTokenSettings()
    {
        InitializeComponent();
    }

    protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        // For example, a change to Subtext arrives here with its name and triggers a second
        // notification for the label, which is a different name, so it does not recurse.
        if (propertyName == nameof(Title)
            || propertyName == nameof(Subtext)
            || propertyName == nameof(NotificationTypeEnabled))
        {
            OnPropertyChanged(nameof(NotificationTypeAccessibilityLabel));
        }
    }

    private string CreateNotificationTypeAccessibilityLabel()
    {
        var stateLabel = NotificationTypeEnabled
            ? AppResources.NotificationSettingsPage_Accessibility_ReceiveNotificationType_On
            : AppResources.NotificationSettingsPage_Accessibility_ReceiveNotificationType_Off;

        // The resource string receives Title as argument 0 and Subtext as argument 1, formatted
        // with the current culture.
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            stateLabel,
            Title,
            Subtext);
    }

    private void SwitchAreaTapped()
    {
        // Goes through the CLR setter, so a tap also triggers the change guard and the
        // announcement.
        NotificationTypeEnabled = !NotificationTypeEnabled;
    }

    private void TokenCheckAreaTapped(object commandParameter)
    {
        // The parameter must be a boxed Guid, or the cast throws. If more than one entry has the
        // id, SingleOrDefault throws; if none has it, the tap does nothing.
        var token = NotificationTypeSettingsPerToken.SingleOrDefault(token => token.Id == (Guid)commandParameter);

        if (token != null)
        {
            // The view model is toggled before the command runs, so the host reads the new Enabled
            // value along with the id.
            token.Enabled = !token.Enabled;
            TokenCheckChangedCommand.Execute(commandParameter);
        }
    }
}
