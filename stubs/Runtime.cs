/*
 * Stand-in for Unity's runtime services and built-in components (Time, Input, Application,
 * Screen, Debug, PlayerPrefs, Resources, Sprite, AudioClip, AudioSource, Animator, Camera, Canvas,
 * CanvasGroup, 2D colliders, RectTransformUtility). Not the engine: sprites and clips are blank
 * placeholders named after the asset, text assets are the files under src/Resources copied beside
 * the build, prefabs are the objects the host side registers, and the screen maps one pixel to
 * one world unit around its centre.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        internal static void Reset() { time = realtimeSinceStartup = 0; }

        internal static void Advance(float dt)
        {
            deltaTime = Math.Max(dt, 0);
            time += dt;
            realtimeSinceStartup += Math.Max(dt, 0);
        }
    }

    public static class Input
    {
        static bool pressed;
        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && pressed; }

        /// <summary>Host side: a press of the left button at this screen point during the next frame.</summary>
        public static void Press(Vector2 screenPoint) { mousePosition = screenPoint; pressed = true; }

        internal static void EndFrame() { pressed = false; }
    }

    public enum SystemLanguage { Chinese, English, Japanese, Korean, ChineseSimplified, ChineseTraditional, Unknown }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static bool runInBackground { get; set; }

        /// <summary>UNITY_PERSISTENT_DATA_PATH when set, else a folder under the user's local data.</summary>
        public static string persistentDataPath
        {
            get
            {
                return Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "Game");
            }
        }

        /// <summary>Taken from the machine's culture, as the device's language would be.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string culture = CultureInfo.CurrentUICulture.Name;
                if (culture.StartsWith("ja")) return SystemLanguage.Japanese;
                if (culture.StartsWith("ko")) return SystemLanguage.Korean;
                if (culture == "zh") return SystemLanguage.Chinese;
                if (culture.StartsWith("zh-Hant") || culture == "zh-TW" || culture == "zh-HK") return SystemLanguage.ChineseTraditional;
                if (culture.StartsWith("zh")) return SystemLanguage.ChineseSimplified;
                return SystemLanguage.English;
            }
        }

        /// <summary>No browser or store here: the link is printed.</summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static float dpi { get { return 160; } }

        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Kept in a file under the persistent data path, as the device keeps them.</summary>
    public static class PlayerPrefs
    {
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Load()
        {
            var prefs = new Dictionary<string, string>();
            if (File.Exists(FilePath))
                foreach (var line in File.ReadAllLines(FilePath))
                {
                    int i = line.IndexOf('=');
                    if (i > 0) prefs[line.Substring(0, i)] = line.Substring(i + 1);
                }
            return prefs;
        }

        static void Save(Dictionary<string, string> prefs)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            var lines = new List<string>();
            foreach (var pair in prefs) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }

        public static bool HasKey(string key) { return Load().ContainsKey(key); }

        public static void SetInt(string key, int value)
        {
            var prefs = Load();
            prefs[key] = value.ToString(CultureInfo.InvariantCulture);
            Save(prefs);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object
    {
        public Rect rect { get { return new Rect(0, 0, 100, 100); } }
    }

    public class AudioClip : Object { }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>Host side: makes a prefab loadable at path, as the project's assets would be.</summary>
        public static void Register(string path, GameObject prefab) { prefabs[path] = prefab; }

        public static T Load<T>(string path) where T : Object
        {
            string assetName = path.Substring(path.LastIndexOf('/') + 1);
            if (typeof(T) == typeof(GameObject))
                return prefabs.TryGetValue(path, out GameObject go) ? go as T : null;
            if (typeof(T) == typeof(TextAsset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                return File.Exists(file) ? new TextAsset { name = assetName, text = File.ReadAllText(file) } as T : null;
            }
            if (typeof(T) == typeof(Sprite)) return new Sprite { name = assetName } as T;
            if (typeof(T) == typeof(AudioClip)) return new AudioClip { name = assetName } as T;
            return null;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute, loop, playOnAwake = true;

        bool paused;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; paused = false; }
        public void PlayOneShot(AudioClip clip) { isPlaying = true; }
        public void Stop() { isPlaying = paused = false; }
        public void Pause() { paused = isPlaying; isPlaying = false; }
        public void UnPause() { isPlaying |= paused; paused = false; }
    }

    /// <summary>No clips or state machine here: parameters change nothing, the host sends the clips' events.</summary>
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value) { }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { return Engine.objects.Find(o => o.GetComponent<Camera>() && o.activeInHierarchy)?.GetComponent<Camera>(); } }

        public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, 0); }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        /// <summary>True when the world point lies inside the polygon of points (local to the object).</summary>
        public bool OverlapPoint(Vector2 point)
        {
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                Vector2 a = transform.TransformPoint(points[i]), b = transform.TransformPoint(points[j]);
                if ((a.y > point.y) != (b.y > point.y) && point.x < (b.x - a.x) * (point.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
            }
            return inside;
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = cam.ScreenToWorldPoint(screenPoint);
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(cam.ScreenToWorldPoint(screenPoint));
            return true;
        }
    }
}
