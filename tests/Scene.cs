using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
    /// <summary>
    /// A new object of that size, under parent when one is given; one built inactive wakes when the
    /// test has filled its fields and activates it, as a scene does.
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null, float width = 0, float height = 0, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(active);
        if (parent != null)
            gameObject.transform.SetParent(parent.transform, false);
        ((RectTransform)gameObject.transform).sizeDelta = new Vector2(width, height);
        return gameObject;
    }

    /// <summary>
    /// What the action writes to the log.
    /// </summary>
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
