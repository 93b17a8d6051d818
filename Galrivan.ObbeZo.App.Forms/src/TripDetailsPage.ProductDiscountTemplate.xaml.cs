/*
 * Supplies a data template whose views each show the bound item as a product discount, under one
 * localized title.
 */
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.ProductDiscounts;

namespace Galrivan.ObbeZo.App.Forms.Pages
{
    public partial class TripDetailsPage : BaseContentPage
    {
        private static DataTemplate CreateProductDiscountTemplate()
        {
            return new DataTemplate(() =>
            {
                var productDiscountView = new ProductDiscountView();
                // The path "." binds the item itself, not one of its properties, as the view's
                // discount.
                productDiscountView.SetBinding(ProductDiscountView.ProductDiscountProperty, new Binding("."));
                // The title is set once as a fixed value rather than bound, so it does not change
                // with the item.
                productDiscountView.SetValue(ProductDiscountView.TitleProperty, AppResources.ProductDiscountView_Product);
                return productDiscountView;
            });
        }
    }
}
