/*
 * Builds the payment receipt page's view tree in code. It registers trip item templates as page
 * resources and adds a navigation bar that follows the scroll position. Below it, a scroll view
 * holds a state container, then trips, payments, overview totals and payment medium sections, each
 * shown or hidden by bindings to the binding context.
 */
namespace Galrivan.ObbeZo.App.Forms.Pages;

using System.Collections.Generic;
using CommunityToolkit.Maui.Layouts;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.DataTemplates;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Shared;
using Galrivan.ObbeZo.DesignSystem.Forms.Behaviors;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens;
using FailedAndTryAgainView = Galrivan.ObbeZo.DesignSystem.Forms.Patterns.FailedAndTryAgain.FailedAndTryAgain;

public partial class PaymentReceiptPage : BaseContentPage
{
    #region Fields

    /// <summary>
    /// The same instance is added to the scroll view and is the source of the navigation bar's
    /// ScrollY binding.
    /// </summary>
    private ScrollViewScrollBehavior ScrollBehavior;

    private VerticalStackLayout Trips;

    private ObbeZoIconButton InfoButton;

    #endregion

    #region Methods

    /// <summary>
    /// Returns null when there is no current application or the key is not in its resources.
    /// </summary>
    private static object GetStaticResource(string key)
    {
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value))
        {
            return value;
        }

        return null;
    }

    /// <summary>
    /// Uses ObbeZoGrey300 in the light theme and ObbeZoGrey800 in the dark theme.
    /// </summary>
    private static void SetDividerColor(BoxView divider)
    {
        divider.SetAppThemeColor(
            BoxView.ColorProperty,
            (Color)GetStaticResource("ObbeZoGrey300"),
            (Color)GetStaticResource("ObbeZoGrey800"));
    }

    private void InitializeComponent()
    {
        // Resources
        var tripItemTemplate = new DataTemplate(this.CreateTripItemTemplate);
        var tripSupplementItemTemplate = new DataTemplate(this.CreateTripSupplementItemTemplate);
        var tripItemDataTemplateSelector = new TripItemDataTemplateSelector
        {
            TripItemTemplate = tripItemTemplate,
            TripSupplementItemTemplate = tripSupplementItemTemplate,
        };

        var resources = new ResourceDictionary();
        resources.Add("TripItemTemplate", tripItemTemplate);
        resources.Add("TripSupplementItemTemplate", tripSupplementItemTemplate);
        resources.Add("TripItemDataTemplateSelector", tripItemDataTemplateSelector);
        this.Resources = resources;

        this.SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
        NavigationPage.SetHasNavigationBar(this, false);
        NavigationPage.SetBackButtonTitle(this, string.Empty);

        // Root layout
        var rootGrid = new Grid();
        rootGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        rootGrid.RowDefinitions.Add(new RowDefinition(GridLength.Star));

        this.ScrollBehavior = new ScrollViewScrollBehavior();

        var navigationBar = new ObbeZoNavigationBar();
        Grid.SetRow(navigationBar, 0);
        navigationBar.SetValue(ObbeZoNavigationBar.TitleProperty, AppResources.Payments);
        navigationBar.SetValue(ObbeZoNavigationBar.HasBackButtonProperty, true);
        navigationBar.SetValue(ObbeZoNavigationBar.NavigationBarStyleProperty, NavigationBarStyle.Secondary);
        navigationBar.SetBinding(ObbeZoNavigationBar.ScrollBehaviorProgressProperty, new Binding("ScrollY", source: this.ScrollBehavior));
        rootGrid.Children.Add(navigationBar);

        var scrollView = new ScrollView();
        Grid.SetRow(scrollView, 1);
        scrollView.Behaviors.Add(this.ScrollBehavior);

        var contentLayout = new VerticalStackLayout
        {
            Spacing = 0d,
            Padding = new Thickness(20d, 8d, 20d, 24d),
        };

        // State container
        var stateGrid = new Grid();
        stateGrid.SetBinding(
            StateContainer.CurrentStateProperty,
            new Binding("PaymentReceiptCurrentState", converter: (IValueConverter)GetStaticResource("LayoutStateConverter")));

        var emptyView = new ContentView();
        StateView.SetStateKey(emptyView, "Empty");
        StateContainer.GetStateViews(stateGrid).Add(emptyView);

        var loadingView = new ContentView();
        StateView.SetStateKey(loadingView, "Loading");
        StateContainer.GetStateViews(stateGrid).Add(loadingView);

        var failedAndTryAgain = new FailedAndTryAgainView();
        StateView.SetStateKey(failedAndTryAgain, "Error");
        failedAndTryAgain.SetBinding(BindableObject.BindingContextProperty, "FailedAndTryAgainViewModel");
        failedAndTryAgain.Margin = new Thickness(0d, 8d);
        StateContainer.GetStateViews(stateGrid).Add(failedAndTryAgain);

        contentLayout.Children.Add(stateGrid);

        // Trips
        var tripsLayout = new VerticalStackLayout();
        tripsLayout.SetBinding(VisualElement.IsVisibleProperty, "DisplayTrips");

        var tripsLabel = new Label
        {
            Text = AppResources.TripsMade,
            StyleClass = new List<string> { "LabelLargeFontSize", "LabelBoldMulish" },
        };
        tripsLayout.Children.Add(tripsLabel);

        this.Trips = new VerticalStackLayout();
        this.Trips.StyleId = "Trips";
        this.Trips.SetBinding(BindableLayout.ItemsSourceProperty, "PaymentReceiptViewModel.Trips");
        BindableLayout.SetItemTemplate(this.Trips, new DataTemplate(this.CreateTripSummaryGroupView));
        tripsLayout.Children.Add(this.Trips);

        var tripsDivider = new BoxView
        {
            Margin = new Thickness(0d, 32d),
            HeightRequest = 1d,
        };
        SetDividerColor(tripsDivider);
        tripsLayout.Children.Add(tripsDivider);

        contentLayout.Children.Add(tripsLayout);

        // Payments
        var paymentsLabel = new Label
        {
            Text = AppResources.Payments,
            StyleClass = new List<string> { "LabelLargeFontSize", "LabelBoldMulish" },
        };
        paymentsLabel.SetBinding(VisualElement.IsVisibleProperty, "DisplayPayments");
        contentLayout.Children.Add(paymentsLabel);

        var paymentsLayout = new VerticalStackLayout();
        paymentsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "PaymentReceiptViewModel.Payments");
        BindableLayout.SetItemTemplate(paymentsLayout, new DataTemplate(this.CreatePaymentGroupTemplate));
        contentLayout.Children.Add(paymentsLayout);

        var paymentsDivider = new BoxView
        {
            Margin = new Thickness(0d, 32d),
            HeightRequest = 1d,
        };
        paymentsDivider.SetBinding(VisualElement.IsVisibleProperty, "DisplayPayments");
        SetDividerColor(paymentsDivider);
        contentLayout.Children.Add(paymentsDivider);

        // Overview
        var overviewLayout = new VerticalStackLayout();
        overviewLayout.SetBinding(VisualElement.IsVisibleProperty, "DisplayOverview");

        var overviewGrid = new Grid
        {
            RowSpacing = 24d,
            ColumnSpacing = 8d,
        };
        overviewGrid.ColumnDefinitions.Add(new ColumnDefinition());
        overviewGrid.ColumnDefinitions.Add(new ColumnDefinition());
        overviewGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        overviewGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        overviewGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        overviewGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));

        var overviewLabel = new Label
        {
            HorizontalTextAlignment = TextAlignment.Start,
            VerticalOptions = LayoutOptions.Center,
            Text = AppResources.Overview,
            StyleClass = new List<string> { "LabelLargeFontSize", "LabelBoldMulish" },
        };
        Grid.SetRow(overviewLabel, 0);
        Grid.SetColumn(overviewLabel, 0);
        overviewGrid.Children.Add(overviewLabel);

        this.InfoButton = new ObbeZoIconButton
        {
            StyleId = "InfoButton",
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center,
            IsVisible = true,
            Text = AppResources.PaymentReceiptPage_WhatIsThis,
            Style = (Style)GetStaticResource("ObbeZoLinkInfoButtonIconLeft"),
            StyleClass = new List<string> { "LinkButtonSmall" },
        };
        this.InfoButton.SetValue(ObbeZoIconButton.IconSourceProperty, "info_outline_regular.png");
        Grid.SetRow(this.InfoButton, 0);
        Grid.SetColumn(this.InfoButton, 1);
        overviewGrid.Children.Add(this.InfoButton);

        var totalPaidLabel = new Label
        {
            HorizontalTextAlignment = TextAlignment.Start,
            Text = AppResources.PaymentReceiptPage_TotalPaid,
            StyleClass = new List<string> { "LabelMediumFontSize" },
        };
        Grid.SetRow(totalPaidLabel, 1);
        Grid.SetColumn(totalPaidLabel, 0);
        overviewGrid.Children.Add(totalPaidLabel);

        var totalPaidValueLabel = new Label
        {
            HorizontalTextAlignment = TextAlignment.End,
            StyleClass = new List<string> { "LabelMediumFontSize" },
        };
        Grid.SetRow(totalPaidValueLabel, 1);
        Grid.SetColumn(totalPaidValueLabel, 1);
        totalPaidValueLabel.SetBinding(Label.TextProperty, "PaymentReceiptViewModel.TotalPaidAmount");
        AutomationProperties.SetIsInAccessibleTree(totalPaidValueLabel, true);
        totalPaidValueLabel.SetBinding(SemanticProperties.DescriptionProperty, "PaymentReceiptViewModel.TotalPaidAmountAccessibilityLabel");
        overviewGrid.Children.Add(totalPaidValueLabel);

        var totalTravelLabel = new Label
        {
            HorizontalTextAlignment = TextAlignment.Start,
            Text = AppResources.PaymentReceiptPage_TotalTravelAmount,
            StyleClass = new List<string> { "LabelMediumFontSize" },
        };
        Grid.SetRow(totalTravelLabel, 2);
        Grid.SetColumn(totalTravelLabel, 0);
        overviewGrid.Children.Add(totalTravelLabel);

        var totalTravelValueLabel = new Label
        {
            HorizontalTextAlignment = TextAlignment.End,
            StyleClass = new List<string> { "LabelMediumFontSize" },
        };
        Grid.SetRow(totalTravelValueLabel, 2);
        Grid.SetColumn(totalTravelValueLabel, 1);
        totalTravelValueLabel.SetBinding(Label.TextProperty, "PaymentReceiptViewModel.TotalTravelCosts");
        AutomationProperties.SetIsInAccessibleTree(totalTravelValueLabel, true);
        totalTravelValueLabel.SetBinding(SemanticProperties.DescriptionProperty, "PaymentReceiptViewModel.TotalTravelCostsAccessibilityLabel");
        overviewGrid.Children.Add(totalTravelValueLabel);

        var grandTotalLabel = new Label
        {
            HorizontalTextAlignment = TextAlignment.Start,
            Text = AppResources.PaymentReceiptPage_GrandTotal,
            StyleClass = new List<string> { "LabelMediumFontSize", "LabelBoldMulish" },
        };
        Grid.SetRow(grandTotalLabel, 3);
        Grid.SetColumn(grandTotalLabel, 0);
        overviewGrid.Children.Add(grandTotalLabel);

        var grandTotalValueLabel = new Label
        {
            HorizontalTextAlignment = TextAlignment.End,
            StyleClass = new List<string> { "LabelLargeFontSize", "LabelBoldMulish" },
        };
        Grid.SetRow(grandTotalValueLabel, 3);
        Grid.SetColumn(grandTotalValueLabel, 1);
        grandTotalValueLabel.SetBinding(Label.TextProperty, "PaymentReceiptViewModel.GrandTotalAmount");
        AutomationProperties.SetIsInAccessibleTree(grandTotalValueLabel, true);
        grandTotalValueLabel.SetBinding(SemanticProperties.DescriptionProperty, "PaymentReceiptViewModel.GrandTotalAmountAccessibilityLabel");
        overviewGrid.Children.Add(grandTotalValueLabel);

        overviewLayout.Children.Add(overviewGrid);

        var overviewDivider = new BoxView
        {
            HeightRequest = 1d,
            Margin = new Thickness(0d, 32d),
        };
        SetDividerColor(overviewDivider);
        overviewLayout.Children.Add(overviewDivider);

        contentLayout.Children.Add(overviewLayout);

        // Other details
        var detailsLayout = new VerticalStackLayout();
        detailsLayout.SetBinding(VisualElement.IsVisibleProperty, "DisplayDetails");

        var otherDetailsLabel = new Label
        {
            Text = AppResources.PaymentReceiptPage_OtherDetails,
            StyleClass = new List<string> { "LabelLargeFontSize", "LabelBoldMulish" },
        };
        detailsLayout.Children.Add(otherDetailsLabel);

        var mediumLayout = new VerticalStackLayout
        {
            Spacing = 16d,
            Padding = new Thickness(0d, 8d, 0d, 24d),
        };

        var mediumBorder = new Border
        {
            Style = (Style)GetStaticResource("BorderShadowOnly"),
        };

        var mediumView = new MediumView
        {
            Padding = new Thickness(16d),
        };
        mediumView.SetBinding(
            MediumView.IsBusyProperty,
            new Binding("PaymentReceiptCurrentState", converter: (IValueConverter)GetStaticResource("LayoutStateToBusyConverter")));
        mediumView.SetBinding(MediumView.MediumTypeProperty, "PaymentReceiptViewModel.MediumType");
        mediumView.SetBinding(MediumView.MethodNameProperty, "PaymentReceiptViewModel.TokenName");
        mediumView.SetBinding(MediumView.PersonalizedTypeProperty, "PaymentReceiptViewModel.PersonalizedType");
        mediumView.SetBinding(MediumView.TitleProperty, "PaymentReceiptViewModel.MediumViewTitle");

        mediumBorder.Content = mediumView;
        mediumLayout.Children.Add(mediumBorder);
        detailsLayout.Children.Add(mediumLayout);
        contentLayout.Children.Add(detailsLayout);

        scrollView.Content = contentLayout;
        rootGrid.Children.Add(scrollView);

        this.Content = rootGrid;
    }

    #endregion
}
