/*
 * Passes the modules marked Loaded to onSuccess and completes at once. There is no failure path,
 * so onFail is never called here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;

namespace MediaOwl.Core.Modularity
{
    /// <summary>
    /// Hands on the modules that are loaded.
    /// </summary>
    public class LoadedModules : ModuleManagerResult
    {
        private readonly Action<IEnumerable<Module>> onSuccess;

        public LoadedModules(ModuleManager manager, Action<IEnumerable<Module>> onSuccess, Action<Exception> onFail)
            : base(manager, onFail)
        {
            this.onSuccess = onSuccess;
        }

        public override void Execute(ActionExecutionContext context)
        {
            // ToList takes a snapshot, so later loads do not change the list the callback got.
            if (onSuccess != null)
                onSuccess(Manager.Modules.Where(x => x.Loaded).ToList());
            Complete();
        }
    }
}
