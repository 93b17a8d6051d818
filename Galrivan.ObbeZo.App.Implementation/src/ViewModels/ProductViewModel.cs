/*
 * Plain holder for a product name, with no behaviour or validation.
 */
namespace Galrivan.ObbeZo.App.Implementation.ViewModels;

public class ProductViewModel
{
    public string Name { get; set; }
}
