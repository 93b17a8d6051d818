/*
 * Maps personal account data operations onto the client. These cover fetching data encrypted for a
 * supplied PEM RSA public key, getting a token, and getting a photo with that token. They also
 * create, update or delete name, birth date and photo records. Each method builds the client's DTO
 * from its arguments and awaits the call, and the class keeps no state beyond the client.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.App.Implementation.Business;

public class PersonalAccountData : IPersonalAccountData
{
    private readonly IPersonalAccountDataClient _personalAccountDataClient;

    public PersonalAccountData(IPersonalAccountDataClient personalAccountDataClient)
    {
        _personalAccountDataClient = personalAccountDataClient;
    }

    public async Task<EncryptedPersonalAccountDataDto> GetAsync(Guid xtat, string pemRsaPublicKey)
    {
        return await _personalAccountDataClient.GetAsync(xtat, pemRsaPublicKey);
    }

    public async Task<string> GetTokenAsync(Guid userId)
    {
        // Returns only the Token string from the client's response, not the whole response object.
        return (await _personalAccountDataClient.GetTokenAsync(userId)).Token;
    }

    public async Task<GetPhotoResponse> GetPhotoAsync(string token, Guid userId)
    {
        // The token and user id go to the client in one request object.
        var request = new GetPhotoRequest { Token = token, UserId = userId };
        return await _personalAccountDataClient.GetPhotoAsync(request);
    }

    public async Task AddPersonalAccountDataAsync(PersonalAccountDataUserInput personalAccountDataUserInput)
    {
        // Creates the name, birth date and photo records in one post keyed by the input's Xtat.
        // The photo bytes are Base64-encoded here, unlike PutPhotoAsync, which expects them
        // already encoded. Photo is forced non-null with !, so a null Photo makes
        // Convert.ToBase64String throw ArgumentNullException before any request is sent.
        await _personalAccountDataClient.PostAsync(personalAccountDataUserInput.Xtat, new PersonalAccountDataCreationDto
        {
            Name = new NameRecordDto
            {
                Initials = personalAccountDataUserInput.Initials,
                Prefix = personalAccountDataUserInput.Prefix,
                LastName = personalAccountDataUserInput.LastName
            },
            Birthdate = new BirthdateRecordDto
            {
                Birthdate = personalAccountDataUserInput.BirthDate
            },
            Photo = new PhotoRecordDto
            {
                ImageAsBase64 = Convert.ToBase64String(personalAccountDataUserInput.Photo!),
                Hash = personalAccountDataUserInput.PhotoHash
            }
        });
    }

    public async Task PutNameAsync(Guid xtat, string initials, string prefix, string lastName)
    {
        await _personalAccountDataClient.PutNameAsync(xtat, new NameRecordDto
        {
            Initials = initials,
            Prefix = prefix,
            LastName = lastName
        });
    }

    public async Task PutBirthDateAsync(Guid xtat, DateTime birthdate)
    {
        await _personalAccountDataClient.PutBirthDateAsync(xtat, new BirthdateRecordDto
        {
            Birthdate = birthdate
        });
    }

    /// <summary>
    /// Expects the photo already Base64-encoded and passes the hash on as given.
    /// </summary>
    public async Task PutPhotoAsync(Guid xtat, string photoAsBase64, string photoHash)
    {
        await _personalAccountDataClient.PutPhotoAsync(xtat, new PhotoRecordDto
        {
            ImageAsBase64 = photoAsBase64,
            Hash = photoHash
        });
    }

    public async Task DeleteAsync(Guid xtat)
    {
        await _personalAccountDataClient.DeleteAsync(xtat);
    }
}
