/*
 * Builds in code the view for one group of debt trips. It shows a padded header label bound to the
 * group's Name, then a stack whose items come from the group object itself through a bindable
 * layout. A template selector taken from application resources picks each item's template.
 */
namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Debt
{
	public partial class BlockedPaymentActionPage : global::Galrivan.ObbeZo.App.Forms.Pages.BasePages.BaseModalPage
	{
		private sealed partial class DebtTripGroupTemplate
		{
			internal object LoadDataTemplate()
			{
				var root = new global::Microsoft.Maui.Controls.StackLayout();

				var header = new global::Microsoft.Maui.Controls.StackLayout();
				header.Padding = new global::Microsoft.Maui.Thickness(0.0, 16.0, 0.0, 8.0);

				var nameLabel = new global::Microsoft.Maui.Controls.Label();
				nameLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("Name"));
				nameLabel.StyleClass = new global::System.Collections.Generic.List<string>()
				{
					"LabelSmallFontSize",
				};
				// Light theme uses ObbeZoBlue700 and dark uses ObbeZoWhite; either is null if the
				// key is absent.
				nameLabel.SetAppTheme<object>(
					global::Microsoft.Maui.Controls.Label.TextColorProperty,
					FindResource("ObbeZoBlue700"),
					FindResource("ObbeZoWhite"));
				header.Children.Add(nameLabel);
				root.Children.Add(header);

				var trips = new global::Microsoft.Maui.Controls.StackLayout();
				global::Microsoft.Maui.Controls.BindableLayout.SetItemTemplateSelector(
					trips,
					FindResource("TripItemDataTemplateSelector") as global::Microsoft.Maui.Controls.DataTemplateSelector);
				// The "." path makes the binding context, the group itself, the items source, so
				// its elements become the trip rows.
				trips.SetBinding(global::Microsoft.Maui.Controls.BindableLayout.ItemsSourceProperty, new global::Microsoft.Maui.Controls.Binding("."));
				trips.Padding = new global::Microsoft.Maui.Thickness(0.0);
				trips.Spacing = 8.0;
				root.Children.Add(trips);

				return root;
			}

			private static object FindResource(string key)
			{
				var resources = global::Microsoft.Maui.Controls.Application.Current?.Resources;
				// Yields null rather than throwing when there is no current application or the key
				// is missing.
				return resources != null && resources.TryGetValue(key, out var value) ? value : null;
			}
		}
	}
}
