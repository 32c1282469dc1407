/*
 * Starts the cashier as the headset does and reads controller commands from standard input, one a
 * line: click <path>, swipe up|down, home <seconds>, key space, network on|off, wait <seconds>.
 * After each command it prints the screen. Arguments: --editor (the Windows editor in place of the
 * headset) and a wallet data file.
 */
using System;
using System.Linq;

public static class Program
{
    public static void Main(string[] args)
    {
        var headset = new Headset(!args.Contains("--editor"), args.FirstOrDefault(a => !a.StartsWith("--")));
        string command;
        while (!headset.exited && (command = Console.ReadLine()) != null)
        {
            if (command.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + command);
            headset.Run(command);
            if (!headset.exited)
            {
                Console.Write(headset.Screen());
            }
        }
    }
}
