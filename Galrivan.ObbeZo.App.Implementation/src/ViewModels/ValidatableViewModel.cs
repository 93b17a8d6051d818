using System;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels;

/// <summary>
/// Wraps a single value and re-runs the validation function on every assignment, exposing the
/// result through IsInvalid.
/// </summary>
public class ValidatableViewModel<T>(Func<T, bool> validate) : BaseViewModel
{
    // Requires parameterless default constructor to be useable in XAML (due to use of DataTemplates in XAML)
    // Because a new parameterless constructor wasn't wanted, for now it was decided to use a validation function that always returns true and call it a day.
    public ValidatableViewModel() : this(_ => true)
    {
    }

    private T _value = default!;

    public T Value
    {
        get => _value;
        set
        {
            SetProperty(ref _value, value);
            OnPropertyChanged(nameof(Value));
            ValidateValue();
        }
    }

    private bool _isInvalid;

    public bool IsInvalid
    {
        get => _isInvalid;
        set
        {
            SetProperty(ref _isInvalid, value);
            OnPropertyChanged(nameof(IsInvalid));
        }
    }

    private readonly Func<T, bool> _validate = validate;

    /// <summary>
    /// A null validation function counts as valid. Sets IsInvalid and also returns the result.
    /// </summary>
    public bool ValidateValue()
    {
        if (_validate == null || _validate(Value))
        {
            IsInvalid = false;
            return true;
        }
        IsInvalid = true;
        return false;
    }
}
