/*
 * Screen where the user picks modules to load, with an option to save that choice in the settings
 * for the next start. Its actions are Caliburn.Micro coroutines that yield IResults from the
 * settings and module managers, wrapped in busy indicators, so each step runs after the one before
 * it. LoadModuleList does its work only until it has completed once. It fetches the settings and
 * the module list, then starts a separate coroutine for any saved selection. LoadModules can save
 * the selection, loads each chosen URI and shows MainViewModel in the parent only if no load
 * failed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using MediaOwl.Common;
using MediaOwl.Common.IsolatedStorage;
using MediaOwl.Common.Messages;
using MediaOwl.Common.ScreenManagement;
using MediaOwl.Core.Modularity;

namespace MediaOwl.ViewModels
{
    [Export]
    public sealed class ModuleViewModel : ExtendedScreen
    {
        private readonly IEventAggregator eventAggregator;
        private readonly ISettingsManager settingsManager;
        private readonly IModuleManager moduleManager;
        
        /// <summary>
        /// Set only at the end of LoadModuleList, so once a run has finished, later calls yield
        /// nothing.
        /// </summary>
        private bool initialized;
        private bool saveForNextStart;
        private bool unloadModulesAvailable;

        [ImportingConstructor]
        public ModuleViewModel(IEventAggregator eventAggregator, ISettingsManager settingsManager, IModuleManager moduleManager)
        {
            this.eventAggregator = eventAggregator;
            this.settingsManager = settingsManager;
            this.moduleManager = moduleManager;

            DisplayName = Resources.Captions.ModuleScreenTitle;
        }

        /// <summary>
        /// Each read builds a fresh collection from the manager, so bound views are refreshed by
        /// property-change notifications.
        /// </summary>
        public BindableCollection<Module> Modules { get { return moduleManager.Modules; } }
        public bool SaveForNextStart
        {
            get { return saveForNextStart; }
            set
            {
                saveForNextStart = value;
                NotifyOfPropertyChange(() => SaveForNextStart);
            }
        }

        public bool UnloadModulesAvailable
        {
            get { return unloadModulesAvailable; }
            set
            {
                unloadModulesAvailable = value;
                NotifyOfPropertyChange(() => UnloadModulesAvailable);
            }
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            // Refreshes the loaded states on every activation so UnloadModulesAvailable matches
            // the current catalogs.
            Run.Coroutine(GetLoadedModules());
        }

        // Download the module list and load the modules which were stored in the settings.
        public IEnumerable<IResult> LoadModuleList()
        {
            if(!initialized)
            {
                yield return Show.Busy(this);

                Settings settings = null;
                // A failure is published as an error and leaves settings null, which skips the
                // saved-selection step below.
                yield return settingsManager.GetSettings(x => settings = x, x => eventAggregator.Publish(new ErrorMessage(x)));

                // Fetched before the saved selection is loaded, so the module list is in place
                // first.
                yield return moduleManager.LoadModuleList(x => NotifyOfPropertyChange(() => Modules),
                                                              x => eventAggregator.Publish(new ErrorMessage(x)));

                // Load the modules previously saved to the setttigs.
                if (settings != null &&
                    settings.SavedModuleSelection.Count > 0)
                {
                    // Saved entries are strings rebuilt as relative URIs; because a list is
                    // passed, LoadModules does not save the settings again.
                    Run.Coroutine(
                        LoadModules(
                            settings.SavedModuleSelection.Select(
                                y =>
                                new Uri(y, UriKind.Relative))));
                }

                yield return Show.NotBusy(this);

                initialized = true;
            }
        }

        public IEnumerable<IResult> LoadModules()
        {
            // Passing null means the current selection is loaded and may be saved.
            return LoadModules(null);
        }

        private IEnumerable<IResult> LoadModules(IEnumerable<Uri> uriList = null)
        {
            yield return Show.Busy(this);

            // Captured by onFail, so a failure in any single module load blocks the navigation at
            // the end.
            var hasError = false;

            Action<Exception> onFail = x =>
                                           {
                                               hasError = true;
                                               eventAggregator.Publish(new ErrorMessage(x));
                                           };

            // If a custom list of uri's is specified we won't store that list in the settings.
            if (uriList == null && SaveForNextStart)
            {
                settingsManager.CurrentSettings.SavedModuleSelection.Clear();
                settingsManager.CurrentSettings.SavedModuleSelection.AddRange(Modules.Where(x => x.Selected).Select(x=> x.Uri.ToString()));
                yield return settingsManager.SaveSettings();
            }

            // Deferred LINQ, evaluated when the foreach runs; for example, three modules with two
            // selected yield two LoadModule results, in list order.
            uriList = uriList ?? Modules.Where(x => x.Selected).Select(x => x.Uri);

            foreach (var uri in uriList)
            {
                yield return moduleManager.LoadModule(uri, () => NotifyOfPropertyChange(() => Modules), onFail);
            }

            // Any failure skips showing MainViewModel, but NotBusy below still runs.
            if (!hasError)
                yield return Show.Child<MainViewModel>().In(Parent);

            yield return Show.NotBusy(this);
        }

        public IEnumerable<IResult> RemoveModules()
        {
            // Deferred sequence: the coroutine gets one RemoveModule result for each module that
            // was loaded when Modules was read here.
            return Modules.Where(x => x.Loaded).Select(module => moduleManager.RemoveModule(module.Uri, () =>
                                                          {
                                                              // Runs after each successful removal: it resets
                                                              // every selection, notifies the view and turns
                                                              // unloading off, even if other removals are still
                                                              // pending.
                                                              Modules.Clear();
                                                              Modules.AddRange(moduleManager.Modules);
                                                              Modules.Apply(x => x.Selected = false);
                                                              NotifyOfPropertyChange(() => Modules);
                                                              UnloadModulesAvailable = false;
                                                          },
                                                          x =>
                                                          eventAggregator.Publish(new ErrorMessage(x))));
        }

        public IEnumerable<IResult> GetLoadedModules()
        {
            yield return moduleManager.GetLoadedModules(x => NotifyOfPropertyChange(() => Modules), x => eventAggregator.Publish( new ErrorMessage(x)));
            // Evaluated after the manager result completes; for example, two loaded modules give a
            // count of 2, so unloading becomes available.
            UnloadModulesAvailable = Modules.Where(x => x.Loaded).Count() > 0;
        }
    }
}
