// Stand-in for Caliburn.Micro 1.x's window manager. No window is drawn: ShowDialog activates the
// model, and the model's TryClose (it has no parent) deactivates it with close.
namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        void ShowDialog(object rootModel);
    }

    public class WindowManager : IWindowManager
    {
        public void ShowDialog(object rootModel)
        {
            var activate = rootModel as IActivate;
            if (activate != null)
                activate.Activate();
        }
    }
}
