// Stand-in for the game engine's devices and renderer (UnityEngine), kept plain: the phone's tilt
// and the keys (which the host side sets), saved settings, sound sources that record what they
// played, lights, renderers and materials.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>
        /// The phone's tilt; the host side sets it.
        /// </summary>
        public static Vector3 acceleration { get; set; }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) keys.Add(key); else keys.Remove(key);
        }
    }

    /// <summary>
    /// Saved in playerprefs.txt in the working folder, and read back from there at first use.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FILE = "playerprefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FILE) ? File.ReadAllLines(FILE).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values.ContainsKey(key) && int.TryParse(Values[key], out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.ContainsKey(key) ? Values[key] : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(FILE, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// The clips that PlayOneShot played, so that a run can see them.
        /// </summary>
        public readonly List<AudioClip> playedClips = new List<AudioClip>();

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { playedClips.Add(clip); }
    }

    public class Light : Component
    {
        public float intensity = 1f;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[0];
    }

    public class TrailRenderer : Renderer
    {
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Shader shader;

        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
        public Vector2 GetTextureOffset(string name) { return offsets.ContainsKey(name) ? offsets[name] : Vector2.zero; }
    }

    public class ParticleSystem : Component
    {
    }

    public class Rigidbody : Component
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }
}
