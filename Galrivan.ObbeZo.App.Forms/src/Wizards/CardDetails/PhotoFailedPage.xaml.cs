using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.CardDetails;

public partial class PhotoFailedPage : BaseModalPage
{
    public PhotoFailedPage(ICommand onPhotoEditSuccessCommand, bool changingPhotoOnly)
    {
        InitializeComponent();
        var viewModel = Startup.ServiceProvider.GetService<PhotoFailedPageViewModel>();
        // A new processing page takes this page's place and starts the capture again for the same flow.
        viewModel.TryAgainCommand = new Command(async () =>
        {
            Navigation.InsertPageBefore(new ProcessingPhotoPage(onPhotoEditSuccessCommand, changingPhotoOnly), this);
            await Navigation.PopAsync();
        });
        BindingContext = viewModel;
    }
}
