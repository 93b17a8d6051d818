using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.WhatsNew;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.WhatsNew;

/// <summary>This page displays the whats new page from the viewmodels current whats new feature view model.</summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
[ExcludeFromCodeCoverage]
public partial class WhatsNewPage : BaseContentPage
{
    /// <summary>Initializes a new instance of the <see cref="WhatsNewPage"/> class.</summary>
    /// <param name="viewModel">Injected viewmodel.</param>
    public WhatsNewPage(WhatsNewPageViewModel viewModel)
        : base(viewModel)
    {
        // Builds the controls declared in the compiled XAML. The base constructor has already
        // received the view model by the time this runs.
        this.InitializeComponent();
    }
}
