using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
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

        protected static void Seconds(float seconds) => Frames((int)Math.Ceiling(seconds * 60f));

        /// <summary>An object built as a scene would: its components added and their fields set before it wakes.</summary>
        protected static GameObject Make(string name, Transform parent = null, params Type[] components)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            if (parent != null)
                go.transform.SetParent(parent);
            foreach (Type type in components)
                go.AddComponent(type);
            return go;
        }

        /// <summary>Sets a field, private ones included, as the scene's serialized data would.</summary>
        protected static T Set<T>(T target, string field, object value)
        {
            Field(target.GetType(), field).SetValue(target, value);
            return target;
        }

        protected static object Get(object target, string field) => Field(target.GetType(), field).GetValue(target);

        private static FieldInfo Field(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                    return field;
            }
            throw new MissingFieldException(type.Name, name);
        }
    }
}
