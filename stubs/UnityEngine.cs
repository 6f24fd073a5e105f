/*
 * Stand-in for the Unity engine (namespace UnityEngine): not Unity, only the types and members that
 * the scripts in src/ and the host call. GameObjects live in one scene list, and Scene runs their
 * Awake, OnEnable, Start and Update hooks as Unity's player loop does. PNG bytes come from the
 * BigGustave package.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BigGustave;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        // Nothing is held outside the managed heap, so the garbage collector frees the object.
        public static void Destroy(Object obj)
        {
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        // Runs the routine through; what it yields is already loaded, so nothing is waited for.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        public Transform Find(string childName)
        {
            // Only direct children are searched, by whole name; Unity's Transform.Find also takes
            // a path such as "a/b" down the hierarchy.
            return children.FirstOrDefault(child => child.name == childName);
        }
    }

    public class RectTransform : Transform
    {
        public Vector3 anchoredPosition3D { get; set; }
        public Vector2 sizeDelta { get; set; }

        public Vector2 anchoredPosition
        {
            get { return anchoredPosition3D; }
            set { anchoredPosition3D = new Vector3(value.x, value.y, anchoredPosition3D.z); }
        }

        public Rect rect
        {
            // Only the height is filled here, straight from sizeDelta; Unity computes the rect
            // from the anchors and the parent's size as well.
            get { return new Rect { height = sizeDelta.y }; }
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            Scene.Objects.Add(this);
            // Every object gets a RectTransform here, whereas Unity gives a new GameObject a plain
            // Transform.
            transform = AddComponent<RectTransform>();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        private Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.requiredComponent.IsInstanceOfType))
                {
                    AddComponent(required.requiredComponent);
                }
            }
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Scene.Added(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        // Only a change from inactive to active calls OnEnable, as in Unity.
        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            // Turning an object off calls no OnDisable, unlike Unity. Find here checks only
            // activeSelf, so children of an inactive object can still be found, which Unity
            // prevents.
            activeSelf = value;
            if (value)
            {
                foreach (var component in components.ToList())
                {
                    Scene.Call(component, "OnEnable");
                }
            }
        }

        public static GameObject Find(string name)
        {
            return Scene.Objects.FirstOrDefault(gameObject => gameObject.activeSelf && gameObject.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws a
            // UnityException for it.
            return Scene.Objects.FirstOrDefault(gameObject => gameObject.activeSelf && gameObject.tag == tag);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }
    }

    /*
     * Not a Unity type: the stand-in's one scene and its player loop, which the host drives. Load
     * calls Awake for all, OnEnable for the active ones and Start in the order the components were
     * added; each Frame starts what was activated since and then updates the active objects. An
     * exception from a hook is printed and the loop goes on, as Unity does.
     */
    public static class Scene
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<Component> components = new List<Component>();
        private static readonly HashSet<Component> started = new HashSet<Component>();

        public static void Clear()
        {
            Objects.Clear();
            components.Clear();
            started.Clear();
        }

        internal static void Added(Component component)
        {
            components.Add(component);
        }

        public static void Load()
        {
            // Awake runs here for components on inactive objects too; Unity calls Awake only once
            // an object is first active.
            foreach (var component in components.ToList())
            {
                Call(component, "Awake");
            }
            foreach (var component in components.ToList())
            {
                if (component.gameObject.activeSelf)
                {
                    Call(component, "OnEnable");
                }
            }
            StartActive();
        }

        public static void Frame()
        {
            StartActive();
            foreach (var component in components.ToList())
            {
                if (component.gameObject.activeSelf && started.Contains(component))
                {
                    Call(component, "Update");
                }
            }
        }

        private static void StartActive()
        {
            foreach (var component in components.ToList())
            {
                if (component.gameObject.activeSelf && started.Add(component))
                {
                    Call(component, "Start");
                }
            }
        }

        internal static void Call(Component component, string hook)
        {
            var method = component.GetType().GetMethod(hook, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                method?.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type requiredComponent;

        public RequireComponent(Type requiredComponent)
        {
            this.requiredComponent = requiredComponent;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float this[int index]
        {
            // Any index other than 0 gives y here; Unity throws for an index outside 0 and 1.
            get { return index == 0 ? x : y; }
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public override string ToString()
        {
            return $"({x:0.##}, {y:0.##})";
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Rect
    {
        public float height;
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red
        {
            get { return new Color(1f, 0f, 0f, 1f); }
        }

        public static bool operator ==(Color lhs, Color rhs)
        {
            // Compares exactly; Unity's Color == treats colors within a small tolerance as equal.
            return lhs.r == rhs.r && lhs.g == rhs.g && lhs.b == rhs.b && lhs.a == rhs.a;
        }

        public static bool operator !=(Color lhs, Color rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object other)
        {
            return other is Color color && this == color;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Clamp01(float value)
        {
            return Math.Clamp(value, 0f, 1f);
        }
    }

    public enum CursorMode
    {
        Auto
    }

    public static class Cursor
    {
        // Not in Unity: the texture set last, for the host to show.
        public static Texture2D texture { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture;
        }
    }

    public enum KeyCode
    {
        Return,
        KeypadEnter
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return pressedKeys.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            // Same as GetKey here; Unity's GetKeyDown is true only in the frame the key went down,
            // which matches only because Program releases every key after each frame.
            return pressedKeys.Contains(key);
        }

        // Not in Unity: the host presses a key for the current frame and releases all after it.
        public static void Press(KeyCode key)
        {
            pressedKeys.Add(key);
        }

        public static void ReleaseAll()
        {
            pressedKeys.Clear();
        }
    }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat
    {
        RGB24,
        RGBA32
    }

    public class Texture2D : Texture
    {
        private readonly TextureFormat format;
        private readonly Color[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * width + x] = color;
        }

        public Color GetPixel(int x, int y)
        {
            return pixels[y * width + x];
        }

        // Unity uploads the pixels to the graphics card here; the stand-in has none.
        public void Apply()
        {
        }

        // Unity's rows run bottom-up, a PNG's top-down.
        public byte[] EncodeToPNG()
        {
            var builder = PngBuilder.Create(width, height, format == TextureFormat.RGBA32);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    var color = GetPixel(x, y);
                    builder.SetPixel(new Pixel(ToByte(color.r), ToByte(color.g), ToByte(color.b), ToByte(color.a), false), x, height - 1 - y);
                }
            }
            using (var stream = new MemoryStream())
            {
                builder.Save(stream);
                return stream.ToArray();
            }
        }

        internal static Texture2D DecodePNG(byte[] bytes)
        {
            var png = Png.Open(bytes);
            var texture = new Texture2D(png.Width, png.Height, TextureFormat.RGBA32, false);
            for (int y = 0; y < png.Height; y++)
            {
                for (int x = 0; x < png.Width; x++)
                {
                    var pixel = png.GetPixel(x, png.Height - 1 - y);
                    texture.SetPixel(x, y, new Color(pixel.R / 255f, pixel.G / 255f, pixel.B / 255f, pixel.A / 255f));
                }
            }
            return texture;
        }

        private static byte ToByte(float value)
        {
            return (byte)Math.Round(Mathf.Clamp01(value) * 255f);
        }
    }

    // Reads a file:// url at once, so a coroutine that yields it finds it loaded.
    public class WWW : IDisposable
    {
        private readonly string path;

        public WWW(string url)
        {
            path = new Uri(url).LocalPath;
        }

        public string text
        {
            get { return File.ReadAllText(path); }
        }

        public Texture2D texture
        {
            get { return Texture2D.DecodePNG(File.ReadAllBytes(path)); }
        }

        // Nothing stays open between reads, so there is nothing to release.
        public void Dispose()
        {
        }
    }
}
