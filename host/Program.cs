using System;
using System.Globalization;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Runs the game for the seconds given (10 by default) at 60 frames a second of game time,
    /// printing the game's log.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10f;
            Application.logMessageReceived += (message, stackTrace, type) =>
                Console.WriteLine(type == LogType.Log ? message : $"{type}: {message}");
            Scenes.Start();
            EngineLoop.Run(seconds);
            EngineLoop.Quit();
            return 0;
        }
    }
}
