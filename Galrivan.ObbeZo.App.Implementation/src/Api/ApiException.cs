using Newtonsoft.Json;

namespace Galrivan.ObbeZo.App.Implementation.Api;

/// <summary>
/// A non-2xx answer: its status code and body.
/// </summary>
public class ApiException : Exception
{
    public int StatusCode { get; }

    public string Response { get; }

    public ApiException(string message, int statusCode, string response) : base(message)
    {
        StatusCode = statusCode;
        Response = response;
    }
}

/// <summary>
/// A non-2xx answer whose body was read as TResult.
/// </summary>
public class ApiException<TResult> : ApiException
{
    public TResult Result { get; }

    public ApiException(string message, int statusCode, string response, TResult result) : base(message, statusCode, response)
    {
        Result = result;
    }
}

public class ProblemDetails
{
    public string Title { get; set; }

    public string Detail { get; set; }

    /// <summary>
    /// Every other member of the answer, by name.
    /// </summary>
    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; } = new Dictionary<string, object>();
}

public class ValidationProblemDetails : ProblemDetails
{
}

/// <summary>
/// A file answer: the body's bytes as a stream.
/// </summary>
public class FileResponse
{
    public Stream Stream { get; }

    public FileResponse(Stream stream)
    {
        Stream = stream;
    }
}
