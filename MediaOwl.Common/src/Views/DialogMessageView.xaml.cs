/*
 * Code-behind for the message dialog's XAML view, which Caliburn.Micro's naming convention pairs
 * with DialogMessageViewModel; the constructor only loads the markup.
 */
namespace MediaOwl.Common.Views
{
    using System.Windows.Controls;

    using Caliburn.Micro;

    public partial class DialogMessageView : UserControl
    {
        #region Constructors and Destructors

        public DialogMessageView()
        {
            // Required to initialize variables
            this.InitializeComponent();
        }

        #endregion
    }
}
