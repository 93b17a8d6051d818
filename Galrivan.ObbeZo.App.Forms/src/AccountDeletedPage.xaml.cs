/*
 * Sends the user on to IdentityPage, either from the next button or from the back button, and then
 * drops this page from the navigation stack. The click handler is attached on appearing and
 * detached on disappearing.
 */
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class AccountDeletedPage : BaseContentPage {
  public AccountDeletedPage() {
    this.InitializeComponent();
  }

  protected override void OnAppearing() {
    base.OnAppearing();
    this.NextButton.Clicked += Next;
  }

  protected override void OnDisappearing() {
    base.OnDisappearing();
    this.NextButton.Clicked -= Next;
  }

  private async void Next(object? sender, EventArgs e) {
    await this.Next().ConfigureAwait(false);
  }

  private async Task Next() {
    await MainThread.InvokeOnMainThreadAsync(async () => {
      await this.Navigation.PushAsync(new IdentityPage())
        .ConfigureAwait(false);

      // Removal is queued back onto the main thread because ConfigureAwait(false) may resume the
      // push elsewhere.
      MainThread.BeginInvokeOnMainThread(() =>
        Navigation.RemovePage(this));
    }).ConfigureAwait(false);
  }

  protected override bool OnBackButtonPressed() {
    this.Next();

    // Returning true cancels the default back navigation.
    return true;
  }
}
