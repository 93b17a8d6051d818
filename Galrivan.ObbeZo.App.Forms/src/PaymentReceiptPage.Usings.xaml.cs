using DesignSystem.Forms.Resources.Assets;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Content.Theme.Static;
using Galrivan.ObbeZo.App.Content.Theme.Static.Light;
using Galrivan.ObbeZo.App.Forms.Attributes;
using Galrivan.ObbeZo.App.Forms.Controls;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Pages.Controls;
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.Navigation;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

namespace Galrivan.ObbeZo.App.Forms.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PaymentReceiptPage : BaseContentPage
{
    
}
