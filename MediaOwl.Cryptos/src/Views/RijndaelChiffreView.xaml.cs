/*
 * Code-behind for the Rijndael user control; it only loads its XAML.
 */
using System.Windows.Controls;

namespace MediaOwl.Cryptos.Views
{
    public partial class RijndaelChiffreView : UserControl
    {
        public RijndaelChiffreView()
        {
            InitializeComponent();
        }
    }
}
