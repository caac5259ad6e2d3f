using MediaOwl.Common.ScreenManagement;

namespace MediaOwl.Common
{
    using MediaOwl.Common.Busy;
    using MediaOwl.Common.Dialog;
    using MediaOwl.Common.ViewModels;

    /// <summary>
    /// Factory methods that build coroutine results; nothing is shown until the result is executed.
    /// </summary>
    public static class Show
    {
        #region Public Properties and Indexers

        /// <summary>
        /// Shows a child viewmodel in the attribute ScreenId defined
        /// </summary>
        /// <typeparam name="TChild"></typeparam>
        /// <param name="screenId"></param>
        /// <returns></returns>
        public static OpenChildResult<TChild> Child<TChild>(string screenId = null) where TChild : class
        {
            return new OpenChildResult<TChild>(screenId);
        }

        /// <summary>
        /// Shows a child with the specified viewmodel
        /// </summary>
        /// <typeparam name="TChild"></typeparam>
        /// <param name="child"></param>
        /// <param name="screenId"></param>
        /// <returns></returns>
        public static OpenChildResult<TChild> Child<TChild>(TChild child, string screenId = null)
            where TChild : class
        {
            return new OpenChildResult<TChild>(child, screenId);
        }

        #endregion

        /// <summary>
        /// Shows an indeterminate indicator, or reuses the parent's current one if it is already
        /// busy.
        /// </summary>
        public static ShowBusy Busy(IBusyCapable parent)
        {
            return new ShowBusy(parent);
        }

        /// <summary>
        /// With DialogBusyViewModel, a target above 0 switches to percentage progress, and a target
        /// at or below 0 leaves the indicator as it was.
        /// </summary>
        public static ShowBusy Busy(IBusyCapable parent, double targetValue)
        {
            return new ShowBusy(parent, targetValue);
        }

        /// <summary>
        /// Hides the parent's indicator and completes at once.
        /// </summary>
        public static ShowBusy NotBusy(IBusyCapable parent)
        {
            return new ShowBusy(parent, true);
        }

        /// <summary>
        /// Shows any type viewmodel that inherits from DialogScreen
        /// </summary>
        /// <typeparam name="TDialog"></typeparam>
        /// <returns></returns>
        public static ShowDialog<TDialog> Dialog<TDialog>() where TDialog : class, IDialog
        {
            return new ShowDialog<TDialog>();
        }

        /// <summary>
        /// Shows a dialog with the passed dialog's viewmodel
        /// </summary>
        /// <typeparam name="TDialog"></typeparam>
        /// <param name="dialog"></param>
        /// <returns></returns>
        public static ShowDialog<TDialog> Dialog<TDialog>(TDialog dialog) where TDialog : class, IDialog
        {
            return new ShowDialog<TDialog>(dialog);
        }

        /// <summary>
        /// Shows a generic messagebox popup
        /// </summary>
        /// <param name="message"></param>
        /// <param name="title"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static ShowDialog<DialogMessageViewModel> MessageBox(string message, string title = null, DialogType type = DialogType.OkOnly)
        {
            // DialogMessageViewModel is exported NonShared, so each message box gets a fresh
            // instance with its own result.
            var viewModel = Caliburn.Micro.IoC.Get<DialogMessageViewModel>();
            // A null or empty title shows as "Dialog".
            viewModel.WithData(message, title, type);
            return new ShowDialog<DialogMessageViewModel>(viewModel);
        }

    }
}
