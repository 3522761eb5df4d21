using System;
using System.IO;

// The host's part: builds the game's scene in code, runs the loop and takes typed commands.
public static class Program
{
    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (line.Trim() == "quit")
                break;
        }
        return 0;
    }
}
