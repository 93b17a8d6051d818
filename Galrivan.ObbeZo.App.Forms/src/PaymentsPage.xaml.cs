/*
 * Lists payments and opens a receipt page when one is tapped. The constructor takes the view model
 * from the app's service provider, starts a refresh and binds it, while the selection handler
 * stays attached only while the page is visible.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class PaymentsPage : BaseContentPage
{
    private readonly PaymentsPageViewModel _paymentsViewModel;
    public PaymentsPage()
    {
        this.InitializeComponent();

        this._paymentsViewModel = Startup.ServiceProvider.GetService<PaymentsPageViewModel>();
        this._paymentsViewModel.RefreshPaymentsCommand.Execute(null);
        this.BindingContext= _paymentsViewModel;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        this.CollectionView.SelectionChanged += OpenPaymentReceipt;
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        this.CollectionView.SelectionChanged -= OpenPaymentReceipt;
    }

    private async void OpenPaymentReceipt(object? sender, SelectionChangedEventArgs e)
    {
        // Selection changes are ignored while the view model disallows navigation.
        if (!_paymentsViewModel.CanNavigateToReceipt) return;
        if (e.CurrentSelection.FirstOrDefault() is PaymentSummaryViewModel selection)
        {
            // Detaching first stops the null assignment below from re-entering this handler;
            // OnAppearing reattaches it when the page shows again.
            this.CollectionView.SelectionChanged -= OpenPaymentReceipt;
            this.CollectionView.SelectedItem = null;
            await this.Navigation.PushAsync(new PaymentReceiptPage(selection.Xbot, selection.Id))
                .ConfigureAwait(false);
        }
    }
}
