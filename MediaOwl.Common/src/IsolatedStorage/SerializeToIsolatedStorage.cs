/*
 * Writes any object to isolated storage as XML under the given file name. It does this when a
 * coroutine runs it, and reports a failure through Error on Completed.
 */
using System;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Caliburn.Micro;

namespace MediaOwl.Common.IsolatedStorage
{
    /// <summary>
    /// IResult that writes a value as XML to the application's isolated storage, replacing the file.
    /// </summary>
    public class SerializeToIsolatedStorage : IResult
    {
        private readonly object value;
        private readonly string fileName;

        public SerializeToIsolatedStorage(object value, string fileName)
        {
            this.value = value;
            this.fileName = fileName;
        }

        public void Execute(ActionExecutionContext context)
        {
            Exception error = null;
            try
            {
                // CreateFile replaces an existing file, so the store keeps one copy of the value.
                // Both the store and the stream are closed before Completed is raised.
                using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                using (var stream = store.CreateFile(this.fileName))
                    new XmlSerializer(this.value.GetType()).Serialize(stream, this.value);
            }
            catch (Exception exception)
            {
                // A null value fails here as well, since GetType needs an instance. Unlike the
                // reading result, the exception is handed on as Error instead of being swallowed.
                error = exception;
            }

            this.Completed(this, new ResultCompletionEventArgs { Error = error });
        }

        public event EventHandler<ResultCompletionEventArgs> Completed = (a, c) => { };
    }
}
