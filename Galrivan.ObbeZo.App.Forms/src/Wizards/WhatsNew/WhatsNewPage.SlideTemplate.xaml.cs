/*
 * Builds in code the visual tree for one slide of the What's New pages. A full-size illustration
 * is layered under a chat bubble pinned to the bottom-left corner, over a background colour. The
 * colour, image and bubble text all come from bindings resolved against whatever BindingContext
 * the returned view receives. Only the chat bubble is exposed to accessibility; the surrounding
 * containers and the image are hidden from the accessible tree.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Pages.WhatsNew;
using System.Linq;
using Galrivan.ObbeZo.App.Implementation.Model.WhatsNew;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Miscellaneous;
using Microsoft.Maui.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.WhatsNew
{
    ///<summary>
    ///Whats New Page
    ///</summary>
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class WhatsNewPage : BaseContentPage
    {
        /// <summary>
        /// Returns a fresh, unshared view tree on each call, so each slide gets its own instances.
        /// </summary>
        private object LoadDataTemplate()
        {
            var contentView = new global::Microsoft.Maui.Controls.ContentView();
            contentView.SetValue(global::Microsoft.Maui.Controls.AutomationProperties.IsInAccessibleTreeProperty, false);
            var flexLayout = new global::Microsoft.Maui.Controls.FlexLayout();
            flexLayout.SetValue(global::Microsoft.Maui.Controls.FlexLayout.DirectionProperty, global::Microsoft.Maui.Layouts.FlexDirection.Column);
            flexLayout.SetValue(global::Microsoft.Maui.Controls.FlexLayout.WrapProperty, global::Microsoft.Maui.Layouts.FlexWrap.NoWrap);
            flexLayout.SetValue(global::Microsoft.Maui.Controls.FlexLayout.JustifyContentProperty, global::Microsoft.Maui.Layouts.FlexJustify.SpaceBetween);
            // The background colour is bound through a nested path, so it stays unset until the
            // binding context has a Color object that exposes DisplayValue.
            flexLayout.SetBinding(global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, "Color.DisplayValue");
            flexLayout.SetValue(global::Microsoft.Maui.Controls.AutomationProperties.IsInAccessibleTreeProperty, false);
            var absoluteLayout = new global::Microsoft.Maui.Controls.AbsoluteLayout();
            // A shrink factor of 100 makes this layer give up space first if the column overflows.
            absoluteLayout.SetValue(global::Microsoft.Maui.Controls.FlexLayout.ShrinkProperty, 100F);
            var image = new global::Microsoft.Maui.Controls.Image();
            // With the All flag, a width and height of 1 mean the full parent size, and the
            // position of 1 then resolves to an offset of zero, so the image covers the whole
            // layer.
            image.SetValue(global::Microsoft.Maui.Controls.AbsoluteLayout.LayoutBoundsProperty, new global::Microsoft.Maui.Graphics.Rect(1D, 1D, 1D, 1D));
            image.SetValue(global::Microsoft.Maui.Controls.AbsoluteLayout.LayoutFlagsProperty, global::Microsoft.Maui.Layouts.AbsoluteLayoutFlags.All);
            image.SetValue(global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, WhatsNewConstants.WhatsNewImageHeight);
            image.SetValue(global::Microsoft.Maui.Controls.VisualElement.WidthRequestProperty, WhatsNewConstants.ScreenWidth);
            // The image source is bound TwoWay, unlike the other bindings here, so a changed
            // Source can be written back to IllustrationSource.DisplayValue.
            image.SetBinding(global::Microsoft.Maui.Controls.Image.SourceProperty, "IllustrationSource.DisplayValue", global::Microsoft.Maui.Controls.BindingMode.TwoWay);
            image.SetValue(global::Microsoft.Maui.Controls.AutomationProperties.IsInAccessibleTreeProperty, false);
            absoluteLayout.Add(image);
            var chatBubbleMessage = new global::Galrivan.ObbeZo.DesignSystem.Forms.Components.Miscellaneous.ChatBubbleMessage();
            chatBubbleMessage.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(24D, 0D, 0D, 48D));
            // Width and height of -1 mean auto-size. The proportional position (0, 1) anchors the
            // bubble bottom-left, and the margin insets it 24 from the left and 48 from the
            // bottom.
            chatBubbleMessage.SetValue(global::Microsoft.Maui.Controls.AbsoluteLayout.LayoutBoundsProperty, new global::Microsoft.Maui.Graphics.Rect(0D, 1D, -1D, -1D));
            chatBubbleMessage.SetValue(global::Microsoft.Maui.Controls.AbsoluteLayout.LayoutFlagsProperty, global::Microsoft.Maui.Layouts.AbsoluteLayoutFlags.PositionProportional);
            chatBubbleMessage.SetBinding(global::Galrivan.ObbeZo.DesignSystem.Forms.Components.Miscellaneous.ChatBubbleMessage.TextProperty, "Content.ChatBubbleText");
            chatBubbleMessage.SetValue(global::Microsoft.Maui.Controls.AutomationProperties.IsInAccessibleTreeProperty, true);
            // Binding the description to the same text as the bubble makes screen readers announce
            // what is displayed.
            chatBubbleMessage.SetBinding(global::Microsoft.Maui.Controls.SemanticProperties.DescriptionProperty, "Content.ChatBubbleText");
            absoluteLayout.Add(chatBubbleMessage);
            flexLayout.Add(absoluteLayout);
            // The content is assigned only after the subtree is fully assembled.
            contentView.SetValue(global::Microsoft.Maui.Controls.ContentView.ContentProperty, flexLayout);
            return contentView;
        }
    }
}
