/*
 * Holds what one payment row shows. Initialize copies an API payment summary, turns its cent
 * amount into euro text and builds a spoken label from the description and the amount.
 * InitializeForSkeletonLoading instead fills in placeholder text and sets IsBusy. Both return the
 * instance, so a call can be chained onto construction. The setters are private and raise no
 * change notifications, so one of the initializers has to run before the row is bound.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

/// <summary>
/// One payment in the payments list or on a receipt. The skeleton item stands in while loading.
/// </summary>
public class PaymentSummaryViewModel : BaseViewModel
{
    public string Id { get; private set; }

    public Guid Xbot { get; private set; }

    public PaymentType PaymentType { get; private set; }

    public string Description { get; private set; }

    public string Amount { get; private set; }

    public string AccessibilityLabel { get; private set; }

    public string AccessibilityLabelForDetails => AccessibilityLabel;

    public string ServiceReferenceId { get; private set; }

    /// <summary>
    /// Null and empty both count as having no reference, so the reference line is hidden.
    /// </summary>
    public bool ShowServiceReferenceId => !string.IsNullOrEmpty(ServiceReferenceId);

    /// <summary>
    /// The border is drawn only around a reference id that is shown.
    /// </summary>
    public double StrokeThickness => ShowServiceReferenceId ? 1 : 0;

    public ICommand CopyServiceReferenceIdCommand { get; private set; }

    public bool IsBusy { get; private set; }

    /// <summary>
    /// The first payment of its date group shows the group's heading, GroupHeaderText.
    /// </summary>
    public bool IsFirst { get; set; }

    public string GroupHeaderText { get; set; }

    public PaymentSummaryViewModel InitializeForSkeletonLoading()
    {
        IsBusy = true;
        Description = "Loading description";
        Amount = Money.TenEuro.Format(CentFormat.IncludeCents);
        return this;
    }

    public PaymentSummaryViewModel Initialize(PaymentSummary paymentSummary,
        EventHandler<CopyServiceReferenceIdToClipboardEventArgs> copyToClipboard = null)
    {
        // paymentSummary.Amount is in cents. The formatted result carries both the euro text and a
        // spoken form, which are used for Amount and AccessibilityLabel below.
        var amount = Money.FromCents(paymentSummary.Amount).Format(CentFormat.IncludeCents);
        Id = paymentSummary.Id;
        Xbot = paymentSummary.Xbot;
        PaymentType = paymentSummary.PaymentType;
        Description = paymentSummary.Description;
        Amount = amount.FormattedEuro;
        AccessibilityLabel = $"{Description} {amount.AccessibilityLabel}";
        ServiceReferenceId = paymentSummary.ServiceReferenceId;
        // The id comes in as the command parameter from the view. A null or empty id makes
        // CanExecute false. Without a copyToClipboard handler the command still runs but does
        // nothing.
        CopyServiceReferenceIdCommand = new Command<string>(id =>
            copyToClipboard?.Invoke(this, new CopyServiceReferenceIdToClipboardEventArgs { ServiceReferenceId = id }),
            id => !string.IsNullOrEmpty(id));
        return this;
    }
}
