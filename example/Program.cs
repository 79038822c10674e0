// Starts the game at its Menu scene and plays the commands typed on standard input, one a line.
using UnityEngine;

Game.Start();
for (string line; !Engine.Quitting && (line = Console.ReadLine()) != null;)
{
    try
    {
        Game.Do(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e.Message);
    }
}
