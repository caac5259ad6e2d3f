using Caliburn.Micro;

namespace MediaOwl.Common.ScreenManagement
{
    /// <summary>
    /// A screen of a workspace. Covariant, so the work items of a given workspace are also work
    /// items of IWorkspace.
    /// </summary>
    public interface IWorkitem<out TParentWorkspace> : IScreen
        where TParentWorkspace : class, IWorkspace
    {
        bool IsHomeScreen { get; }

        int Order { get; }

        TParentWorkspace TypedParent { get; }

        string ScreenId { get; }
    }
}
