/*
 * Tests the My cards tab for the seed account: card details, products, editing, reordering,
 * removing, the card message and balance formatting. OnMyCards answers the first screens, signs in
 * and opens the tab, and Get resolves services from Startup.ServiceProvider. The screen tests
 * assert on text and on the page's binding context. The last two tests drive
 * PaymentCardWithMessageViewModel and PaymentCardViewModel directly with hand-built
 * TokenSummaryWithXtat values.
 */
using Galrivan.ObbeZo.App.Forms;
using Galrivan.ObbeZo.App.Forms.Pages;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Tests.Phone;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Jobs;

/// <summary>The My cards tab with the seed account (a bank card "Bankpas", an OV-pas "Mijn OV-pas").</summary>
[Collection(PhoneCollection.Name)]
public class MyCardsTests
{
    private static PhoneSession OnMyCards()
    {
        var phone = PhoneSession.Start();
        _ = phone.Screen;
        foreach (var command in new[] { "tap 1", "tap 2", "alert Allow" })
            phone.Do(command);
        phone.SignIn().Do("tab My cards");
        return phone;
    }

    private static T Get<T>() => Startup.ServiceProvider.GetRequiredService<T>();

    [Fact]
    public void SeeMyCards_TheOvPasShowsItsBalanceAndNumberAndAPullRefreshesTheList()
    {
        var phone = OnMyCards();
        Assert.Contains("Bankpas", phone.Screen);
        // The bank card shown first has no balance line; tapping the second card shows the OV-pas
        // with its balance, number and recharge button.
        Assert.DoesNotContain("Balance", phone.Screen);

        var screen = phone.Do("tap 2");
        Assert.Contains("Balance €12,50", screen);
        Assert.Contains("HT4K7WQ", screen);
        // TraveledToday is checked on the view model as a formatted string, not in the screen
        // text.
        Assert.Equal("€2,03", ((MyCardsPageViewModel)phone.Page.BindingContext).TraveledToday);
        Assert.Contains("[Recharge balance]", screen);

        // After the refresh, IsRefreshing must be false again, or the refresh indicator would stay
        // on.
        screen = phone.Do("refresh");
        Assert.False(((MyCardsPageViewModel)phone.Page.BindingContext).IsRefreshing);
        Assert.Contains("Mijn OV-pas", screen);
    }

    [Fact]
    public void Products_ShowsTheNamesInTheAppsLanguage()
    {
        var phone = OnMyCards();
        phone.Do("tap 2");

        var screen = phone.Tap("[Travel products]");

        Assert.IsType<ProductsPage>(phone.Page);
        // The product names must appear in English, the app's language in these tests.
        Assert.Contains("65+ discount", screen);
        Assert.Contains("Off-peak free travel", screen);
    }

    [Fact]
    public void EditCard_SavesNameAndColourAndShowsTheBackOfficesRefusal()
    {
        var phone = OnMyCards();
        phone.Tap("[Edit card]");
        phone.Do("type 2 Werkpas");
        // Option 9 picks a colour, which the view model must then report as Yellow; the refresh
        // shows the new name coming back from the back office.
        phone.Do("tap 9");
        phone.Tap("[Save]");

        Assert.IsType<MyCardsPage>(phone.Page);
        var card = ((MyCardsPageViewModel)phone.Page.BindingContext).PaymentCardWithMessageViewModel.PaymentCardViewModel;
        Assert.Equal("Werkpas", card.MainText);
        Assert.Equal("Yellow", card.CardColor);
        Assert.Contains("Werkpas", phone.Do("refresh"));

        phone.Tap("[Edit card]");
        phone.Do("type 2 Bad!name");
        // A name the back office refuses keeps the edit page open and shows its message.
        var screen = phone.Tap("[Save]");
        Assert.IsType<EditCardPage>(phone.Page);
        Assert.Contains("This name cannot be used for your bank card", screen);
    }

    [Fact]
    public void OrderCards_MovingACardUpIsSavedAndShownInTheTabs()
    {
        var phone = OnMyCards();
        phone.Tap("[Change order]");

        // Moves item 3 up one place; going back must leave ITransitAccounts with the OV-pas first.
        phone.Do("move 3 up");
        var screen = phone.Do("back");

        // Compares the positions of the two names in the screen text, so the tabs show the new
        // order too.
        Assert.True(screen.IndexOf("Mijn OV-pas", StringComparison.Ordinal) < screen.IndexOf("Bankpas", StringComparison.Ordinal));
        Assert.Equal("Mijn OV-pas", Get<ITransitAccounts>().PaymentCards[0].Personalization.Name);
    }

