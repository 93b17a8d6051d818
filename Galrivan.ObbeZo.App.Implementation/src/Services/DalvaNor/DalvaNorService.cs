/*
 * Runs one face scan and reports its outcome through three events. Launch makes a fresh user id,
 * gets a token for it, connects a result handler from the service provider to this service's
 * events, and hands the base URL, token and handler to the platform. A success fetches the photo
 * with the same token and user id and raises OnResult. A failure, an error or a failed photo fetch
 * each raise OnError with empty args, and a cancel raises OnCancel. Subscribers must be attached
 * before the scan reports back.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model.Options;

namespace Galrivan.ObbeZo.App.Implementation.Services.DalvaNor;

/// <summary>
/// Gets a face-scan token for a new user id, lets the platform run the scan and, on success,
/// fetches the photo that the scan produced.
/// </summary>
public class DalvaNorService : IIProovService
{
    private readonly IPersonalAccountData _personalAccountData;
    private readonly IIProovPlatformHandler _platformHandler;
    private readonly IServiceProvider _serviceProvider;
    private readonly DalvaNorOptions _options;

    public event EventHandler<DalvaNorResultEventArgs>? OnResult;
    public event EventHandler<DalvaNorResultEventArgs>? OnError;
    public event EventHandler? OnCancel;

    public DalvaNorService(IPersonalAccountData personalAccountData, IIProovPlatformHandler platformHandler,
        IServiceProvider serviceProvider, IOptions<DalvaNorOptions> options)
    {
        _personalAccountData = personalAccountData;
        _platformHandler = platformHandler;
        _serviceProvider = serviceProvider;
        _options = options.Value;
    }

    public async Task Launch()
    {
        // Each launch uses a new id, so each scan gets its own token; the same id is passed again
        // to GetPhotoAsync.
        var userId = Guid.NewGuid();
        var token = await _personalAccountData.GetTokenAsync(userId);
        var handler = _serviceProvider.GetRequiredService<IIProovResultHandler>();
        handler.Success += async (_, _) =>
        {
            try
            {
                var photo = await _personalAccountData.GetPhotoAsync(token, userId);
                OnResult?.Invoke(this, new DalvaNorResultEventArgs(photo.Photo, photo.Hash));
            }
            catch (Exception)
            {
                // A failed photo fetch is reported the same way as a failed scan, with no photo or
                // hash.
                OnError?.Invoke(this, DalvaNorResultEventArgs.Empty);
            }
        };
        handler.Failure += (_, _) => OnError?.Invoke(this, DalvaNorResultEventArgs.Empty);
        handler.Error += (_, _) => OnError?.Invoke(this, DalvaNorResultEventArgs.Empty);
        handler.Canceled += (_, _) => OnCancel?.Invoke(this, EventArgs.Empty);
        _platformHandler.Launch(_options.BaseUrl, token, handler);
    }
}
