using System;
using System.IO;

// The start: builds the game's scene, then runs the commands from stdin or a file, one per line.
public static class Program
{
    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        BikeHost host = new BikeHost();
        string line;
        while ((line = input.ReadLine()) != null)
        {
            string output = host.Do(line);
            if (output == null)
                break;
            if (output.Length > 0)
                Console.WriteLine(output);
        }
        return 0;
    }
}
