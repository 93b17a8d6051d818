/*
 * Shares files through the platform share sheet and writes streams to disk. It also exposes MAUI's
 * cache directory, for example as a place for files that are written and then shared.
 */
using System.IO;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Storage;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public class FileShareService : IFileShareService {
    public async Task ShareFileAsync(string title, string filePath) {
        // The share request is raised on the main thread because the platform share UI must be
        // shown from the UI thread.
        await MainThread.InvokeOnMainThreadAsync(async () => {
            IShare share = Microsoft.Maui.ApplicationModel.DataTransfer.Share.Default;
            ShareFileRequest request = new ShareFileRequest {
                Title = title,
                File = new ShareFile(filePath)
            };
            await share.RequestAsync(request);
        });
    }

    /// <summary>
    /// File.Create overwrites any existing file at the path. Copying starts from the stream's
    /// current position, so a stream that was already read may produce a partial or empty file.
    /// </summary>
    public async Task CreateFileFromStreamAsync(Stream stream, string filePath) {
        await using FileStream fileStream = File.Create(filePath);
        await stream.CopyToAsync(fileStream);
        await fileStream.FlushAsync();
        fileStream.Close();
    }

    /// <summary>
    /// Virtual so a derived class can supply a different directory.
    /// </summary>
    public virtual string CacheDirectory => FileSystem.CacheDirectory;
}
