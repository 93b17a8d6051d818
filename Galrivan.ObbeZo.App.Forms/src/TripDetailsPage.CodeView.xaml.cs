/*
 * Builds the trip details page in code: a collapsible navigation bar above a scrolling column of
 * error, skeleton, trip, medium and discount views bound to view-model state.
 */
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using PureWeen.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;
using Galrivan.ObbeZo.DesignSystem.Forms.Behaviors;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;
using Galrivan.ObbeZo.DesignSystem.Forms.Extensions;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.DayCapping;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.FailedAndTryAgain;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Skeleton;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens;
using MauiSkeleton = global::Maui.Skeleton.Skeleton;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class TripDetailsPage : BaseContentPage
{
    /// <summary>
    /// Lets the error view bind to the page's BindingContext.CurrentState, because its own
    /// BindingContext is rebound to FailedAndTryAgainViewModel.
    /// </summary>
    private TripDetailsPage This;
    private ScrollViewScrollBehavior ScrollBehavior;

    private void InitializeComponent()
    {
        This = this;
        ScrollBehavior = new ScrollViewScrollBehavior();

        SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
        NavigationPage.SetHasNavigationBar(this, false);
        NavigationPage.SetBackButtonTitle(this, string.Empty);

        var layoutGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Star }
            }
        };

        var navigationBar = new ObbeZoNavigationBar();
        Grid.SetRow(navigationBar, 0);
        navigationBar.SetValue(ObbeZoNavigationBar.TitleProperty, AppResources.TripDetails);
        navigationBar.SetValue(ObbeZoNavigationBar.HasBackButtonProperty, true);
        navigationBar.SetValue(ObbeZoNavigationBar.NavigationBarStyleProperty, NavigationBarStyle.Collapsible);
        navigationBar.SetBinding(ObbeZoNavigationBar.ScrollBehaviorProgressProperty, new Binding("ScrollY", source: ScrollBehavior));
        layoutGrid.Children.Add(navigationBar);

        var scrollView = new ScrollView();
        Grid.SetRow(scrollView, 1);
        scrollView.Behaviors.Add(ScrollBehavior);

        var contentLayout = new VerticalStackLayout
        {
            Spacing = 0,
            Padding = new Thickness(20, 8, 20, 20)
        };

        var failedAndTryAgain = new FailedAndTryAgain { Margin = new Thickness(0, 8) };
        failedAndTryAgain.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.CurrentState", converter: GetStaticResource<IValueConverter>("LayoutStateToErrorVisibilityConverter"), source: This));
        failedAndTryAgain.SetBinding(BindingContextProperty, new Binding("FailedAndTryAgainViewModel"));
        contentLayout.Children.Add(failedAndTryAgain);

        var detailsLayout = new VerticalStackLayout();
        detailsLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("CurrentState", converter: GetStaticResource<IValueConverter>("LayoutStateToNotErroredConverter")));

        var tripLayout = new VerticalStackLayout();

        var dateSkeleton = new SkeletonView { Margin = new Thickness(0, 0, 0, 8) };
        dateSkeleton.SetBinding(SkeletonView.IsLoadingProperty, new Binding("CurrentState", converter: GetStaticResource<IValueConverter>("LayoutStateToBusyConverter")));
        dateSkeleton.SetValue(SkeletonView.FrameWidthProperty, 116d);
        dateSkeleton.SetValue(SkeletonView.FrameHeightProperty, 20d);
        dateSkeleton.SetAppThemeColor(MauiSkeleton.BackgroundColorProperty, GetStaticResource<Color>("ObbeZoGreyBlue100"), GetStaticResource<Color>("ObbeZoGrey700"));

        var dateLabel = new Label { StyleClass = new List<string> { "LabelSmallFontSize" } };
        dateLabel.SetBinding(Label.TextProperty, new Binding("TripDetailViewModel.TripDateTimeLabel"));
        dateLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("CurrentState", converter: GetStaticResource<IValueConverter>("InverseLayoutStateToBusyConverter")));
        dateLabel.SetAppThemeColor(Label.TextColorProperty, GetStaticResource<Color>("ObbeZoBlue700"), GetStaticResource<Color>("ObbeZoWhite"));
        dateSkeleton.Content = dateLabel;
        tripLayout.Children.Add(dateSkeleton);

        var tripItemView = new Controls.TripItemView();
        tripItemView.SetBinding(Controls.TripItemView.TripViewModelProperty, new Binding("TripDetailViewModel.TripSummaryViewModel"));
        tripItemView.SetBinding(Controls.TripItemView.StartCorrectionCommandProperty, new Binding("ActionStartCorrection"));

        var tripBorder = new Border
        {
            Style = GetStaticResource<Style>("BorderShadowOnly"),
            StyleClass = new List<string> { "TripItemViewBackground" },
            Content = tripItemView
        };
        tripLayout.Children.Add(tripBorder);
        detailsLayout.Children.Add(tripLayout);

        var otherDetailsLayout = new VerticalStackLayout { Padding = new Thickness(0, 32, 0, 0) };

        var otherDetailsSkeleton = new SkeletonView();
        otherDetailsSkeleton.SetBinding(SkeletonView.IsLoadingProperty, new Binding("CurrentState", converter: GetStaticResource<IValueConverter>("LayoutStateToBusyConverter")));
        otherDetailsSkeleton.SetValue(SkeletonView.FrameWidthProperty, 165d);
        otherDetailsSkeleton.SetValue(SkeletonView.FrameHeightProperty, 28d);
        otherDetailsSkeleton.SetAppThemeColor(MauiSkeleton.BackgroundColorProperty, GetStaticResource<Color>("ObbeZoGreyBlue100"), GetStaticResource<Color>("ObbeZoGrey700"));

        var otherDetailsLabel = new Label
        {
            Text = AppResources.TripDetailsPage_OtherDetails,
            StyleClass = new List<string> { "LabelLargeFontSize", "LabelBoldMulish" }
        };
        otherDetailsLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("CurrentState", converter: GetStaticResource<IValueConverter>("InverseLayoutStateToBusyConverter")));
        otherDetailsSkeleton.Content = otherDetailsLabel;
        otherDetailsLayout.Children.Add(otherDetailsSkeleton);

        var otherDetailsItemsLayout = new VerticalStackLayout
        {
            Spacing = 16,
            Padding = new Thickness(0, 16, 0, 24)
        };

        var mediumView = new MediumView { Padding = new Thickness(16) };
        mediumView.SetBinding(MediumView.IsBusyProperty, new Binding("CurrentState", converter: GetStaticResource<IValueConverter>("LayoutStateToBusyConverter")));
        mediumView.SetBinding(MediumView.MediumTypeProperty, new Binding("TripDetailViewModel.MediumType"));
        mediumView.SetBinding(MediumView.MethodNameProperty, new Binding("TripDetailViewModel.TokenName"));
        mediumView.SetBinding(MediumView.PersonalizedTypeProperty, new Binding("TripDetailViewModel.PersonalizedType"));

        var mediumBorder = new Border
        {
            Style = GetStaticResource<Style>("BorderShadowOnly"),
            Content = mediumView
        };
        otherDetailsItemsLayout.Children.Add(mediumBorder);

        var ageDiscountsLayout = new VerticalStackLayout { Spacing = 16 };
        ageDiscountsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("TripDetailViewModel.AgeDiscounts"));
        ageDiscountsLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("TripDetailViewModel.AgeDiscountsVisible"));
        BindableLayout.SetItemTemplate(ageDiscountsLayout, CreateAgeDiscountTemplate());
        otherDetailsItemsLayout.Children.Add(ageDiscountsLayout);

        var productDiscountsLayout = new VerticalStackLayout { Spacing = 16 };
        productDiscountsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("TripDetailViewModel.ProductDiscounts"));
        productDiscountsLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("TripDetailViewModel.ProductDiscountsVisible"));
        BindableLayout.SetItemTemplate(productDiscountsLayout, CreateProductDiscountTemplate());
        otherDetailsItemsLayout.Children.Add(productDiscountsLayout);

        var dayCappingLayout = new VerticalStackLayout { Spacing = 16 };
        dayCappingLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("TripDetailViewModel.DayCappingVisible"));

        var dayCappingView = new DayCappingView();
        dayCappingView.SetBinding(DayCappingView.DayCappingProperty, new Binding("TripDetailViewModel.DayCapping"));
        dayCappingView.SetValue(DayCappingView.TitleProperty, AppResources.DayCappingView_Label);
        dayCappingLayout.Children.Add(dayCappingView);
        otherDetailsItemsLayout.Children.Add(dayCappingLayout);

        otherDetailsLayout.Children.Add(otherDetailsItemsLayout);
        detailsLayout.Children.Add(otherDetailsLayout);
        contentLayout.Children.Add(detailsLayout);

        scrollView.Content = contentLayout;
        layoutGrid.Children.Add(scrollView);

        Content = layoutGrid;
    }

    private static T GetStaticResource<T>(string key) where T : class
    {
        // Stays null when there is no current application, the key is missing or the value is not
        // a T, so callers get null instead of an exception.
        object value = null;
        Application.Current?.Resources.TryGetValue(key, out value);
        return value as T;
    }
}
