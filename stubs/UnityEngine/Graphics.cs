// Stand-in for Unity's GUI, textures, materials, renderers, cameras, sound and animation: nothing is drawn
// or heard; each GUI call of a frame is recorded for the host to show, and clicks are found from the mouse.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState onNormal = new GUIStyleState();
        public RectOffset padding = new RectOffset();
        public TextAnchor alignment;

        /// <summary>
        /// The name is ignored and a default style is returned; Unity looks the name up in the
        /// current GUI skin.
        /// </summary>
        public static implicit operator GUIStyle(string styleName) => new GUIStyle();
    }

    public static class GUI
    {
        static Vector2 press;
        static bool clickTaken;

        public static Color color = Color.white;

        internal static void NextFrame()
        {
            if (Input.GetMouseButtonDown(0)) press = Point();
            clickTaken = false;
        }

        static Vector2 Point() => new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);

        // A click is a press and a release both inside the rect; the first control drawn that holds it takes it.
        static bool Clicked(Rect r)
        {
            if (clickTaken || !Input.GetMouseButtonUp(0) || !r.Contains(press) || !r.Contains(Point())) return false;
            return clickTaken = true;
        }

        static void Record(string kind, Rect r, string what) => Host.drawn.Add(kind + " " + r + " " + what);
        static string Quote(string text) => "\"" + text.Replace("\n", "\\n") + "\"";

        public static void Label(Rect position, string text, GUIStyle style) => Record("Label", position, Quote(text));
        public static void Box(Rect position, string text, GUIStyle style) => Record("Box", position, Quote(text));
        public static void DrawTexture(Rect position, Texture image) => Record("DrawTexture", position, image?.name);

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Record("Button", position, Quote(text));
            return Clicked(position);
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            Record("Button", position, image?.name);
            return Clicked(position);
        }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            Record("Toggle", position, value ? "on" : "off");
            return Clicked(position) ? !value : value;
        }

        public static int Toolbar(Rect position, int selected, string[] texts, GUIStyle style)
        {
            Record("Toolbar", position, string.Join(" | ", texts.Select((t, i) => i == selected ? "[" + t + "]" : t)));
            if (!Clicked(position)) return selected;
            return Math.Min(texts.Length - 1, (int)((Point().x - position.x) / (position.width / texts.Length)));
        }
    }

    public class Texture : Object
    {
        public virtual int width => 0;
        public virtual int height => 0;
    }

    public enum TextureFormat { ARGB32 }

    public class Texture2D : Texture
    {
        readonly int w;
        readonly int h;
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            w = width;
            h = height;
            pixels = new Color[width * height];
        }

        /// <summary>
        /// The format and mipmap flag are ignored. Only one level of pixels exists, so the miplevel
        /// arguments of GetPixels and SetPixels are ignored too.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        public override int width => w;
        public override int height => h;

        void Check(int x, int y, int blockWidth, int blockHeight)
        {
            if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > w || y + blockHeight > h)
                throw new ArgumentException($"Texture block ({x},{y},{blockWidth},{blockHeight}) is outside {name} ({w}x{h})");
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight, int miplevel)
        {
            Check(x, y, blockWidth, blockHeight);
            Color[] block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++) Array.Copy(pixels, (y + row) * w + x, block, row * blockWidth, blockWidth);
            return block;
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel)
        {
            Check(x, y, blockWidth, blockHeight);
            if (colors.Length < blockWidth * blockHeight) throw new ArgumentException("Too few pixels for the block");
            for (int row = 0; row < blockHeight; row++) Array.Copy(colors, row * blockWidth, pixels, (y + row) * w + x, blockWidth);
        }

        /// <summary>
        /// This does nothing because pixels live only in memory; in Unity, Apply uploads the
        /// changed pixels to the graphics card.
        /// </summary>
        public void Apply() { }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;

        public void SetTexture(string propertyName, Texture texture)
        {
            // Only _MainTex is kept and any other property name is dropped, whereas Unity sets the
            // named property on the material.
            if (propertyName == "_MainTex") mainTexture = texture;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;

        /// <summary>
        /// Reading material gives the shared material itself, so a change reaches every renderer
        /// that shares it. Unity's renderer.material instead makes a copy for this renderer on
        /// first use.
        /// </summary>
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor;
        public static float fogDensity;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public bool orthographic;
        public float orthographicSize = 5;

        public static Camera main => Host.LiveObjects().Where(g => g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        static float Aspect => (float)Screen.width / Screen.height;

        // Half the view's height at the given depth.
        float HalfHeight(float depth) => orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360);

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(c.z);
            return new Vector3(0.5f + c.x / (h * Aspect) / 2, 0.5f + c.y / h / 2, c.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 v = ScreenToViewportPoint(position);
            float h = HalfHeight(position.z);
            return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2 * h * Aspect, (v.y - 0.5f) * 2 * h, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            position.z = 1;
            Vector3 origin = transform.position;
            if (orthographic)
            {
                position.z = 0;
                origin = ScreenToWorldPoint(position);
                return new Ray(origin, transform.rotation * Vector3.forward);
            }
            return new Ray(origin, ScreenToWorldPoint(position) - origin);
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    // No sound output: a played sound is printed, and plays for its clip's length and at least to the end of the frame.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        int playFrame = -1;
        float endTime;

        public bool isPlaying => playFrame >= 0 && (playFrame == Host.frame || Time.realtimeSinceStartup < endTime);

        public void Play()
        {
            playFrame = Host.frame;
            endTime = Time.realtimeSinceStartup + (clip ? clip.length / pitch : 0);
            Console.WriteLine("Sound " + (clip ? clip.name : gameObject.name));
        }

        public void Stop() => playFrame = -1;
    }

    public class AnimationState
    {
        public string name;

        public static implicit operator bool(AnimationState state) => state != null;
    }

    public class Animation : Behaviour
    {
        public AnimationState[] states = new AnimationState[0];
        public string playing;

        public AnimationState this[string name] => Array.Find(states, s => s.name == name);

        public void CrossFade(string animation) => playing = animation;
    }

    public class Font : Object
    {
        public Material material = new Material();
    }

    public class GUIText : Behaviour
    {
        public string text;
        public Font font;
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is ignored, so AddComponent adds nothing else; Unity adds each
        /// required component together with the one that declares it.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }
}
