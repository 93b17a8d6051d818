/*
 * Collects up to two name lines for a physical card in a modal wizard step, then passes them on.
 * The constructor gets the view model, wires its three commands, fills the lines from the incoming
 * details and starts the view model's setup without waiting for it. Both continue commands end in
 * OpenNextPage, which copies the lines back into the shared details object and picks the following
 * page.
 */
#pragma warning disable CA1416 // Validate platform compatibility
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages; 
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;

namespace Galrivan.ObbeZo.App.Forms.Pages;

[ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AddPhysicalOvPasCardNamePage : BaseModalPage
{
    AddNameOptionPhysicalOvpasViewModel _viewModel;
    public AddPhysicalOvPasCardNamePage(OvPasDetails ovPasDetails, bool skipNextPage)
    {
        InitializeComponent();

        _viewModel = Startup.ServiceProvider.GetService<AddNameOptionPhysicalOvpasViewModel>();
        _viewModel.NoThanksCommand = new Command(() =>
        {
            // Declining clears both lines and any validation error, so null names are written into
            // the details before moving on.
            _viewModel.Line1Value = null;
            _viewModel.InvalidLine1ValueErrorText = string.Empty;
            _viewModel.InvalidLine1Value = false;

            _viewModel.Line2Value = null;

            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await OpenNextPage(ovPasDetails, skipNextPage).ConfigureAwait(false);
            });
        });
        _viewModel.NextPageCommand = new Command(() =>
        {
            // IsLine1Valid sets InvalidLine1Value, which is read next; an invalid first line keeps
            // the user on this page.
            _viewModel.IsLine1Valid();

            if (_viewModel.InvalidLine1Value is true) {
                return;
            }

            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await OpenNextPage(ovPasDetails, skipNextPage).ConfigureAwait(false);
            });
        });

        _viewModel.ActionShowPreviewCommand = new Command(async () =>
        {
            await Navigation.PushAsync(new OvPasPreviewPage(_viewModel.Line1Value, _viewModel.Line2Value)).ConfigureAwait(false);
        });

        BindingContext = _viewModel;

        _viewModel.Line1Value = ovPasDetails.NameLine1;
        _viewModel.Line2Value = ovPasDetails.NameLine2;

        // Setup runs on a thread-pool task that is not awaited, so the constructor returns before
        // it finishes.
        _ = Task.Run(async () =>
        {
            await _viewModel.InitializeAsync(CancellationToken.None).ConfigureAwait(false);
        });
    }

    private async Task OpenNextPage(OvPasDetails ovPasDetails, bool skipNextPage)
    {
        ovPasDetails.NameLine1 = _viewModel.Line1Value;
        ovPasDetails.NameLine2 = _viewModel.Line2Value;

        // The balance top-up page opens only when skipping is not requested and the view model
        // enables it; otherwise the overview opens with a zero amount.
        if (skipNextPage is false && _viewModel.IsOrderOVpasWithBalanceEnabled) {
            await Navigation.PushAsync(new OvPasRechargeBalancePage(false, ovPasDetails)).ConfigureAwait(false);
        }
        else {
            await Navigation.PushAsync(new OvPasOverviewPage(ovPasDetails, Money.Zero)).ConfigureAwait(false);
        }
    }
}
