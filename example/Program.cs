// The start: loads the scene named on the command line, then reads commands from standard input.
using System;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Session session = new Session();
            Console.WriteLine(session.Run("load " + (args.Length > 0 ? args[0] : "Menu")));
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                Console.WriteLine("> " + line);
                Console.WriteLine(session.Run(line));
            }
        }
    }
}
