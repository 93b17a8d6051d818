/*
 * Holds the display data of one receipt, all computed once in a constructor. The one-argument
 * constructor fills Payments and Trips with a single unnamed group of skeleton rows. The full
 * constructor takes the card name and medium text from the receipt's token and groups payments and
 * trips newest first under date labels. It also formats the three totals from cents. Every
 * property is read-only, so showing a loaded receipt in place of the skeleton needs a new
 * instance.
 */
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

/// <summary>
/// A payment receipt: the card, the payments and the trips they paid, grouped by date, and the
/// totals. Built from the time service alone it is the skeleton shown while loading.
/// </summary>
public class PaymentReceiptViewModel : BaseViewModel
{
    private readonly ITimeService _timeService;

    public PaymentReceiptViewModel(ITimeService timeService)
    {
        _timeService = timeService;
        // There is one placeholder group with one placeholder row in each list, so the loading
        // layout has a row to show in both.
        Payments = [new PaymentSummaryViewGroup(string.Empty, [new PaymentSummaryViewModel().InitializeForSkeletonLoading()])];
        Trips = [new TripSummaryViewGroup(string.Empty, [new TripSummaryViewModel(timeService).InitializeForSkeletonLoadingOverview()])];
    }

    public PaymentReceiptViewModel(ITimeService timeService, ReceiptPersonalized receipt, string paymentId,
        EventHandler<CopyServiceReferenceIdToClipboardEventArgs> copyToClipboard)
    {
        _timeService = timeService;
        PaymentId = paymentId;
        MediumType = receipt.Token?.MediumType;
        PersonalizedType = receipt.Token?.Personalization?.Medium;
        TokenName = TokenHelper.DetermineTokenName(receipt.Token?.Personalization);
        MediumViewTitle = TokenHelper.DetermineMediumTypeText(MediumType, PersonalizedType);
        // A missing list counts as empty; payments are sorted newest first before grouping by date
        // label, and each row gets the clipboard handler.
        Payments = (receipt.Payments ?? [])
            .OrderByDescending(payment => payment.TransactionTimestamp)
            .ToNamedGroupList(payment => DateLabel(payment.TransactionTimestamp),
                payment => new PaymentSummaryViewModel().Initialize(payment, copyToClipboard))
            .Select(PaymentSummaryViewGroup.Convert)
            .ToList();
        // Trips follow the same steps, keyed on Timestamp(), which is called once for the sort and
        // again for the label.
        Trips = (receipt.Trips ?? [])
            .OrderByDescending(trip => trip.Timestamp())
            .ToNamedGroupList(trip => DateLabel(trip.Timestamp()),
                trip => new TripSummaryViewModel(timeService).InitializeForDetails(trip))
            .Select(TripSummaryViewGroup.Convert)
            .ToList();
        // The receipt holds whole cents, e.g. 1250 is 12.50 euro; IncludeCents asks for cents even
        // on a whole-euro total, unlike the default, which shows them only when the amount has
        // them.
        var totalPaid = Money.FromCents(receipt.TotalPaid).Format(CentFormat.IncludeCents);
        var totalTravelCosts = Money.FromCents(receipt.TotalTravelCosts).Format(CentFormat.IncludeCents);
        var grandTotal = Money.FromCents(receipt.GrandTotal).Format(CentFormat.IncludeCents);
        TotalPaidAmount = totalPaid.FormattedEuro;
        // Screen readers hear the total's name before the amount's own spoken form.
        TotalPaidAmountAccessibilityLabel = $"{AppResources.PaymentReceiptPage_TotalPaid} {totalPaid.AccessibilityLabel}";
        TotalTravelCosts = totalTravelCosts.FormattedEuro;
        TotalTravelCostsAccessibilityLabel = $"{AppResources.PaymentReceiptPage_TotalTravelAmount} {totalTravelCosts.AccessibilityLabel}";
        GrandTotalAmount = grandTotal.FormattedEuro;
        GrandTotalAmountAccessibilityLabel = $"{AppResources.PaymentReceiptPage_GrandTotal} {grandTotal.AccessibilityLabel}";
        // The trip overview is shown only when the receipt has at least one trip; payments do not
        // count.
        ShowOverview = Trips.Any();
    }

    public string PaymentId { get; }

    public MediumType? MediumType { get; }

    public PersonalizedType? PersonalizedType { get; }

    public string TokenName { get; }

    public string MediumViewTitle { get; }

    public IList<PaymentSummaryViewGroup> Payments { get; }

    public IList<TripSummaryViewGroup> Trips { get; }

    public string TotalPaidAmount { get; }

    public string TotalPaidAmountAccessibilityLabel { get; }

    public string TotalTravelCosts { get; }

    public string TotalTravelCostsAccessibilityLabel { get; }

    public string GrandTotalAmount { get; }

    public string GrandTotalAmountAccessibilityLabel { get; }

    public bool ShowOverview { get; }

    /// <summary>
    /// Payments and trips share this label, so a payment and a trip on the same day get the same
    /// group name.
    /// </summary>
    private string DateLabel(DateTimeOffset? timestamp) =>
        _timeService.GetDateTimeLabel(timestamp, AppResources.DateFormat, true);
}
