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
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
    {
        Console.WriteLine("cannot read the line: " + e.Message);
    }
}
