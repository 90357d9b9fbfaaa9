using System;

// The start: reads input lines (typed, or piped from a file) and plays them on the scene.
var scene = new GameScene();
string line;
while ((line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
    try
    {
        scene.Play(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
    }
}
