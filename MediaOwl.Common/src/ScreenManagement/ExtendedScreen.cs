/*
 * Screen base class that queues dialogs and tracks a busy view model. Dialogs go into a one-active
 * conductor: ShowDialog adds them, and each change to the item list activates the first item whose
 * DialogMessageResult is still None, so dialogs appear one after another. Busy state is simply
 * whether a busy view model is set. ViewInitiallyLoaded is called on the first view load only.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using MediaOwl.Common.Busy;
using MediaOwl.Common.Dialog;

namespace MediaOwl.Common.ScreenManagement
{
    public class ExtendedScreen : Screen, IDialogCapable, IBusyCapable, IScreenExtensions
    {
        private bool initialLoading;

        public ExtendedScreen()
        {
            initialLoading = true;

            // The conductor is activated up front so that the dialogs it activates later are
            // activated too.
            DialogConductor = new Conductor<IDialog>.Collection.OneActive();
            DialogConductor.Activate();
            // Every add or remove runs this handler: with no active dialog the binding is told
            // that ActiveDialog changed, and then the next queued dialog, if any, is activated.
            DialogConductor.Items.CollectionChanged += delegate
                { 
                if (ActiveDialog == null)
                {
                        NotifyOfPropertyChange(() => ActiveDialog);
                }

                ActivateQueuedDialog();
            };
        }

        public bool HasActiveDialog
        {
            get { return ActiveDialog != null; }
        }

        public IDialog ActiveDialog
        {
            get { return DialogConductor.ActiveItem; }
        }

        public Conductor<IDialog>.Collection.OneActive DialogConductor { get; private set; }

        public void ShowDialog(IDialog dialog)
        {
            // Null dialogs and dialogs already in the list are ignored, so the same dialog is
            // never queued twice.
            if(dialog == null || DialogConductor.Items.Contains(dialog))
            {
                return;
            }

            DialogConductor.Items.Add(dialog);

            if(HasActiveDialog)
            {
                return;
            }

            ActivateQueuedDialog();
        }

        private void ActivateQueuedDialog()
        {
            if(DialogConductor.Items.Count == 0)
            {
                return;
            }

            // Dialogs that already have a result are skipped; when none is left, nothing is
            // activated.
            var queuedDialog =
                DialogConductor.Items.FirstOrDefault(x => x.DialogMessageResult == DialogResult.None);

            if(queuedDialog == null)
            {
                return;
            }

            DialogConductor.ActivateItem(queuedDialog);
            NotifyOfPropertyChange(() => ActiveDialog);
        }

        public bool IsBusy
        {
            // IsBusy raises no change notice of its own; only CurrentBusyViewModel does.
            get { return CurrentBusyViewModel != null; }
        }

        private IBusy currentBusyViewModel;

        public IBusy CurrentBusyViewModel
        {
            get { return currentBusyViewModel; }
            private set
            {
                if(currentBusyViewModel == value)
                    return;

                currentBusyViewModel = value;
                NotifyOfPropertyChange(() => CurrentBusyViewModel);
            }
        }

        public void ShowBusy(IBusy busyViewModel)
        {
            CurrentBusyViewModel = busyViewModel;
        }

        public void HideBusy()
        {
            CurrentBusyViewModel = null;
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            // initialLoading is cleared after the first load, so later reloads of the view do not
            // call ViewInitiallyLoaded again.
            if (initialLoading && ViewInitiallyLoaded != null)
                ViewInitiallyLoaded(view);

            initialLoading = false;
        }


        public Action<object> ViewInitiallyLoaded { get; set; }
     
    }
}
