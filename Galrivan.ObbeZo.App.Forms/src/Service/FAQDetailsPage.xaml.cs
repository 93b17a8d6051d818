/*
 * Shows one FAQ item in a modal page; the constructor resolves a view model from the app's service
 * provider, initializes it with the item and binds it before the XAML is built. While the page is
 * visible, it waits for the header to load and then moves accessibility focus to it.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model.Service;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Service;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.Service;

[ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FaqDetailsPage : BaseModalPageNoCancel
{
    private readonly FaqDetailsPageViewModel _viewModel;

    public FaqDetailsPage(FaqItem faqItem)
    {
        // GetService returns null if the view model is not registered, so the next line would then
        // throw.
        _viewModel = Startup.ServiceProvider.GetService<FaqDetailsPageViewModel>();
        _viewModel.Initialize(faqItem);
        BindingContext = _viewModel;

        InitializeComponent();
    }
    
    protected override void OnAppearing()
    {
        base.OnAppearing();

        Header.Loaded += OnHeaderLoaded;
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
            
        // Unsubscribing here keeps a reappearing page from attaching the handler twice.
        Header.Loaded -= OnHeaderLoaded;
    }
        
    private void OnHeaderLoaded(object? sender, EventArgs e)
    {
        Header.SetSemanticFocus();
    }
}
