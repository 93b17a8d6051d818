using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class TripDetailsPage : BaseContentPage
{

}
