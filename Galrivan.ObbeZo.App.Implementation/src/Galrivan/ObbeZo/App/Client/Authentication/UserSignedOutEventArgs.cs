/*
 * Event data for a sign-out, holding a StayOnPage flag that defaults to false.
 */
using System;

namespace Galrivan.ObbeZo.App.Client.Authentication;

public class UserSignedOutEventArgs : EventArgs
{
    private readonly bool stayOnPage;

    public UserSignedOutEventArgs(bool stayOnPage = false)
    {
        this.stayOnPage = stayOnPage;
    }

    public bool StayOnPage => stayOnPage;
}
