// Stand-in for Unity's engine (not Unity itself): the host's side of it. Scenes built in code are registered
// under their build index; each Step runs one frame as Unity does; Screen is the plain stand-in for a renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static int? sceneToLoad;
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static List<Coroutine> coroutines = new List<Coroutine>();

        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float resumeAt;
        }

        // An object kept outside the scene, as a prefab is: never updated, found or shown.
        public static GameObject Prefab(string name) => new GameObject(name, false);

        internal static IEnumerable<GameObject> Shown() => objects.Where(o => o.activeInHierarchy);

        static void Call(MonoBehaviour behaviour, string method, params object[] args) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);

        static void CallAll(string method)
        {
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (behaviour.gameObject.activeInHierarchy) Call(behaviour, method);
            }
        }

        public static void Step()
        {
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (started.Add(behaviour)) Call(behaviour, "Start");
            }
            // FixedUpdate runs exactly once per Step here. Unity runs it zero or more times per
            // frame, following its fixed timestep.
            CallAll("FixedUpdate");
            Touch();
            CallAll("Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                coroutines.Remove(coroutine);
                if (coroutine.owner.gameObject.activeInHierarchy && !coroutine.owner.destroyed)
                {
                    if (Time.time >= coroutine.resumeAt) Resume(coroutine);
                    else coroutines.Add(coroutine);
                }
            }
            // Each frame adds a fixed 0.02 to the time, so 50 Steps make exactly one second.
            // Unity's frame time varies.
            Time.time += Time.deltaTime;
            Input.pressed.Clear();
            doomed.ForEach(Remove);
            doomed.Clear();
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                objects.ToList().ForEach(Remove);
                started.Clear();
                contacts.Clear();
                coroutines.Clear();
                // The new scene is built at the end of the same frame that asked for it. Unity's
                // LoadSceneAsync completes over later frames.
                scenes[index]();
            }
        }

        static void Remove(GameObject obj)
        {
            obj.destroyed = true;
            obj.components.ForEach(c => c.destroyed = true);
            objects.Remove(obj);
        }

        internal static void Resume(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext()) return;
            coroutine.resumeAt = Time.time + ((coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0);
            coroutines.Add(coroutine);
        }

        // Two colliders whose boxes begin to overlap each get OnTriggerEnter2D, once per contact.
        static void Touch()
        {
            // Any two overlapping boxes fire OnTriggerEnter2D here, with no Rigidbody2D and no
            // trigger flag needed. Unity sends trigger messages only when one of the colliders is
            // a trigger and one has a Rigidbody2D.
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 p = a.transform.position, q = b.transform.position;
                    if (Math.Abs(p.x - q.x) < (a.size.x + b.size.x) / 2 && Math.Abs(p.y - q.y) < (a.size.y + b.size.y) / 2)
                    {
                        now.Add((a, b));
                        if (contacts.Contains((a, b))) continue;
                        foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>()) Call(behaviour, "OnTriggerEnter2D", b);
                        foreach (MonoBehaviour behaviour in b.gameObject.components.OfType<MonoBehaviour>()) Call(behaviour, "OnTriggerEnter2D", a);
                    }
                }
            }
            contacts = now;
        }

        // Every shown sprite as its object's first letter on a grid (two columns a unit), then texts and buttons.
        public static string Screen()
        {
            var screen = new StringBuilder();
            Transform[] sprites = Shown().Where(o => o.GetComponent<SpriteRenderer>()?.enabled == true).Select(o => o.transform).ToArray();
            if (sprites.Length > 0)
            {
                Func<Transform, int> column = t => (int)Math.Round(t.position.x * 2), row = t => (int)Math.Round(-t.position.y);
                int left = sprites.Min(column), top = sprites.Min(row), width = sprites.Max(column) - left + 1;
                char[][] grid = Enumerable.Range(0, sprites.Max(row) - top + 1).Select(_ => new string(' ', width).ToCharArray()).ToArray();
                foreach (Transform sprite in sprites) grid[row(sprite) - top][column(sprite) - left] = sprite.gameObject.name[0];
                foreach (char[] line in grid) screen.AppendLine(new string(line).TrimEnd());
            }
            foreach (Text text in Object.FindObjectsOfType<Text>()) screen.AppendLine(text.gameObject.name + ": " + text.text);
            screen.Append(string.Join(" ", Object.FindObjectsOfType<Button>().Select(b => "[" + b.gameObject.name + "]")));
            return screen.ToString();
        }
    }
}
