using System;
using UnityEngine;

/// <summary>
/// Builds the scene, runs its first frame, then one typed command a line until quit or the input's
/// end. PlayerPrefs keep the player's progress in playerprefs.txt in the working folder.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Build();
        Engine.Frame(1f / 60f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Host.Execute(line))
                {
                    break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Command failed: " + e.Message);
            }
        }
    }
}
