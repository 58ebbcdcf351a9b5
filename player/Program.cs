using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

/// <summary>
/// Starts the app in its Splash scene, runs frames in real time and reads one command a line:
/// tap X Y, swipe X Y DX, back, page URL, wait S, screen. End of input or Application.Quit ends it.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        using Player player = new Player(Settings.From(args)) { RealTime = true };
        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        while (!Engine.QuitRequested && !lines.IsCompleted)
        {
            if (lines.TryTake(out string line)) Console.Write(player.Run(line));
            else player.Frame();
        }
    }
}
