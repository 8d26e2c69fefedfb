// Stand-in for the control processor running a SIMPL program: reads the program's lines from
// standard input (see Host and the README) until the input ends.
using System;

namespace SimplHost
{
    public static class Program
    {
        public static void Main()
        {
            Host host = new Host(Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                host.Run(line);
            }
        }
    }
}
