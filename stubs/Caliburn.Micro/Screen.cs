// Stand-in for Caliburn.Micro 1.x screens and conductors. A screen initializes on its first
// activation and closes through its parent conductor, or, with no parent (a dialog that the
// window manager shows), by deactivating itself with close. A one-active conductor sets the Parent
// of the items in its Items, activates one at a time, and activates or deactivates its active item
// with itself; closing an item deactivates and removes it, leaving no item active.
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Caliburn.Micro
{
    public interface IActivate
    {
        void Activate();
    }

    public interface IDeactivate
    {
        void Deactivate(bool close);
    }

    public interface IChild
    {
        object Parent { get; set; }
    }

    public interface IScreen : IActivate, IDeactivate, IChild, INotifyPropertyChanged
    {
        string DisplayName { get; set; }
    }

    public interface IConductor
    {
        void ActivateItem(object item);

        void DeactivateItem(object item, bool close);
    }

    public class Screen : PropertyChangedBase, IScreen
    {
        private string displayName;
        private object parent;
        private bool isInitialized;

        /// <summary>
        /// Starts null in this stub; a Caliburn.Micro screen starts with its type's full name.
        /// </summary>
        public string DisplayName
        {
            get { return displayName; }
            set
            {
                displayName = value;
                NotifyOfPropertyChange(() => DisplayName);
            }
        }

        public object Parent
        {
            get { return parent; }
            set
            {
                parent = value;
                NotifyOfPropertyChange(() => Parent);
            }
        }

        /// <summary>
        /// Setting it raises no PropertyChanged here, unlike Caliburn.Micro's screen.
        /// </summary>
        public bool IsActive { get; private set; }

        public void Activate()
        {
            if (IsActive)
                return;

            if (!isInitialized)
            {
                isInitialized = true;
                OnInitialize();
            }

            IsActive = true;
            OnActivate();
        }

        public void Deactivate(bool close)
        {
            // An inactive screen returns here even when closing; Caliburn.Micro still runs
            // OnDeactivate(true) for an initialized screen closed while inactive.
            if (!IsActive)
                return;

            IsActive = false;
            OnDeactivate(close);
        }

        public void TryClose()
        {
            var conductor = Parent as IConductor;
            // With no conductor this stub deactivates the screen with close; Caliburn.Micro closes
            // the screen's view instead, and throws NotSupportedException when no view can close.
            if (conductor != null)
                conductor.DeactivateItem(this, true);
            else
                Deactivate(true);
        }

        protected virtual void OnInitialize()
        {
        }

        protected virtual void OnActivate()
        {
        }

        protected virtual void OnDeactivate(bool close)
        {
        }

        /// <summary>
        /// Called when the view is loaded; no view is loaded here.
        /// </summary>
        protected virtual void OnViewLoaded(object view)
        {
        }
    }

    public class Conductor<T>
        where T : class
    {
        public class Collection
        {
            public class OneActive : Screen, IConductor
            {
                private T activeItem;

                public OneActive()
                {
                    Items = new BindableCollection<T>();
                    Items.CollectionChanged += (s, e) =>
                        {
                            if (e.NewItems != null)
                                e.NewItems.OfType<IChild>().Apply(x => x.Parent = this);
                            if (e.Action == NotifyCollectionChangedAction.Remove)
                                e.OldItems.OfType<IChild>().Apply(x => x.Parent = null);
                        };
                }

                public BindableCollection<T> Items { get; private set; }

                public T ActiveItem
                {
                    get { return activeItem; }
                    private set
                    {
                        activeItem = value;
                        NotifyOfPropertyChange(() => ActiveItem);
                    }
                }

                public void ActivateItem(T item)
                {
                    if (item != null && item.Equals(ActiveItem))
                    {
                        if (IsActive)
                            ActivateChild(item);
                        return;
                    }

                    DeactivateChild(ActiveItem, false);
                    if (item != null && !Items.Contains(item))
                        Items.Add(item);

                    ActiveItem = item;
                    if (IsActive)
                        ActivateChild(item);
                }

                public void DeactivateItem(T item, bool close)
                {
                    if (item == null)
                        return;

                    // Closing here never asks the item whether it can close; Caliburn.Micro's
                    // one-active conductor runs its close strategy first and, when the closed item
                    // was active, activates a neighbouring item.
                    if (close && item.Equals(ActiveItem))
                        ActiveItem = null;

                    DeactivateChild(item, close);
                    if (close)
                        Items.Remove(item);
                }

                void IConductor.ActivateItem(object item)
                {
                    ActivateItem((T)item);
                }

                void IConductor.DeactivateItem(object item, bool close)
                {
                    DeactivateItem((T)item, close);
                }

                protected override void OnActivate()
                {
                    ActivateChild(ActiveItem);
                }

                protected override void OnDeactivate(bool close)
                {
                    if (!close)
                    {
                        DeactivateChild(ActiveItem, false);
                        return;
                    }

                    Items.ToList().Apply(x => DeactivateChild(x, true));
                    Items.Clear();
                }

                private static void ActivateChild(T item)
                {
                    var child = item as IActivate;
                    if (child != null)
                        child.Activate();
                }

                private static void DeactivateChild(T item, bool close)
                {
                    var child = item as IDeactivate;
                    if (child != null)
                        child.Deactivate(close);
                }
            }
        }
    }
}
