/*
 * Coroutine step that downloads a URI with WebClient, either as text or as a stream, depending on
 * which constructor was used. Execute starts the asynchronous call. The matching OnCompleted
 * overload then runs the success or failure callback on the UI thread and raises Completed, which
 * lets the coroutine continue.
 */
using System;
using System.Net;
using Caliburn.Micro;

namespace MediaOwl.Common
{
    public class WebClientDownload : IResult
    {
        readonly Uri uri;
        readonly Action<System.IO.Stream> onSuccess;
        readonly Action<string> onSuccessAsString;
        readonly Action<Exception> onFail;
        /// <summary>
        /// Set by the constructor; chooses the string or the stream download path in Execute.
        /// </summary>
        readonly bool returnAsString;

        public WebClientDownload(Uri uri, Action<System.IO.Stream> onSuccess, Action<Exception> onFail = null)
        {
            this.uri = uri;
            this.onSuccess = onSuccess;
            this.onFail = onFail;
            returnAsString = false;
        }

        public WebClientDownload(Uri uri, Action<string> onSuccess, Action<Exception> onFail = null)
        {
            this.uri = uri;
            onSuccessAsString = onSuccess;
            this.onFail = onFail;
            returnAsString = true;
        }

        public void Execute(ActionExecutionContext context)
        {
            var client = new WebClient();

            if (returnAsString)
            {
                client.DownloadStringCompleted += (sender, e) => OnCompleted(e);
                client.DownloadStringAsync(uri);
            }
            else
            {
                client.OpenReadCompleted += (sender, e) => OnCompleted(e);
                client.OpenReadAsync(uri);
            }
        }

        void OnCompleted(DownloadStringCompletedEventArgs e)
        {
            // A cancelled download counts as a failure, so onFail receives e.Error, which may be
            // null when the download was cancelled.
            if (e.Cancelled || e.Error != null)
            {
                if (onFail != null)
                    Caliburn.Micro.Execute.OnUIThread(() => onFail.Invoke(e.Error));
            }
            else
            {
                if (onSuccessAsString != null)
                    Caliburn.Micro.Execute.OnUIThread(() => onSuccessAsString.Invoke(e.Result));
            }

            // Completed is raised with WasCancelled false in every case, and any error is passed
            // on to the coroutine.
            Completed(this, new ResultCompletionEventArgs { Error = e.Error, WasCancelled = false });
        }

        void OnCompleted(OpenReadCompletedEventArgs e)
        {
            if(e.Cancelled || e.Error != null)
            {
                if(onFail != null)
                    Caliburn.Micro.Execute.OnUIThread(() => onFail.Invoke(e.Error));
            }
            else
            {
                if(onSuccess != null)
                    Caliburn.Micro.Execute.OnUIThread(() => onSuccess.Invoke(e.Result));
            }

            Completed(this, new ResultCompletionEventArgs {Error = e.Error, WasCancelled = false});
        }

        /// <summary>
        /// The empty default handler lets Completed be raised when there is no subscriber.
        /// </summary>
        public event EventHandler<ResultCompletionEventArgs> Completed = (a, c) => { };
    }
}
