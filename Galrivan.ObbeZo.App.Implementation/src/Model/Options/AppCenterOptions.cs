/*
 * Holds the fixed string "AppCenter" in Position, plus one optional value per platform.
 */
using System.Diagnostics.CodeAnalysis;
namespace Galrivan.ObbeZo.App.Implementation.Model.Options;

[ExcludeFromCodeCoverage]
public class AppCenterOptions
{
    public static readonly string Position = "AppCenter";
    public string? Android { get; set; }
    public string? iOS { get; set; }
}
