// The start: does Unity's part and no more. It boots the scripts as the engine does, runs two
// seconds of frames at 30 fps, prints the scene's object tree with each object's components, and
// quits.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
    static void Main()
    {
        Player.Start(typeof(AppManager).Assembly);
        for (int i = 0; i < 60; i++)
        {
            Player.Frame(1f / 30f);
        }
        Console.WriteLine("Scenes: " + string.Join(", ", Player.LoadedScenes.Select(s => s.name ?? "#" + s.buildIndex)));
        foreach (GameObject root in Player.Roots)
        {
            Print(root.transform, "");
        }
        Player.Quit();
    }

    static void Print(Transform transform, string indent)
    {
        var components = transform.gameObject.GetComponents<Component>().GroupBy(c => c.GetType().Name)
            .Select(g => g.Count() == 1 ? g.Key : g.Key + " x" + g.Count());
        Console.WriteLine(indent + transform.name + " [" + string.Join(", ", components) + "]");
        foreach (Transform child in transform)
        {
            Print(child, indent + "  ");
        }
    }
}
