/*
 * Lets the user pick one stop from a searchable list during a trip correction. The constructor
 * gets the view model from the service provider, seeds it with the given stops and binds the page
 * to it. Search text changes run the view model's filter command, and a chosen stop goes to the
 * view model before the page pops.
 */
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Correction;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Correction;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TripCorrectionSelectStopPage : IRequireRefreshAfterTripCorrection
{
	private readonly TripCorrectionSelectStopPageViewModel _viewModel;

	public TripCorrectionSelectStopPage(IEnumerable<Stop> stops)
	{
		InitializeComponent();

		_viewModel = Startup.ServiceProvider.GetService<TripCorrectionSelectStopPageViewModel>();
		_viewModel.Initialize(stops);
		BindingContext = _viewModel;
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();
		// Handlers are attached only while the page is visible and removed again in
		// OnDisappearing.
		SearchBar.TextChanged += SearchBarOnTextChanged;
		SearchResults.SelectionChanged += SelectStop;
	}

	protected override void OnDisappearing()
	{
		base.OnDisappearing();
		SearchBar.TextChanged -= SearchBarOnTextChanged;
		SearchResults.SelectionChanged -= SelectStop;
	}

	private void SearchBarOnTextChanged(object sender, TextChangedEventArgs e)
	{
		_viewModel.FilterStopsCommand.Execute(e.NewTextValue);
	}

	private async void SelectStop(object sender, SelectionChangedEventArgs e)
	{
		if (e.CurrentSelection.Count > 0)
		{
			if (e.CurrentSelection[0] is LocalizedStop stop)
			{
				// Detaching before clearing the selection keeps the reset from running this
				// handler again.
				SearchResults.SelectionChanged -= SelectStop;
				SearchResults.SelectedItem = null;
				_viewModel.SelectStop(stop);
				await Navigation.PopAsync().ConfigureAwait(false);
			}
		}
	}
}
