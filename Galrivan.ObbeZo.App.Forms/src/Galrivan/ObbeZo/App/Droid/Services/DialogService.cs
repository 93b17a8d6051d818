/*
 * Shows alerts on the current main page and marshals each call to the main thread so background
 * callers can use them. Both methods assume Application.Current and its MainPage are set.
 */
using Microsoft.Maui.ApplicationModel;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Droid.Services
{
    public class DialogService: IDialog
    {
        public async Task ShowConfirmDialogAsync(string title, string message, string okText)
        {
           await MainThread.InvokeOnMainThreadAsync(async () => { 
               await Application.Current!.MainPage!.DisplayAlert(title, message, okText).ConfigureAwait(true);
           }).ConfigureAwait(true);
        }

        /// <summary>
        /// The result is true when the user taps okText and false for cancelText.
        /// </summary>
        public async Task<bool> ShowDialogAsync(string title, string message, string okText,string cancelText)
        {
          return await MainThread.InvokeOnMainThreadAsync(() =>
           {
               return Application.Current!.MainPage!.DisplayAlert(title, message, okText, cancelText);
           }).ConfigureAwait(true);
        }
    }
}
