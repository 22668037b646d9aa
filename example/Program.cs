using System;
using UnityEngine;

/// <summary>
/// Starts the game at the splash scene and reads one command a line from standard input; prints the
/// screen after each. PlayerPrefs are kept in playerprefs.txt in the working folder.
/// </summary>
public static class Program
{
    public static void Main()
    {
        PlayerPrefs.UseFile("playerprefs.txt");
        Game.Start();
        Console.Write(Game.Screen());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            try
            {
                Console.Write(Game.Command(line));
            }
            catch (Exception e)
            {
                // As Unity's console: the exception is logged and the game goes on.
                Console.WriteLine("Exception: " + e);
            }
        }
    }
}
