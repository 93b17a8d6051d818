/*
 * A modal page that holds the user until camera access is granted, binding to a view model
 * resolved from the service container. The constructor wires three commands: continue via the
 * caller's command, close by popping this modal, and open the system settings. While the page is
 * visible, each app resume re-reads the camera permission and runs the continue command once it is
 * granted.
 */
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;
using Galrivan.ObbeZo.App.Shared.Extensions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using System.Windows.Input;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.CardDetails;

public partial class YouHaveToGivePermissionPage : BaseModalPage
{
    private readonly YouHaveToGivePermissionPageViewModel? _viewModel;

    /// <summary>
    /// The caller decides where to go after access is granted; the same command serves the bound
    /// button and the resume check.
    /// </summary>
    public YouHaveToGivePermissionPage(ICommand navigateToDalvanorCommand)
    {
        InitializeComponent();
        _viewModel = Startup.ServiceProvider.GetService<YouHaveToGivePermissionPageViewModel>();
        _viewModel.NavigateToDalvanorCommand = navigateToDalvanorCommand;
        _viewModel.ClosePageCommand = new Command(async () => await Navigation.PopModalSafeAsync());
        // The user grants access in settings, and returning to the app raises Resumed, which
        // triggers the check below.
        _viewModel.NavigateToSettingsCommand = new Command(AppInfo.ShowSettingsUI);
        BindingContext = _viewModel;
    }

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
        // This only reads the current status and never shows a permission prompt.
        var status = await Permissions.CheckStatusAsync<Permissions.Camera>();

        // Any other status leaves the user on this page.
        if (status == PermissionStatus.Granted)
        {
            _viewModel!.NavigateToDalvanorCommand.Execute(null);
        }
    }
}
