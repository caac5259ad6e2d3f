/*
 * Application class; its constructor only loads the companion XAML markup.
 */
using System.Windows;

namespace MediaOwl
{
    public partial class App
    {
        public App()
        {
            InitializeComponent();
        }
    }
}
