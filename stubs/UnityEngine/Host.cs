// Stand-in for the Unity engine's player loop: what the host (the example, the tests) calls to run
// frames, feed the pointer and keys, and start over. Not part of the engine's own API.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal sealed class Invocation
        {
            internal MonoBehaviour target;
            internal string method;
            internal float due, repeat;
        }

        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Steps frames: Start and Update of active scripts, then due Invokes, then coroutines.</summary>
        public static void Frame(int count = 1)
        {
            for (int n = 0; n < count; n++)
            {
                Input.BeginFrame();
                Time.time += Time.deltaTime;
                Time.frameCount++;
                var scripts = GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
                foreach (var s in scripts)
                    if (s.isActiveAndEnabled && s.awoken && !s.startRan) { s.startRan = true; s.Send("Start"); }
                foreach (var s in scripts)
                    if (s.isActiveAndEnabled && s.startRan) s.Send("Update");
                foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
                {
                    if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
                    if (!i.target.gameObject.destroyed) i.target.Send(i.method);
                }
                foreach (var co in coroutines.ToList())
                {
                    if (!co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
                    else if (co.Ready) co.Step();
                }
            }
        }

        /// <summary>Puts the pointer at a screen position, with the button held or not, for the next frames.</summary>
        public static void Pointer(Vector3 screenPosition, bool held)
        {
            Input.mousePosition = screenPosition;
            Input.held = held;
        }

        /// <summary>Presses a key for the next frame only.</summary>
        public static void Key(KeyCode key) => Input.pending.Add(key);

        /// <summary>An empty scene, time and input, as the player starts; the game's own static fields are left as they are.</summary>
        public static void Reset()
        {
            foreach (var g in GameObject.all.ToList()) { g.destroyed = true; }
            GameObject.all.Clear();
            invokes.Clear();
            coroutines.Clear();
            Time.time = 0;
            Screen.width = 720;
            Screen.height = 1280;
            Input.held = false;
            Input.BeginFrame();
            PlayerPrefs.values.Clear();
            Application.openedURLs.Clear();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            AndroidJavaObject.installedPackages.Clear();
            AndroidJavaObject.startedActivities.Clear();
            ScreenCapture.captures.Clear();
            SceneManagement.SceneManager.activeScene = default;
        }
    }

    public class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public virtual bool keepWaiting => false;
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitForEndOfFrame { }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.time + time; }
        public override bool keepWaiting => Time.time < until;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly System.Func<bool> predicate;
        public WaitUntil(System.Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }
}
