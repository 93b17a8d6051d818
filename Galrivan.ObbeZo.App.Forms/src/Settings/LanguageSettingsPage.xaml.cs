/*
 * Code-behind for the language settings page: the constructor builds the XAML-defined elements,
 * then takes the view model from the app-wide service provider and makes it the page's binding
 * context.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Settings;
using Galrivan.ObbeZo.DesignSystem.Forms.Behaviors;

namespace Galrivan.ObbeZo.App.Forms.Pages.Settings;

[XamlCompilation(XamlCompilationOptions.Compile)]
[ExcludeFromCodeCoverage]
public partial class LanguageSettingsPage : BaseContentPage
{
    private readonly LanguageSettingsPageViewModel _languageSettingsPageViewModel;
    
    public LanguageSettingsPage()
    {
        InitializeComponent();
        _languageSettingsPageViewModel = Startup.ServiceProvider.GetService<LanguageSettingsPageViewModel>()!;
        // Set after InitializeComponent, so the XAML bindings find their elements and resolve
        // against this view model.
        BindingContext = _languageSettingsPageViewModel;
    }
}
