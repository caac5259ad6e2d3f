using Caliburn.Micro;

namespace MediaOwl.Common.ScreenManagement
{
    /// <summary>
    /// A module's workspace; the main screen lists the workspaces by Order.
    /// </summary>
    public interface IWorkspace : IScreen
    {
        int Order { get; }
    }
}
