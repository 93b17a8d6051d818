/*
 * Lets the user put the stored payment cards in a new order and save that order. The list is built
 * from the transit accounts' payment cards, and each card is wrapped with a flag that marks the
 * first one. Saving first recomputes that flag from the current positions, then sends the token
 * ids in list order and asks the accounts to reload their cards. If saving fails, the list is
 * rebuilt from the accounts so it shows the stored order again, and LayoutState reports Loading,
 * None or Error.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using CommunityToolkit.Maui.Core.Extensions;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

public class OrderCardsPageViewModel : BasePageViewModel
{
    private readonly ITokens _tokens;
    private readonly ITransitAccounts _transitAccounts;
    /// <summary>
    /// Cancelled, disposed and replaced with a new source at the start of each save.
    /// </summary>
    private CancellationTokenSource _cts;
    private LayoutState _layoutState;
    private ObservableCollection<TokenReorderViewModel> _paymentCards;
    public ICommand SaveTokenOrderCommand { get; set; }

    public LayoutState LayoutState
    {
        get => _layoutState;
        set => SetProperty(ref _layoutState, value);
    }

    public ObservableCollection<TokenReorderViewModel> PaymentCards
    {
        get => _paymentCards;

        private set => SetProperty(ref _paymentCards, value);
    }

    public OrderCardsPageViewModel(IAnalyticsService analyticsService, ITransitAccounts transitAccounts,
        ITokens tokens)
        : base(analyticsService)
    {
        _transitAccounts = transitAccounts;
        _tokens = tokens;
        LayoutState = LayoutState.None;
        SaveTokenOrderCommand = new Command(SaveTokenOrder);
        PaymentCards = new ObservableCollection<TokenReorderViewModel>();
        _cts = new CancellationTokenSource();
        ResetPaymentCardOrder();
    }

    /// <summary>
    /// Runs as the command handler, so every exception is caught here. A TaskCanceledException is
    /// ignored and leaves LayoutState unchanged, while any other failure restores the stored order
    /// and shows Error.
    /// </summary>
    private async void SaveTokenOrder()
    {
        try
        {
            await _cts.CancelAsync();
            _cts.Dispose();
            _cts = new CancellationTokenSource();
            // The flags are set before the ids are sent, so the card marked first is the one at
            // the head of the order that is saved.
            UpdatePaymentCardOrder();
            LayoutState = LayoutState.Loading;
            // The list order is the saved order. For cards shown as B, A, C, the ids are sent as
            // [B, A, C].
            await _tokens.SaveTokenOrderAsync(PaymentCards.Select(t => t.Token.Xbot).ToList());
            _transitAccounts.RetrievePaymentCardsAsync();
            LayoutState = LayoutState.None;
        }
        catch (TaskCanceledException)
        {
        }
        catch (Exception)
        {
            ResetPaymentCardOrder();
            LayoutState = LayoutState.Error;
        }
    }

    private void UpdatePaymentCardOrder()
    {
        // For three cards, index 0 gets IsFirst true and indexes 1 and 2 get false.
        for (var i = 0; i < PaymentCards.Count; i++)
        {
            PaymentCards[i].IsFirst = (i == 0);
        }
    }

    private void ResetPaymentCardOrder()
    {
        // Replaces the whole collection, so bound views get a new one through SetProperty. An
        // empty account list gives an empty collection.
        PaymentCards = _transitAccounts.PaymentCards
            .Select((t, i) => new TokenReorderViewModel(t, i == 0)).ToObservableCollection();
    }
}
