using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels;

namespace Galrivan.ObbeZo.App.Forms.Pages;

/// <summary>
/// Shown instead of every other page while the installed version is no longer supported.
/// </summary>
public partial class UpdateRequiredPage : BaseContentPage
{
    public UpdateRequiredPage()
    {
        InitializeComponent();
        BindingContext = Startup.ServiceProvider.GetRequiredService<UpdateRequiredPageViewModel>();
    }

    protected override bool OnBackButtonPressed() => true;
}
