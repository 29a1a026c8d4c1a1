// Stands in for the Unity engine: the player loop that the host steps, one scene, time, keyboard,
// scene loading, prefs, log and quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 1f / 60f;
        // The objects of the scene; a prefab is taken out of it, and is never updated or shown.
        public static readonly List<GameObject> objects = new List<GameObject>();
        // The build list: scene names and the code that builds each.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static bool running = true;
        internal static int frame;

        public static void Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
                Prefab(child.gameObject);
        }

        // Lets go of every key, so the next frame's keys are pressed anew.
        public static void Release() => Input.down = new HashSet<KeyCode>();

        public static void Frame(params KeyCode[] keys)
        {
            frame++;
            Input.before = Input.down;
            Input.down = new HashSet<KeyCode>(keys);
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Physics2D.Step();
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
                b.Call("Update");
            foreach (MonoBehaviour b in Behaviours())
                b.Resume();
            foreach (GameObject g in objects.Where(g => !g.Alive).ToList())
                Remove(g);
        }

        // Enabled behaviours on active objects that are not destroyed.
        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => g.Alive && g.activeInHierarchy)
                .SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }

        internal static void Remove(GameObject g)
        {
            if (!objects.Remove(g))
                return;
            foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
                b.Call("OnDestroy");
            foreach (Transform child in g.transform.children)
                Remove(child.gameObject);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { A, D, W, Space, LeftShift, LeftArrow, RightArrow, UpArrow }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), before = down;

        public static bool GetKey(KeyCode key) => down.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key) && !before.Contains(key);

        // The only axis is "Horizontal": A/D and the arrows.
        public static float GetAxisRaw(string axisName)
        {
            return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1 : 0);
        }

        // The only button is "Jump": W or the up arrow.
        public static bool GetButtonDown(string buttonName) => GetKeyDown(KeyCode.W) || GetKeyDown(KeyCode.UpArrow);
    }

    public static class Application
    {
        public static void Quit() => Engine.running = false;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Kept in a small file, so a value survives a restart.
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PlayerPrefs.txt");

        static Dictionary<string, int> Read()
        {
            return File.Exists(path)
                ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, prefs.Select(p => $"{p.Key}={p.Value}"));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Every object not kept by DontDestroyOnLoad goes, then the named scene is built.
        public static void LoadScene(string sceneName)
        {
            if (!Engine.scenes.TryGetValue(sceneName, out Action build))
            {
                Console.WriteLine($"Scene '{sceneName}' couldn't be loaded because it is not in the build list");
                return;
            }
            foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null && !g.keep).ToList())
                Engine.Remove(g);
            build();
        }
    }
}
