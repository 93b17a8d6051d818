/*
 * Builds, in code, the view tree for a footer template: a centered horizontal row holding an intro
 * label and an underlined, link-style sign-in button. The button's command binds to SignInCommand
 * on whatever element is named "This". FindResource resolves style and colour keys by walking
 * parentValues and then the application resources. FindByName searches the template's own name
 * scope and then three outer scopes. Either lookup throws XamlParseException when nothing matches.
 */
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;

public partial class StickyButtonsFooter : global::Microsoft.Maui.Controls.ContentView
{
    private sealed partial class cn
    {
        internal object LoadDataTemplate()
        {
            var stickyFooterLabel = new Label();
            var signInButton = new ObbeZoButton();
            var rootElement = new HorizontalStackLayout();

            // Each template instance gets a fresh name scope on its root, so "SignInButton"
            // resolves per instance, and FindByName searches this scope first.
            var namescope = new NameScope();
            NameScope.SetNameScope(rootElement, namescope);
            ((INameScope)namescope).RegisterName("SignInButton", signInButton);
            // A StyleId that is already set is kept; otherwise the registered name is used.
            if (signInButton.StyleId == null)
            {
                signInButton.StyleId = "SignInButton";
            }

            rootElement.HorizontalOptions = LayoutOptions.Center;

            stickyFooterLabel.Text = AppResources.IdentityPage_SignInIntro;
            stickyFooterLabel.SetAppTheme(Label.TextColorProperty, FindResource("ObbeZoBlue700"), FindResource("ObbeZoWhite"));
            stickyFooterLabel.StyleClass = new List<string> { "LabelMediumFontSize" };
            stickyFooterLabel.VerticalOptions = LayoutOptions.Center;
            stickyFooterLabel.Margin = new Thickness(0);
            // Screen readers skip the label because the button's semantic description already
            // carries the intro together with the action.
            AutomationProperties.SetIsInAccessibleTree(stickyFooterLabel, false);
            rootElement.Children.Add(stickyFooterLabel);

            signInButton.Text = AppResources.IdentityPage_SignInAction;
            // The binding source is the element named "This", so the command comes from that
            // element rather than from the BindingContext.
            signInButton.SetBinding(Button.CommandProperty, new Binding("SignInCommand", source: FindByName("This", namescope)));
            signInButton.SetValue(ObbeZoButton.UnderlineProperty, true);
            signInButton.Style = (Style)FindResource("ObbeZoLinkButton");
            signInButton.StyleClass = new List<string> { "LinkButtonMedium" };
            AutomationProperties.SetIsInAccessibleTree(signInButton, true);
            SemanticProperties.SetDescription(signInButton, AppResources.IdentityPage_SignInIntroWithAction);
            rootElement.Children.Add(signInButton);

            return rootElement;
        }

        private object FindResource(string key)
        {
            // Parents are checked in parentValues order, so the first one defining the key wins
            // over later parents and over application resources.
            foreach (var parent in parentValues)
            {
                if (parent is VisualElement provider
                    && provider.Resources.TryGetValue(key, out var value))
                {
                    return value;
                }
            }

            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
            {
                return appValue;
            }

            throw new XamlParseException($"StaticResource not found for key {key}");
        }

        private object FindByName(string name, INameScope ownScope)
        {
            // Null scopes are skipped through ?., and the template's own scope comes first, so a
            // local name shadows the same name in outer scopes.
            foreach (INameScope scope in new INameScope[] { ownScope, _scope22, _scope2, _scope0 })
            {
                var element = scope?.FindByName(name);
                if (element != null)
                {
                    return element;
                }
            }

            throw new XamlParseException($"Can not find the object referenced by `{name}`");
        }
    }
}
