// Stand-ins for the engine's services: saved preferences, the log, the asset table, animation,
// sound (printed instead of played), textures and the camera.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using StbImageWriteSharp;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each value as its type's letter and its text, in a JSON file whose path can be set.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> s_values;
        private static string s_path = "playerprefs.txt";

        public static string path
        {
            get => s_path;
            set
            {
                s_path = value;
                s_values = null;
            }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = File.Exists(s_path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(s_path)) : new Dictionary<string, string>();
                }
                return s_values;
            }
        }

        private static string Get(string key, char type)
        {
            return Values.TryGetValue(key, out string value) && value[0] == type ? value.Substring(1) : null;
        }

        private static void Set(string key, char type, string value)
        {
            Values[key] = type + value;
            // Every set rewrites the whole file at once, unlike Unity, which keeps changes in
            // memory until PlayerPrefs.Save or quitting; this stub has no Save.
            File.WriteAllText(s_path, JsonSerializer.Serialize(Values));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value = Get(key, 'i');
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string value = Get(key, 'f');
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, 's') ?? defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, 's', value);
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(s_path);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// The part of the engine's asset store that Resources.Load reads; the scene fills it.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_table = new Dictionary<string, Object>();

        public static void Add(string path, Object asset)
        {
            s_table[path] = asset;
        }

        public static Object Load(string path)
        {
            return s_table.TryGetValue(path, out Object asset) ? asset : null;
        }
    }

    /// <summary>
    /// Plays named states of a set length; an event calls a method on the object's scripts when the
    /// state passes its time. The first state plays when the animator starts.
    /// </summary>
    public class Animator : Behaviour
    {
        public class State
        {
            public string name;
            public float length;
            public (float time, string method)[] events;
        }

        public float speed = 1f;
        private List<State> m_states = new List<State>();
        private State m_current;
        private float m_time;

        public void AddState(string name, float length, params (float time, string method)[] events)
        {
            m_states.Add(new State { name = name, length = length, events = events });
        }

        public void Play(string stateName)
        {
            m_current = m_states.Find(s => s.name == stateName);
            m_time = 0f;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // The layerIndex argument is ignored, as this stub has a single state machine, unlike
            // Unity, where each layer has its own current state.
            return new AnimatorStateInfo(m_current?.name, m_current == null ? 0f : m_time / m_current.length);
        }

        private void Start()
        {
            if (m_current == null && m_states.Count > 0)
            {
                Play(m_states[0].name);
            }
        }

        private void Update()
        {
            if (m_current == null)
            {
                return;
            }
            State state = m_current;
            float before = m_time;
            m_time += Time.deltaTime * speed;
            // m_time never wraps back to zero, so each event fires at most once per Play, unlike
            // Unity, where events on a looping clip fire on every loop.
            foreach ((float time, string method) in state.events)
            {
                if (before < time && m_time >= time && m_current == state)
                {
                    gameObject.SendMessage(method);
                }
            }
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string m_name;

        public AnimatorStateInfo(string name, float normalizedTime)
        {
            m_name = name;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }

        public bool IsName(string name)
        {
            return m_name == name;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Prints each sound with its volume instead of playing it.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[sound] {0} at volume {1:0.##}", clip.name, volumeScale * AudioListener.volume));
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }

        public virtual int height { get; protected set; }
    }

    /// <summary>
    /// There is no renderer, so ReadPixels leaves the pixels blank; EncodeToJPG writes a real JPEG.
    /// </summary>
    public class Texture2D : Texture
    {
        private readonly byte[] m_pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_pixels = new byte[width * height * 3];
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToJPG(int quality = 75)
        {
            using MemoryStream stream = new MemoryStream();
            new ImageWriter().WriteJpg(m_pixels, width, height, ColorComponents.RedGreenBlue, stream, quality);
            return stream.ToArray();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The rect and pivot are ignored in this stub, unlike Unity, which cuts the sprite
            // from the rect and places it by the pivot.
            return new Sprite { texture = texture };
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public class Canvas : Behaviour
    {
    }

    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
    }
}
