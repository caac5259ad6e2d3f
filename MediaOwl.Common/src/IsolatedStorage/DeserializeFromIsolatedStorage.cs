using System;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Caliburn.Micro;

namespace MediaOwl.Common.IsolatedStorage
{
    /// <summary>
    /// IResult that reads a value as XML from the application's isolated storage. A missing file
    /// completes with no value; a file that cannot be read goes to onFail, and the result still
    /// completes without Error, so that the caller's sequence goes on.
    /// </summary>
    public class DeserializeFromIsolatedStorage<T> : IResult
        where T : class
    {
        private readonly string fileName;
        private readonly Action<T> onSuccess;
        private readonly Action<Exception> onFail;

        public DeserializeFromIsolatedStorage(string fileName, Action<T> onSuccess, Action<Exception> onFail = null)
        {
            this.fileName = fileName;
            this.onSuccess = onSuccess;
            this.onFail = onFail;
        }

        public T DeserializedValue { get; private set; }

        public void Execute(ActionExecutionContext context)
        {
            try
            {
                using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    if (store.FileExists(this.fileName))
                    {
                        using (var stream = store.OpenFile(this.fileName, System.IO.FileMode.Open))
                            this.DeserializedValue = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                    }
                }
            }
            catch (Exception exception)
            {
                if (this.onFail != null)
                    this.onFail(exception);
            }

            if (this.DeserializedValue != null && this.onSuccess != null)
                this.onSuccess(this.DeserializedValue);

            this.Completed(this, new ResultCompletionEventArgs());
        }

        public event EventHandler<ResultCompletionEventArgs> Completed = (a, c) => { };
    }
}
