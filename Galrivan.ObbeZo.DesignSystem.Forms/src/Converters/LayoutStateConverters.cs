using System.Globalization;
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Converters;

/// <summary>
/// The StateContainer state for a LayoutState: Loading, Error or Empty, and null (the content) otherwise.
/// </summary>
public class LayoutStateConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
        value is LayoutState.Loading or LayoutState.Error or LayoutState.Empty ? value.ToString() : null;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
}

/// <summary>
/// A LayoutState to a bool; each subclass says for which states it is true.
/// </summary>
public abstract class LayoutStateToBoolConverter : IValueConverter
{
    protected abstract bool IsTrueFor(LayoutState state);

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is LayoutState state && IsTrueFor(state);

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
}

public class LayoutStateToBusyConverter : LayoutStateToBoolConverter
{
    protected override bool IsTrueFor(LayoutState state) => state == LayoutState.Loading;
}

public class InverseLayoutStateToBusyConverter : LayoutStateToBoolConverter
{
    protected override bool IsTrueFor(LayoutState state) => state != LayoutState.Loading;
}

public class LayoutStateToErrorVisibilityConverter : LayoutStateToBoolConverter
{
    protected override bool IsTrueFor(LayoutState state) => state == LayoutState.Error;
}

public class LayoutStateToNotErroredConverter : LayoutStateToBoolConverter
{
    protected override bool IsTrueFor(LayoutState state) => state != LayoutState.Error;
}

/// <summary>
/// The list shows while it loads (as a skeleton) and once loaded.
/// </summary>
public class LayoutStateToListVisibilityConverter : LayoutStateToBoolConverter
{
    protected override bool IsTrueFor(LayoutState state) => state is LayoutState.Loading or LayoutState.None;
}

public class LayoutStateToReadyConverter : LayoutStateToBoolConverter
{
    protected override bool IsTrueFor(LayoutState state) => state == LayoutState.None;
}
