using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;
using Galrivan.ObbeZo.App.Shared.Extensions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.CardDetails;

public partial class YouHaveToGivePermissionPage : BaseModalPage
{
    private readonly YouHaveToGivePermissionPageViewModel? _viewModel;

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Paired with the removal in OnDisappearing, so returning to the app re-checks only while
        // this page is shown, and handlers never stack.
        App.CurrentObbeZoApp.Resumed += YouHaveToGivePermissionPage_Resumed;
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        App.CurrentObbeZoApp.Resumed -= YouHaveToGivePermissionPage_Resumed;
    }

    private async void YouHaveToGivePermissionPage_Resumed(object? sender, EventArgs e)
    {
        await CheckCameraPermissionAsync();
    }

    private async Task CheckCameraPermissionAsync()
    {
        var status = await Permissions.CheckStatusAsync<Permissions.Camera>();

        // Any other status leaves the user on this page.
        if (status == PermissionStatus.Granted)
        {
            _viewModel!.NavigateToDalvanorCommand.Execute(null);
        }
    }
}
