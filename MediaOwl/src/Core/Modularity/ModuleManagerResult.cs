using System;
using Caliburn.Micro;

namespace MediaOwl.Core.Modularity
{
    /// <summary>
    /// Base of the results that ModuleManager returns: a failure goes to onFail, and the result
    /// completes without Error either way, so that the caller's sequence runs to its end.
    /// </summary>
    public abstract class ModuleManagerResult : IResult
    {
        private readonly Action<Exception> onFail;

        protected ModuleManagerResult(ModuleManager manager, Action<Exception> onFail)
        {
            Manager = manager;
            this.onFail = onFail;
        }

        public event EventHandler<ResultCompletionEventArgs> Completed = delegate { };

        protected ModuleManager Manager { get; private set; }

        public abstract void Execute(ActionExecutionContext context);

        protected void Complete(Exception error = null)
        {
            if (error != null && onFail != null)
                onFail(error);

            Completed(this, new ResultCompletionEventArgs());
        }
    }
}
