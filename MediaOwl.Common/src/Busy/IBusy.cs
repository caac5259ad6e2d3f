namespace MediaOwl.Common.Busy
{
    /// <summary>
    /// A busy indicator that ShowBusy configures and hands to an <see cref="IBusyCapable"/> parent.
    /// </summary>
    public interface IBusy
    {
        #region Public Methods and Operators

        void WithTargetValue(double targetValue);

        #endregion
    }
}
