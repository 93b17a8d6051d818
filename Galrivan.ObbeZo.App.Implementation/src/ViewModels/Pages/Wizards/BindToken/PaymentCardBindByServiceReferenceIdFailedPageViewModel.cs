/*
 * Backs the page shown when binding a payment card by service reference id fails. It shows the
 * reference id with a resource prefix and the amount formatted from cents. The close command is
 * assigned by whoever creates the view model.
 */
using System.Globalization;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken
{
    public class PaymentCardBindByServiceReferenceIdFailedPageViewModel : BasePageViewModel
    {
        private string _serviceReferenceId;

        public PaymentCardBindByServiceReferenceIdFailedPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
        {
        }

        public string ServiceReferenceId
        {
            // A null id makes the null-conditional yield null, which concatenation treats as
            // empty, so only the prefix shows; otherwise the id is uppercased with the current UI
            // culture, e.g. "ab12" becomes "AB12".
            get => Content.AppResources.Wizard_BindToken_PaymentCardBindByServiceReferenceIdFailedPage_ServiceReferenceIdPrefix + _serviceReferenceId?.ToUpper(CultureInfo.CurrentUICulture);
            set => SetProperty(ref _serviceReferenceId, value);
        }

        public int AmountInCents { get; set; }

        /// <summary>
        /// Recomputed from AmountInCents on each read; AmountInCents raises no change notification.
        /// </summary>
        public string Amount => Money
            .FromCents(AmountInCents)
            .Format(CentFormat.IncludeCentsOnNonZeroFractional);

        public ICommand ActionCloseCommand { get; set; }
    }
}
