/*
 * Holds only ActionSelectBank, a settable command that this class never assigns; the
 * bank-selection behavior comes from whoever sets it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common
{
	[ExcludeFromCodeCoverage(Justification = "This viewmodel does not contain any logic")]
	public class ChooseBankPageViewModel : BasePageViewModel
    {
        public ICommand ActionSelectBank {get;set;}

        public ChooseBankPageViewModel(IAnalyticsService analyticsService) : base(analyticsService) 
        { 
        }
    }
}
