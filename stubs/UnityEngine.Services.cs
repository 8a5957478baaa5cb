// Stand-in for the Unity engine's services: Time, Input, PlayerPrefs (in memory), Random, Debug
// (to the console), Application, SystemInfo, Handheld and SceneManager. Driven by EngineHost.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt * timeScale;
            realtimeSinceStartup += dt;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = time = realtimeSinceStartup = 0;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public enum KeyCode
    {
        B,
        C,
        H,
        T,
        X
    }

    public static class Input
    {
        static readonly HashSet<object> pending = new HashSet<object>();
        static readonly HashSet<object> down = new HashSet<object>();
        static readonly HashSet<object> up = new HashSet<object>();

        /// <summary>The host presses the mouse button for the next frame; it is released the frame after.</summary>
        public static void PressMouseButton(int button)
        {
            pending.Add(button);
        }

        /// <summary>The host presses a key for the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            pending.Add(key);
        }

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pending);
            pending.Clear();
        }

        internal static void EndFrame()
        {
            up.Clear();
            foreach (object o in down)
            {
                if (o is int)
                {
                    up.Add(o);
                }
            }
            down.Clear();
        }

        public static bool GetMouseButtonDown(int button)
        {
            return down.Contains(button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return up.Contains(button) && !down.Contains(button);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            return values.TryGetValue(key, out object value) && value is T typed ? typed : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// These are plain fields with fixed starting values. In Unity both come from the project's
        /// player settings.
        /// </summary>
        public static string identifier = "com.example.volleysmash";
        public static string version = "1.0";
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A new random value is drawn each run, whereas Unity's value stays the same on a given
        /// device.
        /// </summary>
        public static string deviceUniqueIdentifier = Guid.NewGuid().ToString("N");
    }

    /// <summary>The device's vibration: counted, since there is no device.</summary>
    public static class Handheld
    {
        public static int vibrations;

        public static void Vibrate()
        {
            vibrations++;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { buildIndex = -1 };
        static int pending = -1;

        /// <summary>Raised once a scene is active; the host builds the scene's objects here.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return active;
        }

        /// <summary>As in the engine, the load happens at the end of the current frame.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        /// <summary>
        /// This schedules the same end-of-frame load as LoadScene. Unity instead spreads an async
        /// load over frames in the background.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex);
            return new AsyncOperation();
        }

        internal static void RunPendingLoad()
        {
            if (pending < 0)
            {
                return;
            }
            int index = pending;
            pending = -1;
            EngineHost.DropSceneObjects();
            active = new Scene { buildIndex = index };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = new Scene { buildIndex = -1 };
            pending = -1;
            sceneLoaded = null;
        }
    }
}
