using System;
using UnityEngine;

/// <summary>
/// The start: does the engine host's part. It registers the scenes, loads scene 0 and runs the
/// typed commands, one a line, until quit or the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.LoadScene(0);
        Host.Frame();
        Console.WriteLine(Commands.Help);
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                Console.Write(Commands.Run(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }
}
