namespace MediaOwl.Common.Dialog
{
    /// <summary>
    /// None is the default: a dialog that has not been answered.
    /// </summary>
    public enum DialogResult
    {
        None,
        Ok,
        Cancel,
        Yes,
        No,
        Retry,
        Ignore
    }
}
