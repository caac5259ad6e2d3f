/*
 * Downloads a module's package as a DeploymentCatalog and adds it to the shared AggregateCatalog.
 * MEF then recomposes importers such as MainViewModel's workspaces. The manager records the
 * catalog, so a later load of the same URI succeeds without downloading.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using Caliburn.Micro;

namespace MediaOwl.Core.Modularity
{
    /// <summary>
    /// Downloads a module's catalog and adds it to the application's catalog, so that MEF brings
    /// the module's parts into the program. A module already loaded completes at once.
    /// </summary>
    public class LoadCatalog : ModuleManagerResult
    {
        private readonly Uri uri;
        private readonly Action onSuccess;

        public LoadCatalog(Uri uri, ModuleManager manager, Action onSuccess, Action<Exception> onFail)
            : base(manager, onFail)
        {
            this.uri = uri;
            this.onSuccess = onSuccess;
        }

        public override void Execute(ActionExecutionContext context)
        {
            // The URI string is the key the manager stores catalogs under. An existing entry means
            // the module is already in the container.
            if (Manager.GetCatalog(uri.ToString()) != null)
            {
                Succeed();
                return;
            }

            var catalog = new DeploymentCatalog(uri);
            catalog.DownloadCompleted += (s, e) =>
                {
                    if (e.Error != null)
                    {
                        // A download error goes to onFail, and the result still completes.
                        Complete(e.Error);
                        return;
                    }

                    try
                    {
                        // The catalog is added to the container before the manager records it. If
                        // the add throws, the module is not marked as loaded.
                        IoC.Get<AggregateCatalog>().Catalogs.Add(catalog);
                        Manager.AddCatalog(catalog);
                    }
                    catch (Exception exception)
                    {
                        Complete(exception);
                        return;
                    }

                    // DownloadAsync returns at once, and completion happens later in this handler.
                    Succeed();
                };
            catalog.DownloadAsync();
        }

        private void Succeed()
        {
            if (onSuccess != null)
                onSuccess();
            Complete();
        }
    }
}
