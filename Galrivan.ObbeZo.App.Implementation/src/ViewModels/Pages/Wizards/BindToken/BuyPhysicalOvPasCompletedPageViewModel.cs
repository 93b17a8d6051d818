/*
 * Holds the one command the physical OV-pas completion page runs to move on; the setter notifies,
 * so a late assignment still reaches the view.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;

public class BuyPhysicalOvPasCompletedPageViewModel : BaseViewModel
{
    private ICommand _NextPageCommand;
    public ICommand NextPageCommand
    {
        get { return _NextPageCommand; }
        set { SetProperty(ref _NextPageCommand, value); }
    }
}
