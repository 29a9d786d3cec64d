using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;

namespace Korya.Tests
{
    /// <summary>
    /// Starts the translation server stand-in (stubs/TranslationServer) for the test classes that
    /// translate, and stops it when the last of them is done (classes may run in parallel). A
    /// server that was already listening is used as it is and left running.
    /// </summary>
    public sealed class TranslationServerFixture : IDisposable
    {
        private const string StatusUrl = "http://127.0.0.1:6666/NiuTransServer/status";
        private static readonly object gate = new object();
        private static int users;
        private static Process server;

        public TranslationServerFixture()
        {
            lock (gate)
            {
                if (users++ > 0 || IsListening()) return;
                string exe = Path.Combine(Installed.Root, "stubs", "TranslationServer", "bin", "Debug", "net48", "TranslationServer.exe");
                server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
                for (int i = 0; i < 100 && !IsListening(); i++)
                    Thread.Sleep(200);
                if (!IsListening())
                    throw new InvalidOperationException("The translation server stand-in did not start: " + exe);
            }
        }

        private static bool IsListening()
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(StatusUrl);
                request.Timeout = 1000;
                using (request.GetResponse()) return true;
            }
            catch (WebException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            lock (gate)
            {
                if (--users > 0 || server == null) return;
                if (!server.HasExited) server.Kill();
                server.Dispose();
                server = null;
            }
        }
    }
}
