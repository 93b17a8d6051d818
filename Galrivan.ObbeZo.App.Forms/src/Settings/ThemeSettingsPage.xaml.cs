/*
 * Code-behind for a settings page that builds its XAML and binds it to a view model taken from the
 * app's static service container.
 */
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Extensions.DependencyInjection;
using System.Diagnostics.CodeAnalysis;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Settings;

namespace Galrivan.ObbeZo.App.Forms.Pages.Settings;
[ExcludeFromCodeCoverage]
public partial class ThemeSettingsPage : BaseContentPage
{
    private readonly ThemeSettingsPageViewModel _themeSettingsPageViewModel;

    public ThemeSettingsPage()
    {
        InitializeComponent();
        // GetService returns null when the view model type is not registered, which would leave
        // the page's bindings without a source.
        _themeSettingsPageViewModel = Startup.ServiceProvider.GetService<ThemeSettingsPageViewModel>();
        BindingContext = _themeSettingsPageViewModel;
    }
}
