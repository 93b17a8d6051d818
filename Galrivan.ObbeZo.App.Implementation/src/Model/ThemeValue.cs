/*
 * Holds one value per theme. DisplayValue reads the current application's requested theme on every
 * access and returns Dark only for the Dark theme, and Light for any other, including unspecified.
 */
using System.Diagnostics.CodeAnalysis;
using Galrivan.ObbeZo.App.Implementation.Extensions;

namespace Galrivan.ObbeZo.App.Implementation.Model;

public class ThemeValue<T>
{
    public ThemeValue(T lightTheme, T darkTheme)
    {
        Light = lightTheme;
        Dark = darkTheme;
    }

    public T Light { get; set; }
    public T Dark { get; set; }

    [ExcludeFromCodeCoverage]
    public T DisplayValue => Microsoft.Maui.Controls.Application.Current!.RequestedTheme != Microsoft.Maui.ApplicationModel.AppTheme.Dark ? Light : Dark;
}
