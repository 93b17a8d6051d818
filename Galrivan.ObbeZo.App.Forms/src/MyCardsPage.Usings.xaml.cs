namespace Galrivan.ObbeZo.App.Forms.Pages
{
    using System.Diagnostics.CodeAnalysis;
    using Galrivan.Environment.App.Client;
    using Galrivan.Environment.App.Implementation.ViewModels.ContentPages;
    using Galrivan.Environment.App.Implementation.ViewModels.Wrapper;
    using Galrivan.Environment.App.Forms.Pages.ContentPages;
    using Galrivan.ObbeZo.App.Implementation.Model;
    using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
    using Galrivan.Environment.DataTypes;
    using Galrivan.ObbeZo.App.Forms.Popups;

    [ExcludeFromCodeCoverage]
    public partial class MyCardsPage : TabContentPage
    {
    }
}
