/*
 * Connects the named controls declared in this page's XAML to view-model properties by path, all
 * inside the constructor. Each SetBinding call uses a path string built with nameof, so it
 * resolves against whatever BindingContext the page is given later. Visibility for the main
 * content regions comes from the single CurrentState value, converted separately for each region
 * by a converter set to a different LayoutState. Simple flags drive header buttons, messages and
 * card-number fields, and the refresh command is shared by pull-to-refresh and a header button.
 */
using CommunityToolkit.Maui.Views;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Shared.Controls;
using Galrivan.ObbeZo.App.Shared.Pages;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class MyCardsPage : TabContentPage
{
    public MyCardsPage()
    {
        // This must run first, because it creates the named elements used below; calling
        // SetBinding before it would act on null fields.
        InitializeComponent();

        // Bind ViewModel property -> XAML properties
        PaymentCardWithMessageView.SetBinding(PaymentCardWithMessageView.ViewModelProperty, nameof(MyCardsPageViewModel.PaymentCardWithMessageViewModel));

        // IsVisibleProperty is declared on VisualElement, so reaching it through Button still
        // targets the same property on the TooltipedButton.
        ContentHeaderMyCardsActivation.SetBinding(Button.IsVisibleProperty, nameof(MyCardsPageViewModel.ShowActivationInHeader));
        ContentHeaderMyCardsActivation.SetBinding(TooltipedButton.TextProperty, nameof(MyCardsPageViewModel.ActivationActionString));

        ContentHeaderMyCardsChange.SetBinding(TooltipedButton.CommandProperty, nameof(MyCardsPageViewModel.OrderCardsCommand));
        ContentHeaderMyCardsChange.SetBinding(Button.IsVisibleProperty, nameof(MyCardsPageViewModel.ShowChangeOrderInHeader));

        ContentHeaderMyCardsAdd.SetBinding(TooltipedButton.CommandProperty, nameof(MyCardsPageViewModel.AddCardCommand));
        ContentHeaderMyCardsAdd.SetBinding(Button.IsVisibleProperty, nameof(MyCardsPageViewModel.ShowAddCardInHeader));

        InformationMessageView.SetBinding(View.IsVisibleProperty, nameof(MyCardsPageViewModel.ShowDisruptionMessage));
        InformationMessageView.SetBinding(InformationMessageView.TextProperty, nameof(MyCardsPageViewModel.DisruptionMessage));

        PaymentCardChipSelectorView.SetBinding(PaymentCardChipSelectorView.PaymentCardChipSelectorViewModelProperty, nameof(MyCardsPageViewModel.PaymentCardChipSelectorViewModel));

        // Pull-to-refresh and the header refresh button (bound further down) both run
        // RefreshPaymentCardsCommand, so either gesture starts the same reload.
        PageRefresh.SetBinding(RefreshView.IsRefreshingProperty, nameof(MyCardsPageViewModel.IsRefreshing));
        PageRefresh.SetBinding(RefreshView.CommandProperty, nameof(MyCardsPageViewModel.RefreshPaymentCardsCommand));

        // Each region creates its own converter instance because LayoutState is set per instance;
        // here the converter is set to WithEmptyState, so this content's visibility follows
        // CurrentState through that state alone.
        PageWithNoCardsContent.SetBinding(
            View.IsVisibleProperty, 
            nameof(MyCardsPageViewModel.CurrentState), 
            converter: new BoolValueAndLayoutStateToBoolValueConverter { LayoutState = LayoutState.WithEmptyState });

        FailedAndTryAgainView.SetBinding(FailedAndTryAgainView.ViewModelProperty, nameof(MyCardsPageViewModel.FailedAndTryAgainViewModel));

        FailedAndTryAgainViewContent.SetBinding(
            View.IsVisibleProperty,
            nameof(MyCardsPageViewModel.CurrentState),
            converter: new BoolValueAndLayoutStateToBoolValueConverter { LayoutState = LayoutState.FailedAndTryAgain });

        // Unlike the layout regions, this error view uses a plain boolean flag, so it is not tied
        // to CurrentState.
        TechnicalUnbindErrorView.SetBinding(View.IsVisibleProperty, nameof(MyCardsPageViewModel.ShowTechnicalUnbindError));

        WithCardContentWithCustomView.SetBinding(
            View.IsVisibleProperty, 
            nameof(MyCardsPageViewModel.CurrentState), 
            converter: new BoolValueAndLayoutStateToBoolValueConverter { LayoutState = LayoutState.WithCardsCustom });

        WithCardsAndPaymentCardMessageContentWithCustomView.SetBinding(
            View.IsVisibleProperty, 
            nameof(MyCardsPageViewModel.CurrentState), 
            converter: new BoolValueAndLayoutStateToBoolValueConverter { LayoutState = LayoutState.WithCardsAndPaymentCardMessageCustom });

        ContentHeaderMyCardsRefreshData.SetBinding(Button.CommandProperty, nameof(MyCardsPageViewModel.RefreshPaymentCardsCommand));

        // The header refresh button becomes visible through the same LayoutState as the
        // payment-card message view below, so the two follow CurrentState together.
        ContentHeaderMyCardsRefreshData.SetBinding(
            Button.IsVisibleProperty,
            nameof(MyCardsPageViewModel.CurrentState),
            converter: new BoolValueAndLayoutStateToBoolValueConverter { LayoutState = LayoutState.WithCardsAndPaymentCardMessage });

        PaymentCardWithMessageView.SetBinding(PaymentCardWithMessageView.IsVisibleProperty,
            nameof(MyCardsPageViewModel.CurrentState),
            converter: new BoolValueAndLayoutStateToBoolValueConverter { LayoutState = LayoutState.WithCardsAndPaymentCardMessage });

        // A dotted path subscribes to both segments, so the binding updates when either the outer
        // view model or its nested PaymentCardMessageViewModel changes. The same path also feeds a
        // second property below.
        PaymentCardWithMessageView.SetBinding(PaymentCardWithMessageView.MessageViewModelProperty,
            $"{nameof(MyCardsPageViewModel.PaymentCardWithMessageViewModel)}.{nameof(PaymentCardWithMessageViewModel.PaymentCardMessageViewModel)}");

        PaymentCardWithMessageView.SetBinding(PaymentCardWithMessageView.PaymentCardMessageViewModelProperty,
            $"{nameof(MyCardsPageViewModel.PaymentCardWithMessageViewModel)}.{nameof(PaymentCardWithMessageViewModel.PaymentCardMessageViewModel)}");

        // These three elements share ShowOvPasDetails, so they appear and disappear together.
        NfcOvPasReal.SetBinding(View.IsVisibleProperty, nameof(MyCardsPageViewModel.ShowOvPasDetails));

        MyCardsPinDetailsFields.SetBinding(View.IsVisibleProperty, nameof(MyCardsPageViewModel.ShowOvPasDetails));

        MyCardsPinCardNumber.SetBinding(View.IsVisibleProperty, nameof(MyCardsPageViewModel.ShowOvPasDetails));
        MyCardsPinCardNumber.SetBinding(Label.TextProperty, nameof(MyCardsPageViewModel.CardNumber));
        // Screen readers announce CardNumberAccessibilityLabel for this label instead of the raw
        // card-number text bound above.
        MyCardsPinCardNumber.SetBinding(SemanticProperties.DescriptionProperty, nameof(MyCardsPageViewModel.CardNumberAccessibilityLabel));
    }
}
