/*
 * Builds the debt cause modal page's visual tree in code: trip template resources, an error
 * layout, a content layout with a bound list of debt trips, and a sticky footer with a pay button
 * and loading placeholders. Visibility and skeleton busy states bind to view-model properties such
 * as CurrentState, IsLoading and HideFooter, often through converters. Colors, styles and
 * converters are looked up by key, checking the page's own resources before the application's.
 */
using System.Collections.Generic;
using Maui.Skeleton;
using Maui.Skeleton.Animations;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.DataTemplates;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model.DesignSystem;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;
using Galrivan.ObbeZo.DesignSystem.Forms.Controls;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Faq;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;
using ButtonsFooter = Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers.ButtonsFooter;
using iOSPage = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page;
using LargeTitleDisplayMode = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.LargeTitleDisplayMode;
#nullable disable
namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Debt
{
    public partial class BlockedPaymentCardDebtCausePage : BaseModalPage
    {
        private void InitializeComponent()
        {
            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);

            var resources = new ResourceDictionary();
            Resources = resources;

            var tripItemTemplate = new DataTemplate();
            var tripItemTemplateLoader = new TripItemTemplateLoader
            {
                root = this,
                parentValues = new object[] { tripItemTemplate, resources, this },
            };
            tripItemTemplate.LoadTemplate = tripItemTemplateLoader.LoadDataTemplate;
            resources.Add("TripItemTemplate", tripItemTemplate);

            var tripSupplementItemTemplate = new DataTemplate();
            var tripSupplementItemTemplateLoader = new TripSupplementItemTemplateLoader
            {
                root = this,
                parentValues = new object[] { tripSupplementItemTemplate, resources, this },
            };
            tripSupplementItemTemplate.LoadTemplate = tripSupplementItemTemplateLoader.LoadDataTemplate;
            resources.Add("TripSupplementItemTemplate", tripSupplementItemTemplate);

            var tripItemDataTemplateSelector = new TripItemDataTemplateSelector
            {
                TripItemTemplate = tripItemTemplate,
                TripSupplementItemTemplate = tripSupplementItemTemplate,
            };
            resources.Add("TripItemDataTemplateSelector", tripItemDataTemplateSelector);

            SetValue(iOSPage.UseSafeAreaProperty, true);
            SetValue(iOSPage.LargeTitleDisplayProperty, LargeTitleDisplayMode.Never);
            SetBinding(ModalPage.HideFooterProperty, new Binding("HideFooter"));
            Title = AppResources.DebtRecoveryWizard_PageTitle;

            // Error state
            var errorLayout = new VerticalStackLayout();
            errorLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("CurrentState", converter: (IValueConverter)GetStaticResource("LayoutStateToErrorVisibilityConverter")));
            var errorTitleLabel = new Label
            {
                Text = AppResources.DebtCausePage_ErrorTitle,
                StyleClass = new List<string> { "LabelTitleFontSize", "LabelBoldEuclidCircularB" },
            };
            errorLayout.Children.Add(errorTitleLabel);
            var failedAndTryAgain = new Galrivan.ObbeZo.DesignSystem.Forms.Patterns.FailedAndTryAgain.FailedAndTryAgain();
            failedAndTryAgain.SetValue(Microsoft.Maui.Controls.Compatibility.Layout.PaddingProperty, new Thickness(-16, 0));
            failedAndTryAgain.SetBinding(VisualElement.IsVisibleProperty, new Binding("TryAgainButtonVisible", source: FindByName("This")));
            failedAndTryAgain.SetBinding(BindableObject.BindingContextProperty, new Binding("FailedAndTryAgainViewModel"));
            errorLayout.Children.Add(failedAndTryAgain);
            MainContent.Add(errorLayout);

            // Content state
            var contentLayout = new VerticalStackLayout();
            contentLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("CurrentState", converter: (IValueConverter)GetStaticResource("LayoutStateToNotErroredConverter")));

            var headerLayout = new VerticalStackLayout();

            var openDebtLabel = new Label();
            openDebtLabel.SetBinding(Label.TextProperty, new Binding("OpenDebt", stringFormat: AppResources.DebtCausePage_Title));
            openDebtLabel.Margin = new Thickness(0, 0, 0, 20);
            openDebtLabel.StyleClass = new List<string> { "LabelTitleFontSize", "LabelBoldEuclidCircularB" };
            openDebtLabel.BackgroundColor = Colors.Transparent;
            openDebtLabel.SetBinding(Skeleton.IsBusyProperty, new Binding("CurrentState", converter: (IValueConverter)GetStaticResource("LayoutStateToBusyConverter")));
            openDebtLabel.SetValue(Skeleton.AnimationProperty, CreateFadeAnimation());
            headerLayout.Children.Add(openDebtLabel);

            var faqView = new FaqView();
            faqView.SetBinding(VisualElement.IsVisibleProperty, new Binding("DebtRecoveryEnabled", converter: (IValueConverter)GetStaticResource("InverseBoolConverter")));
            faqView.HorizontalOptions = LayoutOptions.FillAndExpand;
            faqView.VerticalOptions = LayoutOptions.Start;
            faqView.SetValue(FaqView.TitleProperty, AppResources.BlockedPaymentCardDetailsPage_FaqTitle);
            faqView.SetBinding(FaqView.FaqItemsProperty, new Binding("FaqItems"));
            faqView.SetBinding(Skeleton.IsBusyProperty, new Binding("IsLoading"));
            faqView.SetValue(Skeleton.AnimationProperty, CreateFadeAnimation());
            faqView.SetAppThemeColor(Skeleton.BackgroundColorProperty, (Color)GetStaticResource("ObbeZoBlue50"), (Color)GetStaticResource("ObbeZoGrey700"));
            headerLayout.Children.Add(faqView);

            var tripsTitleLabel = new Label
            {
                Text = AppResources.DebtCausePage_TripsTitle,
                StyleClass = new List<string> { "LabelLargeFontSize", "LabelBoldMulish" },
                Margin = new Thickness(0, 0, 0, 8),
            };
            tripsTitleLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("CurrentState", converter: (IValueConverter)GetStaticResource("LayoutStateToListVisibilityConverter")));
            tripsTitleLabel.BackgroundColor = Colors.Transparent;
            tripsTitleLabel.SetBinding(Skeleton.IsBusyProperty, new Binding("CurrentState", converter: (IValueConverter)GetStaticResource("LayoutStateToBusyConverter")));
            tripsTitleLabel.SetValue(Skeleton.AnimationProperty, CreateFadeAnimation());
            headerLayout.Children.Add(tripsTitleLabel);

            contentLayout.Children.Add(headerLayout);

            var debtTripsLayout = new VerticalStackLayout();
            debtTripsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("DebtTrips"));
            var debtTripTemplate = new DataTemplate();
            var debtTripTemplateLoader = new DebtTripTemplateLoader
            {
                root = this,
                parentValues = new object[] { debtTripTemplate, debtTripsLayout, contentLayout, this },
            };
            debtTripTemplate.LoadTemplate = debtTripTemplateLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(debtTripsLayout, debtTripTemplate);
            contentLayout.Children.Add(debtTripsLayout);

            MainContent.Add(contentLayout);

            // Footer
            var stickyButtonsFooter = new StickyButtonsFooter();
            stickyButtonsFooter.SetBinding(VisualElement.IsVisibleProperty, new Binding("HideFooter", converter: (IValueConverter)GetStaticResource("InverseBoolConverter")));
            stickyButtonsFooter.SetValue(StickyButtonsFooter.ButtonLayoutProperty, ButtonsFooter.FooterButtonLayout.Custom);
            stickyButtonsFooter.SetValue(StickyButtonsFooter.MessageTypeProperty, FooterMessage.Custom);

            var buttonLayout = new VerticalStackLayout
            {
                Margin = new Thickness(0, 0, 0, 16),
                Spacing = 12,
            };

            var payButton = new Button();
            payButton.SetBinding(Button.CommandProperty, new Binding("PaymentButtonCommand"));
            payButton.Text = AppResources.DebtCausePage_PayButton;
            payButton.Style = (Style)GetStaticResource("ObbeZoButtonPrimary");
            payButton.StyleClass = new List<string> { "ButtonLarge" };
            payButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            payButton.SetBinding(SemanticProperties.DescriptionProperty, new Binding("OpenDebt", stringFormat: AppResources.DebtCausePage_PayButton_AccessibilityLabel));
            payButton.SetBinding(Skeleton.IsBusyProperty, new Binding("CurrentState", converter: (IValueConverter)GetStaticResource("LayoutStateToBusyConverter")));
            payButton.SetValue(Skeleton.HideProperty, true);
            buttonLayout.Children.Add(payButton);

            var loadingBorder = new Border();
            loadingBorder.Style = (Style)GetStaticResource("BorderRadiusOnly-20");
            loadingBorder.Padding = new Thickness(10);
            loadingBorder.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLoading"));
            loadingBorder.SetBinding(Skeleton.IsBusyProperty, new Binding("IsLoading"));
            loadingBorder.SetValue(Skeleton.AnimationProperty, CreateFadeAnimation());
            loadingBorder.SetAppThemeColor(Skeleton.BackgroundColorProperty, (Color)GetStaticResource("ObbeZoBlue50"), (Color)GetStaticResource("ObbeZoGrey700"));
            loadingBorder.HorizontalOptions = LayoutOptions.FillAndExpand;
            buttonLayout.Children.Add(loadingBorder);

            stickyButtonsFooter.SetValue(StickyButtonsFooter.CustomButtonContentProperty, buttonLayout);

            var messageLayout = new VerticalStackLayout();
            messageLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("HideFooter", converter: (IValueConverter)GetStaticResource("InverseBoolConverter")));

            var messageGrid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition(new GridLength(28)),
                    new ColumnDefinition(GridLength.Star),
                },
                ColumnSpacing = 8,
                Margin = new Thickness(0, 8, 0, 0),
            };

            var iconFrame = new Frame
            {
                WidthRequest = 28,
                HeightRequest = 28,
            };
            Grid.SetColumn(iconFrame, 0);
            AutomationProperties.SetIsInAccessibleTree(iconFrame, false);
            iconFrame.SetBinding(Skeleton.IsBusyProperty, new Binding("IsLoading"));
            iconFrame.SetValue(Skeleton.AnimationProperty, CreateFadeAnimation());
            iconFrame.SetAppThemeColor(Skeleton.BackgroundColorProperty, (Color)GetStaticResource("ObbeZoBlue50"), (Color)GetStaticResource("ObbeZoGrey700"));

            var clockImage = new ObbeZoImage();
            AutomationProperties.SetIsInAccessibleTree(clockImage, false);
            clockImage.Source = ImageSource.FromFile("clock_outline_regular.png");
            clockImage.WidthRequest = 28;
            clockImage.HeightRequest = 28;
            clockImage.SetAppThemeColor(ObbeZoImage.ColorProperty, (Color)GetStaticResource("ObbeZoBlue700"), (Color)GetStaticResource("ObbeZoWhite"));
            clockImage.HorizontalOptions = LayoutOptions.Start;
            clockImage.VerticalOptions = LayoutOptions.Center;
            clockImage.SetBinding(Skeleton.IsBusyProperty, new Binding("IsLoading"));
            clockImage.SetValue(Skeleton.HideProperty, true);
            iconFrame.Content = clockImage;
            messageGrid.Children.Add(iconFrame);

            var subtitleLayout = new VerticalStackLayout
            {
                VerticalOptions = LayoutOptions.Center,
            };
            Grid.SetColumn(subtitleLayout, 1);

            var subtitleLabel = new Label
            {
                Text = AppResources.DebtCausePage_PayButtonSubtitle,
                LineBreakMode = LineBreakMode.WordWrap,
                VerticalOptions = LayoutOptions.StartAndExpand,
                StyleClass = new List<string> { "LabelSmallFontSize" },
                BackgroundColor = Colors.Transparent,
            };
            AutomationProperties.SetIsInAccessibleTree(subtitleLabel, false);
            subtitleLabel.SetValue(Skeleton.AnimationProperty, CreateFadeAnimation());
            subtitleLabel.SetBinding(Skeleton.IsBusyProperty, new Binding("IsLoading"));
            subtitleLayout.Children.Add(subtitleLabel);
            messageGrid.Children.Add(subtitleLayout);

            messageLayout.Children.Add(messageGrid);
            stickyButtonsFooter.SetValue(StickyButtonsFooter.CustomMessageContentProperty, messageLayout);

            FooterContent.Add(stickyButtonsFooter);
        }

        private object GetStaticResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            // Application resources are the fallback when the page has no such key. If neither has
            // it, the exception makes page construction fail, so a missing converter or color key
            // surfaces immediately.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }

        private static BaseAnimation CreateFadeAnimation()
        {
            // Each call creates a new DefaultAnimationExtension and resolves the fade animation
            // with no service provider.
            return ((IMarkupExtension<BaseAnimation>)new DefaultAnimationExtension { Source = AnimationTypes.Fade }).ProvideValue(null);
        }
    }
}
