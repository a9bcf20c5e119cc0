// The host's part: registers the scenes in build order, starts at scene 0 and reads one command a line.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Reset();
        Scenes.Register();
        Runner runner = new Runner();
        Host.Start();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            runner.Execute(line);
    }
}
