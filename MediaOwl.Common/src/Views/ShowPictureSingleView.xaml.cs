namespace MediaOwl.Common.Views
{
    using System.Windows.Controls;

    public partial class ShowPictureSingleView : UserControl
    {
        #region Constructors and Destructors

        /// <summary>
        /// The view model's Image is shown in the ScrollViewer; IsOriginalSize switches between
        /// original size and fit.
        /// </summary>
        public ShowPictureSingleView()
        {
            // Required to initialize variables
            this.InitializeComponent();
        }

        #endregion
    }
}
