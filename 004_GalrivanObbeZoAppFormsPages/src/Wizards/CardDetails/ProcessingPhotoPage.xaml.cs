using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.CardDetails;

public partial class ProcessingPhotoPage : BaseModalPage
{
    public ProcessingPhotoPage(ICommand onPhotoEditSuccessCommand, bool changingPhotoOnly)
    {
        InitializeComponent();
        var viewModel = Startup.ServiceProvider.GetService<ProcessingPhotoPageViewModel>();
        viewModel.ShowSuccessPageCommand = new Command(() => MainThread.BeginInvokeOnMainThread(async () =>
            await Navigation.PushAsync(new PhotoPreviewPage(onPhotoEditSuccessCommand, changingPhotoOnly))));
        viewModel.ShowFailedPageCommand = new Command(() => MainThread.BeginInvokeOnMainThread(async () => await Navigation.PopAsync()));
        viewModel.CancelledCommand = viewModel.ShowFailedPageCommand;
        BindingContext = viewModel;
    }
}
