/*
 * A Caliburn.Micro Screen base for dialogs that carries a message, a result code, an optional
 * result value and an error. Each property raises change notification for binding. The result is
 * set to None when the screen initializes. Subclasses set DialogMessageResult and then close the
 * screen; only a deactivation that closes it raises Completed, carrying that result and the error.
 * ShowDialog listens to this event to finish its own coroutine step.
 */
namespace MediaOwl.Common.Dialog
{
    using System;

    using Caliburn.Micro;

    public class DialogScreen : Screen, IDialog
    {
        #region Fields

        private string dialogMessage;

        public string DialogMessage
        {
            get
            {
                return this.dialogMessage;
            }
            set
            {
                this.dialogMessage = value;
                this.NotifyOfPropertyChange(() => DialogMessage);
            }
        }
        #endregion

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Caliburn.Micro runs OnInitialize only on first activation, so a reused instance
            // keeps its last result unless something else resets it (DialogMessageViewModel does
            // so whenever DialogType is set).
            this.DialogMessageResult = DialogResult.None;
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            // A deactivation that does not close the screen, such as a conductor switching to
            // another screen, raises nothing, so listeners hear only when the dialog actually
            // closes.
            if (close)
            {
                this.Completed(
                    this,
                    new DialogResultEventArgs
                        {
                            DialogResult = this.DialogMessageResult,
                            Error = this.DialogError
                        });
            }
        }


        #region Properties

        private Exception dialogError;

        private DialogResult dialogMessageResult;

        /// <summary>
        /// DialogResultValue is not put into the Completed event args; listeners must read it from
        /// the dialog itself.
        /// </summary>
        private object dialogResultValue;

        /// <summary>
        ///   Gets or sets the dialog error.
        /// </summary>
        /// <value>The dialog error.</value>
        public Exception DialogError
        {
            get
            {
                return this.dialogError;
            }

            set
            {
                this.dialogError = value;
                this.NotifyOfPropertyChange(() => this.DialogError);
            }
        }

        /// <summary>
        ///  Gets or sets the dialog message result.
        /// </summary>
        /// <value>The dialog message result.</value>
        public DialogResult DialogMessageResult
        {
            get
            {
                return this.dialogMessageResult;
            }

            set
            {
                this.dialogMessageResult = value;
                this.NotifyOfPropertyChange(() => this.DialogMessageResult);
            }
        }

        /// <summary>
        /// Gets or sets the dialog result value.
        /// </summary>
        /// <value>The dialog result value.</value>
        public object DialogResultValue
        {
            get
            {
                return this.dialogResultValue;
            }

            set
            {
                this.dialogResultValue = value;
                this.NotifyOfPropertyChange(() => this.DialogResultValue);
            }
        }

        #endregion

        #region Public Events

        /// <summary>
        /// The <see cref="Completed"/> event.
        /// </summary>
        public event EventHandler<DialogResultEventArgs> Completed = delegate { };

        #endregion
    }
}
