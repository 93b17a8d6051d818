/*
 * Ways to react to new notices; DoNothing comes first, so it is the default value.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model.Notices;

public enum HandleNewNotices
{
    DoNothing,
    OnAppStartup,
    RefreshAndDisplay,
    ShowSheet
}
