/*
 * Pairs a display label with its separate accessibility text.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model;

public class FrequentlyChosen
{
    public string Label { get; set; }
    public string LabelAccessibility { get; set; }
}
