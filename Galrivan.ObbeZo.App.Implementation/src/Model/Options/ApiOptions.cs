/*
 * Holds the environment name and the two base URIs, which the API client base class turns into
 * strings; Position holds "Api".
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Galrivan.ObbeZo.App.Implementation.Model.Options;

[ExcludeFromCodeCoverage]
public class ApiOptions
{
    public string EnvironmentName { get; set; }

    public Uri BaseUrl { get; set; }

    public Uri WebBaseUrl { get; set; }

    public static readonly string Position = "Api";
}
