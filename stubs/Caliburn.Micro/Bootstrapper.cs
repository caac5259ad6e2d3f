// Stand-in for Caliburn.Micro 1.x's Silverlight bootstrapper. Created by the application's XAML, it
// waits for the application's Startup, then points IoC at its overrides, runs Configure and
// activates the root model. There is no view to show: nothing is drawn here.
using System;
using System.Collections.Generic;
using System.Windows;

namespace Caliburn.Micro
{
    public class Bootstrapper<TRootModel>
    {
        public Bootstrapper()
        {
            Application.Current.Startup += OnStartup;
        }

        protected virtual void Configure()
        {
        }

        protected virtual object GetInstance(Type serviceType, string key)
        {
            return Activator.CreateInstance(serviceType);
        }

        protected virtual IEnumerable<object> GetAllInstances(Type serviceType)
        {
            return new[] { Activator.CreateInstance(serviceType) };
        }

        protected virtual void BuildUp(object instance)
        {
        }

        private void OnStartup(object sender, EventArgs e)
        {
            IoC.GetInstance = GetInstance;
            IoC.GetAllInstances = GetAllInstances;
            IoC.BuildUp = BuildUp;

            Configure();

            var root = IoC.GetInstance(typeof(TRootModel), null) as IActivate;
            if (root != null)
                root.Activate();
        }
    }
}
