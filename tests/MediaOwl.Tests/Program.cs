using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using MediaOwl.ViewModels;
using Xunit;

// IoC, Application.Current and the isolated storage are shared by the whole run.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MediaOwl.Tests
{
    /// <summary>
    /// What the tests share: starting the program as the plug-in does, a ClientBin, waiting, files.
    /// </summary>
    public static class Program
    {
        public static ShellViewModel Start(string clientBin = null)
        {
            var app = new App();
            app.Host.Source = new Uri(Path.Combine(clientBin ?? Path.Combine(AppContext.BaseDirectory, "ClientBin"), "MediaOwl.xap"));
            app.Start();
            return IoC.Get<ShellViewModel>();
        }

        /// <summary>
        /// A ClientBin of the test's own: the built one, less the files named.
        /// </summary>
        public static string ClientBin(params string[] without)
        {
            var built = Path.Combine(AppContext.BaseDirectory, "ClientBin");
            var folder = Directory.CreateTempSubdirectory().FullName;
            foreach (var file in Directory.GetFiles(built, "*", SearchOption.AllDirectories).Select(x => Path.GetRelativePath(built, x)).Except(without))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, file)));
                File.Copy(Path.Combine(built, file), Path.Combine(folder, file));
            }

            return folder;
        }

        /// <summary>
        /// Collects each instance of T that IoC hands out from now on.
        /// </summary>
        public static List<T> Record<T>()
        {
            var handedOut = new List<T>();
            var getInstance = IoC.GetInstance;
            IoC.GetInstance = (type, key) =>
                {
                    var instance = getInstance(type, key);
                    if (instance is T)
                        handedOut.Add((T)instance);
                    return instance;
                };
            return handedOut;
        }

        public static void WaitUntil(Func<bool> condition)
        {
            Assert.True(SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(20)), "timed out");
        }

        public static string TempFile(byte[] content)
        {
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, content);
            return path;
        }

        /// <summary>
        /// The header of a PNG image of the given size: all that the picture viewer reads.
        /// </summary>
        public static byte[] Png(int width, int height)
        {
            return new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, (byte)(width >> 8), (byte)width, 0, 0, (byte)(height >> 8), (byte)height, 8, 6, 0, 0, 0 };
        }
    }
}
