/*
 * Subclasses CustomDatePicker without adding members; the empty constructor leaves all setup to
 * the base constructor.
 */
using CommunityToolkit.Maui.Core.Views;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Content;
using Microsoft.Maui.Platform;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

public class MonthYearPicker : CustomDatePicker
{
    public MonthYearPicker()
    {
    }
}
