/*
 * Code-behind for the busy dialog's XAML view, which Caliburn.Micro's naming convention pairs with
 * DialogBusyViewModel; the constructor only loads the markup.
 */
namespace MediaOwl.Common.Views
{
    using System.Windows.Controls;

    using Caliburn.Micro;

    public partial class DialogBusyView : UserControl
    {
        #region Constructors and Destructors

        public DialogBusyView()
        {
            // Required to initialize variables
            this.InitializeComponent();
        }

        #endregion
    }
}
