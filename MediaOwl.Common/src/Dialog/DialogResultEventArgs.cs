/*
 * Carries a closed dialog's answer, and any error it met, to handlers of the dialog's Completed
 * event.
 */
namespace MediaOwl.Common.Dialog
{
    using System;

    public class DialogResultEventArgs : EventArgs
    {
        #region Public Properties and Indexers

        public DialogResult DialogResult { get; set; }

        public Exception Error { get; set; }

        #endregion
    }
}
