/*
 * Code-behind for the Caesar cipher user control; the constructor only loads its XAML.
 */
using System.Windows.Controls;
using MediaOwl.Cryptos.ViewModels;

namespace MediaOwl.Cryptos.Views
{
    public partial class CaesarChiffreView : UserControl
    {
        public CaesarChiffreView()
        {
            InitializeComponent();
        }
    }
}
