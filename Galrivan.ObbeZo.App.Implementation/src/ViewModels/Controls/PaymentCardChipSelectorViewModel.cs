/*
 * Builds the chip list from the transit accounts' cards. It does so once in the constructor and
 * again whenever the accounts report retrieved cards or a changed selection, each time as a new
 * collection that replaces the old one. Each card chip asks the accounts to select its card. The
 * add chip always comes last and runs NewPaymentCardCommand, which is set from outside.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

/// <summary>
/// The row of card chips above a card's trips or details: one chip a card, tapping one selects
/// that card, and a last chip adds a card. Rebuilt whenever the cards or the selection change.
/// </summary>
public class PaymentCardChipSelectorViewModel : BaseViewModel
{
    private readonly ITransitAccounts _transitAccounts;
    private readonly IResourceHelper _resourceHelper;
    private bool _isLoading;
    private ObservableCollection<PaymentCardChipViewModel> _paymentCardChips = [];

    public PaymentCardChipSelectorViewModel(ITransitAccounts transitAccounts, IResourceHelper resourceHelper)
    {
        _transitAccounts = transitAccounts;
        _resourceHelper = resourceHelper;
        _transitAccounts.RetrievedPaymentCards += (_, _) => BuildChips();
        _transitAccounts.SelectedPaymentCardChanged += (_, _) => BuildChips();
        BuildChips();
    }

    public ICommand NewPaymentCardCommand { get; set; }

    public bool IsLoading
    {
        get => _isLoading;
        set => SetProperty(ref _isLoading, value);
    }

    public ObservableCollection<PaymentCardChipViewModel> PaymentCardChips
    {
        get => _paymentCardChips;
        private set => SetProperty(ref _paymentCardChips, value);
    }

    private void BuildChips()
    {
        var cards = _transitAccounts.PaymentCards ?? [];
        var selectedXtat = _transitAccounts.SelectedPaymentCard?.Xtat;
        var chips = new ObservableCollection<PaymentCardChipViewModel>();
        foreach (var card in cards)
        {
            var chip = new PaymentCardChipViewModel(_resourceHelper)
            {
                PaymentCardNumber = chips.Count + 1,
                PaymentCardCount = cards.Count
            };
            chip.Initialize(card, selectedXtat, new Command(() => _transitAccounts.SelectPaymentCard(card)));
            chips.Add(chip);
        }

        chips.Add(new PaymentCardChipViewModel(_resourceHelper)
        {
            IsAddButton = true,
            MainText = AppResources.AddPaymentCard,
            TapCommand = new Command(() => NewPaymentCardCommand?.Execute(null))
        });
        // Replacing the whole collection raises one PropertyChanged for PaymentCardChips rather
        // than events for each item.
        PaymentCardChips = chips;
    }
}
