/*
 * Static helpers that start Caliburn.Micro coroutines from a single result, a sequence or an
 * enumerator; the first two overloads hand off to the enumerator overload, which does the actual
 * start.
 */
using System.Collections.Generic;
using Caliburn.Micro;

namespace MediaOwl.Common
{
    public class Run
    {
        public static void Coroutine(IResult coroutine, ActionExecutionContext context = null)
        {
            Coroutine(new[] {coroutine}, context);
        }

        public static void Coroutine(IEnumerator<IResult> coroutines, ActionExecutionContext context = null)
        {
            // With no context, the coroutine is started through the Caliburn overload that takes
            // none.
            if(context == null)
            {
                Caliburn.Micro.Coroutine.BeginExecute(coroutines);
                return;
            }

            Caliburn.Micro.Coroutine.BeginExecute(coroutines, context);
        }

        public static void Coroutine(IEnumerable<IResult> coroutines, ActionExecutionContext context = null)
        {
            Coroutine(coroutines.GetEnumerator(), context);
        }
    }
}
