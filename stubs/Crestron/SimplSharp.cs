// Stand-in for the Crestron SDK (the control processor's SDK is not available here).
// Only the members that the library and the SIMPL+ modules call are provided.
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;

namespace Crestron.SimplSharp
{
    /// <summary>A string passed between SIMPL+ and SIMPL#.</summary>
    public class SimplSharpString
    {
        private readonly string value;

        public SimplSharpString(string value) { this.value = value; }

        public override string ToString() => value;

        public static implicit operator SimplSharpString(string value) => new SimplSharpString(value);

        public static implicit operator string(SimplSharpString value) => value == null ? null : value.value;
    }

    /// <summary>A re-entrant lock.</summary>
    public class CCriticalSection
    {
        private readonly object sync = new object();

        public void Enter() => Monitor.Enter(sync);

        public void Leave() => Monitor.Exit(sync);
    }

    /// <summary>An auto-reset event, initially not signalled.</summary>
    public class CEvent
    {
        private readonly EventWaitHandle handle = new EventWaitHandle(false, EventResetMode.AutoReset);

        public CEvent() { }

        public void Close() => handle.Dispose();

        public bool Reset() => handle.Reset();

        public bool Set() => handle.Set();

        /// <summary>Waits up to timeoutMs milliseconds (-1 waits forever); true when signalled.</summary>
        public bool Wait(int timeoutMs) => handle.WaitOne(timeoutMs);
    }

    /// <summary>A mutex owned by the thread that takes it.</summary>
    public class CMutex
    {
        private readonly Mutex mutex = new Mutex(false);

        public CMutex() { }

        public void Close() => mutex.Dispose();

        public void ReleaseMutex() => mutex.ReleaseMutex();

        public bool WaitForMutex()
        {
            try
            {
                return mutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
                return true;
            }
        }
    }

    /// <summary>The processor's console, here standard output.</summary>
    public static class CrestronConsole
    {
        private static readonly object sync = new object();

        public static void PrintLine(string message)
        {
            lock (sync)
            {
                Console.Out.WriteLine(message);
                Console.Out.Flush();
            }
        }
    }

    /// <summary>Network settings of this machine.</summary>
    public static class CrestronEthernetHelper
    {
        public enum ETHERNET_PARAMETER_TO_GET
        {
            GET_MAC_ADDRESS,
        }

        /// <summary>
        /// The MAC address: the first non-loopback one, as lower-case hex pairs joined by ':'.
        /// </summary>
        public static string GetEthernetParameter(ETHERNET_PARAMETER_TO_GET parameter, short ethernetAdapterId)
        {
            try
            {
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    {
                        continue;
                    }
                    byte[] bytes = nic.GetPhysicalAddress().GetAddressBytes();
                    if (bytes.Length == 0 || bytes.All(b => b == 0))
                    {
                        continue;
                    }
                    return string.Join(":", bytes.Select(b => b.ToString("x2")));
                }
            }
            catch (NetworkInformationException)
            {
            }
            return "00:00:00:00:00:00";
        }
    }
}

namespace Crestron.SimplSharp.CrestronIO
{
    public static class Directory
    {
        /// <summary>
        /// The folder where the program keeps its files: SIMPL_APP_DIR when set (created if
        /// missing), else the current directory.
        /// </summary>
        public static string GetApplicationRootDirectory()
        {
            string dir = Environment.GetEnvironmentVariable("SIMPL_APP_DIR");
            if (!string.IsNullOrEmpty(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
                return dir;
            }
            return System.IO.Directory.GetCurrentDirectory();
        }
    }
}

namespace Crestron.SimplSharp.Cryptography
{
    /// <summary>Hands on to the .NET MD5 implementation.</summary>
    public class MD5
    {
        private readonly System.Security.Cryptography.MD5 inner;

        private MD5(System.Security.Cryptography.MD5 inner)
        {
            this.inner = inner;
        }

        public static MD5 Create() => new MD5(System.Security.Cryptography.MD5.Create());

        public byte[] ComputeHash(byte[] buffer) => inner.ComputeHash(buffer);
    }
}
