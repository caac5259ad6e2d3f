using System.Windows.Controls;

namespace MediaOwl.Common.ControlTemplates
{
    /// <summary>
    /// The key of the default style in Themes/generic.xaml that WorkitemControl uses: its content
    /// with the dialog and busy overlays over it.
    /// </summary>
    public class WorkspaceControl : ContentControl
    {
    }
}
