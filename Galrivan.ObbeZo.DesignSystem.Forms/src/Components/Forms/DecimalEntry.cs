using System.Globalization;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

public class DecimalEntryValidationEventArgs : EventArgs
{
    public decimal Value { get; init; }
    public ValidationMoments Moment { get; init; }
}

public class DecimalEntry : ObbeZoEntry
{
    private const char PointSeparator = '.';
    private const char CommaSeparator = ',';
    /// <summary>
    /// Only the first character of the current UI culture's decimal separator is used. In a comma
    /// culture this is ','.
    /// </summary>
    private static char Separator => CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator[0];

    private const int MaxDecimalPlaces = 2;
    private const string DecimalFormat = "F2";
    private const string NumberFormat = "F0";

    public event EventHandler<DecimalEntryValidationEventArgs>? ValidationCheck;
    public event EventHandler? ValidationReset;
    public event EventHandler? ParsingFailed;

    public static readonly BindableProperty ValueProperty = BindableProperty.Create(
        nameof(Value),
        typeof(decimal),
        typeof(DecimalEntry),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: (bindable, _, newValue) =>
        {
            if (bindable is DecimalEntry decimalEntry
                && newValue is decimal numVal)
            {
                // The change callback feeds the value back through the setter, so a value coming
                // from a binding also updates Text and raises validation.
                decimalEntry.Value = numVal;
            }
        });

    public decimal Value
    {
        get => (decimal)GetValue(ValueProperty);
        set
        {
            SetValue(ValueProperty, value);
            // _newVal acts as the last value already shown. Text is only rewritten and validation
            // only raised when the value differs, which also stops the callback from recursing.
            if (_newVal != value)
            {
                _newVal = value;
                _lastKnownCursor = null;
                // Whole numbers are shown without decimals and fractional values with exactly two.
                // For example 5 becomes "5" and 5.5 becomes "5,50" in a comma culture.
                Text = value.ToString(value % 1 != 0
                    ? DecimalFormat
                    : NumberFormat,
                    CultureInfo.CurrentUICulture);

                ValidationCheck?.Invoke(this, new DecimalEntryValidationEventArgs()
                {
                    Moment = ValidationMoments.ValueChanged,
                    Value = _newVal
                });
            }
        }
    }

    private bool _preventEvent;
    private bool _notANumber;
    private int? _lastKnownCursor;
    private decimal _newVal;

    public DecimalEntry()
    {
        Keyboard = Keyboard.Numeric;
        Unfocused += OnUnfocused;
        Completed += (sender, _) => HandleUnfocus(sender);
    }

    private void HandleUnfocus(object sender)
    {
        // This commits the last parsed value before any lost-focus validation happens.
        Value = _newVal;
        // While the text does not parse, no lost-focus validation is raised and the text is left
        // as typed.
        if (_notANumber) return;
        ValidationCheck?.Invoke(sender, new DecimalEntryValidationEventArgs()
        {
            Moment = ValidationMoments.FocusLost,
            Value = _newVal
        });

        _lastKnownCursor = null;
        var str = Value.ToString(Value % 1 != 0
            ? DecimalFormat
            : NumberFormat,
            CultureInfo.CurrentUICulture);
        if (Text == str) return;

        // Setting this flag makes the next OnTextChanged only place the cursor. The reformatted
        // text is then not parsed again.
        _preventEvent = true;
        Text = str;
    }

    internal void OnUnfocused(object sender, FocusEventArgs e) => HandleUnfocus(sender);

    #region Parse stuff

    /// <summary>
    /// Checks the user setting and replaces the wrong thing with the right thing
    /// </summary>
    /// <param name="number">Value being checked</param>
    /// <returns>The value given if unknown culture, else the number with the comma separator using system setting</returns>
    private static string? CorrectSeparators(string? number)
    {
        // Any separator that does not match the culture is turned into the culture's one. Cultures
        // using another character keep the input unchanged.
        return Separator switch
        {
            CommaSeparator => number?.Replace(PointSeparator, CommaSeparator),
            PointSeparator => number?.Replace(CommaSeparator, PointSeparator),
            _ => number
        };
    }

    /// <summary>
    /// If your user inputs a number that starts with a point, it crashes, so we use .NET standard of making it "0." instead
    /// </summary>
    /// <param name="value">Value before</param>
    /// <returns>Value after potentially, if it starts with a point, acts as invariant culture, most likely to parse</returns>
    private static string MakeValueParsable(string value)
    {
        // Parsing uses the invariant culture, so both separators are turned into a point first.
        // For example ",5" becomes "0.5".
        var val = value.Replace(CommaSeparator, PointSeparator);
        if (val.StartsWith(PointSeparator))
        {
            val = "0" + val;
        }

        return val;
    }

