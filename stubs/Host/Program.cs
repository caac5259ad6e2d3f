// Stand-in for the Silverlight plug-in, doing its part only: it points Host.Source at the
// ClientBin beside this program (the build puts the module list and the modules' XAPs there),
// creates the application, which creates the bootstrapper that App.xaml declares, and raises
// Startup. Nothing is drawn: once the module screen has its list, it prints that screen's title and
// each module, then ends.
using System;
using System.IO;
using System.Threading;
using Caliburn.Micro;
using MediaOwl;
using MediaOwl.ViewModels;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            var app = new App();
            app.Host.Source = new Uri(Path.Combine(AppContext.BaseDirectory, "ClientBin", "MediaOwl.xap"));
            app.Start();

            var screen = IoC.Get<ModuleViewModel>();
            SpinWait.SpinUntil(() => !screen.IsBusy, TimeSpan.FromSeconds(30));

            Console.WriteLine(screen.DisplayName);
            foreach (var module in screen.Modules)
                Console.WriteLine("[{0}] {1} ({2})", module.Selected ? "x" : " ", module.Name, module.Uri);
        }
    }
}
