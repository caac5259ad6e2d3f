using System.Collections.Generic;

namespace MediaOwl.Common.IsolatedStorage
{
    /// <summary>
    /// The application's settings, kept as XML in isolated storage.
    /// </summary>
    public class Settings
    {
        private List<string> savedModuleSelection;

        public Settings()
        {
            this.SavedModuleSelection = new List<string>();
        }

        /// <summary>
        /// The URIs of the modules to load at start.
        /// </summary>
        public List<string> SavedModuleSelection
        {
            get { return this.savedModuleSelection; }
            set { this.savedModuleSelection = value; }
        }
    }
}
