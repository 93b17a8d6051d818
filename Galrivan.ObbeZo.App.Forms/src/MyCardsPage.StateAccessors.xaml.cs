/*
 * Static helpers expose a MyCardsPageViewModel as an object source and read or write its
 * CurrentState layout state, guarding against a null view model.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using PureWeen.Maui.FixesAndWorkarounds;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Shared;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class MyCardsPage : TabContentPage
{
    private static object GetCardsSource(MyCardsPageViewModel b) => b;
    /// <summary>
    /// A null view model yields the default tuple, with Ok false, so callers can tell a missing
    /// model from a real state.
    /// </summary>
    private static (LayoutState State, bool Ok) GetCardsState(MyCardsPageViewModel b) => b is not null ? (b.CurrentState, true) : default;
    /// <summary>
    /// Silently ignores a null view model.
    /// </summary>
    private static void SetCardsState(MyCardsPageViewModel b, LayoutState s) { if (b is not null) b.CurrentState = s; }

    private static object GetImportSource(MyCardsPageViewModel b) => b;
    /// <summary>
    /// Reads the same CurrentState as the cards pair, so each pair sees the other's writes.
    /// </summary>
    private static (LayoutState State, bool Ok) GetImportState(MyCardsPageViewModel b) => b is not null ? (b.CurrentState, true) : default;
    private static void SetImportState(MyCardsPageViewModel b, LayoutState s) { if (b is not null) b.CurrentState = s; }

    /// <summary>
    /// Only a source accessor exists here, with no state pair.
    /// </summary>
    private static object GetTokenSource(MyCardsPageViewModel b) => b;
}
