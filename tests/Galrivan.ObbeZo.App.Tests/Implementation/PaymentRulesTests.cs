/*
 * Checks two payment rules. The first is how a transaction reason maps to the payment flow that is
 * started again; buying a pass also depends on the pass type passed in. The second is how
 * PaymentReceiptViewModel turns a receipt into day groups of payments and trips, with formatted
 * totals and a copy command for each payment's service reference. Each test builds its own input
 * inline and shares no state with the other.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Implementation;

/// <summary>
/// The rules under payments: a payment's reason picks the flow it restarts in (the link back's status routing is in
/// AddPaymentCardTests), and a receipt groups its payments and trips by day, newest first, with its totals.
/// </summary>
public class PaymentRulesTests
{
    [Fact]
    public void TransactionReason_PicksThePaymentFlowToStartAgain()
    {
        Assert.Equal(StartPaymentOptions.SettleDebt, TransactionReason.SettleOpenDebt.ToStartPaymentOptions(null));
        Assert.Equal(StartPaymentOptions.RechargeBalance, TransactionReason.TopUp.ToStartPaymentOptions(null));
        Assert.Equal(StartPaymentOptions.BindTokenByIban, TransactionReason.BindTokenByIban.ToStartPaymentOptions(null));
        Assert.Equal(StartPaymentOptions.BuyDigitalOvPas, TransactionReason.BuyOvPas.ToStartPaymentOptions(BuyOvPasType.Digital));
        // With no pass type given, buying a pass maps to the physical pass flow.
        Assert.Equal(StartPaymentOptions.BuyPhysicalOvPas, TransactionReason.BuyOvPas.ToStartPaymentOptions(null));
        // This reason has no payment flow to restart, so the mapping throws instead of picking a
        // default.
        Assert.Throws<ArgumentOutOfRangeException>(() => TransactionReason.ValidateIbanForMiniApp.ToStartPaymentOptions(null));
    }

    [Fact]
    public void Receipt_GroupsPaymentsAndTripsByDayNewestFirst()
    {
        // The reference evening, at a fixed offset; every timestamp below is this moment plus
        // whole days.
        var day = new DateTimeOffset(2026, 12, 1, 20, 0, 0, TimeSpan.FromHours(1));
        // Builds a completed trip with a fare of 235 that checked in daysLater days after the
        // reference moment.
        CroTripDetails Trip(long id, int daysLater) => new()
            { Trip = new Trip { Id = id, CheckInTimestamp = day.AddDays(daysLater), Fare = 235, Status = TripStatus.COMPLETE } };
        // The totals agree with the items (470 + 100 = 570 paid, 3 × 235 = 705 in travel costs),
        // so the assertions hold whether the view model reads these fields or sums the items
        // itself.
        var receipt = new ReceiptPersonalized
        {
            Payments = [new PaymentSummary { Id = "old", Amount = 470, TransactionTimestamp = day },
                new PaymentSummary { Id = "new", Amount = 100, TransactionTimestamp = day.AddDays(1), ServiceReferenceId = "5A1B2C3D4E" }],
            Trips = [Trip(1, 0), Trip(2, 1), Trip(3, 1)],
            TotalPaid = 570, TotalTravelCosts = 705, GrandTotal = 570
        };

        var viewModel = new PaymentReceiptViewModel(new TimeService(), receipt, "new", null);

        // The payment a day later comes first, so flattening the groups gives new before old; two
        // different days make two groups.
        Assert.Equal(new[] { "new", "old" }, viewModel.Payments.SelectMany(g => g).Select(p => p.Id));
        Assert.Equal(2, viewModel.Payments.Count);
        // Trips 2 and 3 share the later day and come first; trip 1 forms the older group on its
        // own.
        Assert.Equal(new[] { 2, 1 }, viewModel.Trips.Select(g => g.Count()));
        Assert.True(viewModel.ShowOverview);
        // Amounts are in cents and shown in euros with a comma separator: 570 becomes €5,70 and
        // 705 becomes €7,05.
        Assert.Equal(new[] { "€5,70", "€7,05" }, new[] { viewModel.TotalPaidAmount, viewModel.TotalTravelCosts });
        // The newest group's first payment is the only one given a ServiceReferenceId.
        Assert.True(viewModel.Payments[0][0].ShowServiceReferenceId);
        // Only a reference that exists can be copied.
        Assert.True(viewModel.Payments[0][0].CopyServiceReferenceIdCommand.CanExecute(viewModel.Payments[0][0].ServiceReferenceId));
        // The older payment never had its reference set, so its copy command refuses that empty
        // argument.
        Assert.False(viewModel.Payments[1][0].CopyServiceReferenceIdCommand.CanExecute(viewModel.Payments[1][0].ServiceReferenceId));
    }
}
