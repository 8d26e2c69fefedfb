// Stand-in for a Philips Hue bridge (the real device is not available here): console front end.
// Usage: dotnet run --project stubs/HueBridge -- <port>, then type "link" or "set <type> <id> <json>".
namespace HueBridge;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1 || !int.TryParse(args[0], out int port) || port < 0 || port > 65535)
        {
            Console.Error.WriteLine("usage: HueBridge <port>   (0 picks a free port)");
            return 2;
        }

        using var server = HueBridgeServer.Start(port, null, Console.Out);
        Console.WriteLine($"Hue bridge stand-in on https://127.0.0.1:{server.Port}");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length == 0)
                {
                    continue;
                }
                else if (words.Length == 1 && words[0] == "link")
                {
                    server.Link();
                }
                else if (words.Length == 4 && words[0] == "set")
                {
                    server.Set(words[1], words[2], words[3]);
                }
                else
                {
                    Console.WriteLine("usage: link | set <type> <id> <json>");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }

        // stdin closed (e.g. started in the background): keep serving until Ctrl+C.
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }
}