    /// <summary>
    /// Given the option on where to stop, parse the current value
    /// </summary>
    /// <param name="value">What the current text in the entry</param>
    /// <param name="newVal">What value to be assigned, aka parsed value</param>
    /// <returns>True parsed without error</returns>
    private static bool TryParseNumber(string value, out decimal newVal)
    {
        // Empty input counts as a successful parse with the value zero.
        if (value == string.Empty)
        {
            newVal = 0;
            return true;
        }

        if (!decimal.TryParse(
                MakeValueParsable(value),
                CultureInfo.InvariantCulture,
                out newVal))
        {
            return false;
        }

        // Extra decimals are cut off, not rounded. For example 1.239 becomes 1.23.
        newVal = Math.Round(newVal, MaxDecimalPlaces, MidpointRounding.ToZero);

        return true;
    }

    #endregion

    private void AdjustCursor() => CursorPosition = _lastKnownCursor ?? Text.Length;
    // Navigate to the end of the number if no special cursor position is set

    protected override void OnTextChanged(string? oldValue, string newValue)
    {
        // This text change came from this class, so it is not parsed again. Only the cursor is
        // placed.
        if (_preventEvent)
        {
            _preventEvent = false;
            AdjustCursor();
            return;
        }

        var cpyNewValue = CorrectSeparators(newValue);
        oldValue = CorrectSeparators(oldValue);

        // A second separator means a stray one was typed somewhere. The old text is kept and the
        // cursor position is remembered.
        if (cpyNewValue!.Count(x => x == Separator) > 1)
        {
            // More than 1 separator means one incorrect typed char somewhere in the middle
            // Get current cursor position, set the value to old typed value, and store the cursor position for assignment after next text change
            cpyNewValue = oldValue ?? string.Empty;
            _lastKnownCursor = CursorPosition;
        }

        if (!TryParseNumber(cpyNewValue, out _newVal))
        {
            _newVal = Value;
            _notANumber = true;
            ParsingFailed?.Invoke(this, EventArgs.Empty);
            _lastKnownCursor = CursorPosition + 1;
            // If we error, it's 99% due to a separator being added, move forward one in cursor!
        }
        else
        {
            // A backspace is treated as a shorter text whose value is unchanged and that has no
            // separator left.
            var backspace = oldValue?.Length > newValue?.Length && Value == _newVal && !cpyNewValue.Contains(Separator);
            // Triggers if a point was just removed

            if (backspace || _notANumber || newValue!.Length == 0)
            {
                ValidationReset?.Invoke(this, EventArgs.Empty);
            }

            if (cpyNewValue.Contains(Separator))
            {
                var numParts = cpyNewValue.Split(Separator);
                var beforeSep = numParts[0].Length;
                // With two or more decimals the text is reformatted to exactly two decimals, so
                // extra typed digits are dropped.
                if (numParts[1].Length >= MaxDecimalPlaces)
                {
                    // Get the number into the desired format, use cursor position to adjust movement after graphic update
                    cpyNewValue = _newVal.ToString(DecimalFormat, CultureInfo.CurrentUICulture);
                    
                    // Only the comma position is looked up here, so this branch only matches where
                    // the typed text holds a comma.
                    if (beforeSep == 0 && newValue!.IndexOf(CommaSeparator) + 2 == CursorPosition)
                    {
                        // When formatting, "0.<hundreths digit>" will have the last entered typed bypass the value being placed in the second decimal place
                        _lastKnownCursor = cpyNewValue.IndexOf(CommaSeparator) + 2;
                    }
                    else if ((newValue!.Length > oldValue?.Length || beforeSep == 0) && CursorPosition >= oldValue?.Length)
                    {
                        // If the cursor is out of the text box, place it at the ending
                        // This happens when point + decimals, or <value exceeding 2 decimal places>  is added
                        _lastKnownCursor = cpyNewValue.Length;
                    }
                }
                // When the text ends in a separator, the value has not changed yet, but listeners
                // are told that a point was added.
                if (cpyNewValue.EndsWith(Separator))
                {
                    ValidationCheck?.Invoke(this, new DecimalEntryValidationEventArgs()
                    {
                        Moment = ValidationMoments.SeparatorTyped,
                        Value = _newVal
                    });
                }

                // A separator was just inserted, so the cursor is placed right after it. A null
                // old value skips this.
                if (!(oldValue?.Contains(Separator) ?? true))
                {
                    _lastKnownCursor = cpyNewValue.IndexOf(Separator) + 1;
                }
            }

            // Value is assigned after _newVal was already parsed, so the setter's inequality check
            // is false and it does not rewrite the text. The explicit event below is what raises
            // validation.
            if ((Value != _newVal || _notANumber) || backspace)
            {
                _notANumber = false;
                Value = _newVal;
                ValidationCheck?.Invoke(this, new DecimalEntryValidationEventArgs()
                {
                    Moment = ValidationMoments.ValueChanged,
                    Value = _newVal
                    // This triggers checking, note that it still works when cursor position is corrected
                });
            }
        }

        // The corrected text is written back with the flag set, so that write does not loop back
        // into parsing.
        if (newValue != cpyNewValue)
        {
            _preventEvent = true;
            Text = cpyNewValue;
        }
        base.OnTextChanged(oldValue, cpyNewValue);
    }
}
