// Stand-in for the Unity engine, which this machine lacks: objects, components and the small
// services that the scripts call. The player loop that drives them is in EngineLoop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; } = "";

        /// <summary>
        /// Only a GameObject is passed on; a component reaches EngineLoop.Destroy as null, while
        /// Unity would remove just that component.
        /// </summary>
        public static void Destroy(Object obj) => EngineLoop.Destroy(obj as GameObject);
        /// <summary>
        /// The cast throws InvalidCastException for a component, which Unity accepts, keeping the
        /// component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineLoop.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            EngineLoop.Added(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return null;
        }

        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Vector3 angles;

        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Quaternion rotation => new Quaternion { eulerAngles = angles };

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) =>
            eulerAngles = new Vector3(angles.x + xAngle, angles.y + yAngle, angles.z + zAngle);

        static float Wrap(float a)
        {
            a %= 360f;
            if (a < 0f) a += 360f;
            return a >= 360f ? a - 360f : a;
        }
    }

    public class MonoBehaviour : Component
    {
        internal Action awake, start, update, mouseOver, mouseExit;
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
        public void StopAllCoroutines() => EngineLoop.StopCoroutines(this);
    }

    public class ScriptableObject : Object { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class MeshRenderer : Component
    {
        public int sortingOrder;
    }

    public class BoxCollider2D : Component { }

    public class AudioClip : Object { }

    /// <summary>There is no sound device: the source keeps what it plays.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public readonly List<(AudioClip clip, float volume)> oneShots = new List<(AudioClip, float)>();

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale) => oneShots.Add((clip, volumeScale));
    }

    public class Camera : Component
    {
        /// <summary>
        /// A fixed instance on no GameObject, so its transform throws NullReferenceException; Unity
        /// returns the enabled camera tagged MainCamera, or null.
        /// </summary>
        public static Camera main { get; } = new Camera();

        // The world is drawn one screen unit to one world unit.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Input
    {
        // The start sets where the cursor is and whether button 0 is held; EngineLoop turns that
        // into the frame's edges.
        public static Vector3 mousePosition;
        internal static bool held, down, up;

        /// <summary>
        /// Buttons other than 0 always read false here, unlike Unity, where 1 and 2 are the right
        /// and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public static class Application
    {
        // GAME_DATA_PATH points the data folder elsewhere (tests and tries use a temporary one).
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ??
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "jogo");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit() => EngineLoop.quit = true;
    }

    public static class Debug
    {
        // As in a built player, the log goes to Player.log, not to the screen.
        public static void Log(object message) =>
            File.AppendAllText(Path.Combine(Application.persistentDataPath, "Player.log"), message + "\n");
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenu : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // The switch takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => EngineLoop.pending = sceneName;
        public static Scene GetActiveScene() => new Scene { name = EngineLoop.active };
    }
}
