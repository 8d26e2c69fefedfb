using Crestron.SimplSharp;

namespace pelvaVia
{
    internal static class HueLogger
    {
        /// <summary>
        /// Logs only when debug is on.
        /// </summary>
        public static void Log(bool debug, string category, string method, string format, params object[] args)
        {
            if (debug)
            {
                Log(category, method, format, args);
            }
        }

        /// <summary>
        /// The format is applied only when args are given, so a plain message may hold braces.
        /// </summary>
        public static void Log(string category, string method, string format, params object[] args)
        {
            string message = (args != null && args.Length > 0) ? string.Format(format, args) : format;
            CrestronConsole.PrintLine(string.Format("{0} {1}: {2}", category, method, message));
        }
    }
}
