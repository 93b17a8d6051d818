using Microsoft.Maui.Controls;
using System.Diagnostics.CodeAnalysis;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers.ButtonsFooter;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;

/// <summary>
/// <strong>This is a DS Footer, not a Control.</strong>
/// <br/>
/// Use this to consistently display a button-based footer, with optional message and secondary actions, anywhere in your app's UI.
/// <br/>
/// Supports multiple layouts according to the defined UX REF, as well as custom buttons and layout.
/// </summary>
[ExcludeFromCodeCoverage]
public partial class StickyButtonsFooter : ContentView
{
	/// <summary>
	/// Initializes a new instance of the <see cref="StickyButtonsFooter"/> class.
	/// </summary>
	public StickyButtonsFooter()
	{
		// Builds the XAML tree, including the layout selectors in the resources; the three areas
		// pick their templates through bindings on this view, so properties set later re-select
		// templates.
		InitializeComponent();
	}
}
