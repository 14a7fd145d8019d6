using System;

/// <summary>
/// The start: options --debug, --seed N and --prefs FILE, then one command a line from standard
/// input until quit or the end of the input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        bool debug = false;
        int? seed = null;
        string prefs = null;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--debug":
                    debug = true;
                    break;
                case "--seed":
                    seed = int.Parse(args[++i]);
                    break;
                case "--prefs":
                    prefs = args[++i];
                    break;
            }
        }

        var host = new GameHost(debug, seed, prefs);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!host.Execute(line))
            {
                return;
            }
        }
        host.Execute("quit");
    }
}
