// Stand-in for Unity's assets and scene components (textures, materials, meshes, renderers,
// colliders, cameras, audio, Resources). Nothing is rendered or heard: each keeps the state the
// scripts set and read. Own code written from the app's callers; only the members they use.
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public int renderQueue = -1;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; }
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
        public void Optimize() { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    /// <summary>Each renderer's material is its own: the scenes and Resources.Load make a new one each time.</summary>
    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    /// <summary>An orthographic camera looking along +z, as the AR scene's cameras are used here.</summary>
    public class Camera : Behaviour
    {
        public float depth;
        public float orthographicSize = 5;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position +
            new Vector3((p.x - Screen.width / 2f) * UnitsPerPixel, (p.y - Screen.height / 2f) * UnitsPerPixel, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(
            (p.x - transform.position.x) / UnitsPerPixel + Screen.width / 2f,
            (p.y - transform.position.y) / UnitsPerPixel + Screen.height / 2f, p.z - transform.position.z);

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
    }

    public enum AudioRolloffMode { Logarithmic, Linear }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public int frequency { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, frequency = frequency, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays silently: time advances with game time while playing, up to the clip's length.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public AudioRolloffMode rolloffMode;
        public float maxDistance = 500;
        bool playing;
        float offset, startedAt;

        public float time
        {
            get
            {
                if (!playing) return offset;
                float t = offset + System.Math.Max(0, Time.time - startedAt);
                return clip ? System.Math.Min(t, clip.length) : t;
            }
            set { offset = value; startedAt = System.Math.Max(startedAt, Time.time); }
        }

        public bool isPlaying => playing && Time.time >= startedAt && (!clip || time < clip.length);

        /// <summary>Resumes after Pause; starts over once the clip has ended.</summary>
        public void Play()
        {
            if (isPlaying) return;
            offset = clip && time >= clip.length ? 0 : time;
            startedAt = Time.time;
            playing = true;
        }

        /// <summary>Starts from the beginning after a delay in samples at 44100 Hz.</summary>
        public void Play(ulong delay)
        {
            offset = 0;
            startedAt = Time.time + delay / 44100f;
            playing = true;
        }

        public void Pause() { offset = time; playing = false; }
        public void Stop() { offset = 0; playing = false; }
    }

    /// <summary>Loads from the Resources folder next to the app: images as textures, .mat files as materials.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string dir = Path.Combine(System.AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            Object asset = Path.GetExtension(file) == ".mat" ? new Material() : new Texture2D(1, 1);
            asset.name = Path.GetFileName(path);
            return asset;
        }

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
    }
}
