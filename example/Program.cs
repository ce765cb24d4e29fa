using System;

/// <summary>
/// Starts the game: `dotnet run --project example [-- [motor] [key=value ...]]`, then one command a
/// line on standard input, each answered by a status line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
                Console.WriteLine(Host.Command(line));
        }
    }
}
