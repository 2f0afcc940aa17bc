// The start, doing the engine's host part: it makes the objects each scene would hold, adds the
// game's own scripts, feeds the pointer and steps frames, then prints what happened.
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }

    static GameObject WithBox(GameObject go, float width, float height)
    {
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    static void PointerAt(Vector3 world, bool held) => Host.Pointer(Camera.main.WorldToScreenPoint(world), held);

    static void Main()
    {
        System.Console.WriteLine("Splash scene: FadePanel with its animated child, and splashGo");
        Make("Main Camera", new Vector3(0, 0, -10)).AddComponent<Camera>();
        var fadePanel = Make("FadePanel", new Vector3(0, 0, 0));
        var fadeAnimator = Make("Fade", new Vector3(0, 0, 0), fadePanel.transform).AddComponent<Animator>();
        fadePanel.AddComponent<FadePanel>();
        Make("Splash", new Vector3(0, 0, 0)).AddComponent<splashGo>();
        Host.Frame();
        System.Console.WriteLine($"frame 1: FadeIn trigger set: {fadeAnimator.GetBool("FadeIn")}, scene {SceneManager.GetActiveScene().buildIndex}");
        int frames = 1;
        while (SceneManager.GetActiveScene().buildIndex != 1 && frames < 1000) { Host.Frame(); frames++; }
        System.Console.WriteLine($"frame {frames} ({Time.time:F2} s): scene {SceneManager.GetActiveScene().buildIndex} loaded");

        System.Console.WriteLine("Scene 1: a face with two eyebrows, and the tweezers on the tool panel");
        Make("Main Camera", new Vector3(0, 0, -10)).AddComponent<Camera>();
        var panel = Make("Panel", new Vector3(0, -5, 0));
        var scroll = panel.AddComponent<UnityEngine.UI.ScrollRect>();
        var left = WithBox(Make("EyebrowLeft", new Vector3(-1, 2, 0)), 1.2f, 0.4f);
        var right = WithBox(Make("EyebrowRight", new Vector3(1, 2, 0)), 1.2f, 0.4f);
        var tweezers = WithBox(Make("Tweezers", new Vector3(2, -4, 0)), 0.6f, 2f);
        var tip = WithBox(Make("Tip", new Vector3(2, -5, 0), tweezers.transform), 0.2f, 0.2f);
        var particle = Make("Particles", new Vector3(0, 0, 0));
        particle.SetActive(false);
        var tool = tweezers.AddComponent<tweazerdrag>();
        tool.mycol = tip;
        tool.eyebrowleft = left;
        tool.eyebrowRight = right;
        tool.particle = particle;
        tool.panel = panel;
        tool.shadowObj = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        tool.nonShadowObj = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));

        PointerAt(new Vector3(2, -4, 0), true);
        Host.Frame();
        System.Console.WriteLine($"press on the tweezers: panel scrolling {(scroll.enabled ? "on" : "off")}, tip at {tip.transform.position}");
        for (int i = 1; i <= 6; i++)
        {
            PointerAt(new Vector3(2 - i / 2f, -4 + i, 0), true);
            Host.Frame();
        }
        System.Console.WriteLine($"dragged the tip to {tip.transform.position}: left eyebrow {(left.activeSelf ? "still there" : "plucked")}, right eyebrow {(right.activeSelf ? "still there" : "plucked")}, particles {(particle.activeSelf ? "playing" : "off")} at {particle.transform.position}");
        PointerAt(new Vector3(-1, 3, 0), false);
        Host.Frame();
        System.Console.WriteLine($"release: tweezers back at {tweezers.transform.position}, panel scrolling {(scroll.enabled ? "on" : "off")}, particles {(particle.activeSelf ? "playing" : "off")}");
    }
}
