/*
 * Bit flags for when to confirm a toggle; Always combines both bits, giving the value 3.
 */
namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using System;

[Flags]
public enum ConfirmationAlertSettings
{
    None = 0,
    WhenTurningOn = 1,
    WhenTurningOff = 2,
    Always = WhenTurningOn | WhenTurningOff
}
