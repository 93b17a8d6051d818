/*
 * Page that gets its view model from the app's service provider, binds to it, and turns test mode
 * on or off when tapped.
 */
using Galrivan.ObbeZo.App.Implementation.ViewModels;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class TestPage : ContentPage
{
  private readonly TestPageViewModel _viewModel;

  public TestPage()
  {
    InitializeComponent();

    _viewModel = Startup.ServiceProvider.GetService<TestPageViewModel>();
    BindingContext = _viewModel;
  }

  private void SwitchNotifications_Tapped(object sender, TappedEventArgs e)
  {
    // Each tap inverts the flag, so a second tap restores the earlier mode.
    _viewModel.TestModeEnabled = !_viewModel.TestModeEnabled;
  }
}
