using CommunityToolkit.Maui.Views;

using SkiaSharp.Extended.UI.Controls;

using Galrivan.ObbeZo.App.Forms.Extensions;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

namespace Galrivan.ObbeZo.App.Forms.Pages.Settings;

public partial class NotificationSettingsPage : BaseContentPage
{
}
