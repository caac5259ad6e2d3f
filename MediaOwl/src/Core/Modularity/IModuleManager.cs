using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using Caliburn.Micro;

namespace MediaOwl.Core.Modularity
{
    /// <summary>
    /// Lists the modules, loads and unloads their catalogs; each job is a result to run in a
    /// coroutine.
    /// </summary>
    public interface IModuleManager
    {
        BindableCollection<Module> Modules { get; }

        IResult LoadModuleList(Action<IEnumerable<Module>> onSuccess = null, Action<Exception> onFail = null);

        IResult LoadModule(Uri uri, Action onSuccess = null, Action<Exception> onFail = null);

        IResult RemoveModule(Uri uri, Action onSuccess = null, Action<Exception> onFail = null);

        IResult GetLoadedModules(Action<IEnumerable<Module>> onSuccess = null, Action<Exception> onFail = null);

        DeploymentCatalog GetCatalog(string uri);

        DeploymentCatalog GetCatalog(Module module);

        Module GetModule(string uri);
    }
}
