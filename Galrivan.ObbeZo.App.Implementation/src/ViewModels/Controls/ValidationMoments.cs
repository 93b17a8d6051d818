/*
 * Bit flags for when input is validated; Always combines all four flags, giving the value 15
 * (1+2+4+8).
 */
namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

using System;

[Flags]
public enum ValidationMoments
{
    None = 0,
    SeparatorTyped = 1,
    FocusLost = 2,
    ValueChanged = 4,
    InvalidInput = 8,
    Always = SeparatorTyped | FocusLost | ValueChanged | InvalidInput
}
