// Starts the game on the Unity stand-in: dotnet run --project example [displays, 1 to 3]
using System;
using UnityEngine;

bool quit = false;
Application.quitting += () => quit = true;
Scene.Build(args.Length > 0 ? int.Parse(args[0]) : 1);
Scene.Run(0f);
Console.WriteLine(Scene.Commands);
Console.WriteLine(Scene.Status());
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    if (!Scene.Type(line)) Console.WriteLine(Scene.Commands);
    Console.WriteLine(Scene.Status());
}
