using System;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The start: does Unity's part and no more. Builds the scenes by build index, opens scene 0,
    /// turns each line of standard input into input, and ends with OnApplicationQuit.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Game.Setup();
            Game.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!Game.Do(line)) return;
            }
            Host.Broadcast("OnApplicationQuit");
        }
    }
}
