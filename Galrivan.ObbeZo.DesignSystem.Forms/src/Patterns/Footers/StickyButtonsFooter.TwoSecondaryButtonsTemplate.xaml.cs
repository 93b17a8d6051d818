/*
 * Builds the footer's layout for two secondary buttons: a vertical stack holding two loading
 * buttons styled as secondary, each with its text, icon source, icon location and command bound by
 * property name to the element registered as "This". That source element is looked up by name
 * across three held name scopes before any binding is created, so every binding shares one source.
 * If no scope knows "This", building the template fails with a parse exception.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;

public partial class StickyButtonsFooter : global::Microsoft.Maui.Controls.ContentView
{
	private sealed partial class ci
	{
		/// <summary>
		/// Returns the stack as the template's root; each call creates new buttons and a new name
		/// scope, so instances never share controls.
		/// </summary>
		internal object LoadDataTemplate()
		{
			global::Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton.ObbeZoLoadingButton obbeZoLoadingButton = new global::Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton.ObbeZoLoadingButton();
			global::Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton.ObbeZoLoadingButton obbeZoLoadingButton_1 = new global::Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton.ObbeZoLoadingButton();
			global::Microsoft.Maui.Controls.VerticalStackLayout verticalStackLayout = new global::Microsoft.Maui.Controls.VerticalStackLayout();
			// The stack gets its own name scope, so names registered inside one instance of the
			// template stay local to it.
			global::Microsoft.Maui.Controls.Internals.NameScope __nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
			global::Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(verticalStackLayout, __nameScope);
			// Spacing of 12 sits between the two buttons only, not around them.
			verticalStackLayout.SetValue(global::Microsoft.Maui.Controls.StackBase.SpacingProperty, 12d);

			// Resolved once before any button is configured; if this throws, no partial layout is
			// returned.
			object source = FindThis();

			// The first button uses the plain Secondary-prefixed properties of the source.
			obbeZoLoadingButton.SetValue(global::Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton.ObbeZoLoadingButton.VariantProperty, global::Galrivan.ObbeZo.App.Implementation.Model.ButtonVariant.Secondary);
			obbeZoLoadingButton.SetBinding(global::Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton.ObbeZoLoadingButton.TextProperty, new global::Microsoft.Maui.Controls.Binding("SecondaryButtonText", source: source));
			obbeZoLoadingButton.SetBinding(global::Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton.ObbeZoLoadingButton.IconSourceProperty, new global::Microsoft.Maui.Controls.Binding("SecondaryButtonIconSource", source: source));
			obbeZoLoadingButton.SetBinding(global::Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton.ObbeZoLoadingButton.IconLocationProperty, new global::Microsoft.Maui.Controls.Binding("SecondaryButtonIconLocation", source: source));
			obbeZoLoadingButton.SetBinding(global::Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton.ObbeZoLoadingButton.CommandProperty, new global::Microsoft.Maui.Controls.Binding("SecondaryButtonCommand", source: source));
			verticalStackLayout.Children.Add(obbeZoLoadingButton);

			// The second button uses the same variant but binds to the SecondSecondary-prefixed
			// properties. Adding it after the first places it below.
			obbeZoLoadingButton_1.SetValue(global::Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton.ObbeZoLoadingButton.VariantProperty, global::Galrivan.ObbeZo.App.Implementation.Model.ButtonVariant.Secondary);
			obbeZoLoadingButton_1.SetBinding(global::Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton.ObbeZoLoadingButton.TextProperty, new global::Microsoft.Maui.Controls.Binding("SecondSecondaryButtonText", source: source));
			obbeZoLoadingButton_1.SetBinding(global::Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton.ObbeZoLoadingButton.IconSourceProperty, new global::Microsoft.Maui.Controls.Binding("SecondSecondaryButtonIconSource", source: source));
			obbeZoLoadingButton_1.SetBinding(global::Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton.ObbeZoLoadingButton.IconLocationProperty, new global::Microsoft.Maui.Controls.Binding("SecondSecondaryButtonIconLocation", source: source));
			obbeZoLoadingButton_1.SetBinding(global::Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton.ObbeZoLoadingButton.CommandProperty, new global::Microsoft.Maui.Controls.Binding("SecondSecondaryButtonCommand", source: source));
			verticalStackLayout.Children.Add(obbeZoLoadingButton_1);
			return verticalStackLayout;
		}

		/// <summary>
		/// Scopes are checked in the listed order and the first non-null match wins.
		/// </summary>
		private object FindThis()
		{
			global::Microsoft.Maui.Controls.Internals.INameScope[] scopes = new global::Microsoft.Maui.Controls.Internals.INameScope[]
			{
				_scope12,
				_scope2,
				_scope0
			};
			foreach (global::Microsoft.Maui.Controls.Internals.INameScope scope in scopes)
			{
				// A scope that is null is skipped rather than dereferenced.
				object value = scope?.FindByName("This");
				if (value != null)
				{
					return value;
				}
			}
			// Reached only when every scope is null or none of them has an element named "This".
			throw new global::Microsoft.Maui.Controls.Xaml.XamlParseException("Can not find the object referenced by `This`");
		}
	}
}
