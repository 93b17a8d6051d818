/*
 * Builds the payments page in code: a large navigation bar that follows the list's scroll
 * position, a state container for the loading, error and empty states, and a pull-to-refresh
 * grouped list that asks for the next batch when ten items remain. While the list is busy, its
 * empty view shows skeleton placeholders; once ready, it shows an animation and text.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Layouts;
using CommunityToolkit.Maui.Views;
using InputKit.Shared.Controls;
using Maui.Skeleton;
using Maui.Skeleton.Animations;
using Microsoft.Maui.Controls;
using SkiaSharp.Extended.UI.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Controls;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.DesignSystem.Forms.Behaviors;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;
using Galrivan.ObbeZo.DesignSystem.Forms.Controls;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.FailedAndTryAgain;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Skeleton;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class PaymentsPage : BaseContentPage
{
    private PaymentsPage This;
    private FixedInfiniteCollectionView CollectionView;
    /// <summary>
    /// Created before the navigation bar binds to its ScrollY.
    /// </summary>
    private CollectionViewScrollBehavior ScrollBehavior;

    private void InitializeComponent()
    {
        This = this;
        CollectionView = new FixedInfiniteCollectionView();
        ScrollBehavior = new CollectionViewScrollBehavior();

        Title = AppResources.Payments;
        SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
        NavigationPage.SetHasNavigationBar(this, false);
        NavigationPage.SetBackButtonTitle(this, "");

        var rootLayout = new StackLayout
        {
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill
        };

        var navigationBar = new ObbeZoNavigationBar();
        navigationBar.SetValue(ObbeZoNavigationBar.TitleProperty, AppResources.Payments);
        navigationBar.SetValue(ObbeZoNavigationBar.HasBackButtonProperty, true);
        navigationBar.SetValue(ObbeZoNavigationBar.NavigationBarStyleProperty, NavigationBarStyle.Large);
        navigationBar.SetBinding(ObbeZoNavigationBar.ScrollBehaviorProgressProperty, new Binding("ScrollY", source: ScrollBehavior));
        rootLayout.Children.Add(navigationBar);

        var stateGrid = new Grid();
        stateGrid.SetBinding(StateContainer.CurrentStateProperty,
            new Binding("CurrentState", converter: (IValueConverter)GetStaticResource("LayoutStateConverter")));

        var loadingView = new ContentView();
        loadingView.SetValue(StateView.StateKeyProperty, "Loading");
        StateContainer.GetStateViews(stateGrid).Add(loadingView);

        var failedAndTryAgain = new FailedAndTryAgain
        {
            Margin = new Thickness(4, 12, 4, 0)
        };
        failedAndTryAgain.SetValue(StateView.StateKeyProperty, "Error");
        failedAndTryAgain.SetBinding(BindingContextProperty, new Binding("FailedAndTryAgainViewModel"));
        StateContainer.GetStateViews(stateGrid).Add(failedAndTryAgain);

        var emptyView = new ContentView();
        emptyView.SetValue(StateView.StateKeyProperty, "Empty");
        StateContainer.GetStateViews(stateGrid).Add(emptyView);

        rootLayout.Children.Add(stateGrid);

        var refreshView = new RefreshView();
        refreshView.SetBinding(RefreshView.IsRefreshingProperty, new Binding("PaymentsRefreshing", BindingMode.TwoWay));
        refreshView.SetBinding(RefreshView.CommandProperty, new Binding("RefreshPaymentsCommand"));

        var collectionGrid = new Grid();

        CollectionView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("Payments"));
        CollectionView.IsGrouped = true;
        CollectionView.SelectionMode = SelectionMode.Single;
        CollectionView.HorizontalScrollBarVisibility = ScrollBarVisibility.Never;
        CollectionView.ItemsUpdatingScrollMode = ItemsUpdatingScrollMode.KeepScrollOffset;
        CollectionView.SetValue(Skeleton.IsParentProperty, true);
        CollectionView.SetBinding(Skeleton.IsBusyProperty,
            new Binding("CurrentState", converter: (IValueConverter)GetStaticResource("LayoutStateToBusyConverter")));
        IMarkupExtension<BaseAnimation> skeletonAnimation = new DefaultAnimationExtension { Source = AnimationTypes.Fade };
        CollectionView.SetValue(Skeleton.AnimationProperty, skeletonAnimation.ProvideValue(null));
        CollectionView.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("CurrentState", converter: (IValueConverter)GetStaticResource("LayoutStateToListVisibilityConverter")));
        CollectionView.ItemSizingStrategy = ItemSizingStrategy.MeasureAllItems;
        CollectionView.RemainingItemsThreshold = 10;
        CollectionView.SetBinding(ItemsView.RemainingItemsThresholdReachedCommandProperty, new Binding("RetrieveNextPaymentsBatchCommand"));
        CollectionView.ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical)
        {
            ItemSpacing = 8
        };
        CollectionView.Behaviors.Add(ScrollBehavior);
        CollectionView.VerticalScrollBarVisibility = DeviceInfo.Platform == DevicePlatform.Android
            ? ScrollBarVisibility.Always
            : ScrollBarVisibility.Default;
        CollectionView.ItemTemplate = CreatePaymentSummaryTemplate();

        var emptyPaymentsLayout = new VerticalStackLayout
        {
            MinimumHeightRequest = 700
        };

        var noPaymentsLayout = new VerticalStackLayout
        {
            Padding = new Thickness(16, 20, 16, 0)
        };
        noPaymentsLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowEmptyPayments", BindingMode.OneWay));

        var noPaymentsAnimation = new SKLottieView
        {
            RepeatMode = SKLottieRepeatMode.Restart,
            RepeatCount = -1,
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Center,
            WidthRequest = 260,
            HeightRequest = 195
        };
        noPaymentsAnimation.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("CurrentState", converter: (IValueConverter)GetStaticResource("LayoutStateToReadyConverter")));
        AutomationProperties.SetIsInAccessibleTree(noPaymentsAnimation, false);
        noPaymentsAnimation.SetAppTheme<SKLottieImageSource>(SKLottieView.SourceProperty,
            new SKFileLottieImageSource { File = "add_card_step_2_light.json" },
            new SKFileLottieImageSource { File = "add_card_step-2_dark.json" });
        noPaymentsLayout.Children.Add(noPaymentsAnimation);

        var noPaymentsTextLayout = new VerticalStackLayout
        {
            Margin = new Thickness(0, 30, 0, 0)
        };
        noPaymentsTextLayout.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("CurrentState", converter: (IValueConverter)GetStaticResource("LayoutStateToReadyConverter")));

        var yourPaymentsLabel = new Label
        {
            HorizontalOptions = LayoutOptions.Center,
            Text = AppResources.PaymentsPage_YourPayments,
            StyleClass = new List<string> { "LabelLargeFontSize", "LabelBoldMulish" }
        };
        noPaymentsTextLayout.Children.Add(yourPaymentsLabel);

        var yourPaymentsInfoLabel = new Label
        {
            Margin = new Thickness(0, 10, 0, 0),
            HorizontalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center,
            Text = AppResources.PaymentsPage_YourPaymentsInfo,
            StyleClass = new List<string> { "LabelMediumFontSize" }
        };
        noPaymentsTextLayout.Children.Add(yourPaymentsInfoLabel);

        noPaymentsLayout.Children.Add(noPaymentsTextLayout);
        emptyPaymentsLayout.Children.Add(noPaymentsLayout);

        var loadingPaymentsLayout = new VerticalStackLayout
        {
            Padding = new Thickness(16, 0),
            Spacing = 8
        };
        loadingPaymentsLayout.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("CurrentState", converter: (IValueConverter)GetStaticResource("LayoutStateToBusyConverter")));

        loadingPaymentsLayout.Children.Add(CreateSkeletonHeader());
        loadingPaymentsLayout.Children.Add(CreateLoadingPaymentItem());
        loadingPaymentsLayout.Children.Add(CreateLoadingPaymentItem());
        loadingPaymentsLayout.Children.Add(CreateSkeletonHeader());
        loadingPaymentsLayout.Children.Add(CreateLoadingPaymentItem());

        emptyPaymentsLayout.Children.Add(loadingPaymentsLayout);
        CollectionView.EmptyView = emptyPaymentsLayout;

        var footerLayout = new VerticalStackLayout();

        var footer = new CollectionViewFooter();
        footer.SetBinding(CollectionViewFooter.FailedAndTryAgainViewModelProperty, new Binding("FooterFailedAndTryAgainViewModel"));
        footer.SetBinding(CollectionViewFooter.CurrentStateProperty, new Binding("CurrentBatchState"));
        footer.SetBinding(CollectionViewFooter.CurrentCustomStateProperty, new Binding("CurrentCustomBatchState"));
        footer.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("CurrentState", converter: (IValueConverter)GetStaticResource("LayoutStateToListVisibilityConverter")));
        footer.SetBinding(CollectionViewFooter.RetrieveNextBatchCommandProperty, new Binding("RetrieveNextPaymentsBatchCommand"));
        footer.SetValue(CollectionViewFooter.AccessibilityLabelRetrievingMoreDataProperty, AppResources.PaymentsPage_AccessibilityLabel_BusyRetrievingMorePayments);
        footerLayout.Children.Add(footer);

        footerLayout.Children.Add(new ContentView { HeightRequest = 150 });

        CollectionView.Footer = footerLayout;

        collectionGrid.Children.Add(CollectionView);
        refreshView.Content = collectionGrid;
        rootLayout.Children.Add(refreshView);

        Content = rootLayout;

        SkeletonView CreateSkeletonHeader()
        {
            var skeletonView = new SkeletonView
            {
                Margin = new Thickness(0, 7, 0, 0)
            };
            skeletonView.SetValue(SkeletonView.IsLoadingProperty, true);
            skeletonView.SetValue(SkeletonView.FrameWidthProperty, 116d);
            skeletonView.SetValue(SkeletonView.FrameHeightProperty, 20d);
            skeletonView.SetAppThemeColor(VisualElement.BackgroundColorProperty,
                (Color)GetStaticResource("ObbeZoGreyBlue100"),
                (Color)GetStaticResource("ObbeZoGrey700"));
            return skeletonView;
        }

        Border CreateLoadingPaymentItem()
        {
            var paymentItemView = new PaymentItemView();
            paymentItemView.SetBinding(PaymentItemView.PaymentSummaryViewModelProperty, new Binding("LoadingViewModel"));
            paymentItemView.SetValue(PaymentItemView.DisplayChevronRightProperty, true);

            return new Border
            {
                Style = (Style)GetStaticResource("BorderShadowOnly"),
                Content = paymentItemView
            };
        }
    }

    /// <summary>
    /// Looks in the page's own resources first, then in the application's.
    /// </summary>
    private object GetStaticResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
        {
            return value;
        }

        // Returns null when neither dictionary has the key or there is no current application.
        object applicationValue = null;
        Application.Current?.Resources.TryGetValue(key, out applicationValue);
        return applicationValue;
    }
}
