using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the example as the program does, with its own saved-data folder, and feeds it input
    /// lines. The engine and the game's statics are reset first, as a new process would have them.
    /// </summary>
    public static class GameRun
    {
        public static string NewSave() => Directory.CreateTempSubdirectory("platformer-test-").FullName;

        /// <summary>A launch on a new saved-data folder; returns the folder.</summary>
        public static string Fresh()
        {
            string dir = NewSave();
            Launch(dir);
            return dir;
        }

        /// <summary>A launch on the saved data in dir, as the next start of the program.</summary>
        public static void Launch(string dir)
        {
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
            Host.Reset();
            foreach (Type type in typeof(Common).Assembly.GetTypes())
            {
                if (type.IsGenericTypeDefinition) continue;
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                }
                // Invoke on a type initializer that already ran does nothing in .NET, so its body is called.
                if (type.TypeInitializer != null) ((Action)Activator.CreateInstance(typeof(Action), null, type.TypeInitializer.MethodHandle.GetFunctionPointer()))();
            }
            Game.Setup();
            Game.Start();
        }

        public static void Input(params string[] lines)
        {
            foreach (string line in lines) Game.Do(line);
        }

        public static bool Said(string text) => Host.Lines.Any(l => l.Contains(text));

        public static int Count(string text) => Host.Lines.Count(l => l.Contains(text));

        /// <summary>The scene object of that name, active or not.</summary>
        public static GameObject Obj(string name) => Host.SceneObjects.FirstOrDefault(g => g.name == name);

        public static bool Shown(string name) => Obj(name) != null && Obj(name).activeInHierarchy;

        public static int Saved(string key) => PlayerPrefs.GetInt(key);
    }
}
