/*
 * Turns each callback of the result-handler interface into a same-named event, raising it with
 * this handler as sender and empty arguments, so subscribers can react to each stage without
 * implementing the interface.
 */
using System;

namespace Galrivan.ObbeZo.App.Implementation.Services.DalvaNor
{

    public class DalvaNorResultHandler: IIProovResultHandler
    {
        /// <summary>
        /// These events carry no data, so a subscriber learns only which stage was reached.
        /// </summary>
        public event EventHandler Success;
        public event EventHandler Processing;
        public event EventHandler Failure;
        public event EventHandler Error;
        public event EventHandler Connecting;
        public event EventHandler Connected;
        public event EventHandler Canceled;
        public void OnCanceled()
        {
            // The null-conditional call does nothing when no handler is subscribed, instead of
            // throwing.
            Canceled?.Invoke(this, EventArgs.Empty);
        }

        public void OnConnected()
        {
            Connected?.Invoke(this, EventArgs.Empty);
        }

        public void OnConnecting()
        {
            Connecting?.Invoke(this, EventArgs.Empty);
        }

        public void OnError()
        {
            Error?.Invoke(this, EventArgs.Empty);
        }

        public void OnFailure()
        {
            Failure?.Invoke(this, EventArgs.Empty);
        }

        public void OnProcessing()
        {
            Processing?.Invoke(this, EventArgs.Empty);
        }

        public void OnSuccess()
        {
            Success?.Invoke(this, EventArgs.Empty);
        }
    }
}
