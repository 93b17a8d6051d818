/*
 * Builds the settings screen by resolving its view model from the app's service provider, giving
 * it commands that open the language and theme pages, and binding the page to it.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages;

[ExcludeFromCodeCoverage]
public partial class SettingsPage : BaseContentPage
{
    private readonly SettingsPageViewModel _settingsPageViewModel;

    public SettingsPage()
    {
        InitializeComponent();
        // GetService returns null if the view model isn't registered, and the command assignments
        // below would then throw.
        _settingsPageViewModel = Startup.ServiceProvider.GetService<SettingsPageViewModel>();

        _settingsPageViewModel.NavigateToLanguageSettingsCommand = new Command(async () => await Navigation.PushSingleAsync(new Settings.LanguageSettingsPage()).ConfigureAwait(false));
        _settingsPageViewModel.NavigateToThemeSettingsCommand = new Command(async () => await Navigation.PushSingleAsync(new Settings.ThemeSettingsPage()).ConfigureAwait(false));

        // Set last, so bindings find the commands already assigned.
        BindingContext = _settingsPageViewModel;
    }
}
