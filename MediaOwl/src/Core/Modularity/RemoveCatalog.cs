/*
 * Removes a module's catalog from the shared AggregateCatalog so MEF recomposes without its parts.
 * It also drops the manager's record of that catalog.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using Caliburn.Micro;

namespace MediaOwl.Core.Modularity
{
    /// <summary>
    /// Takes a module's catalog out of the application's catalog, so that MEF takes its parts away.
    /// </summary>
    public class RemoveCatalog : ModuleManagerResult
    {
        private readonly Uri uri;
        private readonly Action onSuccess;

        public RemoveCatalog(Uri uri, ModuleManager manager, Action onSuccess, Action<Exception> onFail)
            : base(manager, onFail)
        {
            this.uri = uri;
            this.onSuccess = onSuccess;
        }

        public override void Execute(ActionExecutionContext context)
        {
            try
            {
                var catalog = Manager.GetCatalog(uri.ToString());
                // With no recorded catalog, the container is left as it is.
                if (catalog != null)
                    IoC.Get<AggregateCatalog>().Catalogs.Remove(catalog);
                // The manager's record is removed even when no catalog was found.
                Manager.RemoveCatalog(uri.ToString());
            }
            catch (Exception exception)
            {
                // Any failure in either step goes to onFail, and onSuccess is skipped.
                Complete(exception);
                return;
            }

            if (onSuccess != null)
                onSuccess();
            Complete();
        }
    }
}
