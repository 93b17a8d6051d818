/*
 * Sets up the save step of the trip export wizard. The constructor gets a view model from the
 * app-wide service provider, loads it with the date filter, trip count, total price and selection,
 * and gives it a cancel command and a next command that use this page's Navigation. It then binds
 * the page to that view model.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System.Diagnostics.CodeAnalysis;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.TripExport;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.TripExport;

[ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TripExportSavePage : BaseContentPage
{
    private readonly TripExportSavePageViewModel _viewModel;

    public TripExportSavePage(DateTime filterFrom, DateTime filterTo, int totalTrips, decimal totalPrice, TripSelectionDto tripSelectionResult)
    {
        InitializeComponent();
        _viewModel = Startup.ServiceProvider.GetService<TripExportSavePageViewModel>();
        _viewModel.Initialize(filterFrom, filterTo, totalTrips, totalPrice, tripSelectionResult);
        // Cancel closes the wizard's modal page.
        _viewModel.CancelButtonCommand = new Command(async () => await Navigation.PopModalSafeAsync(true).ConfigureAwait(false));
        // _viewModel.Email is read when the command runs, not when the page is built, so the
        // completion page gets whatever value the view model holds at that moment.
        _viewModel.NavigateToNextPageCommand = new Command(() => { 
            MainThread.BeginInvokeOnMainThread(async () => await Navigation.PushAndClearNavigationStackAsync(new TripExportCompletePage(_viewModel.Email))
            .ConfigureAwait(false)); 
        });

        // The commands are assigned before the BindingContext is set, so the bindings already find
        // them when they are first evaluated.
        BindingContext = _viewModel;
    }
}
