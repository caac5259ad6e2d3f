/*
 * A message-box dialog built on DialogScreen and exported by MEF as non-shared. WithData sets the
 * title, the message and the DialogType. Setting DialogType clears all button flags and the
 * result, then turns on the flags for that type, which the view binds to. Each button command
 * stores its DialogResult and calls TryClose; the closing deactivation then makes DialogScreen
 * raise Completed with that result.
 */
namespace MediaOwl.Common.ViewModels
{
    using System.ComponentModel.Composition;
    using System.Windows;

    using Caliburn.Micro;

    using MediaOwl.Common.Dialog;
    using MediaOwl.Common.Messages;

    [Export,
     PartCreationPolicy(CreationPolicy.NonShared)]
    public class DialogMessageViewModel : DialogScreen
    {
        #region Fields

        private bool hasCancel;

        private bool hasIgnore;

        private bool hasNo;

        private bool hasOk;

        private bool hasRetry;

        private bool hasYes;

        #endregion

        #region Public Properties and Indexers

        private DialogType dialogType;

        public DialogType DialogType
        {
            get
            {
                return this.dialogType;
            }
            set
            {
                this.dialogType = value;
                this.NotifyOfPropertyChange(() => this.DialogType);
                // The setter has no equality check, so ModifyDialog runs on every assignment and
                // resets DialogMessageResult to None as well as the button flags.
                this.ModifyDialog();
            }
        }

        public bool HasOk
        {
            get
            {
                return this.hasOk;
            }
            set
            {
                this.hasOk = value;
                this.NotifyOfPropertyChange(() => this.HasOk);
            }
        }

        public bool HasCancel
        {
            get
            {
                return this.hasCancel;
            }
            set
            {
                this.hasCancel = value;
                this.NotifyOfPropertyChange(() => this.HasCancel);
            }
        }

        public bool HasYes
        {
            get
            {
                return this.hasYes;
            }
            set
            {
                this.hasYes = value;
                this.NotifyOfPropertyChange(() => this.HasYes);
            }
        }

        public bool HasNo
        {
            get
            {
                return this.hasNo;
            }
            set
            {
                this.hasNo = value;
                this.NotifyOfPropertyChange(() => this.HasNo);
            }
        }

        public bool HasIgnore
        {
            get
            {
                return this.hasIgnore;
            }
            set
            {
                this.hasIgnore = value;
                this.NotifyOfPropertyChange(() => this.HasIgnore);
            }
        }

        public bool HasRetry
        {
            get
            {
                return this.hasRetry;
            }
            set
            {
                this.hasRetry = value;
                this.NotifyOfPropertyChange(() => this.HasRetry);
            }
        }

        #endregion

        #region Public Methods and Operators

        public void WithData(string message, string title = null, DialogType type = DialogType.OkOnly)
        {
            // A null or empty title falls back to "Dialog".
            this.DisplayName = string.IsNullOrEmpty(title) ? "Dialog" : title;
            this.DialogMessage = message;
            // Assigning through the property rather than the field is what runs ModifyDialog and
            // sets up the buttons.
            this.DialogType = type;

        }

        #endregion

        #region Methods

        private void ModifyDialog()
        {
            // All flags are cleared first so that switching, for example, from YesNoCancel to
            // OkOnly leaves only Ok visible.
            this.HasCancel = false;
            this.HasIgnore = false;
            this.HasNo = false;
            this.HasOk = false;
            this.HasRetry = false;
            this.HasYes = false;
            this.DialogMessageResult = DialogResult.None;

            // For example, YesNoCancel sets Yes, No and Cancel to true while Ok, Ignore and Retry
            // stay false; a DialogType with no case here leaves every button hidden.
            switch (this.DialogType)
            {
                case DialogType.IgnoreRetry:
                    this.HasIgnore = this.HasRetry = true;
                    break;
                case DialogType.OkCancel:
                    this.HasOk = this.HasCancel = true;
                    break;
                case DialogType.OkOnly:
                    this.HasOk = true;
                    break;
                case DialogType.RetryCancel:
                    this.HasRetry = this.HasCancel = true;
                    break;
                case DialogType.YesNo:
                    this.HasYes = this.HasNo = true;
                    break;
                case DialogType.YesNoCancel:
                    this.HasYes = this.HasNo = this.HasCancel = true;
                    break;
            }
        }

        #endregion

        #region command methods with try close

        /// <summary>
        /// The result must be set before TryClose, because DialogScreen reads DialogMessageResult
        /// during the closing deactivation to build the Completed event args.
        /// </summary>
        public void Ok()
        {
            this.DialogMessageResult = DialogResult.Ok;
            this.TryClose();
        }

        /// <summary>
        /// Cancel, Yes, No, Retry and Ignore follow the same order as Ok: store the result, then
        /// close.
        /// </summary>
        public void Cancel()
        {
            this.DialogMessageResult = DialogResult.Cancel;
            this.TryClose();
        }

        public void Yes()
        {
            this.DialogMessageResult = DialogResult.Yes;
            this.TryClose();
        }

        public void No()
        {
            this.DialogMessageResult = DialogResult.No;
            this.TryClose();
        }

        public void Retry()
        {
            this.DialogMessageResult = DialogResult.Retry;
            this.TryClose();

        }

        public void Ignore()
        {
            this.DialogMessageResult = DialogResult.Ignore;
            this.TryClose();
        }

        #endregion


    }
}
