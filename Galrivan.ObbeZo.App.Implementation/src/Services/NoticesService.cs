/*
 * Fetches service notices, such as disruptions, as JSON over HTTP. The configured base URL and
 * file path are concatenated into the request URI. Channel enum values the app does not recognise
 * are mapped to NoticeChannelType.Unsupported instead of failing the whole list.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Implementation.Model.Notices;
using Galrivan.ObbeZo.App.Implementation.Model.Options;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public class NoticesService : INoticesService {
    private readonly IOptions<NoticeOptions> _noticeOptions;
    private readonly HttpClient _client;
    private readonly JsonSerializerOptions _jsonSerializerOptions;

    public NoticesService(IOptions<NoticeOptions> noticeOptions, HttpClient client) {
        _noticeOptions = noticeOptions;
        _client = client;

        // The converter, from the JSON enum extension library, allows integer values. It uses
        // Unsupported as the fallback when a channel string cannot be parsed.
        _jsonSerializerOptions = new JsonSerializerOptions {
            Converters = {
                new JsonStringEnumMemberConverter(
                    new JsonStringEnumMemberConverterOptions(null, true, NoticeChannelType.Unsupported),
                    typeof(NoticeChannelType)
                )
            }
        };
    }

    /// <summary>
    /// Returns an empty list when the request fails, returns a non-success status, or throws. The
    /// errors are logged to App Center, so callers never receive an exception from here.
    /// </summary>
    public async Task<IEnumerable<Notice>> RetrieveNoticesAsync() {
        var notices = new List<Notice>();
        // The two parts are joined as plain strings, so the base URL must end where the file path
        // begins. This Uri is built outside the try block, and an invalid result throws to the
        // caller.
        Uri channelUri = new Uri(_noticeOptions.Value.DisruptionUrl?.ToString() + _noticeOptions.Value.DisruptionFilePath);

        try {
            HttpResponseMessage responseData = await _client.GetAsync(channelUri);
            if (responseData.IsSuccessStatusCode) {
                string responseString = await responseData.Content.ReadAsStringAsync();
                notices = JsonSerializer.Deserialize<List<Notice>>(responseString, _jsonSerializerOptions);
            }
        }
        catch (Exception ex) {
            Crashes.TrackError(ex);
        }

        return notices;
    }
}
