/*
 * Screen with a typed parent workspace and ordering data: a home-screen flag, a sort order that
 * defaults to 1000, and a screen id that raises change notices.
 */
using Caliburn.Micro;

namespace MediaOwl.Common.ScreenManagement
{
    public class Workitem<TParentWorkspace> : ExtendedScreen, IWorkitem<TParentWorkspace>
        where TParentWorkspace : class, IWorkspace
    {
        private string screenId;
        private bool isHomeScreen;
        private int order;

        public Workitem()
        {
            IsHomeScreen = false;
            Order = 1000;
        }

        /// <summary>
        /// IsHomeScreen and Order raise no change notices.
        /// </summary>
        public bool IsHomeScreen
        {
            get { return isHomeScreen; }
            set { isHomeScreen = value; }
        }
		
        public int Order
        {
            get { return order; }
            set { order = value; }
        }

        public TParentWorkspace TypedParent
        {
            // Null when there is no parent or when the parent is not a TParentWorkspace.
            get { return Parent as TParentWorkspace; }
        }

        public string ScreenId
        {
            get { return screenId; }
            set
            {
                screenId = value;
                NotifyOfPropertyChange(() => ScreenId);
            }
        }
    }

}
