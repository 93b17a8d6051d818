/*
 * Builds in code the vertical layout for the sticky footer's buttons: a 12-unit-spaced stack
 * holding a ghost-style secondary button, then the primary button, then a centered label. Every
 * text, icon, command and visibility value is bound to a property of the element found under the
 * name "This", so the template follows the footer's own properties. FindReference resolves that
 * element through three name scopes in turn. FindResource resolves the label's theme colors from
 * the entries in parentValues, then from application resources, and throws if none has the key.
 */
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers
{
    public partial class StickyButtonsFooter : ContentView
    {
        private sealed partial class ch
        {
            internal object LoadDataTemplate()
            {
                // Every binding below uses this object as its explicit source, so the bindings do
                // not depend on the BindingContext of the created views.
                var footer = FindReference("This");

                var root = new VerticalStackLayout();
                // The root gets a fresh NameScope, so each instance of the template has its own
                // scope.
                NameScope.SetNameScope(root, new NameScope());
                root.SetValue(StackBase.SpacingProperty, 12d);

                var secondaryButton = new ObbeZoLoadingButton();
                // Only the secondary button sets a variant, so the primary button keeps the
                // default one. Adding the secondary first places it above the primary.
                secondaryButton.SetValue(ObbeZoLoadingButton.VariantProperty, ButtonVariant.Ghost);
                secondaryButton.SetBinding(ObbeZoLoadingButton.TextProperty, new Binding("SecondaryButtonText", source: footer));
                secondaryButton.SetBinding(ObbeZoLoadingButton.IconSourceProperty, new Binding("SecondaryButtonIconSource", source: footer));
                secondaryButton.SetBinding(ObbeZoLoadingButton.IconLocationProperty, new Binding("SecondaryButtonIconLocation", source: footer));
                secondaryButton.SetBinding(ObbeZoLoadingButton.CommandProperty, new Binding("SecondaryButtonCommand", source: footer));
                // A VerticalStackLayout gives no space to invisible children, so a hidden button
                // collapses the stack.
                secondaryButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("SecondaryButtonIsVisible", source: footer));
                root.Children.Add(secondaryButton);

                var primaryButton = new ObbeZoLoadingButton();
                primaryButton.SetBinding(ObbeZoLoadingButton.TextProperty, new Binding("PrimaryButtonText", source: footer));
                primaryButton.SetBinding(ObbeZoLoadingButton.IconSourceProperty, new Binding("PrimaryButtonIconSource", source: footer));
                primaryButton.SetBinding(ObbeZoLoadingButton.IconLocationProperty, new Binding("PrimaryButtonIconLocation", source: footer));
                primaryButton.SetBinding(ObbeZoLoadingButton.CommandProperty, new Binding("PrimaryButtonCommand", source: footer));
                primaryButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("PrimaryButtonIsVisible", source: footer));
                root.Children.Add(primaryButton);

                var label = new Label();
                // SetAppTheme takes the light-theme value first and the dark-theme value second.
                label.SetAppTheme<object>(Label.TextColorProperty, FindResource("ObbeZoGreyBlue500"), FindResource("ObbeZoGrey400"));
                label.StyleClass = new List<string>(1) { "LabelMediumFontSize" };
                label.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
                label.SetBinding(Label.TextProperty, new Binding("LabelText", source: footer));
                label.SetBinding(VisualElement.IsVisibleProperty, new Binding("LabelIsVisible", source: footer));
                root.Children.Add(label);

                return root;
            }

            private object FindReference(string name)
            {
                // The scopes are tried in the order 10, 2, 0, and the first non-null match wins.
                // If none matches, the result is null and the bindings get a null source.
                return ((INameScope)_scope10).FindByName(name)
                    ?? ((INameScope)_scope2).FindByName(name)
                    ?? ((INameScope)_scope0).FindByName(name);
            }

            private object FindResource(string key)
            {
                // Entries are checked in order and the first VisualElement whose Resources holds
                // the key wins. Entries that are not VisualElements are skipped.
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement provider
                        && provider.Resources.TryGetValue(key, out var value))
                    {
                        return value;
                    }
                }

                // Application resources are the fallback. If there is no current Application, this
                // step is skipped.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                {
                    return appValue;
                }

                // A missing key makes template creation fail here rather than leaving the label
                // without a color.
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
