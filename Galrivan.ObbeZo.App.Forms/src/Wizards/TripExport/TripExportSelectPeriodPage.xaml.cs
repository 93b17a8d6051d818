/*
 * Builds, in code, a modal page where the user picks a trip-export period, payment cards,
 * transport options and whether zero-amount trips count, all bound to a view model taken from the
 * service provider. The constructor wires the view model's commands: Continue loads trips, and the
 * two navigation commands push either the trip-selection page or the no-trips page. Each
 * navigation passes the chosen dates and a selection DTO built from the view model's current
 * state.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.TripExport;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Messages;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;
using ButtonsFooter = Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers.ButtonsFooter;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.TripExport;

public partial class TripExportSelectPeriodPage : BaseModalPage
{
    private readonly TripExportSelectPeriodPageViewModel _viewModel;

    public TripExportSelectPeriodPage()
    {
        InitializeComponent();

        // Commands are assigned before BindingContext is set, so the first binding pass already
        // finds them.
        _viewModel = Startup.ServiceProvider.GetService<TripExportSelectPeriodPageViewModel>();
        _viewModel.Initialize();
        _viewModel.ContinueButtonCommand = new AsyncRelayCommand(_viewModel.LoadTripsForExportAsync);
        // The selection DTO is built only when this command runs, so it reflects the filters
        // chosen at that moment.
        _viewModel.NavigateToSelectTripsPageCommand = new Command(() => MainThread.BeginInvokeOnMainThread(async () =>
            await Navigation.PushAsync(new TripExportSelectTripsPage(_viewModel.SelectedFromDate, _viewModel.SelectedToDate, CreateTripSelection()))));
        _viewModel.NavigateToNoTripsPageCommand = new Command(() => MainThread.BeginInvokeOnMainThread(async () =>
            await Navigation.PushAsync(new TripExportNoTripsPage(_viewModel.SelectedFromDate, _viewModel.SelectedToDate, CreateTripSelection()))));

        BindingContext = _viewModel;
    }

    private TripSelectionDto CreateTripSelection() => new()
    {
        Tokens = _viewModel.PaymentCards,
        TransportOptions = _viewModel.TransportOptions,
        Trips = _viewModel.TripsForExport,
        HasZeroAmountTripsExcluded = _viewModel.HasZeroAmountTripsExcluded
    };

    /// <summary>
    /// The month and week pickers are shown only on iOS. The checkbox binding is inverted, so a
    /// checked box means zero-amount trips are included. Tapping anywhere in that row toggles it,
    /// and screen readers announce only the outer view.
    /// </summary>
    private void InitializeComponent()
    {
        Title = AppResources.TripExportSelectPeriodPage_PageTitle;

        var titleLabel = new Label
        {
            StyleClass = new List<string> { "LabelTitleFontSize", "LabelBoldEuclidCircularB" },
            Text = AppResources.TripExportSelectPeriodPage_Title,
            Margin = new Thickness(0, 0, 0, 24),
        };
        MainContent.Add(titleLabel);

        var travelPeriodLayout = new StackLayout { Spacing = 8 };

        var travelPeriodLabel = new Label
        {
            Text = AppResources.TripExportFilters_TravelPeriod,
            StyleClass = new List<string> { "LabelMediumFontSize", "LabelBoldMulish" },
        };
        travelPeriodLayout.Children.Add(travelPeriodLabel);

        var monthYearPicker = new ObbeZoMonthYearPicker();
        monthYearPicker.SetValue(ObbeZoCustomDatePicker.PlaceholderProperty, AppResources.TripExportSelectPeriodPage_MonthYearFilter);
        monthYearPicker.SetBinding(ObbeZoCustomDatePicker.DateProperty, "MonthYearDate");
        monthYearPicker.SetBinding(ObbeZoCustomDatePicker.MinimumDateProperty, "MinimumMonthOrYearPickerDate");
        monthYearPicker.SetBinding(ObbeZoCustomDatePicker.MaximumDateProperty, "MaximumMonthOrYearPickerDate");
        monthYearPicker.SetBinding(ObbeZoCustomDatePicker.TouchedProperty, new Binding("IsMonthYearPeriodSelected", BindingMode.TwoWay));
        monthYearPicker.SetValue(ObbeZoCustomDatePicker.DateFormatProperty, AppResources.MonthYearDateFormat);
        monthYearPicker.IsVisible = DeviceInfo.Platform == DevicePlatform.iOS;
        travelPeriodLayout.Children.Add(monthYearPicker);

        var chooseOtherPeriodLabel = new Label
        {
            Text = AppResources.TripExportSelectPeriodPage_ChooseOtherTravelPeriod,
        };
        chooseOtherPeriodLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("TravelPeriodsExpanded", converter: FindResource<IValueConverter>("InverseBoolConverter")));
        SetThemeColor(chooseOtherPeriodLabel, Label.TextColorProperty, "ObbeZoBlue500", "ObbeZoBlue400");
        chooseOtherPeriodLabel.StyleClass = new List<string> { "LabelBoldMulish", "LabelMediumFontSize" };
        chooseOtherPeriodLabel.Margin = new Thickness(0, 8, 0, 0);
        chooseOtherPeriodLabel.LineBreakMode = LineBreakMode.WordWrap;
        var expandTapRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
        expandTapRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "ToggleExpandTravelPeriodCommand");
        chooseOtherPeriodLabel.GestureRecognizers.Add(expandTapRecognizer);
        travelPeriodLayout.Children.Add(chooseOtherPeriodLabel);
        MainContent.Add(travelPeriodLayout);

        var otherPeriodsLayout = new StackLayout { Margin = new Thickness(0, 16, 0, 0) };
        otherPeriodsLayout.SetBinding(VisualElement.IsVisibleProperty, "TravelPeriodsExpanded");

        var weekYearPicker = new ObbeZoWeekYearPicker();
        weekYearPicker.SetValue(ObbeZoCustomDatePicker.PlaceholderProperty, AppResources.TripExportSelectPeriodPage_WeekFilter);
        weekYearPicker.SetBinding(ObbeZoCustomDatePicker.DateProperty, "WeekDate");
        weekYearPicker.SetBinding(ObbeZoCustomDatePicker.MinimumDateProperty, "MinimumMonthOrYearPickerDate");
        weekYearPicker.SetBinding(ObbeZoCustomDatePicker.MaximumDateProperty, "MaximumMonthOrYearPickerDate");
        weekYearPicker.SetBinding(ObbeZoCustomDatePicker.TouchedProperty, new Binding("IsWeekPeriodSelected", BindingMode.TwoWay));
        weekYearPicker.IsVisible = DeviceInfo.Platform == DevicePlatform.iOS;
        otherPeriodsLayout.Children.Add(weekYearPicker);

        var exactPeriodGrid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection(
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star)),
            Margin = new Thickness(0, 16, 0, 0),
        };

        var fromDatePicker = new ObbeZoDatePicker();
        fromDatePicker.SetBinding(ObbeZoDatePicker.DateProperty, "ExactFromDate");
        AutomationProperties.SetIsInAccessibleTree(fromDatePicker, true);
        fromDatePicker.SetBinding(SemanticProperties.DescriptionProperty, "ExactFromDateAccessibilityLabel");
        fromDatePicker.SetBinding(ObbeZoDatePicker.MinimumDateProperty, "ExactMinimumDateFrom");
        fromDatePicker.SetBinding(ObbeZoDatePicker.MaximumDateProperty, "ExactMaximumDateFrom");
        fromDatePicker.SetValue(ObbeZoDatePicker.PlaceholderProperty, AppResources.TripExportSelectPeriodPage_StartDate);
        fromDatePicker.SetBinding(ObbeZoDatePicker.TouchedProperty, new Binding("IsExactPeriodSelected", BindingMode.TwoWay));
        fromDatePicker.SetValue(ObbeZoDatePicker.DateFormatProperty, AppResources.MonthDateFormat);
        exactPeriodGrid.Children.Add(fromDatePicker);

        var tillLabel = new Label
        {
            StyleClass = new List<string> { "LabelMediumFontSize" },
            VerticalTextAlignment = TextAlignment.Center,
        };
        Grid.SetColumn(tillLabel, 1);
        SetThemeColor(tillLabel, Label.TextColorProperty, "ObbeZoGreyBlue500", "ObbeZoGrey400");
        tillLabel.Margin = new Thickness(8, 0);
        tillLabel.Text = AppResources.TripExportSelectPeriodPage_Till;
        exactPeriodGrid.Children.Add(tillLabel);

        var toDatePicker = new ObbeZoDatePicker();
        Grid.SetColumn(toDatePicker, 2);
        toDatePicker.SetBinding(ObbeZoDatePicker.MinimumDateProperty, "ExactMinimumDateTo");
        toDatePicker.SetBinding(ObbeZoDatePicker.MaximumDateProperty, "ExactMaximumDateTo");
        toDatePicker.SetBinding(ObbeZoDatePicker.DateProperty, "ExactToDate");
        AutomationProperties.SetIsInAccessibleTree(toDatePicker, true);
        toDatePicker.SetBinding(SemanticProperties.DescriptionProperty, "ExactToDateAccessibilityLabel");
        toDatePicker.SetValue(ObbeZoDatePicker.PlaceholderProperty, AppResources.TripExportSelectPeriodPage_EndDate);
        toDatePicker.SetBinding(ObbeZoDatePicker.TouchedProperty, new Binding("IsExactPeriodSelected", BindingMode.TwoWay));
        toDatePicker.SetValue(ObbeZoDatePicker.DateFormatProperty, AppResources.MonthDateFormat);
        exactPeriodGrid.Children.Add(toDatePicker);
        otherPeriodsLayout.Children.Add(exactPeriodGrid);

        var maxDaysLabel = new Label
        {
            StyleClass = new List<string> { "LabelMediumFontSize" },
            Margin = new Thickness(0, 8, 0, 0),
            HorizontalOptions = LayoutOptions.End,
        };
        SetThemeColor(maxDaysLabel, Label.TextColorProperty, "ObbeZoGreyBlue500", "ObbeZoGrey400");
        maxDaysLabel.Text = AppResources.TripExportSelectPeriodPage_Max31Days;
        otherPeriodsLayout.Children.Add(maxDaysLabel);
        MainContent.Add(otherPeriodsLayout);

        MainContent.Add(CreateDivider());

        var cardsLayout = new StackLayout { Spacing = 16 };
        var cardsLabel = new Label
        {
            Text = AppResources.TripExportFilters_Cards,
            StyleClass = new List<string> { "LabelMediumFontSize", "LabelBoldMulish" },
        };
        cardsLayout.Children.Add(cardsLabel);
        var paymentCardsLayout = new StackLayout { Spacing = 12 };
        paymentCardsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "PaymentCards");
        BindableLayout.SetItemTemplate(paymentCardsLayout, new DataTemplate(new TokenItemTemplate().LoadDataTemplate));
        cardsLayout.Children.Add(paymentCardsLayout);
        MainContent.Add(cardsLayout);

        MainContent.Add(CreateDivider());

        var transportOptionsLayout = new StackLayout { Spacing = 16 };
        var transportOptionsLabel = new Label
        {
            Text = AppResources.TripExportFilters_TransportOptions,
            StyleClass = new List<string> { "LabelMediumFontSize", "LabelBoldMulish" },
        };
        transportOptionsLayout.Children.Add(transportOptionsLabel);
        var transportOptionItemsLayout = new StackLayout { Spacing = 12 };
        transportOptionItemsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "TransportOptions");
        BindableLayout.SetItemTemplate(transportOptionItemsLayout, new DataTemplate(new TransportTypeTemplate().LoadDataTemplate));
        transportOptionsLayout.Children.Add(transportOptionItemsLayout);
        MainContent.Add(transportOptionsLayout);

        MainContent.Add(CreateDivider());

        var otherLayout = new StackLayout { Spacing = 16 };
        var otherLabel = new Label
        {
            Text = AppResources.TripExportSelectPeriodPage_Other,
            StyleClass = new List<string> { "LabelMediumFontSize", "LabelBoldMulish" },
        };
        otherLayout.Children.Add(otherLabel);

        var zeroAmountContentView = new ContentView();
        AutomationProperties.SetIsInAccessibleTree(zeroAmountContentView, true);
        zeroAmountContentView.SetBinding(SemanticProperties.DescriptionProperty, "IncludeZeroAmountTripsCheckboxAccessibilityLabel");

        var zeroAmountGrid = new Grid();
        AutomationProperties.SetExcludedWithChildren(zeroAmountGrid, true);
        zeroAmountGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
        zeroAmountGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
        var zeroAmountTapRecognizer = new TapGestureRecognizer();
        zeroAmountTapRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "ToggleHasZeroAmountTripsExcludedCommand");
        zeroAmountGrid.GestureRecognizers.Add(zeroAmountTapRecognizer);

        var zeroAmountCheckbox = new ObbeZoCheckbox();
        Grid.SetRow(zeroAmountCheckbox, 0);
        Grid.SetColumn(zeroAmountCheckbox, 0);
        zeroAmountCheckbox.SetBinding(ObbeZoCheckbox.IsCheckedProperty, new Binding("HasZeroAmountTripsExcluded", BindingMode.TwoWay, FindResource<IValueConverter>("InverseBoolConverter")));
        AutomationProperties.SetExcludedWithChildren(zeroAmountCheckbox, true);
        zeroAmountCheckbox.Margin = new Thickness(0, 0, 8, 0);
        zeroAmountCheckbox.VerticalOptions = LayoutOptions.Start;
        zeroAmountCheckbox.SetValue(ObbeZoCheckbox.HasValidationErrorProperty, false);
        zeroAmountGrid.Children.Add(zeroAmountCheckbox);

        var zeroAmountLabel = new Label
        {
            StyleClass = new List<string> { "LabelMediumFontSize" },
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.Center,
        };
        Grid.SetRow(zeroAmountLabel, 0);
        Grid.SetColumn(zeroAmountLabel, 1);
        AutomationProperties.SetExcludedWithChildren(zeroAmountLabel, true);
        zeroAmountLabel.Text = AppResources.TripExportSelectPeriodPage_HasZeroAmountTripsExcluded;
        zeroAmountGrid.Children.Add(zeroAmountLabel);

        zeroAmountContentView.Content = zeroAmountGrid;
        otherLayout.Children.Add(zeroAmountContentView);
        MainContent.Add(otherLayout);

        var footer = new StickyButtonsFooter();
        footer.SetValue(StickyButtonsFooter.ErrorLayoutProperty, ButtonsFooter.FooterErrorLayout.Custom);
        footer.SetValue(StickyButtonsFooter.ButtonLayoutProperty, ButtonsFooter.FooterButtonLayout.PrimaryButtonOnly);
        footer.SetValue(StickyButtonsFooter.PrimaryButtonTextProperty, AppResources.TripExportSelectPeriodPage_ShowResult);
        footer.SetBinding(StickyButtonsFooter.PrimaryButtonCommandProperty, "ContinueButtonCommand");
        footer.SetBinding(StickyButtonsFooter.PrimaryButtonIsVisibleProperty, "IsPeriodSelected");

        var errorContent = new VerticalStackLayout();

        var errorMessage = new Message
        {
            Style = FindResource<Style>("ObbeZoMessageInlineErrorRedOrGreyBackground"),
        };
        errorMessage.SetValue(Message.TextProperty, (FormattedString)AppResources.TechnicalError);
        errorMessage.Margin = new Thickness(0);
        errorMessage.SetBinding(VisualElement.IsVisibleProperty, "ShowError");
        errorContent.Children.Add(errorMessage);

        var showResultDisabledLabel = new Label();
        showResultDisabledLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPeriodSelected", converter: FindResource<IValueConverter>("InverseBoolConverter")));
        showResultDisabledLabel.Text = AppResources.TripExportSelectPeriodPage_ShowResult_Disabled;
        showResultDisabledLabel.StyleClass = new List<string> { "LabelMediumFooter" };
        errorContent.Children.Add(showResultDisabledLabel);

        footer.SetValue(StickyButtonsFooter.CustomErrorContentProperty, errorContent);
        FooterContent.Add(footer);
    }

    private BoxView CreateDivider()
    {
        var divider = new BoxView
        {
            HeightRequest = 1,
            Margin = new Thickness(0, 32),
        };
        SetThemeColor(divider, VisualElement.BackgroundColorProperty, "ObbeZoGreyBlue100", "ObbeZoGrey700");
        return divider;
    }

    private void SetThemeColor(BindableObject target, BindableProperty property, string lightKey, string darkKey)
    {
        target.SetAppThemeColor(property, FindResource<Color>(lightKey), FindResource<Color>(darkKey));
    }

    private T FindResource<T>(string key)
    {
        // Page resources are searched first, then application resources. A null
        // Application.Current counts as not found.
        if (Resources.TryGetValue(key, out var value)
            || (Application.Current?.Resources.TryGetValue(key, out value) ?? false))
        {
            return (T)value;
        }

        // A misspelled key fails here while the page is being built, not later at render time.
        throw new KeyNotFoundException($"Static resource '{key}' not found.");
    }
}
