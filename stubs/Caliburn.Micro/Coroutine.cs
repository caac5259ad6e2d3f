// Stand-in for Caliburn.Micro 1.x coroutines (IResult, Coroutine), Execute and IoC. A coroutine
// runs its results one after another and stops at a result that completes with an Error or
// cancelled. There is one thread of control here, so Execute.OnUIThread runs the action at once.
using System;
using System.Collections.Generic;
using System.Windows;

namespace Caliburn.Micro
{
    public interface IResult
    {
        event EventHandler<ResultCompletionEventArgs> Completed;

        void Execute(ActionExecutionContext context);
    }

    public class ResultCompletionEventArgs : EventArgs
    {
        public Exception Error { get; set; }

        public bool WasCancelled { get; set; }
    }

    public class ActionExecutionContext
    {
        /// <summary>
        /// The view that the action was invoked from.
        /// </summary>
        public DependencyObject View { get; set; }
    }

    public static class Coroutine
    {
        public static void BeginExecute(IEnumerator<IResult> coroutine, ActionExecutionContext context = null)
        {
            new Runner(coroutine, context).Next(null, new ResultCompletionEventArgs());
        }

        private class Runner
        {
            private readonly IEnumerator<IResult> coroutine;
            private readonly ActionExecutionContext context;

            public Runner(IEnumerator<IResult> coroutine, ActionExecutionContext context)
            {
                this.coroutine = coroutine;
                this.context = context;
            }

            public void Next(object sender, ResultCompletionEventArgs args)
            {
                var previous = sender as IResult;
                if (previous != null)
                    previous.Completed -= Next;

                if (args.Error != null || args.WasCancelled || !coroutine.MoveNext())
                {
                    coroutine.Dispose();
                    return;
                }

                var result = coroutine.Current;
                IoC.BuildUp(result);
                result.Completed += Next;
                result.Execute(context);
            }
        }
    }

    public static class Execute
    {
        public static void OnUIThread(Action action)
        {
            action();
        }
    }

    /// <summary>
    /// Service location; the bootstrapper points these at its container.
    /// </summary>
    public static class IoC
    {
        public static Func<Type, string, object> GetInstance = (service, key) => { throw new InvalidOperationException("IoC is not initialized."); };

        public static Func<Type, IEnumerable<object>> GetAllInstances = service => { throw new InvalidOperationException("IoC is not initialized."); };

        public static Action<object> BuildUp = instance => { };

        public static T Get<T>(string key = null)
        {
            return (T)GetInstance(typeof(T), key);
        }
    }
}
