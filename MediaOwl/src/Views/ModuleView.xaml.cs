/*
 * Code-behind for the module screen view; its constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace MediaOwl.Views
{
    public partial class ModuleView
    {
        public ModuleView()
        {
            InitializeComponent();
        }
    }
}
