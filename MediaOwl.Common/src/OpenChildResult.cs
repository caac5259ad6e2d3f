using System;
using Caliburn.Micro;

namespace MediaOwl.Common
{
    /// <summary>
    /// IResult that activates a child, the given one or else the one exported under screenId (or
    /// its type), in a parent conductor.
    /// </summary>
    public class OpenChildResult<TChild> : IResult
        where TChild : class
    {
        readonly string screenId;
        readonly TChild child;
        object parent;

        public OpenChildResult(string screenId)
        {
            this.screenId = screenId;
        }

        public OpenChildResult(TChild child, string screenId)
        {
            this.child = child;
            this.screenId = screenId;
        }

        public OpenChildResult<TChild> In(object parent)
        {
            this.parent = parent;
            return this;
        }

        public void Execute(ActionExecutionContext context)
        {
            ((IConductor)parent).ActivateItem(child ?? IoC.Get<TChild>(screenId));

            Completed(this, new ResultCompletionEventArgs());
        }

        public event EventHandler<ResultCompletionEventArgs> Completed = (a, c) => { };
    }
}
