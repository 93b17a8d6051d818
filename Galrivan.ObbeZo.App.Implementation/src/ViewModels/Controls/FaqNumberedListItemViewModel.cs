/*
 * Read-only line of a numbered FAQ list whose number is formatted through the NumberedList
 * resource in the current UI culture each time ItemNumber is read, while its text is returned
 * unchanged.
 */
using System.Globalization;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

public class FaqNumberedListItemViewModel : BaseViewModel
{
    private readonly int _itemNumber;
    private readonly string _text;

    public string ItemNumber => string.Format(
        CultureInfo.CurrentUICulture,
        AppResources.NumberedList,
        _itemNumber
    );

    public string Text => _text;

    public FaqNumberedListItemViewModel(int itemNumber, string text)
    {
        _itemNumber = itemNumber;
        _text = text;
    }
}
