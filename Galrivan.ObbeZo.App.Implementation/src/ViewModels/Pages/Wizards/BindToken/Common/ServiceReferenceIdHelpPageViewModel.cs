/*
 * Supplies the texts for the help page that explains where to find the service reference id.
 * Almost all of them are static resource lookups. The one exception is the step one description,
 * which embeds the configured term in days, so the constructor requires options with a value.
 */
using System.Globalization;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common;

public class ServiceReferenceIdHelpPageViewModel : BasePageViewModel
{
    private readonly BindTokenOptions _bindTokenOptions;

    public static string Title => AppResources.Wizard_BindToken_ServiceReferenceIdHelpPage_Title;
    public static string Notice => AppResources.Wizard_BindToken_ServiceReferenceIdHelpPage_Notice;

    public static string StepOneTitle => AppResources.Wizard_BindToken_ServiceReferenceIdHelpPage_StepOne_Title;

    /// <summary>
    /// Computed on each read. The TimeSpan's Days component fills the placeholder, so a term of 30
    /// days and 12 hours shows 30.
    /// </summary>
    public string StepOneDescription =>
        string.Format(CultureInfo.CurrentUICulture,
            AppResources.Wizard_BindToken_ServiceReferenceIdHelpPage_StepOne_Description,
            _bindTokenOptions.BindPaymentCardBySrfidTerm.Days);

    public static string StepOneHint => AppResources.Wizard_BindToken_ServiceReferenceIdHelpPage_StepOne_Hint;

    public static string StepTwoTitle => AppResources.Wizard_BindToken_ServiceReferenceIdHelpPage_StepTwo_Title;

    public static string StepTwoDescription =>
        AppResources.Wizard_BindToken_ServiceReferenceIdHelpPage_StepTwo_Description;

    public static string StepTwoHint => AppResources.Wizard_BindToken_ServiceReferenceIdHelpPage_StepTwo_Hint;
    public static string StepTwoExampleSrfid => AppResources.Wizard_BindToken_ServiceReferenceIdHelpPage_StepTwo_Example_Srfid;
    public static string StepTwoExampleAmount => AppResources.Wizard_BindToken_ServiceReferenceIdHelpPage_StepTwo_Example_Amount;

    public static string StepThreeTitle => AppResources.Wizard_BindToken_ServiceReferenceIdHelpPage_StepThree_Title;

    public static string StepThreeDescription =>
        AppResources.Wizard_BindToken_ServiceReferenceIdHelpPage_StepThree_Description;

    public static string LabelDismiss => AppResources.Wizard_BindToken_ServiceReferenceIdHelpPage_LabelDismiss;

    public ServiceReferenceIdHelpPageViewModel(IAnalyticsService analyticsService, IOptions<BindTokenOptions> bindTokenOptions) : base(
        analyticsService)
    {
        var bindTokenOptionsValue = bindTokenOptions?.Value;
        // Throws here when either the options wrapper or its Value is null. This failure happens
        // at construction rather than when StepOneDescription is first read.
        if (bindTokenOptionsValue == null) throw new ArgumentNullException(nameof(bindTokenOptions));
        _bindTokenOptions = bindTokenOptionsValue;
    }
}
