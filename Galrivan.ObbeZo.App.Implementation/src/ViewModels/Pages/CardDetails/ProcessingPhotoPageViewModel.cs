/*
 * Starts a photo capture through the injected capture service and turns its outcome into
 * navigation. Each result, error or cancel handler unsubscribes all three handlers and clears
 * HasLaunched. It then stores the photo where one is given and fires the matching command.
 * HasLaunched keeps repeated initialization from subscribing or launching twice while a capture is
 * open.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.Services.DalvaNor;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails
{
    public class ProcessingPhotoPageViewModel : BasePageViewModel
    {
        private readonly IIProovService _dalvaNorService;
        private readonly PersonalAccountDataUserInput _personalAccountDataUserInput;

        public Command ShowFailedPageCommand { get; set; }

        public Command CancelledCommand { get; set; }

        public Command ShowSuccessPageCommand { get; set; }

        public bool HasLaunched { get; set; }

        public ProcessingPhotoPageViewModel(IAnalyticsService analyticsService, IIProovService dalvaNorService, PersonalAccountDataUserInput personalAccountDataUserInput)
            : base(analyticsService)
        {
            _dalvaNorService = dalvaNorService;
            _personalAccountDataUserInput = personalAccountDataUserInput;
        }

        public override async Task InitializeAsync(CancellationToken token)
        {
            if (HasLaunched)
            {
                return;
            }

            // Handlers are attached before Launch so that an event raised during launch is not
            // missed.
            _dalvaNorService.OnResult += DalvanorService_OnResult;
            _dalvaNorService.OnError += DalvanorService_OnError;
            _dalvaNorService.OnCancel += DalvanorService_OnCancel;
            // Set before launching, so a handler that runs during launch clears it again.
            HasLaunched = true;
            await LaunchCapture();
        }

        private async Task LaunchCapture()
        {
            try
            {
                await _dalvaNorService.Launch();
            }
            catch (Exception exception)
            {
                // A failure to launch is reported to App Center and then treated like a capture
                // error, so cleanup and the failed page follow the same path.
                Crashes.TrackError(exception);
                DalvanorService_OnError(null, DalvaNorResultEventArgs.Empty);
            }
        }

        private void DalvanorService_OnCancel(object sender, EventArgs e)
        {
            ResetCameraHasLaunched();
            CancelledCommand?.Execute(null);
        }

        private void DalvanorService_OnError(object sender, DalvaNorResultEventArgs e)
        {
            ResetCameraHasLaunched();
            // The photo and hash from a failed capture are still stored, and
            // PhotoFailedPageViewModel reads that photo for display.
            _personalAccountDataUserInput.SetPhoto(e.Photo, e.PhotoHash);
            ShowFailedPageCommand?.Execute(null);
        }

        private void DalvanorService_OnResult(object sender, DalvaNorResultEventArgs e)
        {
            ResetCameraHasLaunched();
            // Stored before the success command runs, since PhotoPreviewPageViewModel copies the
            // photo from the input object when it is built.
            _personalAccountDataUserInput.SetPhoto(e.Photo, e.PhotoHash);
            ShowSuccessPageCommand?.Execute(null);
        }

        private void ResetCameraHasLaunched()
        {
            // Detaching all three here lets the next InitializeAsync subscribe afresh without
            // duplicate handlers.
            _dalvaNorService.OnResult -= DalvanorService_OnResult;
            _dalvaNorService.OnError -= DalvanorService_OnError;
            _dalvaNorService.OnCancel -= DalvanorService_OnCancel;
            HasLaunched = false;
        }
    }
}
