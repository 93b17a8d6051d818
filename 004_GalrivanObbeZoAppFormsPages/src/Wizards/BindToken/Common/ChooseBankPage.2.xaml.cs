using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Common;

public partial class ChooseBankPage : ModalPage, IRequirePaymentCardRefresh
{
}
