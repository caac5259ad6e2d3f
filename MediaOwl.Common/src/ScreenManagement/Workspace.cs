using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Caliburn.Micro;

namespace MediaOwl.Common.ScreenManagement
{
    /// <summary>
    /// Conducts the screens of a module, one active at a time.
    /// </summary>
    public class Workspace<TChild> : Conductor<TChild>.Collection.OneActive, IWorkspace
        where TChild : class, IWorkitem<IWorkspace>
    {
        private IEnumerable<TChild> childScreens;
        private int order;
        private string iconName;
        private ImageBrush icon;

        public IEnumerable<TChild> ChildScreens
        {
            get { return childScreens; }
            set { childScreens = value; }
        }

        public int Order
        {
            get { return order; }
            set { order = value; }
        }

        public string IconName
        {
            get { return iconName; }
            set { iconName = value; }
        }

        public ImageBrush Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        /// <summary>
        /// Puts the home screens into Items by Order and activates the first.
        /// </summary>
        protected void FillItems()
        {
            Items.AddRange(ChildScreens.Where(x => x.IsHomeScreen).OrderBy(x => x.Order));
            ActivateItem(Items.FirstOrDefault());
        }
    }
}
