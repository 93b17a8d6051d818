namespace Galrivan.ObbeZo.App.Implementation.Api.Anonymous
{
    /// <summary>
    /// The ObbeZo Payment service API
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public interface INotificationsAnonymousClient
    {
        /// <summary>Register device installation for push notifications.</summary>
        /// <param name="deviceInstallation">The device installation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RegisterDeviceAsync(DeviceInstallation deviceInstallation);
        
        /// <summary>Register device installation for push notifications.</summary>
        /// <param name="deviceInstallation">The device installation.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RegisterDeviceAsync(DeviceInstallation deviceInstallation, System.Threading.CancellationToken cancellationToken);

        /// <summary>Deletion of single device installation for push notifications.</summary>
        /// <param name="installationId">Installation id to delete</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteInstallationAsync(string installationId);
        
        /// <summary>Deletion of single device installation for push notifications.</summary>
        /// <param name="installationId">Installation id to delete</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteInstallationAsync(string installationId, System.Threading.CancellationToken cancellationToken);

        /// <summary>Send a test notification</summary>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SendTestCheckInNotificationAsync(TestCheckInNotificationRequest request);

        /// <summary>Send a test notification</summary>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SendTestCheckInNotificationAsync(TestCheckInNotificationRequest request, System.Threading.CancellationToken cancellationToken);

        /// <summary>Send a test notification</summary>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SendTestCheckOutNotificationAsync(TestCheckOutNotificationRequest request);

        /// <summary>Send a test notification</summary>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SendTestCheckOutNotificationAsync(TestCheckOutNotificationRequest request, System.Threading.CancellationToken cancellationToken);

        /// <summary>Send a test notification</summary>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SendTestBadDebtNotificationAsync(TestBadDebtNotificationRequest request);

        /// <summary>Send a test notification</summary>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SendTestBadDebtNotificationAsync(TestBadDebtNotificationRequest request, System.Threading.CancellationToken cancellationToken);

        /// <summary>Retrieve all device notification preferences</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<NotificationPreferencesWithTokenDetails> RetrievePreferencesAsync();
        
        /// <summary>Retrieve all device notification preferences</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<NotificationPreferencesWithTokenDetails> RetrievePreferencesAsync(System.Threading.CancellationToken cancellationToken);

        /// <summary>Updates the notification preferences for the logged-in user for all tokens.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<NotificationPreferencesWithTokenDetails> UpdatePreferencesAsync(NotificationPreferences notificationPreferences);

        /// <summary>Updates the notification preferences for the logged-in user for all tokens.</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<NotificationPreferencesWithTokenDetails> UpdatePreferencesAsync(NotificationPreferences notificationPreferences, System.Threading.CancellationToken cancellationToken);

        /// <summary>Updates the notification preferences for a specific transit account (xbot).</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<NotificationPreferencesWithTokenDetails> UpdateNotificationPreferencesForTokenAsync(System.Guid xbot, TokenNotificationPreferences notificationPreferences);

        /// <summary>Updates the notification preferences for a specific transit account (xbot).</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<NotificationPreferencesWithTokenDetails> UpdateNotificationPreferencesForTokenAsync(System.Guid xbot, TokenNotificationPreferences notificationPreferences, System.Threading.CancellationToken cancellationToken);
    }
}
