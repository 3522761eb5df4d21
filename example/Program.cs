using System;
using System.IO;

// The start: builds the game's scene, then runs the commands from stdin or a file, one per line.
// A command naming nothing shown is an error: it ends a script, while typed commands go on.
public static class Program
{
    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        BikeHost host = new BikeHost();
        string line;
        while ((line = input.ReadLine()) != null)
        {
            string output;
            try
            {
                output = host.Do(line);
            }
            catch (ArgumentException e)
            {
                Console.WriteLine("error: " + e.Message);
                if (args.Length > 0)
                    return 1;
                continue;
            }
            if (output == null)
                break;
            if (output.Length > 0)
                Console.WriteLine(output);
        }
        return 0;
    }
}
