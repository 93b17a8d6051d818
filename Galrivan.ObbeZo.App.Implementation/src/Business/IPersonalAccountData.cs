/*
 * Reads and writes a user's personal account data. GetAsync takes a PEM RSA public key and returns
 * an encrypted DTO. Separate calls, each keyed by xtat, update the name, birth date and photo.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model;
namespace Galrivan.ObbeZo.App.Implementation.Business;

public interface IPersonalAccountData
{
    Task<EncryptedPersonalAccountDataDto> GetAsync(Guid xtat, string pemRsaPublicKey);

    Task<string> GetTokenAsync(Guid userId);

    Task<GetPhotoResponse> GetPhotoAsync(string token, Guid userId);

    Task AddPersonalAccountDataAsync(PersonalAccountDataUserInput personalAccountDataUserInput);

    Task PutNameAsync(Guid xtat, string initials, string prefix, string lastName);

    Task PutBirthDateAsync(Guid xtat, DateTime birthdate);

    /// <summary>
    /// The photo is passed as a Base64 string together with its hash.
    /// </summary>
    Task PutPhotoAsync(Guid xtat, string photoAsBase64, string photoHash);

    Task DeleteAsync(Guid xtat);
}
