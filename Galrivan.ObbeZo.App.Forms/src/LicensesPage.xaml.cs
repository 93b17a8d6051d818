/*
 * Modal page excluded from code coverage; its layout comes from XAML.
 */
using System.Diagnostics.CodeAnalysis;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;

namespace Galrivan.ObbeZo.App.Forms.Pages;

[ExcludeFromCodeCoverage]
public partial class LicensesPage : BaseModalPage
{
	public LicensesPage()
	{
		// Loads the controls declared in XAML into this page.
		InitializeComponent();
	}


}
