// Stand-in for the engine's player loop: frames, coroutines, time, logging, application and system facts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The frame loop that the host (or a test) drives, one call a frame.</summary>
    public static class EngineLoop
    {
        private static readonly List<(Object target, float time)> PendingDestroys = new List<(Object, float)>();

        /// <summary>Runs after Update and the coroutines each frame: the tween and camera stand-ins hook in here.</summary>
        internal static event Action Tick;

        /// <summary>Runs at the very end of each frame: input stand-ins latch their state here.</summary>
        internal static event Action EndOfFrame;

        internal static void ScheduleDestroy(Object target, float time) => PendingDestroys.Add((target, time));

        public static void Run(float seconds, int framesPerSecond = 60)
        {
            int frames = (int)Math.Round(seconds * framesPerSecond);
            for (int i = 0; i < frames; i++)
                Step(1f / framesPerSecond);
        }

        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            SceneManager.LoadPending();

            List<MonoBehaviour> behaviours = Live().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                if (!IsLive(behaviour))
                    continue;
                behaviour.started = true;
                if (behaviour.Send("Start") is IEnumerator routine)
                    behaviour.StartCoroutine(routine);
            }
            // FixedUpdate runs exactly once per step here, whatever the delta, whereas the engine
            // runs it on its own fixed timestep, so zero or several times in one frame.
            Call(behaviours, "FixedUpdate");
            Physics2D.SendTriggers();
            Call(behaviours, "Update");
            foreach (MonoBehaviour behaviour in GameObject.all.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()))
                RunScheduled(behaviour);
            Tick?.Invoke();
            Call(behaviours, "LateUpdate");

            foreach (var pending in PendingDestroys.Where(p => p.time <= Time.time).ToList())
            {
                PendingDestroys.Remove(pending);
                Object.DestroyImmediate(pending.target);
            }
            EndOfFrame?.Invoke();
        }

        /// <summary>Tells every behaviour that the application is quitting, as the player does when it closes.</summary>
        public static void Quit()
        {
            Application.Quit();
            foreach (MonoBehaviour behaviour in GameObject.all.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()))
                behaviour.Send("OnApplicationQuit");
        }

        /// <summary>Destroys every object and puts time, scenes and the stand-ins back to their start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToList())
                go.DestroyNow();
            GameObject.all.Clear();
            PendingDestroys.Clear();
            Time.Reset();
            SceneManager.Reset();
            Application.Reset();
            AudioListener.pause = false;
            Resetting?.Invoke();
        }

        /// <summary>Runs on Reset: the stand-ins clear their own state here.</summary>
        internal static event Action Resetting;

        private static IEnumerable<MonoBehaviour> Live() =>
            GameObject.all.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(IsLive);

        private static bool IsLive(MonoBehaviour behaviour) =>
            !behaviour.destroyed && behaviour.awake && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        private static void Call(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && IsLive(behaviour))
                    behaviour.Send(message);
            }
        }

        private static void RunScheduled(MonoBehaviour behaviour)
        {
            if (behaviour.destroyed || !behaviour.gameObject.activeInHierarchy)
            {
                behaviour.StopAllCoroutines();
                return;
            }
            for (int i = 0; i < behaviour.repeating.Count; i++)
            {
                var (method, next, rate) = behaviour.repeating[i];
                // A repeating call waits while the behaviour is disabled in this stub, whereas the
                // engine keeps running Invoke and InvokeRepeating on a disabled behaviour.
                if (next <= Time.time && behaviour.enabled)
                {
                    behaviour.repeating[i] = (method, next + rate, rate);
                    behaviour.Send(method);
                }
            }
            foreach (Coroutine coroutine in behaviour.coroutines.ToList())
            {
                if (coroutine.steppedFrame != Time.frameCount)
                    coroutine.Step();
                if (coroutine.finished)
                    behaviour.coroutines.Remove(coroutine);
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly Stack<IEnumerator> _routines = new Stack<IEnumerator>();
        private readonly MonoBehaviour _owner;
        private object _waitingOn;
        private float _resumeAt;
        internal bool finished;
        internal int steppedFrame = -1;

        internal Coroutine(IEnumerator routine, MonoBehaviour owner)
        {
            _owner = owner;
            if (routine == null)
                finished = true;
            else
                _routines.Push(routine);
        }

        /// <summary>Runs the routine up to its next yield, once its current wait is over.</summary>
        internal void Step()
        {
            steppedFrame = Time.frameCount;
            if (finished || !Ready())
                return;
            _waitingOn = null;
            while (_routines.Count > 0)
            {
                IEnumerator top = _routines.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    finished = true;
                    return;
                }
                if (finished)
                    return;
                if (!more)
                {
                    _routines.Pop();
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        _routines.Push(nested);
                        continue;
                    case WaitForSeconds wait:
                        _resumeAt = Time.time + wait.seconds;
                        _waitingOn = wait;
                        return;
                    default:
                        _waitingOn = top.Current;
                        return;
                }
            }
            finished = true;
        }

        private bool Ready()
        {
            switch (_waitingOn)
            {
                case WaitForSeconds _:
                    return Time.time >= _resumeAt;
                case Coroutine other:
                    return other.finished || other._owner == null;
                default:
                    return true;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;

        public void Reset()
        {
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            deltaTime = step * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        public static bool developerConsoleVisible { get; set; }

        public static void Log(object message) => Application.Report(message, LogType.Log);
        public static void LogWarning(object message) => Application.Report(message, LogType.Warning);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Application.Report(message, LogType.Error);
        public static void LogException(Exception exception) => Application.Report(exception, LogType.Exception);
    }

    public static class Application
    {
        /// <summary>Environment variable that points the persistent data folder somewhere else (tests use a temporary folder).</summary>
        public const string PersistentDataPathVariable = "GAME_PERSISTENT_DATA_PATH";

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static bool isQuitting { get; private set; }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(PersistentDataPathVariable);
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "VerticalWorld");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static SystemLanguage systemLanguage =>
            Enum.TryParse(System.Globalization.CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage language) ? language : SystemLanguage.Unknown;

        /// <summary>
        /// Only the flag changes here, whereas the player closes the application; in this stub the
        /// OnApplicationQuit messages come from EngineLoop.Quit instead.
        /// </summary>
        public static void Quit() => isQuitting = true;

        internal static void Report(object message, LogType type) =>
            logMessageReceived?.Invoke(message is Exception e ? e.GetType().Name + ": " + e.Message : message?.ToString() ?? "Null",
                message is Exception ex ? ex.StackTrace ?? string.Empty : string.Empty, type);

        internal static void Reset() => isQuitting = false;
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public sealed class SystemInfo
    {
        public static string deviceModel => Environment.MachineName;
        public static string operatingSystem => Environment.OSVersion.ToString();
        public static string processorType => Environment.ProcessorCount + " cores";
        /// <summary>
        /// These graphics facts are fixed whatever the machine, whereas a player running with
        /// graphics reports its real device.
        /// </summary>
        public static string graphicsDeviceVendor => "None";
        public static string graphicsDeviceName => "Null Device";
        public static Rendering.GraphicsDeviceType graphicsDeviceType => Rendering.GraphicsDeviceType.Null;
        public static int graphicsShaderLevel => 0;
    }

    public sealed class Resources
    {
        /// <summary>Reads the file at that path under the Resources folder beside the build output.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
            if (!Directory.Exists(folder))
                return null;
            string file = Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
            if (file == null)
                return null;
            // A file loads as a TextAsset of its text when T is TextAsset or Object, and any other
            // type comes back as a blank new instance, whereas the engine returns the imported
            // asset itself.
            T loaded = typeof(T) == typeof(TextAsset) || typeof(T) == typeof(Object)
                ? (T)(Object)new TextAsset(File.ReadAllText(file))
                : (T)Activator.CreateInstance(typeof(T), true);
            loaded.name = Path.GetFileName(path);
            return loaded;
        }
    }

    public static class Input
    {
        /// <summary>
        /// Set by the host or a test and kept until set again, whereas the engine's anyKeyDown is
        /// read-only and true only in the frame a key or mouse button goes down.
        /// </summary>
        public static bool anyKeyDown { get; set; }
    }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType
    {
        Null,
        OpenGLCore,
        Vulkan
    }
}
