using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CrossPlatform;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts from a clean engine, with the persistent data in a temporary folder and the log captured.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly List<(string message, LogType type)> Log = new List<(string, LogType)>();
        protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected EngineTest()
        {
            EngineLoop.Reset();
            Environment.SetEnvironmentVariable(Application.PersistentDataPathVariable, DataFolder);
            Application.logMessageReceived += Record;
            Platform.OnPlatformLog = delegate { };
            Platform.OnPlatformLogException = delegate { };
            Platform.OnOverlayEvent = delegate { };
            Platform.OnBackgroundEvent = delegate { };
        }

        private void Record(string condition, string stackTrace, LogType type) => Log.Add((condition, type));

        public void Dispose()
        {
            Application.logMessageReceived -= Record;
            EngineLoop.Reset();
            if (Directory.Exists(DataFolder))
                Directory.Delete(DataFolder, true);
        }

        /// <summary>Runs frames of 1/60 s.</summary>
        protected static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                EngineLoop.Step(1f / 60f);
        }

        /// <summary>Presses the action button for a frame and lets it go for a frame.</summary>
        protected static void Press()
        {
            InControl.InputManager.ActiveDevice.Action1.Value = 1f;
            Frames(1);
            InControl.InputManager.ActiveDevice.Action1.Value = 0f;
            Frames(1);
        }

        protected static void Seconds(float seconds) => Frames((int)Math.Ceiling(seconds * 60f));

        /// <summary>An inactive object with a trigger box of the size, on the layer.</summary>
        protected static GameObject Box(string name, Vector3 position, Vector2 size, string layer = "Default", params Type[] components)
        {
            GameObject go = Host.Scenes.Make(name, null, new[] { typeof(BoxCollider2D) }.Concat(components).ToArray());
            go.layer = LayerMask.NameToLayer(layer);
            go.transform.position = position;
            go.GetComponent<BoxCollider2D>().size = size;
            go.GetComponent<BoxCollider2D>().isTrigger = true;
            return go;
        }

        /// <summary>How often the sound manager has played the effect.</summary>
        protected static int Played(string effect) =>
            SFXManager.Instance.GetComponentsInChildren<AudioSource>().Sum(s => s.playedOneShots.Count(c => c.name == effect));

        protected string SaveFile => Path.Combine(DataFolder, Platform.SaveFileName + Platform.SaveFileExtension);

        /// <summary>Starts the game as the host does and runs it until the world plays.</summary>
        protected static PersistentGameManager Boot()
        {
            Host.Scenes.Start();
            Seconds(2f);
            return PersistentGameManager.Instance;
        }
    }
}
