namespace MediaOwl.Common.Dialog
{
    /// <summary>
    /// A screen that queues the dialogs shown in it.
    /// </summary>
    public interface IDialogCapable
    {
        #region Public Methods and Operators

        void ShowDialog(IDialog dialog);

        #endregion
    }
}
