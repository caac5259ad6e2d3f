/*
 * Code-behind for the module workspace control; it only loads its XAML.
 */
using System.Windows.Controls;

namespace MediaOwl.Cryptos.Views
{
    public partial class CryptosView : UserControl
    {
        public CryptosView()
        {
            InitializeComponent();
        }
    }
}
