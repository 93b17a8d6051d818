/*
 * Holds only the command the page runs to move on; unlike the other wizard pages it derives from
 * BaseViewModel and raises change notification when the command is replaced.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.CancelOvPas
{
    public class OvPasCanceledPageViewModel : BaseViewModel
    {
        private ICommand _NextPageCommand;
        
		[ExcludeFromCodeCoverage]
		public ICommand NextPageCommand
        {
            get => _NextPageCommand;
            set
            {
                SetProperty(ref _NextPageCommand, value);
            }
        }
    }
}
