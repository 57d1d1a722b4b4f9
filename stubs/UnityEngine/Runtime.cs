// Stand-in for Unity's runtime services: time, input, screen, application, log, PlayerPrefs, Resources,
// coroutines' yield instructions and WWW.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameLength = 0.02f;
        static float scale = 1;

        public static float timeScale { get => scale; set => scale = value; }
        /// <summary>
        /// Every frame lasts a fixed 0.02 seconds times timeScale, unlike Unity, where deltaTime is
        /// the measured length of the frame.
        /// </summary>
        public static float deltaTime => FrameLength * scale;
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance()
        {
            time += deltaTime;
            // This advances by a fixed 0.02 each frame rather than by the wall clock as in Unity;
            // like Unity's, it ignores timeScale.
            realtimeSinceStartup += FrameLength;
        }

        internal static void Reset()
        {
            scale = 1;
            time = 0;
            realtimeSinceStartup = 0;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static bool held;
        static bool wasHeld;
        static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 exists here, so other buttons always read as not pressed, unlike Unity,
        /// where 1 and 2 are the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];

        // The pointer for this frame, in screen points (origin bottom left).
        internal static void Next(Vector3 position, bool down, bool touch)
        {
            Vector2 delta = position - mousePosition;
            wasHeld = held;
            held = down;
            mousePosition = position;
            touches = new Touch[0];
            if (touch && (held || wasHeld))
            {
                TouchPhase phase = !wasHeld ? TouchPhase.Began : !held ? TouchPhase.Ended
                    : delta.magnitude > 0 ? TouchPhase.Moved : TouchPhase.Stationary;
                touches = new[] { new Touch { position = position, deltaPosition = wasHeld ? delta : new Vector2(0, 0), phase = phase } };
            }
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 320;
        public static int height { get; internal set; } = 480;
        public static float dpi { get; internal set; } = 163;
    }

    public static class Application
    {
        public static bool isEditor => false;
        public static void Quit() => Host.QuitRequested = true;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    // Kept in a file whose path the host sets, written at each change so that they outlive a run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string path;

        internal static void Open(string file)
        {
            path = file;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int tab = line.LastIndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
            }
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // Each change rewrites the whole file at once; Unity writes PlayerPrefs to disk only
            // on PlayerPrefs.Save or when the application quits.
            if (path != null) File.WriteAllLines(path, values.Select(e => e.Key + "\t" + e.Value));
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => Host.LoadAsset(path, null);
        public static Object Load(string path, Type systemTypeInstance) => Host.LoadAsset(path, systemTypeInstance);
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        object waitFor;
        int yieldFrame;
        float resumeAt;

        internal void Wait(object instruction, int frame)
        {
            waitFor = instruction;
            yieldFrame = frame;
            if (instruction is WaitForSeconds w) resumeAt = Time.time + w.seconds;
        }

        internal bool Ready(int frame)
        {
            switch (waitFor)
            {
                case WaitForSeconds _: return Time.time >= resumeAt - 1e-4f;
                case Coroutine inner: return inner.done;
                case WWW www: return www.isDone;
                default: return frame > yieldFrame;
            }
        }
    }

    // No network here: the download is done the next frame, and its texture is a blank placeholder.
    public class WWW
    {
        readonly int startFrame = Host.frame;
        readonly string url;

        public WWW(string url) { this.url = url; }

        public bool isDone => Host.frame > startFrame;
        public Texture2D texture => new Texture2D(64, 64) { name = url };
    }
}
