namespace Galrivan.ObbeZo.App.Implementation.Model.Options;

/// <summary>
/// Contains the configurable options relevant for dalvaNor
/// </summary>
public class DalvaNorOptions
{
    /// <summary>
    /// Section name under which the dalvaNor base address is bound.
    /// </summary>
    public static readonly string Position = "DalvaNor";
    public Uri BaseUrl { get; set; }
}
