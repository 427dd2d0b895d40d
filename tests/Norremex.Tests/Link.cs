/*
 * Starts socat to make two linked raw pseudo-terminals under a fresh temp folder. When asked, it
 * puts a GimbalDevice on one end, and it opens a Communicator on the other end with a callback
 * that counts lost connections. Tests share Global.Informations, so parallel runs are switched off
 * and Dispose clears it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Norremex.Communication;
using Norremex.Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Norremex.Tests
{
    /// <summary>
    /// A socat pseudo-terminal pair: the tool's Communicator on one end, the stand-in gimbal
    /// (optional) on the other.
    /// </summary>
    sealed class Link : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly Process socat;
        public readonly GimbalDevice Device;
        public readonly Communicator Comm;
        public readonly CommunicationProcess Process;
        public int LostConnections;

        public Link(bool withDevice = true)
        {
            Directory.CreateDirectory(folder);
            string host = Path.Combine(folder, "host"), device = Path.Combine(folder, "device");
            socat = System.Diagnostics.Process.Start("socat", $"pty,raw,echo=0,link={host} pty,raw,echo=0,link={device}");
            // The links exist only once socat is running, so this waits up to 100 × 20 ms, about 2
            // s, for both before anything opens them.
            for (int i = 0; i < 100 && !(File.Exists(host) && File.Exists(device)); i++)
                Thread.Sleep(20);
            if (withDevice)
                Device = new GimbalDevice(device);
            Comm = new Communicator(host, () => LostConnections++, null);
            Assert.True(Comm.Open());
            Process = new CommunicationProcess(Comm);
        }

        public void StopSocat()
        {
            socat.Kill();
            socat.WaitForExit();
        }

        public void Dispose()
        {
            Comm.Close();
            Device?.Dispose();
            // A test may already have killed socat through StopSocat.
            if (!socat.HasExited)
                StopSocat();
            Directory.Delete(folder, true);
            Global.Informations.Clear();
        }
    }
}
