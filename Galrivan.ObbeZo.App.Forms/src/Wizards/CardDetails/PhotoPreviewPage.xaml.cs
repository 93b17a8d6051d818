/*
 * Previews the captured photo. Next goes on to confirming the account data, while close runs the
 * caller's success callback and then leaves the modal.
 */
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.CardDetails;

public partial class PhotoPreviewPage : BaseModalPage
{
    public PhotoPreviewPage(ICommand onPhotoEditSuccessCommand, bool changingPhotoOnly)
    {
        InitializeComponent();
        var viewModel = Startup.ServiceProvider.GetService<PhotoPreviewPageViewModel>();
        viewModel.ChangingPhotoOnly = changingPhotoOnly;
        viewModel.NextPageCommand = new Command(async () => await Navigation.PushAsync(new ConfirmAccountDataPage()));
        viewModel.CloseModalCommand = new Command(async () =>
        {
            // Runs before the pop; the null passed along from CreateAccountDataPage skips it.
            onPhotoEditSuccessCommand?.Execute(null);
            await Navigation.PopModalSafeAsync();
        });
        BindingContext = viewModel;
    }
}
