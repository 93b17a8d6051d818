using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Galrivan.ObbeZo.App.Implementation.Api;

/// <summary>
/// The one place where the clients send a request and read its answer. Routes are relative to
/// BaseUrl (see ROUTES.md); bodies and answers are JSON with enums as their EnumMember strings.
/// </summary>
public partial class ObbeZoApiClientBase : IApiSender
{
    // Dates stay strings where no member asks for a date, so ProblemDetails.AdditionalProperties
    // holds plain strings. Trips arrive as AnonymousTrip: the trip export casts them so.
    private static readonly JsonSerializerSettings JsonSettings = new()
    {
        Converters = { new StringEnumConverter(), new AnonymousTripConverter() },
        DateParseHandling = DateParseHandling.None
    };

    protected HttpClient HttpClient { get; set; }

    /// <summary>
    /// A value as it stands in a query string: a text as it is, anything else as its JSON text
    /// without quotes (enums as their EnumMember strings), escaped.
    /// </summary>
    protected internal static string Query(object value) => Uri.EscapeDataString(value switch
    {
        null => string.Empty,
        string text => text,
        _ => JsonConvert.SerializeObject(value, JsonSettings).Trim('"')
    });

    /// <summary>
    /// A 2xx answer is read as T (a FileResponse gets the body's bytes); any other answer throws
    /// ApiException: with ValidationProblemDetails on a 400 with a JSON body, with ProblemDetails
    /// on another status with a JSON body.
    /// </summary>
    protected async Task<T> SendAsync<T>(HttpMethod method, string route, object body, CancellationToken cancellationToken)
    {
        using var request = await CreateHttpRequestMessageAsync(cancellationToken).ConfigureAwait(false);
        request.Method = method;
        request.RequestUri = new Uri(BaseUrl.TrimEnd('/') + "/" + route);
        if (body != null)
        {
            request.Content = new StringContent(JsonConvert.SerializeObject(body, JsonSettings), Encoding.UTF8, "application/json");
        }

        using var response = await HttpClient.SendAsync(request, cancellationToken).ConfigureAwait(false);
        var statusCode = (int)response.StatusCode;
        if (response.IsSuccessStatusCode && typeof(T) == typeof(FileResponse))
        {
            var bytes = await response.Content.ReadAsByteArrayAsync(cancellationToken).ConfigureAwait(false);
            return (T)(object)new FileResponse(new MemoryStream(bytes));
        }

        var text = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
        if (response.IsSuccessStatusCode)
        {
            return string.IsNullOrEmpty(text) ? default : JsonConvert.DeserializeObject<T>(text, JsonSettings);
        }

        var message = $"The HTTP status code of the response was not expected ({statusCode}).";
        if (!text.TrimStart().StartsWith('{'))
        {
            throw new ApiException(message, statusCode, text);
        }

        if (statusCode == 400)
        {
            throw new ApiException<ValidationProblemDetails>(message, statusCode, text,
                JsonConvert.DeserializeObject<ValidationProblemDetails>(text, JsonSettings));
        }

        throw new ApiException<ProblemDetails>(message, statusCode, text,
            JsonConvert.DeserializeObject<ProblemDetails>(text, JsonSettings));
    }

    Task<T> IApiSender.SendAsync<T>(HttpMethod method, string route, object body, CancellationToken cancellationToken) =>
        SendAsync<T>(method, route, body, cancellationToken);
}

internal sealed class AnonymousTripConverter : CustomCreationConverter<Trip>
{
    public override Trip Create(Type objectType) => new AnonymousTrip();
}

/// <summary>
/// Lets the calls that a client shares with its anonymous twin reach SendAsync.
/// </summary>
internal interface IApiSender
{
    Task<T> SendAsync<T>(HttpMethod method, string route, object body, CancellationToken cancellationToken);
}
