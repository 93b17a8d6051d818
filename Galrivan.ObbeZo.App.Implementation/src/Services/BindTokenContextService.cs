/*
 * Holds the state of the wizard that binds a payment token. This includes the card being bound,
 * its default personalization and the chosen flow. Setting a flow rebuilds, for every flow, the
 * ordered list of page view model types. The notification-preferences page is left out when push
 * notifications are not enabled. Callers set the card and the flow before the wizard pages read
 * this context.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public class BindTokenContextService : IBindTokenContextService {
    private readonly IPushNotificationPermissionReaderService _pushNotificationPermissions;
    /// <summary>
    /// Maps each flow to its ordered page view model types. It is cleared and refilled on every
    /// SetBindTokenFlow call, so it reflects the permission state at that moment.
    /// </summary>
    private readonly Dictionary<BindTokenFlow, List<Type>> _steps = new Dictionary<BindTokenFlow, List<Type>>();

    public TokenSummaryWithXtat PaymentCard { get; set; } = new TokenSummaryWithXtat();

    public BindTokenContextService(IPushNotificationPermissionReaderService pushNotificationPermissions) {
        _pushNotificationPermissions = pushNotificationPermissions;
    }

    /// <summary>
    /// Despite its name, this returns whether push permission is enabled. On any error it logs to
    /// App Center and returns true. That keeps the notification-preferences page in the flows
    /// rather than silently dropping it.
    /// </summary>
    public async Task<bool> ShowPushNotificationPage() {
        try {
            return await _pushNotificationPermissions.RetrievePermissionEnabledAsync();
        }
        catch (Exception ex) {
            Crashes.TrackError(ex);
            return true;
        }
    }

    public TokenPersonalization DefaultPersonalization { get; set; }

    public BindTokenFlow CurrentBindTokenFlow { get; private set; }

    public void SetPaymentCardAndDefaultTokenPersonalization(TokenSummaryWithXtat paymentCard, TokenPersonalization defaultPersonalization) {
        // Mutates the passed card. A missing personalization is replaced with an empty
        // TokenPersonalizationWithOrder so later personalization pages have an object to fill.
        paymentCard.Personalization ??= new TokenPersonalizationWithOrder();
        PaymentCard = paymentCard;
        DefaultPersonalization = defaultPersonalization;
    }

    /// <summary>
    /// The steps are rebuilt before the flow is assigned. When the await finishes, the step lists
    /// already match the new flow and the current permission state.
    /// </summary>
    public async Task SetBindTokenFlow(BindTokenFlow bindTokenFlow) {
        await InitializeSteps();

        CurrentBindTokenFlow = bindTokenFlow;
    }

    private async Task InitializeSteps() {
        bool pushNotificationsEnabled = await ShowPushNotificationPage();

        // Clearing first is required because Dictionary.Add throws when a flow key already exists
        // from an earlier call.
        _steps.Clear();

        AddStep(
            BindTokenFlow.ConnectEmv,
            pushNotificationsEnabled,
            typeof(PaymentCardBindByServiceReferenceIdPageViewModel),
            typeof(PaymentCardPersonalizeMediumTypePageViewModel),
            typeof(PaymentCardPersonalizeNamePageViewModel),
            typeof(PaymentCardPersonalizeColorPageViewModel),
            typeof(CardNotificationPreferencesPageViewModel)
        );

        AddStep(
            BindTokenFlow.ConnectEmvClt,
            pushNotificationsEnabled,
            typeof(OvPasAddPageViewModel),
            typeof(PaymentCardPersonalizeNamePageViewModel),
            typeof(PaymentCardPersonalizeColorPageViewModel),
            typeof(CardNotificationPreferencesPageViewModel)
        );

        AddStep(
            BindTokenFlow.ConnectIban,
            pushNotificationsEnabled,
            typeof(BindTokenByIbanPageViewModel),
            typeof(PaymentCardPersonalizeNamePageViewModel),
            typeof(PaymentCardPersonalizeColorPageViewModel),
            typeof(CardNotificationPreferencesPageViewModel)
        );

        // The PAN flow has no identification page of its own. With notifications disabled it has
        // just two steps, name then colour.
        AddStep(
            BindTokenFlow.ConnectPan,
            pushNotificationsEnabled,
            typeof(PaymentCardPersonalizeNamePageViewModel),
            typeof(PaymentCardPersonalizeColorPageViewModel),
            typeof(CardNotificationPreferencesPageViewModel)
        );
    }

    private void AddStep(BindTokenFlow flow, bool pushNotificationsEnabled, params Type[] flowSteps) {
        _steps.Add(flow, DetermineSteps(pushNotificationsEnabled, flowSteps));
    }

    /// <summary>
    /// Keeps the given order and only removes CardNotificationPreferencesPageViewModel when
    /// notifications are off. Example: the EMV flow goes from five steps to four.
    /// </summary>
    private static List<Type> DetermineSteps(bool pushNotificationsEnabled, params Type[] flowSteps) {
        List<Type> steps = new List<Type>();

        foreach (Type step in flowSteps) {
            if (!pushNotificationsEnabled && step == typeof(CardNotificationPreferencesPageViewModel)) {
                continue;
            }

            steps.Add(step);
        }

        return steps;
    }
}
