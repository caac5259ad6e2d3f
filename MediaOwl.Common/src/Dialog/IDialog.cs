namespace MediaOwl.Common.Dialog
{
    using System;

    using Caliburn.Micro;

    /// <summary>
    /// A dialog screen: closing it raises Completed with its result and error.
    /// </summary>
    public interface IDialog : IScreen
    {
        #region Public Properties and Indexers

        Exception DialogError { get; }

        DialogResult DialogMessageResult { get; }

        #endregion

        #region Public Events

        event EventHandler<DialogResultEventArgs> Completed;

        #endregion
    }
}
