/*
 * Partial view class whose constructor only runs InitializeComponent to load its markup.
 */
using System.Windows.Controls;

namespace MediaOwl.Views
{
    public partial class ShellView
    {
        public ShellView()
        {
            InitializeComponent();
        }
    }
}
