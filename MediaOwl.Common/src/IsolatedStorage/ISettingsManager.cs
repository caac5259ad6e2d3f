/*
 * Holds the current Settings; loading hands the result to callbacks, and both jobs are results to
 * run in coroutines.
 */
using System;
using Caliburn.Micro;

namespace MediaOwl.Common.IsolatedStorage
{
    public interface ISettingsManager
    {
        Settings CurrentSettings { get; }

        IResult GetSettings(Action<Settings> onSuccess, Action<Exception> onFail = null);

        IResult SaveSettings();
    }
}
