using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.CardDetails;

public partial class ProcessingPhotoPage : BaseModalPage
{
    public ProcessingPhotoPage(ICommand onPhotoEditSuccessCommand, bool changingPhotoOnly)
    {
        InitializeComponent();
        var viewModel = Startup.ServiceProvider.GetService<ProcessingPhotoPageViewModel>();
        viewModel.ShowSuccessPageCommand = new Command(() => MainThread.BeginInvokeOnMainThread(async () =>
            await Navigation.PushAsync(new PhotoPreviewPage(onPhotoEditSuccessCommand, changingPhotoOnly))));
        // The failed page takes this page's place; its Try again brings a new one.
        viewModel.ShowFailedPageCommand = new Command(() => MainThread.BeginInvokeOnMainThread(async () =>
        {
            Navigation.InsertPageBefore(new PhotoFailedPage(onPhotoEditSuccessCommand, changingPhotoOnly), this);
            await Navigation.PopAsync();
        }));
        // From ViewAccountDataPage this page is the root of its own modal, which only closing the modal leaves.
        viewModel.CancelledCommand = new Command(() => MainThread.BeginInvokeOnMainThread(async () =>
        {
            if (Navigation.NavigationStack.Count > 1)
            {
                await Navigation.PopAsync();
            }
            else
            {
                await Navigation.PopModalSafeAsync();
            }
        }));
        BindingContext = viewModel;
    }
}
