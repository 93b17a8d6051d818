/*
 * A compiled XAML page that resolves its view model from the app-wide service provider and binds
 * it as its data context.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Service;

namespace Galrivan.ObbeZo.App.Forms.Pages.Service;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AdditionalSupportOptionsPage : BaseModalPageNoCancel
{
    [ExcludeFromCodeCoverage]
    public AdditionalSupportOptionsPage()
    {
        // GetService returns null when the view model is not registered, leaving the binding
        // context null.
        var vm = Startup.ServiceProvider.GetService<AdditionalSupportOptionsPageViewModel>();

        InitializeComponent();
        
        // The XAML-created controls inherit this view model as their binding context.
        BindingContext = vm;
    }
}
