using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using MediaOwl.Common;
using MediaOwl.Common.ScreenManagement;

namespace MediaOwl.ViewModels
{
    /// <summary>
    /// Main screen: the workspaces of the loaded modules by Order, one active at a time. MEF
    /// recomposes the workspaces as modules load and unload.
    /// </summary>
    [Export]
    public sealed class MainViewModel : Conductor<IWorkspace>.Collection.OneActive, IPartImportsSatisfiedNotification
    {
        [ImportMany(AllowRecomposition = true)]
        public IEnumerable<IWorkspace> Workspaces { get; set; }

        public void OnImportsSatisfied()
        {
            // Workspaces of unloaded modules are closed; the active one stays active if it is kept.
            Items.Except(Workspaces).ToList().Apply(x => DeactivateItem(x, true));
            var active = ActiveItem;

            Items.Clear();
            Items.AddRange(Workspaces.OrderBy(x => x.Order));
            ActivateItem(active ?? Items.FirstOrDefault());
        }

        /// <summary>
        /// Back to the module screen.
        /// </summary>
        public IEnumerable<IResult> ShowModules()
        {
            yield return Show.Child<ModuleViewModel>().In(Parent);
        }
    }
}
