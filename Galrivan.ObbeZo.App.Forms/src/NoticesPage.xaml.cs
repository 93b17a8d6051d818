using System.Windows.Input;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model.UserAppConfig;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Notices;

namespace Galrivan.ObbeZo.App.Forms.Pages;

/// <summary>
/// A changed document (terms or privacy) with its highlights; closeCommand runs once the user has seen it.
/// </summary>
public partial class NoticesPage : BaseContentPage
{
    public NoticesPage(NoticeWithHighlights notice, DocumentUpdateType type, ICommand closeCommand)
    {
        InitializeComponent();
        var viewModel = Startup.ServiceProvider.GetRequiredService<NoticesPageViewModel>();
        viewModel.Initialize(notice, type);
        viewModel.CloseCommand = closeCommand;
        BindingContext = viewModel;
    }

    protected override bool OnBackButtonPressed() => true;
}
