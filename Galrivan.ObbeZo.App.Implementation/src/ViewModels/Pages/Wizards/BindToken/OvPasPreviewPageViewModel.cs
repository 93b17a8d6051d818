/*
 * Plain data holder for the OvPas preview: two name lines and a back command, all set from
 * outside.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken
{
    [ExcludeFromCodeCoverage]
    public class OvPasPreviewPageViewModel
    {
        public ICommand ActionBack { get; set; }
        public string NameLine1 { get; set; }
        public string NameLine2 { get; set; }
    }
}
