using System;
using UnityEngine;

/// <summary>
/// The start: builds the scene, then reads commands from standard input until quit or its end.
/// An optional first argument seeds Random.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            UnityEngine.Random.InitState(int.Parse(args[0]));
        }
        Scene scene = Scene.Build();
        scene.Print();
        Console.WriteLine("commands: roll, drag DX DY, pay N, buy, close, quit");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (scene.Run(line))
            {
                scene.Print();
            }
            else
            {
                Console.WriteLine("unknown command: " + line);
            }
        }
    }
}
