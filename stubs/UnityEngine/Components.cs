// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems): PlayerPrefs
// in a text file, Input and Screen that the host sets, Camera.main, the Animator with animation
// events, and the plain holders (renderers, text, sound, UI). A plain stand-in holding only the
// members that src/ and example/ call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // One key and its value a line, in playerprefs.txt or the file that PLAYERPREFS names.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                // A key written again further down (by hand) wins.
                foreach (string l in File.Exists(Path) ? File.ReadAllLines(Path) : new string[0])
                    if (l.Contains('=')) values[l.Substring(0, l.IndexOf('='))] = l.Substring(l.IndexOf('=') + 1);
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
        public static float GetFloat(string key) => Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0;
        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
        public static void DeleteAll() => Values.Clear();
        public static void Save() => File.WriteAllLines(Path, Values.Select(p => p.Key + "=" + p.Value));
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        static Touch? touch;

        public static int touchCount => touch == null ? 0 : 1;
        public static Touch GetTouch(int index) => touch.Value;

        // The host puts a finger on a screen pixel, or lifts it with null.
        public static void SetTouch(Vector2? position) => touch = position == null ? (Touch?)null : new Touch { position = position.Value };
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 480;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
    }

    // Keeps the parameters; a trigger given animation event names sends them to its GameObject,
    // one a frame on the following frames.
    public class Animator : Behaviour
    {
        public Dictionary<string, string[]> events = new Dictionary<string, string[]>();
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] List<string> pending = new List<string>();
        [NonSerialized] int nextFrame;

        public void SetBool(string name, bool value) => bools[name] = value;

        public void SetTrigger(string name)
        {
            if (!events.TryGetValue(name, out string[] names)) return;
            if (pending.Count == 0) nextFrame = Engine.frameCount + 1;
            pending.AddRange(names);
        }

        private void Update()
        {
            if (pending.Count == 0 || Engine.frameCount < nextFrame) return;
            string name = pending[0];
            pending.RemoveAt(0);
            nextFrame = Engine.frameCount + 1;
            gameObject.SendMessage(name);
        }
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
        public Texture texture;
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class MeshRenderer : Behaviour
    {
        public Material sharedMaterial;
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        // The clips played on every AudioSource, in the order played.
        public static List<AudioClip> played = new List<AudioClip>();

        public void Play() => played.Add(clip);
    }
}

namespace UnityEngine.UI
{
    public class RectTransform
    {
        public Vector2 anchoredPosition;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public RectTransform rectTransform = new RectTransform();
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
    }

    public class Outline : Behaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current => Object.FindObjectsOfType<EventSystem>().FirstOrDefault(e => e.enabled);
        public GameObject currentSelectedGameObject { get; }
    }
}
