/*
 * Code-behind that binds the page to a view model taken from the app's static service provider,
 * then saves the new order through that view model each time a reorder finishes.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Messages;
using CommunityToolkit.Maui.Views;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class OrderCardsPage
{
    private readonly OrderCardsPageViewModel _viewModel;

    public OrderCardsPage()
    {
        InitializeComponent();
        // The view model must be registered, since GetService returns null otherwise and the save
        // handler would then fail.
        _viewModel = Startup.ServiceProvider.GetService<OrderCardsPageViewModel>();
        BindingContext = _viewModel;
    }

    private void ReorderableItemsView_OnReorderCompleted(object? sender, EventArgs e)
    {
        // Passes no parameter.
        _viewModel.SaveTokenOrderCommand.Execute(null);
    }
}
