using System;

namespace MediaOwl.Common.Messages
{
    /// <summary>
    /// Published when a job fails; it carries the exception.
    /// </summary>
    public class ErrorMessage
    {
        private Exception error;

        public ErrorMessage(Exception error)
        {
            this.Error = error;
        }

        public Exception Error
        {
            get { return this.error; }
            private set { this.error = value; }
        }
    }
}
