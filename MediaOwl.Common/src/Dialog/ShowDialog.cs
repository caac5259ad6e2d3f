namespace MediaOwl.Common.Dialog
{
    using System;

    using Caliburn.Micro;

    using MediaOwl.Common.ViewModels;

    /// <summary>
    /// This class is to show a dialog
    /// </summary>
    /// <typeparam name="TDialog">The unique dialog</typeparam>
    public class ShowDialog<TDialog> : IResult
        where TDialog : class, IDialog
    {
        #region Fields

        /// <summary>
        /// The <see cref="Completed"/> event.
        /// </summary>
        public event EventHandler<ResultCompletionEventArgs> Completed = delegate { };

        private readonly TDialog dialog;

        private Action<TDialog> onConfigure;

        private IDialogCapable parent;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// This constructor is default and it must resolve via the IoC container
        /// </summary>
        public ShowDialog()
        {
            // Resolved when the result is built, not when it runs, so configure and show act on
            // this same instance.
            this.dialog = IoC.Get<TDialog>();
        }

        /// <summary>
        /// This constructor is provided in the instance where the user has more then one dialog and
        /// explicitly wants to show one
        /// </summary>
        /// <param name="dialog">The dialog to be show</param>
        public ShowDialog(TDialog dialog)
        {
            this.dialog = dialog;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// This provides an option to configure the dialog
        /// </summary>
        /// <param name="configure"></param>
        /// <returns></returns>
        public ShowDialog<TDialog> Configured(Action<TDialog> configure)
        {
            this.onConfigure = configure;

            return this;
        }

        /// <summary>
        /// Shows the dialog in the parent's dialog queue instead of through the window manager
        /// </summary>
        /// <param name="dialogParent"></param>
        /// <returns></returns>
        public ShowDialog<TDialog> In(IDialogCapable dialogParent)
        {
            this.parent = dialogParent;

            return this;
        }

        /// <summary>
        ///   Executes the result using the specified context.
        /// </summary>
        /// <param name = "context">The context.</param>
        public void Execute(ActionExecutionContext context)
        {
            // Configuration runs before showing, so the dialog's view binds to the configured
            // values.
            if (this.onConfigure != null) this.onConfigure(this.dialog);

            // The coroutine resumes only when the dialog raises Completed on close; DialogError
            // becomes the result's Error, and a set error stops the rest of the coroutine.
            this.dialog.Completed +=
                (s, a) => this.Completed(this, new ResultCompletionEventArgs { Error = this.dialog.DialogError });

            if (this.parent != null)
                this.parent.ShowDialog(this.dialog);
            else
                IoC.Get<IWindowManager>().ShowDialog(this.dialog);
        }

        #endregion
    }
}
