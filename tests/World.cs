using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Gives each test a PlayerPrefs file of its own and catches what the app prints.
    /// </summary>
    public abstract class World
    {
        private readonly StringWriter _output = new StringWriter();

        protected World()
        {
            var file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
            Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", file);
            Environment.SetEnvironmentVariable("UNITY_OFFLINE", null);
            Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
            PlayerPrefs.Reload();
            Console.SetOut(_output);
        }

        protected string Output => _output.ToString();

        protected static T Asset<T>(string json) where T : ScriptableObject
        {
            var asset = ScriptableObject.CreateInstance<T>();
            JsonUtility.FromJsonOverwrite(json, asset);
            return asset;
        }

        /// <summary>
        /// Runs the start (example/) with these commands, one a line, and gives what it printed.
        /// It shares this test's PlayerPrefs file, so a second run is a restart.
        /// </summary>
        protected static string Start(string commands, string lang = "en_US.UTF-8", bool offline = false)
        {
            var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            info.Environment["LANG"] = lang;
            info.Environment["UNITY_OFFLINE"] = offline ? "1" : null;
            using (var process = Process.Start(info))
            {
                process.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
