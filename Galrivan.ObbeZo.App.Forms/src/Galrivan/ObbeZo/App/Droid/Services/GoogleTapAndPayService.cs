/*
 * Pushes an opaque payment card to Google Wallet through the Tap and Pay API and turns the
 * activity result into an awaitable bool. AddOpcToGoogleWalletAsync stores a static
 * TaskCompletionSource and starts the push. The hosting activity must forward its OnActivityResult
 * to the static method here, which completes that source, so only one request is tracked at a
 * time.
 */
using Android.App;
using Android.Content;
using Android.Gms.Common.Apis;
using Com.Google.Android.Gms.Tapandpay;
using Com.Google.Android.Gms.Tapandpay.Issuer;
using Microsoft.Maui.ApplicationModel;
using System.Text;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Droid.Services;

public class GoogleTapAndPayService : IGoogleTapAndPayService
{
    private const int PackageNotVerifiedErrorCode = 15009;
    private const int ActivityResultRequestCode = 999;

    private static TaskCompletionSource<bool>? _addOpcToGooglePayTaskCompletionSource;

    public async Task<bool> AddOpcToGoogleWalletAsync(string opc)
    {
        // A pending earlier request is cancelled before it is replaced, so its caller gets a
        // TaskCanceledException instead of waiting forever.
        if (_addOpcToGooglePayTaskCompletionSource?.Task.Status == TaskStatus.WaitingForActivation ||
            _addOpcToGooglePayTaskCompletionSource?.Task.Status == TaskStatus.Running)
        {
            _addOpcToGooglePayTaskCompletionSource.SetCanceled();
        }

        _addOpcToGooglePayTaskCompletionSource = new TaskCompletionSource<bool>();

        ITapAndPayClient tapAndPayClient = TapAndPay.GetClient(Platform.CurrentActivity);

        PushTokenizeRequest request = new PushTokenizeRequest.Builder()
                .SetOpaquePaymentCard(Encoding.UTF8.GetBytes(opc))
                .SetNetwork(6)
                .SetIsTransit(true)
                .SetTokenServiceProvider(3)
                .SetDisplayName(AppResources.DigitalOvPass)
                .Build();

        // Returns at once; the outcome arrives later through OnActivityResult with request code
        // 999.
        tapAndPayClient.PushTokenize(Platform.CurrentActivity, request, ActivityResultRequestCode);

        return await _addOpcToGooglePayTaskCompletionSource.Task.ConfigureAwait(false);
    }

    /// <summary>
    /// Assumes AddOpcToGoogleWalletAsync has already created the source, and ignores results for
    /// other request codes. Each source can be completed only once, so a second matching result for
    /// the same request would throw.
    /// </summary>
    public static void OnActivityResult(int requestCode, Result resultCode, Intent data)
    {
        // Check the request code matches the token code sent.
        if (requestCode != ActivityResultRequestCode)
        {
            return;
        }

        // The code is compared as an int because Play error codes such as 15009 are not members of
        // the Result enum.
        int resultCodeAsInt = (int)resultCode;

        switch (resultCodeAsInt)
        {
            case PackageNotVerifiedErrorCode:
                _addOpcToGooglePayTaskCompletionSource!.SetException(new Exception("Result code received from the Google Pay app is 15009. This means 'Calling package not verified'. The TapAndPay API cannot be called by the current application. If you get this error, make sure you are calling the API using a package name and fingerprint that we have added to the allowlist of the Google Pay app."));
                break;

            // Result.Ok is -1 and means the card was added.
            case (int)Result.Ok:
                _addOpcToGooglePayTaskCompletionSource!.SetResult(true);
                break;

            // Cancellation makes the awaiting call throw TaskCanceledException, not return false.
            // Result.Canceled is 0, the same value as CommonStatusCodes.Success.
            case (int)Result.Canceled:
            case CommonStatusCodes.Canceled:
                _addOpcToGooglePayTaskCompletionSource!.SetCanceled();
                break;

            // Any other code faults the awaiting call with an ArgumentOutOfRangeException that
            // carries the numeric code and its status-code name.
            default:
                _addOpcToGooglePayTaskCompletionSource!.SetException(new ArgumentOutOfRangeException($"Result code received from the Google Pay app is {resultCodeAsInt} ({CommonStatusCodes.GetStatusCodeString(resultCodeAsInt)})."));
                break;
        }
    }
}