    [Fact]
    public void RemoveCard_CancelKeepsItAndConfirmingRemovesItUntilTheEmptyState()
    {
        var phone = OnMyCards();
        phone.Tap("[Remove card]");
        // Cancelling the alert keeps the card. Confirmed removals are then repeated until the
        // account has no card, and the refresh shows the empty state.
        Assert.Contains("Bankpas", phone.Do("alert Cancel"));

        phone.Tap("[Remove card]");
        var screen = phone.Do("alert Remove");
        Assert.DoesNotContain("Bankpas", screen);

        phone.Tap("[Remove card]");
        phone.Do("alert Remove");
        phone.Tap("[Remove card]");
        phone.Do("alert Remove");
        screen = phone.Do("refresh");
        Assert.Empty(Get<ITransitAccounts>().PaymentCards);
        Assert.Contains("Add your bank card or OV-pas to see your trips, payments and balance here.", screen);
        Assert.Contains("[Add card]", screen);
        // Without a card there is nothing for the card's actions to act on.
        Assert.DoesNotContain("[Edit card]", screen);
        Assert.DoesNotContain("[View payments]", screen);
    }

    [Fact]
    public void CardMessage_FollowsTheCardsStateInPriorityOrder()
    {
        OnMyCards();
        var accounts = Get<ITransitAccounts>();
        var view = Get<PaymentCardWithMessageViewModel>();
        string StateOf(TokenSummaryWithXtat card)
        {
            // SelectPaymentCard sets the card shown by the shared view, and its message state is
            // read right after.
            accounts.SelectPaymentCard(card);
            return view.PaymentCardMessageViewModel.PaymentCardState;
        }

        // The cases trace the precedence. On the deny list, a card with no debt waits for
        // settlement, one with debt is Blocked, and an overdue term gives BlockedTermExpired. A
        // retired card is Retired rather than BalanceTooLow, a plain card has no state, and no
        // card gives LayoutState.Empty.
        Assert.Equal("WaitingForDebtSettlement", StateOf(new() { MediumType = MediumType.Emv, TokenOnDenyListForBadDebt = true, Debt = 0 }));
        Assert.Equal("Blocked", StateOf(new() { MediumType = MediumType.Emv, TokenOnDenyListForBadDebt = true, Debt = 400 }));
        Assert.Equal("BlockedTermExpired", StateOf(new() { MediumType = MediumType.Emv, TokenOnDenyListForBadDebt = true, Debt = 400, DebtPaymentTerm = DateTimeOffset.Now.AddDays(-1) }));
        Assert.Equal("Retired", StateOf(new() { MediumType = MediumType.PhysicalEmvClt, Status = MediumStatus.Retired, Balance = 0 }));
        Assert.Equal("BalanceTooLow", StateOf(new() { MediumType = MediumType.PhysicalEmvClt, Balance = 0 }));
        Assert.Equal("Provisional", StateOf(new() { MediumType = MediumType.Emv, IsProvisional = true, ProvisionalFinalTravelDate = DateTimeOffset.Now.AddDays(3) }));
        Assert.Equal(string.Empty, StateOf(new() { MediumType = MediumType.Emv }));
        StateOf(null);
        Assert.Equal(LayoutState.Empty, view.State);
    }

    [Fact]
    public void Balance_IsShownForAnOvPasInEurosAndCountsAsTooLowAtZeroOnly()
    {
        // Built with three nulls; mapping and labels here use none of them.
        var card = new PaymentCardViewModel(null, null, null);

        // Amounts are in cents: 1250 shows as €12,50 and 350 as €3,50, while a whole 500 drops the
        // decimals to €5.
        card.MapTokenSummaryWithXtat(new() { MediumType = MediumType.PhysicalEmvClt, Balance = 1250, TraveledToday = 350 });
        Assert.True(card.ShowBalance);
        Assert.False(card.BalanceTooLow);
        Assert.Equal("Balance €12,50", card.BalanceLabel);
        Assert.Equal("Travelled today €3,50", card.TraveledTodayLabel);

        card.MapTokenSummaryWithXtat(new() { MediumType = MediumType.PhysicalEmvClt, Balance = 500 });
        Assert.Equal("Balance €5", card.BalanceLabel);

        // An OV-pas balance of zero counts as too low; an Emv card shows no balance and is not too
        // low.
        card.MapTokenSummaryWithXtat(new() { MediumType = MediumType.PhysicalEmvClt, Balance = 0 });
        Assert.True(card.BalanceTooLow);

        card.MapTokenSummaryWithXtat(new() { MediumType = MediumType.Emv });
        Assert.False(card.BalanceTooLow);
        Assert.False(card.ShowBalance);
    }
}
