namespace Galrivan.ObbeZo.App.Forms.Pages;

using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Shared;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PaymentReceiptPage : BaseContentPage
{
}
