/*
 * Holds the token returned by a sign-in, which callers check for null or empty.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model;

public class SignInResult
{
    public string AccessToken
    {
        get;
        private set;
    }

    public SignInResult(string accessToken)
    {
        AccessToken = accessToken;
    }
}
