/*
 * Builds the payments page layout in code once the binding context is a PaymentsPageViewModel: a
 * two-row grid with the payments list in the top row and a footer for loading further batches in
 * the bottom row. Page resources supply the list's templates and styles, and bindings connect list
 * data, refresh and batch commands to the view model. A PropertyChanged handler, run through the
 * dispatcher, keeps the loading, failed and footer visibility in step with the view model's
 * CurrentState.
 */
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Patterns;
using Galrivan.ObbeZo.App.Forms.Patterns.Containers;
using Galrivan.ObbeZo.App.Forms.Patterns.Interfaces;
using Galrivan.ObbeZo.App.Forms.Services;
using Galrivan.ObbeZo.App.Implementation.Constants;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Facades;
using Galrivan.ObbeZo.App.Implementation.Messages;
using Galrivan.ObbeZo.App.Implementation.Triggers;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Implementation.Views.Pages;
using Galrivan.ObbeZo.DesignSystem.Forms;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class PaymentsPage : BaseContentPage
{
    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // The property pattern matches only a non-null result, so nothing is built and Content
        // stays unchanged unless CheckBinding yields a PaymentsPageViewModel.
        if (this.CheckBinding<PaymentsPageViewModel>() is {} bindingOwner) 
        {
            // The Star row gives the list all remaining height, while the Auto row grows only as
            // tall as the footer needs.
            Grid grid = new()
            {
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Auto)
                }
            };
             
            
            // ShowLoadingView, ShowFailedView and the footer's IsVisible read CurrentState when
            // the layout is built and again whenever the view model reports a CurrentState change.
            PaymentsView paymentsView = new()
            {
                GroupHeaderTemplate = Resources["GroupHeaderTemplateGrouped"] as DataTemplate,
                ItemsTemplateImp = Resources["ItemsTemplateUngrouped"] as DataTemplate,
                EmptyListViewTemplate = Resources["EmptyListTemplate"] as DataTemplate,
                LoadingViewTemplate = Resources["LoadingTemplate"] as DataTemplate,
                ErrorViewTemplate = Resources["ErrorTemplate"] as DataTemplate,
                UseRefreshControl = true,
                RefreshColor = AppColors.Primary,
                ShowLoadingView = bindingOwner.CurrentState is LoadingState,
                ShowFailedView = bindingOwner.CurrentState is FailedLayoutState,
                ErrorViewModel = bindingOwner.FailedAndTryAgainViewModel
            };

            // TwoWay lets the view write back to the view model, so a pull-to-refresh that sets
            // IsRefreshing on the view also sets PaymentsRefreshing.
            paymentsView.SetBinding(PaymentsView.PaymentsProperty, nameof(PaymentsPageViewModel.Payments), BindingMode.TwoWay);
            paymentsView.SetBinding(PaymentsView.IsRefreshingProperty, nameof(PaymentsPageViewModel.PaymentsRefreshing), BindingMode.TwoWay);
            paymentsView.SetBinding(PaymentsView.RefreshCommandProperty, nameof(PaymentsPageViewModel.RefreshPaymentsCommand));
            paymentsView.SetBinding(PaymentsView.ShowEmptyListViewProperty, nameof(PaymentsPageViewModel.ShowEmptyPayments));
            paymentsView.SetBinding(PaymentsView.LoadingViewModelProperty, nameof(PaymentsPageViewModel.LoadingViewModel));

            // Each style is copied only when the page entry is a Style, so the list's own
            // resources can resolve these keys.
            if (Resources["InputKit"] is Style styleInputKit) paymentsView.Resources["InputKit"] = styleInputKit;
            if (Resources["KeyboardHide"] is Style keyBoardStyle) paymentsView.Resources["KeyboardHide"] = keyBoardStyle;
            
            grid.Add(paymentsView, 0, 0);

            FailedAndTryAgainView footerFailedView = new();
            // The path resolves against the inherited page view model, so the footer's failure
            // view gets its own nested view model.
            footerFailedView.SetBinding(BindableObject.BindingContextProperty, nameof(PaymentsPageViewModel.FooterFailedAndTryAgainViewModel));

            // Unlike the as casts above, which yield null, this explicit cast throws if the
            // resource is not a Style.
            BaseButton loadNextBatchButton = new()
            {
                Style = (Style)Resources["ButtonPrimaryLoadNextBatch"],
                Text = LanguageResource.PaymentsPage_Button_LoadNextBatch
            };
            loadNextBatchButton.SetBinding(Button.CommandProperty, nameof(PaymentsPageViewModel.RetrieveNextPaymentsBatchCommand));

            VerticalStackLayout loadNextBatchContainer = new()
            {
                Margin = 20,
                IsVisible = bindingOwner.CurrentState is LoadedLayoutState,
                Children =
                {
                    footerFailedView,
                    loadNextBatchButton
                }
            };

            // Batch state travels through the StateLayout properties, separate from the page-level
            // CurrentState that drives visibility.
            loadNextBatchContainer.SetBinding(StateLayout.CurrentStateProperty, nameof(PaymentsPageViewModel.CurrentBatchState), BindingMode.TwoWay);
            loadNextBatchContainer.SetBinding(StateLayout.CurrentCustomStateKeyProperty, nameof(PaymentsPageViewModel.CurrentCustomBatchState), BindingMode.TwoWay);

            bindingOwner.PropertyChanged += (_, e) =>
            {
                // An empty or null name means all properties changed, so it falls through. For
                // example, "Payments" returns early, but "" or "CurrentState" refresh the flags.
                if (!string.IsNullOrEmpty(e.PropertyName) && e.PropertyName != nameof(PaymentsPageViewModel.CurrentState)) return;
                // Dispatching moves the view updates onto the UI thread, whichever thread raised
                // the event.
                Dispatcher.Dispatch(() =>
                {
                    paymentsView.ShowLoadingView = bindingOwner.CurrentState is LoadingState;
                    paymentsView.ShowFailedView = bindingOwner.CurrentState is FailedLayoutState;
                    // The footer shows only in LoadedLayoutState, so it is hidden while the page
                    // is loading or failed.
                    loadNextBatchContainer.IsVisible = bindingOwner.CurrentState is LoadedLayoutState;
                });
            };
            
            grid.Add(loadNextBatchContainer, 0, 1);
            
            
            // Setting Content replaces any layout that an earlier binding context change built.
            this.Content = grid;
        }
    }
}
