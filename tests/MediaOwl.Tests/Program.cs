using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Threading;
using Caliburn.Micro;
using MediaOwl.Common.ScreenManagement;
using MediaOwl.Cryptos.ViewModels;
using Xunit;

// IoC, Application.Current and the isolated storage are shared by the whole run.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MediaOwl.Tests
{
    /// <summary>
    /// What the tests share: IoC pointed at a MEF container over MediaOwl.Common, waiting, files.
    /// </summary>
    public static class Program
    {
        public static void Start()
        {
            var container = new CompositionContainer(new AggregateCatalog(new AssemblyCatalog(typeof(ExtendedScreen).Assembly), new AssemblyCatalog(typeof(CryptosViewModel).Assembly)));
            var batch = new CompositionBatch();
            batch.AddExportedValue<IWindowManager>(new WindowManager());
            batch.AddExportedValue<IEventAggregator>(new EventAggregator());
            container.Compose(batch);
            IoC.GetInstance = (type, key) => container.GetExportedValue<object>(key ?? AttributedModelServices.GetContractName(type));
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
