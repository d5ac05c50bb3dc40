// Stand-in for Unity's static services (Time, Input, Debug, Application, JsonUtility), its
// inspector attributes, scene management, UI, audio mixer, event system and TextMeshPro types,
// so that the game's scripts run outside Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.time;
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        static bool clickPending;
        static int clickFrame = -1;
        public static Vector3 mousePosition;

        /// <summary>What a host calls for a click at a screen pixel; the next frame sees the button go down.</summary>
        public static void Click(float x, float y) { mousePosition = new Vector3(x, y, 0); clickPending = true; }
        /// <summary>
        /// Any button other than 0 always gives false here, unlike Unity, which also reports the
        /// right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && clickFrame == Time.frameCount;

        internal static void BeginFrame()
        {
            if (clickPending) { clickFrame = Time.frameCount; clickPending = false; }
        }
        internal static void Reset() { clickPending = false; clickFrame = -1; mousePosition = Vector3.zero; }
    }

    public static class Debug
    {
        /// <summary>Every error and exception logged, so a host or test can see them.</summary>
        public static readonly List<string> Errors = new List<string>();
        static string last;
        static int lastFrame;

        public static void Log(object message) => Write(Console.Out, message?.ToString());
        public static void LogError(object message) { Errors.Add(message?.ToString()); Write(Console.Error, message?.ToString()); }
        internal static void LogException(Exception e, string where) => LogError(e.GetType().Name + ": " + e.Message + " (in " + where + ")");
        /// <summary>
        /// Draws nothing in this stub, where Unity shows the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        // A line repeated frame after frame is written once, as the editor's console collapses it.
        static void Write(TextWriter to, string line)
        {
            bool repeat = line == last && Time.frameCount - lastFrame <= 1;
            last = line;
            lastFrame = Time.frameCount;
            if (!repeat) to.WriteLine(line);
        }
    }

    public static class Application
    {
        public static string persistentDataPath = "";
        /// <summary>
        /// Only prints the address to the console here, while Unity opens it in the system's
        /// browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit() => Engine.QuitRequested = true;
    }

    /// <summary>Public and [SerializeField] fields only; FromJson makes the object without a constructor.</summary>
    public static class JsonUtility
    {
        static IEnumerable<FieldInfo> Serialized(Type t) =>
            t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
             .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)));

        public static string ToJson(object obj) =>
            JsonSerializer.Serialize(Serialized(obj.GetType()).ToDictionary(f => f.Name, f => f.GetValue(obj)));

        public static T FromJson<T>(string json)
        {
            var obj = RuntimeHelpers.GetUninitializedObject(typeof(T));
            using var doc = JsonDocument.Parse(json);
            foreach (var f in Serialized(typeof(T)))
                if (doc.RootElement.TryGetProperty(f.Name, out var value))
                    f.SetValue(obj, value.Deserialize(f.FieldType));
            return (T)obj;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute { public string menuName { get; set; } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        internal Scene(string name) { this.name = name; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.activeScene;
        /// <summary>
        /// The index is ignored and the one active scene is returned, unlike Unity, which returns
        /// the loaded scene at that index.
        /// </summary>
        public static Scene GetSceneAt(int index) => Engine.activeScene;
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(Engine.BuildList[sceneBuildIndex]);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0f, 1f); }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }

    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        /// <summary>
        /// Accepts any name and always returns true here, whereas Unity returns false for a
        /// parameter the mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
