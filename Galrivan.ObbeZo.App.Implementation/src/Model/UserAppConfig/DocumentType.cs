/*
 * Document kinds; Unknown comes first, so unset values read as Unknown.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model.UserAppConfig;

public enum DocumentType
{
    Unknown,
    TermsAndConditions,

    PrivacyStatement,
}
