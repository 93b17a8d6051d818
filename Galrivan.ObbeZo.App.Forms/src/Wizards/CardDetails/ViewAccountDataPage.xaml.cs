/*
 * Builds a modal page that shows a card's account data and connects each edit and delete action of
 * its view model to navigation. The constructor resolves the view model, hands it the xtat and the
 * delete-only flag, then assigns commands that check per-field change limits before opening either
 * a refusal page or the matching edit page. Photo edits also pass through a camera permission
 * check. Every modal push goes through PushPageModalAsync, so those pushes share one full-screen
 * presentation and style.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Extensions;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;
using Galrivan.ObbeZo.App.Shared.Extensions;


namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.CardDetails;

public partial class ViewAccountDataPage : BaseModalPage, IRequirePaymentCardRefresh
{
    /// <summary>
    /// Resolved once per page instance; every command closure and the binding context refer to this
    /// same object.
    /// </summary>
    readonly ViewAccountDataPageViewModel _viewModel;
    
    public ViewAccountDataPage(Guid xtat, Boolean deleteOnlyMode = false)
    {
        // Taken from the app-wide service provider rather than injected, so the registration's
        // lifetime decides whether pages share one view model.
        _viewModel                          = Startup.ServiceProvider.GetService<ViewAccountDataPageViewModel>();
        
        // The Guid is only passed through to the view model; this page does not use it otherwise.
        _viewModel.SetXtat(xtat);
        _viewModel.DeleteOnlyMode           = deleteOnlyMode;
        // Reached only from the permission page opened in EditPhotoCommand; it pushes the photo
        // page with the same success command and flag as the granted path.
        Command navigateToDalvanorCommand     = new Command(async void () =>
                                                          {
                                                              await PushPageModalAsync(new ProcessingPhotoPage(_viewModel.OnPhotoEditSuccessCommand, true));
                                                          });
        
        // When the name limit is reached, the refusal page gets the name-specific text and the
        // early return keeps the edit page from also opening.
        _viewModel.EditNameCommand               = new Command(async void () =>
                                                                  {
                                                                      if (_viewModel.IsNameChangeLimitReached)
                                                                      {
                                                                          await PushPageModalAsync(new YouCanNotChangeYourDataPage(AppResources.Wizard_CardDetails_YouCanNotChangeYourDataPage_Name));
                                                                          return;
                                                                      }

                                                                      await PushPageModalAsync(new EditAccountDataNamePage());
                                                                  });
        // Same limit-then-edit pattern as the name command, with the birth-date flag and text.
        _viewModel.EditBirthDateCommand          = new Command(async void () =>
                                                                  {
                                                                      if (_viewModel.IsBirthDateChangeLimitReached)
                                                                      {
                                                                          await PushPageModalAsync(new YouCanNotChangeYourDataPage(AppResources.Wizard_CardDetails_YouCanNotChangeYourDataPage_BirthDate));
                                                                          return;
                                                                      }
                                                                     
                                                                      await PushPageModalAsync(new EditAccountDataBirthDatePage());
                                                                  });
        _viewModel.EditPhotoCommand              = new Command(async void () =>
                                                                  {
                                                                      if (_viewModel.IsPhotoChangeLimitReached)
                                                                      {
                                                                          await PushPageModalAsync(new YouCanNotChangeYourDataPage(AppResources.Wizard_CardDetails_YouCanNotChangeYourDataPage_Photo));
                                                                          return;
                                                                      }

                                                                      // The permission check runs only after the limit
                                                                      // check passes, so a user already at the photo limit
                                                                      // is never asked for camera access.
                                                                      var permissionStatus = await CameraPermissionService.CheckAndRequestCameraPermissionAsync();

                                                                      // Only Granted leads to the photo page; any other
                                                                      // status, such as Denied or Unknown, opens the
                                                                      // permission page instead.
                                                                      if (permissionStatus == PermissionStatus.Granted)
                                                                      {
                                                                          await PushPageModalAsync(new ProcessingPhotoPage(_viewModel.OnPhotoEditSuccessCommand, true));
                                                                      }
                                                                      else
                                                                      {
                                                                          // When permission is not granted, the user gets a
                                                                          // permission page that carries
                                                                          // navigateToDalvanorCommand; that command opens the
                                                                          // photo page directly, with no second permission
                                                                          // check.
                                                                          await PushPageModalAsync(new YouHaveToGivePermissionPage(navigateToDalvanorCommand));
                                                                      }
                                                                  });
        _viewModel.CompleteDeleteCommand         = new Command(async void () =>
                                                                  {
                                                                      // Clears the navigation stack on push, so the user
                                                                      // cannot navigate back to this page after a delete.
                                                                      // This push goes through Navigation directly and not
                                                                      // through the modal helper.
                                                                      await Navigation.PushAndClearNavigationStackAsync(new AccountDataCompletedPage(AccountDataAction.Delete));
                                                                  });
        _viewModel.EditAllDataCommand            = new Command(async void () =>
                                                                  {
                                                                      // Refused if any single field is at its limit. For
                                                                      // example, if the name and birth date can still
                                                                      // change but the photo limit is reached, the
                                                                      // all-data refusal page is shown.
                                                                      if(_viewModel.IsNameChangeLimitReached || _viewModel.IsBirthDateChangeLimitReached || _viewModel.IsPhotoChangeLimitReached)
                                                                      {
                                                                          await PushPageModalAsync(new YouCanNotChangeYourDataPage(AppResources.Wizard_CardDetails_YouCanNotChangeYourDataPage_AllData));
                                                                      }
                                                                      else
                                                                      {
                                                                          await PushPageModalAsync(new CreateAccountDataPage());
                                                                      }
                                                                  });
                                                                         
        // Set before InitializeComponent so bindings declared in XAML resolve against the
        // configured view model when the page is built.
        BindingContext                      = _viewModel;

        InitializeComponent();
    }

    /// <summary>
    /// Shared by all modal pushes from this page, so each one gets the same presentation settings.
    /// </summary>
    async Task PushPageModalAsync(Page page)
    {
        // The style is looked up by its resource key on every push instead of being cached.
        var modalStyle = ResourceDictionaryHelper.GetResourceValue<Style>("ModalNavigationPage");
        // ConfigureAwait(false) affects only the continuation inside this helper, and nothing runs
        // after the push here.
        await this.PushModalAsync(page, true, false, Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.UIModalPresentationStyle.FullScreen, modalStyle).ConfigureAwait(false);
    }
}
