/*
 * Writes a stream to a file path, shares a file by its path, and exposes a cache directory path.
 */
namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface IFileShareService
{
    Task ShareFileAsync(string title, string filePath);
    Task CreateFileFromStreamAsync(Stream stream, string filePath);

    string CacheDirectory { get; }
}
