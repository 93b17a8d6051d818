/*
 * Shows the update reminder with its view model from the services; choosing later closes the top
 * modal, and does nothing when no modal is open.
 */
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class UpdateReminderPage : BaseContentPage
{
    public UpdateReminderPage()
    {
        InitializeComponent();
        var viewModel = Startup.ServiceProvider.GetRequiredService<UpdateReminderPageViewModel>();
        viewModel.UpdateLaterCommand = new Command(async () => await Navigation.PopModalSafeAsync().ConfigureAwait(false));
        BindingContext = viewModel;
    }
}
