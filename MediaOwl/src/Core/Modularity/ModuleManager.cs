/*
 * Tracks the known modules and their loaded deployment catalogs in two dictionaries, both keyed by
 * the module's URI string. The public methods only build IResult objects for coroutines to run.
 * The internal methods update the maps and each module's Loaded flag. SetModules must register a
 * module before AddCatalog or RemoveCatalog meet its URI, since both index the module map directly
 * and throw KeyNotFoundException for an unknown key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using Caliburn.Micro;

namespace MediaOwl.Core.Modularity
{
    [Export(typeof(IModuleManager))]
    public class ModuleManager : IModuleManager
    {
        /// <summary>
        /// A key is present only while that module's catalog is loaded.
        /// </summary>
        private readonly Dictionary<string, DeploymentCatalog> catalogs;
        /// <summary>
        /// Replaced as a whole by SetModules.
        /// </summary>
        private readonly Dictionary<string, Module> modules;  

        public ModuleManager()
        {
            catalogs = new Dictionary<string, DeploymentCatalog>();
            modules = new Dictionary<string, Module>();
        }

        public BindableCollection<Module> Modules
        {
            get
            {
                // Builds a new collection on every read, so adding or removing items in it leaves
                // the stored dictionary unchanged, though the Module objects themselves are
                // shared.
                return modules.Count > 0 ? new BindableCollection<Module>(modules.Select(x=>x.Value)) : new BindableCollection<Module>();
            }
        }

        #region IModuleManager Members

        public IResult LoadModuleList(Action<IEnumerable<Module>> onSuccess = null, Action<Exception> onFail = null)
        {
            return new LoadModuleList(this, onSuccess, onFail);
        }

        public IResult LoadModule(Uri uri, Action onSuccess = null, Action<Exception> onFail = null)
        {
            return new LoadCatalog(uri, this, onSuccess, onFail);
        }

        public IResult RemoveModule(Uri uri, Action onSuccess = null, Action<Exception> onFail = null)
        {
            return new RemoveCatalog(uri, this, onSuccess, onFail);
        }

        public IResult GetLoadedModules(Action<IEnumerable<Module>> onSuccess = null, Action<Exception> onFail = null)
        {
            return new LoadedModules(this, onSuccess, onFail);
        }

        public DeploymentCatalog GetCatalog(string uri)
        {
            DeploymentCatalog catalog;
            
            // Returns null rather than throwing when no catalog is loaded for the URI.
            return catalogs.TryGetValue(uri, out catalog) ? catalog : null;
        }

        public DeploymentCatalog GetCatalog(Module module)
        {
            // Catalog keys come from Uri.ToString(), so the module URI must format exactly like
            // the catalog URI.
            return GetCatalog(module.Uri.ToString());
        }

        public Module GetModule(string uri)
        {
            // Unlike GetCatalog, an unknown URI throws KeyNotFoundException here.
            return modules[uri];
        }
        #endregion // IModuleManager Members

        #region Internal methods

        internal void RemoveCatalog(string uri)
        {
            if (catalogs.ContainsKey(uri))
            {
                catalogs.Remove(uri);

                // Requires the module map to hold this URI too; otherwise the indexer throws after
                // the catalog has already been removed.
                modules[uri].Loaded = false;
            }
        }

        internal void AddCatalog(DeploymentCatalog catalog)
        {
            // A duplicate catalog is ignored, leaving the Loaded flag untouched.
            if (catalogs.ContainsKey(catalog.Uri.ToString()))
                return;

            catalogs.Add(catalog.Uri.ToString(), catalog);

            // Throws if SetModules has not registered this URI, and the catalog stays stored.
            modules[catalog.Uri.ToString()].Loaded = true;
        }

        internal void SetModules(IEnumerable<Module> moduleList)
        {
            // Clearing first makes a reload replace the list; the catalog map is not cleared, and
            // a duplicate URI in moduleList makes Add throw, leaving the map partly filled.
            modules.Clear();

            foreach (var module in moduleList)
                modules.Add(module.Uri.ToString(), module);
        }
        #endregion // Internal methods
    }
}
