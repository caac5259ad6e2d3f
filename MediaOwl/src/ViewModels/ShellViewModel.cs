/*
 * The application's root conductor. On start it shows the module screen and loads the module list.
 * An ErrorMessage published anywhere becomes a message dialog in the active screen.
 */
using System.ComponentModel.Composition;
using Caliburn.Micro;
using MediaOwl.Common;
using MediaOwl.Common.Dialog;
using MediaOwl.Common.Messages;
using MediaOwl.Common.ViewModels;

namespace MediaOwl.ViewModels
{
    /// <summary>
    /// Root: starts on the module screen and shows each error in the active screen's dialog queue.
    /// </summary>
    [Export]
    public sealed class ShellViewModel : Conductor<object>.Collection.OneActive, IHandle<ErrorMessage>
    {
        private readonly ModuleViewModel moduleViewModel;

        [ImportingConstructor]
        public ShellViewModel(IEventAggregator eventAggregator, ModuleViewModel moduleViewModel)
        {
            this.moduleViewModel = moduleViewModel;
            // Subscribing in the constructor means errors published during start-up already reach
            // Handle.
            eventAggregator.Subscribe(this);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The screen is activated before its coroutine runs, so it is visible while the list
            // loads.
            ActivateItem(moduleViewModel);
            Run.Coroutine(moduleViewModel.LoadModuleList());
        }

        public void Handle(ErrorMessage message)
        {
            // Only the exception's Message is shown, and the dialog goes to the active screen's
            // dialog queue.
            Run.Coroutine(
                Show.Dialog<DialogMessageViewModel>().In(ActiveItem as IDialogCapable).Configured(
                    x => x.WithData(message.Error.Message, "Error")));
        }
    }
}
