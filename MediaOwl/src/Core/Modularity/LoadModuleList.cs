/*
 * Fetches the module list from beside the application's package and parses it into Module entries.
 * It then gives them to the manager and passes them to onSuccess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using Caliburn.Micro;
using MediaOwl.Common;
using MediaOwl.Resources;

namespace MediaOwl.Core.Modularity
{
    /// <summary>
    /// Downloads the module list, next to the application's XAP, and hands its modules to the
    /// manager. Each module's Uri is relative, in the modules' folder.
    /// </summary>
    public class LoadModuleList : ModuleManagerResult
    {
        private readonly Action<IEnumerable<Module>> onSuccess;

        public LoadModuleList(ModuleManager manager, Action<IEnumerable<Module>> onSuccess, Action<Exception> onFail)
            : base(manager, onFail)
        {
            this.onSuccess = onSuccess;
        }

        public override void Execute(ActionExecutionContext context)
        {
            // A relative list path resolves against the package's own URI, so the list is looked
            // up next to the package.
            var listUri = new Uri(Application.Current.Host.Source, AppResources.ModulesListFileUri);
            // A download failure goes straight to Complete, which reports it to onFail.
            new WebClientDownload(listUri, (string x) => ReadList(x), x => Complete(x)).Execute(context);
        }

        private void ReadList(string list)
        {
            List<Module> modules;
            try
            {
                // Each Module element gives the Name and File attributes. A missing Name becomes
                // null, and a missing File leaves only the storage prefix in the relative Uri.
                modules = XElement.Parse(list).Elements("Module")
                    .Select(x => new Module { Name = (string)x.Attribute("Name"), Uri = new Uri(AppResources.ModulesStorageUri + (string)x.Attribute("File"), UriKind.Relative) })
                    .ToList();
                // This runs inside the try, so bad XML or a failing SetModules both go to onFail,
                // and the manager keeps its old list.
                Manager.SetModules(modules);
            }
            catch (Exception exception)
            {
                Complete(exception);
                return;
            }

            // The callback runs outside the try, so an exception it throws is not turned into
            // onFail.
            if (onSuccess != null)
                onSuccess(modules);
            Complete();
        }
    }
}
