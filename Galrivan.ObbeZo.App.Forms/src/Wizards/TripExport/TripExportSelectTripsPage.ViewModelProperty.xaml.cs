/*
 * Gives the trip-export select-trips page a ViewModel property plus a bindable property registered
 * under the same name, so the page's view model can be targeted from XAML bindings.
 */
namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.TripExport;

using System.Diagnostics.CodeAnalysis;

using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.TripExport;

[ExcludeFromCodeCoverage]
public partial class TripExportSelectTripsPage : BaseContentPage {

    public TripExportSelectTripsPageViewModel ViewModel { get; set; }

    /// <summary>
    /// Default is null and binding mode is OneWay, so values flow from the binding source into the
    /// page only.
    /// </summary>
    public static readonly BindableProperty ViewModelProperty =
        BindableProperty.Create(
            nameof(ViewModel),
            typeof(TripExportSelectTripsPageViewModel),
            typeof(TripExportSelectTripsPage),
            default(TripExportSelectTripsPageViewModel), BindingMode.OneWay);
}
