namespace MediaOwl.Common.Dialog
{
    /// <summary>
    /// The buttons that a message dialog offers.
    /// </summary>
    public enum DialogType
    {
        OkOnly,
        OkCancel,
        YesNo,
        YesNoCancel,
        RetryCancel,
        IgnoreRetry,
        Information
    }
}
