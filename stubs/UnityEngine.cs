// Stand-in for the Unity engine (namespace UnityEngine): objects, components, transforms and their
// maths, input, time, physics, textures, web requests and PlayerPrefs. Unity can't run here; this is
// only what the project's scripts and the host (example/) call, and the host does the engine's part.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using UnityEngine.SceneManagement;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public sealed class SerializeField : Attribute
    {
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    /// <summary>
    /// A named object of the scene shown; its transform is always a RectTransform.
    /// </summary>
    public class GameObject
    {
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            SceneManager.objects.Add(this);
        }

        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Runs the coroutine to its end at once, nested IEnumerators included.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
                if (routine.Current is IEnumerator nested) StartCoroutine(nested);
        }
    }

    public enum Space
    {
        World
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parent;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public int childCount => children.Count;

        /// <summary>
        /// Position and scale in the world, through the parents' scales; rotation is left out.
        /// </summary>
        public Vector3 position =>
            parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform Find(string childName) => children.FirstOrDefault(c => c.gameObject.name == childName);

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Turns about the world's axes, the only space that the scripts ask for.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) =>
            rotation = Quaternion.Euler(xAngle, yAngle, zAngle) * rotation;

        /// <summary>
        /// Turns about an axis of the object's own space.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
    }

    public class RectTransform : Transform
    {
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

        public static Vector3 forward => new Vector3(0, 0, 1);

        public void Set(float newX, float newY, float newZ)
        {
            x = newX;
            y = newY;
            z = newZ;
        }

        public static Vector3 Scale(Vector3 a, Vector3 b) => From(a.AsNumerics * b.AsNumerics);

        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.AsNumerics + b.AsNumerics);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        internal Numerics.Vector3 AsNumerics => new Numerics.Vector3(x, y, z);

        private static Vector3 From(Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        private Quaternion(Numerics.Quaternion q)
        {
            x = q.X;
            y = q.Y;
            z = q.Z;
            w = q.W;
        }

        private Numerics.Quaternion AsNumerics => new Numerics.Quaternion(x, y, z, w);

        public static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);

        /// <summary>
        /// Turns about z, then x, then y, as Unity does; yaw, pitch and roll are the same order.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(Radians(y), Radians(x), Radians(z)));

        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            new Quaternion(Numerics.Quaternion.CreateFromAxisAngle(
                Numerics.Vector3.Normalize(axis.AsNumerics), Radians(angle)));

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) =>
            new Quaternion(Numerics.Quaternion.Slerp(a.AsNumerics, b.AsNumerics, Math.Clamp(t, 0, 1)));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.AsNumerics * b.AsNumerics);

        private static float Radians(float degrees) => degrees * MathF.PI / 180;
    }

    public enum TouchPhase
    {
        Moved
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>
    /// The host sets the touches of the frame that it runs.
    /// </summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
    }

    /// <summary>
    /// The host sets the time of the frame that it runs.
    /// </summary>
    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;

        public static string persistentDataPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ArMarkerApp");

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        /// <summary>
        /// Raised by Quit, for the host to end the app.
        /// </summary>
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public class Camera
    {
        public static Camera main { get; } = new Camera();

        /// <summary>
        /// A straight ray into the screen: screen points and the world share x and y.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = position, direction = Vector3.forward };
    }

    public class Collider : Component
    {
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the first active collider whose box, its position plus or minus half its scale,
        /// holds the straight ray's x and y.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = new RaycastHit
            {
                collider = SceneManager.objects.Where(g => g.activeSelf).Select(g => g.GetComponent<Collider>())
                    .FirstOrDefault(c => c != null && Holds(c.transform, origin))
            };
            return hit.collider != null;
        }

        private static bool Holds(Transform box, Vector3 point)
        {
            var centre = box.position;
            var size = box.lossyScale;
            return Math.Abs(point.x - centre.x) <= Math.Abs(size.x) / 2 &&
                   Math.Abs(point.y - centre.y) <= Math.Abs(size.y) / 2;
        }
    }

    public class Material
    {
        public Texture2D mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Texture2D
    {
        private static readonly byte[] PngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; private set; }
        public int height { get; private set; }

        /// <summary>
        /// Takes the width and height from a PNG's header; other data is refused.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data.Length < 24 || !data.Take(8).SequenceEqual(PngSignature)) return false;
            width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
            height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
            return true;
        }
    }

    /// <summary>
    /// Fetches a file:// or http:// URL for real as it is made; error is null when that worked.
    /// </summary>
    public class WWW
    {
        private static readonly HttpClient Client = new HttpClient();

        public WWW(string url)
        {
            try
            {
                var uri = new Uri(url);
                bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : Client.GetByteArrayAsync(uri).Result;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        public byte[] bytes { get; }
        public string error { get; }
    }

    /// <summary>
    /// Kept in a file under Application.persistentDataPath, so a later start reads what Save wrote.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        private static Dictionary<string, int> Values => values ?? (values = File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>());

        public static int GetInt(string key) => Values.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, int>();
            Save();
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), Options);
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }
}
