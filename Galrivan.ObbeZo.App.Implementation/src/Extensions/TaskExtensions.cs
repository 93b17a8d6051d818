namespace Galrivan.ObbeZo.App.Implementation.Extensions;

public static class TaskExtensions
{
    /// <summary>
    /// Lets a task run without waiting for it; a failure goes to onException instead of being
    /// lost.
    /// </summary>
    public static async void FireAndForget(this Task task, Action<Exception> onException)
    {
        try
        {
            await task.ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            onException?.Invoke(ex);
        }
    }
}
