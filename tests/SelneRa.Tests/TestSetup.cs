using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace SelneRa.Tests
{
    internal static class TestSetup
    {
        /// <summary>
        /// Keeps the settings file of the tests in a folder of their own, before the settings load.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void UseOwnSettingsFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "SelneRa.Tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
        }

        /// <summary>The server stand-in, on a free loopback port, for all tests.</summary>
        internal static readonly string ServerAddress = StartServer();

        private static string StartServer()
        {
            var address = FreeLoopbackAddress();
            new Server.HistoryServer(address);
            return address;
        }

        /// <summary>A loopback address where nothing listens.</summary>
        internal static string FreeLoopbackAddress()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port;
        }

        /// <summary>Runs the window messages until the condition holds, for ten seconds at most.</summary>
        internal static void PumpUntil(Func<bool> condition)
        {
            var end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
