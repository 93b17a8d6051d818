/*
 * Collects account data before the photo step. Next asks for the camera only when it is not
 * granted yet, then opens photo processing, or else a permission page that can run the same step
 * later.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.CardDetails;

public partial class CreateAccountDataPage : BaseModalPage
{
    private readonly CreateAccountDataPageViewModel _viewModel;

    public CreateAccountDataPage()
    {
        InitializeComponent();
        _viewModel = Startup.ServiceProvider.GetService<CreateAccountDataPageViewModel>();
        // No success callback is passed here, so the preview's close runs nothing extra, and false
        // is passed on as ChangingPhotoOnly.
        var navigateToDalvanorCommand = new Command(async () => await Navigation.PushAsync(new ProcessingPhotoPage(null, false)));
        _viewModel.WhyCommand = new Command(async () => await Navigation.PushAsync(new AccountDataExplanationPage()));
        _viewModel.NextPageCommand = new Command(async () =>
        {
            if (await CameraPermissionService.CheckAndRequestCameraPermissionAsync() == PermissionStatus.Granted)
            {
                navigateToDalvanorCommand.Execute(null);
            }
            else
            {
                await Navigation.PushAsync(new YouHaveToGivePermissionPage(navigateToDalvanorCommand));
            }
        });
        // The date starts invalid until one is picked; picking exactly MaximumDate keeps it
        // invalid, because the check is strictly before.
        _viewModel.InvalidBirthDate = true;
        BindingContext = _viewModel;
    }

    /// <summary>A birth date counts once it is picked, and only before today (the picker's untouched date).</summary>
    private void OnBirthDateSelected(object sender, DateChangedEventArgs e)
    {
        _viewModel.DatePickerTouched = true;
        _viewModel.InvalidBirthDate = !(e.NewDate < _viewModel.MaximumDate);
    }
}
