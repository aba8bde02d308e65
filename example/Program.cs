using System;

/// <summary>
/// Starts the game headless and plays the commands read from standard input, one a line.
/// </summary>
public static class Program
{
    public static int Main(string[] p_args)
    {
        HeadlessPlayer player = new HeadlessPlayer(Array.IndexOf(p_args, "--scenes") >= 0);
        player.Start();
        Console.Write(player.ScreenText());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            Console.Write(player.Execute(line));
        }
        return 0;
    }
}
