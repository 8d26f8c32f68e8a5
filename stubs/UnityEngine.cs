// Stand-in for the Unity engine: no screen, no device. It runs the game's scripts as the engine
// does (Awake, Start, coroutines, Invoke), one frame at a time, driven by Engine.Run.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        internal static readonly List<MonoBehaviour> added = new List<MonoBehaviour>();
        static readonly List<(double at, Action run)> later = new List<(double at, Action run)>();

        /// <summary>
        /// Runs frames for the given number of seconds, at least one frame.
        /// </summary>
        public static void Run(float seconds)
        {
            double end = clock.Elapsed.TotalSeconds + seconds;
            do
            {
                Frame();
                Thread.Sleep(10);
            }
            while (clock.Elapsed.TotalSeconds < end);
        }

        // New components get Awake, then Start; then what was due before this frame runs.
        static void Frame()
        {
            double now = clock.Elapsed.TotalSeconds;
            List<(double at, Action run)> due = later.FindAll(item => item.at <= now);
            later.RemoveAll(item => item.at <= now);
            MonoBehaviour[] fresh = added.ToArray();
            added.Clear();
            foreach (MonoBehaviour component in fresh)
                Safe(() => Call(component, "Awake"));
            foreach (MonoBehaviour component in fresh)
                Safe(() => Call(component, "Start"));
            foreach ((double at, Action run) item in due)
                Safe(item.run);
        }

        // Runs an action on a frame at least this many seconds later.
        internal static void Later(double seconds, Action run)
        {
            later.Add((clock.Elapsed.TotalSeconds + seconds, run));
        }

        // As in the engine, an exception is logged and the frames go on.
        internal static void Safe(Action run)
        {
            try
            {
                run();
            }
            catch (Exception ex)
            {
                Debug.Log(ex is TargetInvocationException ? ex.InnerException : ex);
            }
        }

        internal static void Call(MonoBehaviour component, string method)
        {
            MethodInfo info = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null && !component.destroyed)
                info.Invoke(component, null);
        }

        // Steps a coroutine to its next yield and waits as it asks: WaitForSeconds, else one frame.
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.destroyed && routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                Later(wait == null ? 0 : wait.seconds, () => Step(owner, routine));
            }
        }
    }

    public class Object
    {
        internal bool destroyed;

        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
                foreach (MonoBehaviour component in gameObject.components)
                    component.destroyed = true;
        }

        // There is no scene change here to outlive.
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class GameObject : Object
    {
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.added.Add(component);
            return component;
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject { get; internal set; }

        // Runs the routine at once up to its first yield.
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Safe(() => Engine.Step(this, routine));
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Later(time, () => Engine.Call(this, methodName));
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Does its request at once: a POST of the form's fields when it has one, else a GET.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();

        public string error;
        public string text;
        public byte[] bytes;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            // As in the engine, a null URL throws.
            ArgumentNullException.ThrowIfNull(url);
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (form != null)
                    request.Content = new FormUrlEncodedContent(form.fields);
                HttpResponseMessage response = client.Send(request);
                bytes = response.Content.ReadAsByteArrayAsync().Result;
                text = Encoding.UTF8.GetString(bytes);
                if (!response.IsSuccessStatusCode)
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
        }

        public void Dispose()
        {
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    // Kept in memory.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out object value) && value is string text ? text : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    // Values that the host sets.
    public static class Application
    {
        public static int targetFrameRate;
        public static string bundleIdentifier;
        public static int loadedLevel;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        // There is no device to open it on.
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public class Texture2D
    {
        public int width;
        public int height;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        // Takes the size from a PNG's header; other data is refused.
        public bool LoadImage(byte[] data)
        {
            byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
            if (data == null || data.Length < 24 || !data.Take(8).SequenceEqual(signature))
                return false;
            width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
            height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
            return true;
        }
    }

    public enum TextureFormat
    {
        RGB24
    }

    public class Sprite
    {
    }

    public enum TextAnchor
    {
        LowerCenter
    }

    public static class AudioListener
    {
        public static bool pause;
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}
