namespace Galrivan.ObbeZo.App.Implementation.Api.Anonymous
{
    /// <summary>
    /// The ObbeZo Payment service API
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public interface IPersonalAccountDataAnonymousClient
    {
        /// <summary>Get a photo ticket to be able to retrieve a profile photo belonging to a personal account</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GetTokenResponse> GetTokenAsync(System.Guid? userId);
        
        /// <summary>Get a photo ticket to be able to retrieve a profile photo belonging to a personal account</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GetTokenResponse> GetTokenAsync(System.Guid? userId, System.Threading.CancellationToken cancellationToken);

        /// <summary>Get the profile photo linked to a personal account</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GetPhotoResponse> GetPhotoAsync(GetPhotoRequest getPhotoResponse);
        
        /// <summary>Get the profile photo linked to a personal account</summary>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GetPhotoResponse> GetPhotoAsync(GetPhotoRequest getPhotoResponse, System.Threading.CancellationToken cancellationToken);

        /// <summary>Get the personal account details related to the logged in account</summary>
        /// <param name="pemRsaPublicKey">The PEM encoded RSA public key, to ensure that the data can only be viewed by the requester</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<EncryptedPersonalAccountDataDto> GetAsync(System.Guid xtat, string pemRsaPublicKey);
        
        /// <summary>Get the personal account details related to the logged in account</summary>
        /// <param name="pemRsaPublicKey">The PEM encoded RSA public key, to ensure that the data can only be viewed by the requester</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<EncryptedPersonalAccountDataDto> GetAsync(System.Guid xtat, string pemRsaPublicKey, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Create (add) the personal account data related to the logged in account.
        /// 
        /// Does not POST attributes that were not verified.
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task PostAsync(System.Guid xtat, PersonalAccountDataCreationDto personalAccountData);
        
        /// <summary>
        /// Create (add) the personal account data related to the logged in account.
        /// 
        /// Does not POST attributes that were not verified.
        /// </summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task PostAsync(System.Guid xtat, PersonalAccountDataCreationDto personalAccountData, System.Threading.CancellationToken cancellationToken);

        /// <summary>Delete the personal account data</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteAsync(System.Guid xtat);
        
        /// <summary>Delete the personal account data</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteAsync(System.Guid xtat, System.Threading.CancellationToken cancellationToken);

        /// <summary>Put (set) the first and last name in the authenticated user's personal account</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task PutNameAsync(System.Guid xtat, NameRecordDto nameRecord);
        
        /// <summary>Put (set) the first and last name in the authenticated user's personal account</summary>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task PutNameAsync(System.Guid xtat, NameRecordDto nameRecord, System.Threading.CancellationToken cancellationToken);

        /// <summary>Put (set) the birth date in the authenticated user's personal account</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task PutBirthDateAsync(System.Guid xtat, BirthdateRecordDto birthdateRecord);
        
        /// <summary>Put (set) the birth date in the authenticated user's personal account</summary>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task PutBirthDateAsync(System.Guid xtat, BirthdateRecordDto birthdateRecord, System.Threading.CancellationToken cancellationToken);

        /// <summary>Put (set) the photo in the authenticated user's personal account</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task PutPhotoAsync(System.Guid xtat, PhotoRecordDto photoRecord);
        
        /// <summary>Put (set) the photo in the authenticated user's personal account</summary>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task PutPhotoAsync(System.Guid xtat, PhotoRecordDto photoRecord, System.Threading.CancellationToken cancellationToken);

        /// <summary>Get a photo ticket to be able to retrieve a profile photo belonging to a personal account</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GetTokenResponse> GetToken2Async();
        
        /// <summary>Get a photo ticket to be able to retrieve a profile photo belonging to a personal account</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GetTokenResponse> GetToken2Async(System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Get the profile photo linked to a personal account.
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GetPhotoResponse> GetPhoto2Async(string token);
        
        /// <summary>
        /// Get the profile photo linked to a personal account.
        /// </summary>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GetPhotoResponse> GetPhoto2Async(string token, System.Threading.CancellationToken cancellationToken);
    }
}
