using System.Text;
using HueBridge;
using SimplHost;
using Xunit;

// The licence service and the program's folder are one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PhilipsHue.Tests
{
    /// <summary>
    /// Collects written lines, so a test can wait for the ones it expects.
    /// </summary>
    internal sealed class Lines : TextWriter
    {
        private readonly List<string> lines = new List<string>();
        private readonly StringBuilder current = new StringBuilder();

        public override Encoding Encoding => Encoding.UTF8;

        public override void Write(char value)
        {
            lock (lines)
            {
                if (value == '\n')
                {
                    lines.Add(current.ToString().TrimEnd('\r'));
                    current.Clear();
                }
                else
                {
                    current.Append(value);
                }
            }
        }

        public string[] All
        {
            get { lock (lines) return lines.ToArray(); }
        }

        public void Clear()
        {
            lock (lines) lines.Clear();
        }

        /// <summary>
        /// Waits until every expected line has been written (a line ending in * matches on its
        /// start).
        /// </summary>
        public void WaitFor(params string[] expected)
        {
            DateTime until = DateTime.UtcNow.AddSeconds(10);
            while (!expected.All(Has) && DateTime.UtcNow < until)
            {
                Thread.Sleep(20);
            }
            Assert.True(expected.All(Has), "missing: " + string.Join(" | ", expected.Where(e => !Has(e))) + "\nseen:\n" + string.Join("\n", All));
        }

        public bool Has(string line)
        {
            return All.Any(l => line.EndsWith("*") ? l.StartsWith(line.TrimEnd('*')) : l == line);
        }
    }

    /// <summary>
    /// A bridge stand-in on a free port, a program folder of its own, and the program (the
    /// SimplHost lines) run against them; by default the bridge is paired and loaded.
    /// </summary>
    internal sealed class Session
    {
        public readonly Lines Bridge = new Lines();
        public readonly Lines Output = new Lines();
        public readonly Lines Log = new Lines();
        public readonly HueBridgeServer Server;
        public readonly Host Host;
        public readonly string Folder = Directory.CreateTempSubdirectory("hue-").FullName;

        public Session(bool pair = true)
        {
            Environment.SetEnvironmentVariable("SIMPL_APP_DIR", Folder);
            Console.SetOut(Log);
            Server = HueBridgeServer.Start(0, null, Bridge);
            Host = new Host(Output);
            if (pair)
            {
                Server.Link();
                Run("bridge " + Address);
                Output.WaitFor("bridge ISREGISTERED = 1");
            }
        }

        public string Address => "127.0.0.1:" + Server.Port;

        public void Run(params string[] lines)
        {
            foreach (string line in lines)
            {
                Host.Run(line);
            }
        }
    }
}
