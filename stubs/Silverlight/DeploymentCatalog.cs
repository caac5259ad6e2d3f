// Stand-in for Silverlight's MEF DeploymentCatalog (the rest of MEF is the real package).
// DownloadAsync fetches the XAP (a zip) with WebClient, a relative URI resolving against the
// application's Host.Source as in Silverlight, loads each assembly in it and exposes their parts.
using System.ComponentModel;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows;

namespace System.ComponentModel.Composition.Hosting
{
    public class DeploymentCatalog : ComposablePartCatalog
    {
        private readonly AggregateCatalog assemblies = new AggregateCatalog();

        public DeploymentCatalog(Uri uri)
        {
            Uri = uri;
        }

        public event EventHandler<AsyncCompletedEventArgs> DownloadCompleted = delegate { };

        public Uri Uri { get; private set; }

        public override IQueryable<ComposablePartDefinition> Parts
        {
            get { return assemblies.Parts; }
        }

        public void DownloadAsync()
        {
            var client = new WebClient();
            client.OpenReadCompleted += (sender, e) =>
                {
                    var error = e.Error;
                    if (error == null)
                    {
                        try
                        {
                            using (var xap = new ZipArchive(e.Result))
                            {
                                // Loads every .dll entry of the archive; Silverlight's catalog
                                // loads the assemblies that the XAP's AppManifest.xaml lists.
                                foreach (var entry in xap.Entries.Where(x => x.Name.EndsWith(".dll", StringComparison.OrdinalIgnoreCase)))
                                {
                                    using (var stream = entry.Open())
                                    using (var bytes = new MemoryStream())
                                    {
                                        stream.CopyTo(bytes);
                                        // Parts arrive without this catalog raising a change event
                                        // of its own, whereas Silverlight's DeploymentCatalog
                                        // announces them through its Changed event.
                                        assemblies.Catalogs.Add(new AssemblyCatalog(Assembly.Load(bytes.ToArray())));
                                    }
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            error = exception;
                        }
                    }

                    DownloadCompleted(this, new AsyncCompletedEventArgs(error, false, null));
                };
            client.OpenReadAsync(Uri.IsAbsoluteUri ? Uri : new Uri(Application.Current.Host.Source, Uri));
        }
    }
}
