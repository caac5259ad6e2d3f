/*
 * Code-behind for the main view; InitializeComponent loads its markup.
 */
using System.Windows.Controls;

namespace MediaOwl.Views
{
    public partial class MainView
    {
        public MainView()
        {
            InitializeComponent();
        }
    }
}
