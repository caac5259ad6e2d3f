/*
 * Application class whose constructor loads the markup and resources declared in its XAML.
 */
using System.Windows;

namespace MediaOwl.Cryptos
{
    public partial class App : Application 
    {
        public App()
        {
            InitializeComponent();
        }
    }
}
