/*
 * Builds the item template for age discounts on the trip details page: each item becomes a
 * title-labelled discount view wrapped in a border whose style is looked up by key, first in the
 * page's resources, then in the application's.
 */
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Controls;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.AgeDiscounts;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.ProductDiscounts;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Skeleton;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class TripDetailsPage : BaseContentPage
{
    private DataTemplate CreateAgeDiscountTemplate()
    {
        // The factory runs once per created item, so each item gets its own view and border.
        return new DataTemplate(() =>
        {
            var ageDiscountView = new AgeDiscountView();
            // Binding "." passes the item itself in as the tariff profile.
            ageDiscountView.SetBinding(AgeDiscountView.TariffProfileProperty, new Binding("."));
            ageDiscountView.SetValue(AgeDiscountView.TitleProperty, AppResources.AgeDiscount_Title);

            var border = new Border
            {
                Style = this.FindStyle("BorderShadowOnly")
            };
            border.SetValue(Border.ContentProperty, ageDiscountView);
            return border;
        });
    }

    private Style? FindStyle(string key)
    {
        if (this.Resources.TryGetValue(key, out var pageValue))
        {
            // A page entry with this key wins even if it is not a Style, which yields null without
            // checking application resources.
            return pageValue as Style;
        }

        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
        {
            return appValue as Style;
        }

        return null;
    }
}
