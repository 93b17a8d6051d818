/*
 * Options bound from the AzureAD section for Azure AD B2C sign-in; the authority URLs are built
 * from the hostname, tenant and policy.
 */
using System.Diagnostics.CodeAnalysis;

namespace Galrivan.ObbeZo.App.Implementation.Model.Options;

[ExcludeFromCodeCoverage(Justification = "Options for configuration do not need tests")]
public class AzureAdOptions
{
    public static readonly string Position = "AzureAD";

    public string TenantId { get; set; }

    public string AzureAdB2CHostname { get; set; }

    public string ClientId { get; set; }

    public string PolicySignUpSignIn { get; set; }

    public string PolicyResetPassword { get; set; }

    public IEnumerable<string> Scopes { get; set; }

    public string AuthorityBase => $"https://{AzureAdB2CHostname}/tfp/{TenantId}/";

    public string AuthoritySignInSignUp => AuthorityBase + PolicySignUpSignIn;

    public string AuthorityPasswordReset => AuthorityBase + PolicyResetPassword;

    public string IosKeyChainGroup { get; set; }
}
