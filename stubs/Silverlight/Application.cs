// Stand-in for Silverlight's System.Windows.Application and the plug-in's SilverlightHost.
// The plug-in (here stubs/Host or a test) sets Host.Source, creates the application and calls
// Start, which raises Startup. LoadComponent builds no visual tree: nothing is drawn here; it only
// creates the objects that an application's XAML declares in Application.Resources, as the
// Silverlight XAML parser would (the bootstrapper is declared there).
using System;
using System.Linq;
using System.Windows.Interop;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        private const string ComponentMarker = ";component/";

        public Application()
        {
            Current = this;
            Host = new SilverlightHost();
        }

        public static Application Current { get; private set; }

        public SilverlightHost Host { get; private set; }

        public event EventHandler Startup = delegate { };

        /// <summary>
        /// What the plug-in does once the application is created.
        /// </summary>
        public void Start()
        {
            Startup(this, EventArgs.Empty);
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            if (!(component is Application))
                return;

            var location = resourceLocator.OriginalString;
            var assembly = component.GetType().Assembly;
            using (var stream = assembly.GetManifestResourceStream(location.Substring(location.IndexOf(ComponentMarker) + ComponentMarker.Length)))
            {
                var resources = XElement.Load(stream).Elements().FirstOrDefault(x => x.Name.LocalName == "Application.Resources");
                if (resources == null)
                    return;

                foreach (var element in resources.Elements())
                {
                    // xmlns="clr-namespace:Namespace" or "clr-namespace:Namespace;assembly=Name"
                    var parts = element.Name.NamespaceName.Substring("clr-namespace:".Length).Split(';');
                    var typeName = parts[0] + "." + element.Name.LocalName;
                    var type = parts.Length > 1 ? Type.GetType(typeName + ", " + parts[1].Substring("assembly=".Length)) : assembly.GetType(typeName);
                    Activator.CreateInstance(type);
                }
            }
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        /// <summary>
        /// The URI of the application's XAP; relative URIs of the application resolve against it.
        /// </summary>
        public Uri Source { get; set; }
    }
}
