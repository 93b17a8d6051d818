/*
 * Shows a modal wizard page for a trip export with no matching trips. It resolves its view model
 * from the app's service provider, seeds it with the date filter and trip selection, wires cancel
 * and edit-filter commands to navigation, and binds it.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.TripExport;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.TripExport;

[ExcludeFromCodeCoverage]
[SuppressMessage("ReSharper", "RedundantExtendsListEntry")]
[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
public partial class TripExportNoTripsPage: BaseModalPage
{
    public TripExportNoTripsPageViewModel ViewModel { get; set; }

    public TripExportNoTripsPage(DateTime filterFrom, DateTime filterTo, TripSelectionDto tripSelection)
    {
        InitializeComponent();

        // GetService yields null if the view model is unregistered, so the next call needs that
        // registration.
        ViewModel = Startup.ServiceProvider.GetService<TripExportNoTripsPageViewModel>();
        ViewModel.Initialize(filterFrom, filterTo, tripSelection);
        ViewModel.CancelButtonCommand = new Command(async () => await Navigation.PopModalSafeAsync(true).ConfigureAwait(false));
        ViewModel.EditFiltersCommand = new Command(async () => await Navigation.PopAsync().ConfigureAwait(false));
        // Commands are set before binding, so bindings see them on first read.
        BindingContext = ViewModel;
    }
}
