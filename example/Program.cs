// The start: builds the entrance hall and runs a frame for each input line (see README).
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static int Main()
        {
            Host.Setup();
            Engine.SceneLoaded = n => Console.WriteLine("== scene " + n + " loaded ==");
            Engine.LoadScene(0);
            string line;
            // Each input line is handed to Host.Feed; the loop stops when the engine asks to quit
            // or standard input ends, where ReadLine returns null.
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                Host.Feed(line);
                // A scene switch to a scene that is not built ends the run here, still with exit
                // code 0.
                if (Engine.PendingScene >= 0 && !Engine.HasScene(Engine.PendingScene))
                {
                    Console.WriteLine("== scene " + Engine.PendingScene + " asked for; it is not built yet ==");
                    return 0;
                }
            }
            if (Engine.QuitRequested) Console.WriteLine("== the game quit ==");
            return 0;
        }
    }
}
