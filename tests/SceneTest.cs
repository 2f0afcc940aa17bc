using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one scene shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on an empty scene with a camera, the game's static fields as they were at
/// start, and helpers to make objects, press and step frames.
/// </summary>
public abstract class SceneTest
{
    static readonly Dictionary<FieldInfo, object> initialStatics = typeof(AppController).Assembly.GetTypes()
        .Where(t => t.Namespace == null && !t.Name.Contains('<'))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsInitOnly && !f.IsLiteral)
        .ToDictionary(f => f, f => f.GetValue(null));

    protected SceneTest()
    {
        Host.Reset();
        foreach (var field in initialStatics) field.Key.SetValue(null, field.Value);
        var camera = Make("Main Camera", 0, 0);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        Object.DontDestroyOnLoad(camera);
    }

    /// <summary>An object at (x, y); with a size it gets a box collider and a sprite renderer.</summary>
    protected static GameObject Make(string name, float x, float y, float width = 0, float height = 0, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.position = new Vector3(x, y, 0);
        if (width > 0)
        {
            go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
            go.AddComponent<SpriteRenderer>();
        }
        return go;
    }

    /// <summary>Adds a script to an inactive object, lets the test set its fields, then activates it.</summary>
    protected static T Script<T>(GameObject go, System.Action<T> set = null) where T : MonoBehaviour, new()
    {
        bool active = go.activeSelf;
        go.SetActive(false);
        var script = go.AddComponent<T>();
        set?.Invoke(script);
        go.SetActive(active);
        return script;
    }

    protected static void Pointer(float x, float y, bool held, int frames = 1)
    {
        Host.Pointer(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)), held);
        Host.Frame(frames);
    }

    protected static void Tap(float x, float y)
    {
        Pointer(x, y, true);
        Pointer(x, y, false);
    }

    /// <summary>Presses at the start, moves in steps to the end, then releases there.</summary>
    protected static void Drag(float x0, float y0, float x1, float y1, int steps = 4, bool release = true)
    {
        Pointer(x0, y0, true);
        for (int i = 1; i <= steps; i++) Pointer(x0 + (x1 - x0) * i / steps, y0 + (y1 - y0) * i / steps, true);
        if (release) Pointer(x1, y1, false);
    }

    protected static Sprite SpriteOf(Texture2D texture) =>
        Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);

    protected static Texture2D Filled(int width, int height, Color color)
    {
        var texture = new Texture2D(width, height);
        texture.SetPixels(Enumerable.Repeat(color, width * height).ToArray());
        return texture;
    }
}
