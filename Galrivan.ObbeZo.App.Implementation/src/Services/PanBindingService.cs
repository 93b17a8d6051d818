/*
 * Starts linking a PAN through the security gateway in a browser. It records the ConnectPan
 * bind-token flow, asks the gateway for a URL, then opens that URL in the browser. Failures are
 * reported to crash tracking and signalled to the caller through a callback instead of being
 * thrown.
 */
using Microsoft.AppCenter.Crashes;
using Galrivan.ObbeZo.App.Implementation.Business;

namespace Galrivan.ObbeZo.App.Implementation.Services
{
    public class PanBindingService : IPanBindingService
    {
        private readonly ISecurityGateway _securityGateway;
        private readonly IBrowserActionService _browserActionService;
        private readonly IBindTokenContextService _bindTokenContextService;

        public PanBindingService(
            ISecurityGateway securityGateway,
            IBrowserActionService browserActionService,
            IBindTokenContextService bindTokenContextService)
        {
            _securityGateway = securityGateway;
            _browserActionService = browserActionService;
            _bindTokenContextService = bindTokenContextService;
        }

        public async Task StartPanBindingAsync(Action setErrorMessage)
        {
            try
            {
                // The flow is stored before the URL is requested, so it is already set by the time
                // the browser action starts.
                await _bindTokenContextService.SetBindTokenFlow(BindTokenFlow.ConnectPan);
                Uri securityGatewayUri = await _securityGateway.GenerateSecurityGatewayUrlForPanBindingAsync();
                await _browserActionService.StartActionInBrowser(securityGatewayUri);
            }
            catch (Exception ex)
            {
                // Any exception from the three steps ends here and is not rethrown; the caller
                // only learns of it through setErrorMessage.
                Crashes.TrackError(ex);
                setErrorMessage();
            }
        }
    }
}
