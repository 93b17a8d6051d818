/*
 * Runs a dalvaNor session on Android and forwards its state changes to a result handler. Each
 * instance builds one options object with a clear natural filter, and every Launch reuses it. Each
 * launch creates a session, attaches a collector to the session's state flow and then starts the
 * session. Dispose releases the shared options.
 */
using Microsoft.Extensions.Logging;
using System;
using Galrivan.ObbeZo.App.Forms.Helpers;
using Galrivan.ObbeZo.App.Implementation.Services.DalvaNor;

namespace Galrivan.ObbeZo.App.Forms.Platforms.Android.Services
{
    public class DalvaNorAndroid : IIProovPlatformHandler
    {
        private readonly dalvaNor.NET.Android.DalvaNor.Options _options;

        public DalvaNorAndroid()
        {
            _options = new dalvaNor.NET.Android.DalvaNor.Options();
            _options.SetFilter(new dalvaNor.NET.Android.DalvaNor.Options.Filter
                .NaturalFilter(dalvaNor.NET.Android.DalvaNor.NaturalStyle.Clear));
        }

        public void Launch(Uri baseUrl, string token, IIProovResultHandler handler)
        {
            var session = dalvaNor.NET.Android.DalvaNor.Instance.CreateSession(
                global::Android.App.Application.Context,
                baseUrl.ToString(),
                token,
                _options
            );

            // The value returned by Collect is discarded. The continuation ignores its result, so
            // the collector's Emit is the only path by which states reach the handler.
            _ = session.State.Collect(
                new AnonymousFlowCollector(handler),
                new Continuation());

            // The collector is attached to the state flow before the session is started.
            session.Start();
        }

        public void Dispose()
        {
            _options?.Dispose();
        }

        /// <summary>
        /// Completion callback for Collect. It uses an empty coroutine context and does nothing
        /// with the result.
        /// </summary>
        class Continuation : Java.Lang.Object, Kotlin.Coroutines.IContinuation
        {
            public void ResumeWith(Java.Lang.Object result)
            {
            }

            public Kotlin.Coroutines.ICoroutineContext Context => Kotlin.Coroutines.EmptyCoroutineContext.Instance;
        }

        class AnonymousFlowCollector : Java.Lang.Object, Xamarin.KotlinX.Coroutines.Flow.IFlowCollector
        {
            private readonly IIProovResultHandler _handler;
            public AnonymousFlowCollector(IIProovResultHandler handler)
            {
                _handler = handler;
            }

            /// <summary>
            /// Maps each listed state to its handler method. Values that are not a State, and
            /// states not listed, are ignored. Null is returned for every emission.
            /// </summary>
            public Java.Lang.Object Emit(Java.Lang.Object value, Kotlin.Coroutines.IContinuation continuation)
            {
                if (value is dalvaNor.NET.Android.DalvaNor.State state)
                {
                    switch (state)
                    {
                        case dalvaNor.NET.Android.DalvaNor.State.Canceled:
                            _handler.OnCanceled();
                            break;
                        case dalvaNor.NET.Android.DalvaNor.State.Connected:
                            _handler.OnConnected();
                            break;
                        case dalvaNor.NET.Android.DalvaNor.State.Connecting:
                            _handler.OnConnecting();
                            break;
                        case dalvaNor.NET.Android.DalvaNor.State.Error:
                            _handler.OnError();
                            break;
                        case dalvaNor.NET.Android.DalvaNor.State.Failure:
                            _handler.OnFailure();
                            break;
                        case dalvaNor.NET.Android.DalvaNor.State.Processing:
                            _handler.OnProcessing();
                            break;
                        case dalvaNor.NET.Android.DalvaNor.State.Success:
                            _handler.OnSuccess();
                            break;
                    }
                }

                return null;
            }
        }
    }
}
