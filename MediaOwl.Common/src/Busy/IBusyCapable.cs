namespace MediaOwl.Common.Busy
{
    /// <summary>
    /// A screen that can show one busy indicator at a time.
    /// </summary>
    public interface IBusyCapable
    {
        #region Public Properties and Indexers

        bool IsBusy { get; }

        IBusy CurrentBusyViewModel { get; }

        #endregion

        #region Public Methods and Operators

        void ShowBusy(IBusy busyViewModel);

        void HideBusy();

        #endregion
    }
}
