// Stand-in for Unity's built-in components and media: audio (the speaker prints), Animation, CharacterController,
// Rigidbody, Camera, textures with real PNG encoding, and WWW (a folder of files stands in for servers when set).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AudioClip : Object { }

    /// <summary>The speaker is a line on the console for what starts playing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        public void Play()
        {
            isPlaying = clip != null;
            if (isPlaying) Console.WriteLine("[speaker] play " + clip.name + (loop ? " (loop)" : ""));
        }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Console.WriteLine("[speaker] sound " + clip.name);
    }

    public class AudioListener : Behaviour { }

    /// <summary>
    /// Play, CrossFade and Blend start a clip at once (an already playing one goes on) and drop the queue;
    /// CrossFadeQueued plays it when the current clip ends. Clips send their events to the object.
    /// </summary>
    public class Animation : Behaviour
    {
        class Clip
        {
            public float length = 1;
            public bool loop;
            public (float time, string function)[] events = new (float, string)[0];
        }
        [SerializeField] Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        readonly List<string> queue = new List<string>();
        float clipTime;
        internal string Current { get; private set; }

        /// <summary>Describes a clip, as the model's import would; a clip nobody described lasts 1 s.</summary>
        public void SetClip(string name, float length, bool loop, params (float time, string function)[] events) =>
            clips[name] = new Clip { length = length, loop = loop, events = events };
        Clip Get(string name) => clips.TryGetValue(name, out var c) ? c : new Clip();
        bool Playing => Current != null && (Get(Current).loop || clipTime < Get(Current).length);

        public bool Play(string animation) { Begin(animation, true); return true; }
        public void CrossFade(string animation) => Begin(animation, false);
        public void Blend(string animation) => Begin(animation, false);
        public void CrossFadeQueued(string animation)
        {
            if (Playing) queue.Add(animation);
            else Begin(animation, true);
        }
        public bool IsPlaying(string name) => Current == name && Playing;
        void Begin(string name, bool restart)
        {
            queue.Clear();
            if (!restart && IsPlaying(name)) return;
            Current = name;
            clipTime = 0;
        }
        internal override void EngineUpdate(float deltaTime)
        {
            if (Current == null) return;
            var clip = Get(Current);
            float from = clipTime;
            clipTime += deltaTime;
            foreach (var e in clip.events)
                for (float at = e.time; at <= clipTime && at <= (clip.loop ? float.MaxValue : clip.length); at += clip.length)
                {
                    if (at > from || (from == 0 && at == 0)) SendMessage(e.function);
                    if (!clip.loop || clip.length <= 0) break;
                }
            if (!clip.loop && clipTime >= clip.length && queue.Count > 0)
            {
                Current = queue[0];
                queue.RemoveAt(0);
                clipTime = 0;
            }
        }
    }

    /// <summary>Move shifts the transform; there are no collisions.</summary>
    public class CharacterController : Component
    {
        public void Move(Vector3 motion) => transform.position = transform.position + motion;
    }

    /// <summary>Keeps its values; there is no simulation.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    /// <summary>No physics, so nothing ever collides.</summary>
    public class Collision { }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float aspect => Screen.width * rect.width / (Screen.height * rect.height);
        public void ResetAspect() { }
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public enum TextureFormat { RGB24, ARGB32 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>No renderer: pixels read from the screen are blank, but the PNG is a real one.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGB24, bool mipmap = false)
        {
            this.width = width;
            this.height = height;
        }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        public byte[] EncodeToPNG() => Png(width, height);

        internal static byte[] Png(int width, int height)
        {
            var compressed = new MemoryStream();
            using (var z = new ZLibStream(compressed, CompressionLevel.Optimal, true)) z.Write(new byte[(width * 3 + 1) * height]);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", compressed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static byte[] BigEndian(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        static void Chunk(Stream s, string type, byte[] data)
        {
            s.Write(BigEndian(data.Length));
            var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (var b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian((int)~crc));
        }
        /// <summary>Width and height from a PNG's header; other data gives a 0 x 0 texture.</summary>
        internal static Texture2D FromBytes(byte[] data)
        {
            bool png = data != null && data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
            int At(int i) => data[i] << 24 | data[i + 1] << 16 | data[i + 2] << 8 | data[i + 3];
            return png ? new Texture2D(At(16), At(20)) : new Texture2D(0, 0);
        }
    }

    /// <summary>
    /// With the setting WWW_STUB_ROOT (a folder), a URL is read from &lt;folder&gt;/&lt;host&gt;&lt;path&gt;, the query left out and
    /// a path ending in '/' reading index.json there; otherwise a real HTTP GET.
    /// </summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly CancellationTokenSource abort = new CancellationTokenSource();
        readonly Task task;
        byte[] bytes;
        public string error { get; private set; }
        public bool isDone => task == null || task.IsCompleted;
        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
        public Texture2D texture => Texture2D.FromBytes(bytes);
        public WWW(string url)
        {
            var root = Environment.GetEnvironmentVariable("WWW_STUB_ROOT");
            if (string.IsNullOrEmpty(root))
            {
                task = Task.Run(async () =>
                {
                    try { bytes = await http.GetByteArrayAsync(url, abort.Token); }
                    catch (Exception e) { error = e.Message; }
                });
                return;
            }
            var uri = new Uri(url);
            var path = Path.Combine(root, uri.Host + uri.AbsolutePath);
            if (path.EndsWith("/")) path += "index.json";
            if (File.Exists(path)) bytes = File.ReadAllBytes(path);
            else error = "404 Not Found";
        }
        /// <summary>Stops a download that is still running.</summary>
        public void Dispose() => abort.Cancel();
    }
}
