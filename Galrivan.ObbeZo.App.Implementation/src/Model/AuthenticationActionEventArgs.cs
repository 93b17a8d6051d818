/*
 * Event arguments carrying an optional AuthenticationAction, which may be null.
 */
using System;

namespace Galrivan.ObbeZo.App.Implementation.Model;
public class AuthenticationActionEventArgs : EventArgs
{
    public AuthenticationAction? AuthenticationAction { get; set; }
}
