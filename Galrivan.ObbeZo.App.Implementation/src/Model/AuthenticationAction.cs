/*
 * Tells whether authentication is for signing up or for signing in.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model;

public enum AuthenticationAction
{
    SignUp,
    SignIn,
}
