using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a reset engine with its own save folder, and runs frames.</summary>
static class Engine
{
    public static void Reset()
    {
        Player.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory("game-tests").FullName;
    }

    public static void Frames(int count, float deltaTime = 0.1f)
    {
        for (int i = 0; i < count; i++)
        {
            Player.Frame(deltaTime);
        }
    }

    /// <summary>A scene object as a scene holds it: made under an inactive parent, woken when the test activates it.</summary>
    public static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    public static GameObject InactiveRoot(string name)
    {
        GameObject root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    /// <summary>CommonScene's objects, as that scene holds them: the canvas, then its manager.</summary>
    public static CommonSceneCanvasManager BuildCommonScene()
    {
        GameObject canvas = InactiveRoot("CommonSceneCanvas");
        CommonSceneCanvasManager manager = canvas.AddComponent<CommonSceneCanvasManager>();
        GameObject area = Child(canvas, "CanvasArea");
        Child(area, "FadeScene Image").AddComponent<Image>();
        GameObject loading = Child(area, "Loading Text");
        loading.AddComponent<Text>();
        loading.AddComponent<LoadingTextController>();
        Child(area, "SimpleDebugLog Panel").AddComponent<DebugLogPanelController>();
        canvas.SetActive(true);
        new GameObject("CommonSceneManager").AddComponent<CommonSceneManager>();
        return manager;
    }

    /// <summary>What the scripts log (Debug writes to the console) while the action runs.</summary>
    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
