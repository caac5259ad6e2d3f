namespace MediaOwl.Core.Modularity
{
    using System;

    using Caliburn.Micro;

    /// <summary>
    /// Holds a module's name, location, load state and selection state as bindable properties; each
    /// setter raises change notification through PropertyChangedBase.
    /// </summary>
    public class Module : PropertyChangedBase
    {
        private string name;

        private Uri uri;

        private bool loaded;

        private bool selected;

        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
                // Notification fires on every assignment, even when the value is unchanged; the
                // lambda gives the property name checked at compile time.
                this.NotifyOfPropertyChange(() => this.Name);
            }
        }

        public Uri Uri
        {
            get
            {
                return this.uri;
            }

            set
            {
                this.uri = value;
                this.NotifyOfPropertyChange(() => this.Uri);
            }
        }

        /// <summary>
        /// This class only stores and announces the flag, so whatever loads the module must set it.
        /// </summary>
        public bool Loaded
        {
            get
            {
                return this.loaded;
            }

            set
            {
                this.loaded = value;
                this.NotifyOfPropertyChange(() => this.Loaded);
            }
        }

        /// <summary>
        /// Setting this leaves other modules' Selected flags untouched.
        /// </summary>
        public bool Selected
        {
            get
            {
                return this.selected;
            }

            set
            {
                this.selected = value;
                this.NotifyOfPropertyChange(() => this.Selected);
            }
        }
    }
}
