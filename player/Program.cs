// The start: registers the scenes, loads HomeScene and runs the typed commands, one a line, from standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register(Array.IndexOf(args, "classic") >= 0);
        GoogleMobileAdsDemoScript.Offline = Array.IndexOf(args, "offline") >= 0;
        Host.LoadScene("HomeScene");
        Host.RunFrames(3);
        string line;
        while (!Commands.Stopped && !Host.QuitRequested && (line = Console.ReadLine()) != null)
            Commands.Run(line);
    }
}
