/*
 * Sets up Caliburn.Micro's service lookup on a MEF container. The catalog starts with the shell
 * assembly and the assembly holding ExtendedScreen. GetInstance, GetAllInstances and BuildUp all
 * go to that one container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using Caliburn.Micro;
using MediaOwl.Common.ScreenManagement;
using MediaOwl.ViewModels;

namespace MediaOwl
{
    /// <summary>
    /// Declared in App.xaml: a MEF container over the shell's and MediaOwl.Common's parts. The
    /// AggregateCatalog is exported too, so that loaded modules join it.
    /// </summary>
    public class AppBootstrapper : Bootstrapper<ShellViewModel>
    {
        private CompositionContainer container;

        protected override void Configure()
        {
            var catalog = new AggregateCatalog(new AssemblyCatalog(typeof(AppBootstrapper).Assembly), new AssemblyCatalog(typeof(ExtendedScreen).Assembly));
            container = new CompositionContainer(catalog);

            var batch = new CompositionBatch();
            // The window manager and event aggregator are registered as single instances, so every
            // importer shares the same aggregator for messages.
            batch.AddExportedValue<IWindowManager>(new WindowManager());
            batch.AddExportedValue<IEventAggregator>(new EventAggregator());
            // Registered under the AggregateCatalog contract, so IoC.Get<AggregateCatalog>() in
            // LoadCatalog and RemoveCatalog gets this same catalog.
            batch.AddExportedValue(catalog);
            container.Compose(batch);
        }

        protected override object GetInstance(Type serviceType, string key)
        {
            // A non-empty key is used as the contract name on its own. For example,
            // IoC.Get<TChild>(screenId) looks up the screenId contract and ignores the type.
            var contract = string.IsNullOrEmpty(key) ? AttributedModelServices.GetContractName(serviceType) : key;
            var exports = container.GetExportedValues<object>(contract);

            // When several parts export a contract, the first one is returned.
            if (exports.Any())
                return exports.First();

            throw new Exception(string.Format("Could not locate any instances of contract {0}.", contract));
        }

        protected override IEnumerable<object> GetAllInstances(Type serviceType)
        {
            return container.GetExportedValues<object>(AttributedModelServices.GetContractName(serviceType));
        }

        protected override void BuildUp(object instance)
        {
            // Fills the imports of an object that the container did not create. It does so once,
            // with no later recomposition.
            container.SatisfyImportsOnce(instance);
        }
    }
}
