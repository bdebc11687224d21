// Stand-in for the BepInEx mod loader (not served by any registry): the plug-in attribute, the
// plug-in base class with its log source and config file, and the config entries bound from it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using IniParser;
using IniParser.Model;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = Version;
        }

        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }
    }

    /// <summary>
    /// Made by the loader as a component; its log source and config file come from the
    /// BepInPlugin attribute of the plug-in class.
    /// </summary>
    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            var info = GetType().GetCustomAttribute<BepInPlugin>();
            Logger = new ManualLogSource(info.Name);
            Config = new ConfigFile(Path.Combine("BepInEx", "config", info.GUID + ".cfg"));
        }

        protected ManualLogSource Logger { get; }

        public ConfigFile Config { get; }
    }
}

namespace BepInEx.Logging
{
    /// <summary>
    /// Writes each line to the console with its level and the source's name.
    /// </summary>
    public class ManualLogSource
    {
        public ManualLogSource(string sourceName) => SourceName = sourceName;

        public string SourceName { get; }

        public void LogDebug(object data) => Log("Debug", data);
        public void LogInfo(object data) => Log("Info", data);
        public void LogMessage(object data) => Log("Message", data);
        public void LogWarning(object data) => Log("Warning", data);
        public void LogError(object data) => Log("Error", data);
        public void LogFatal(object data) => Log("Fatal", data);

        private void Log(string level, object data) => Console.WriteLine($"[{level}:{SourceName}] {data}");
    }
}

namespace BepInEx.Configuration
{
    /// <summary>
    /// The plug-in's config file: a bound key takes its value from the file when the file has it,
    /// else its default, and every bound entry is written back with its description.
    /// </summary>
    public class ConfigFile
    {
        private readonly string _path;
        private readonly FileIniDataParser _parser = new FileIniDataParser();
        private readonly IniData _data;

        public ConfigFile(string path)
        {
            _path = path;
            _data = File.Exists(path) ? _parser.ReadFile(path) : new IniData();
        }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            var keys = _data[section];
            var text = keys[key];
            var entry = new ConfigEntry<T> { Value = text == null ? defaultValue : (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture) };
            keys[key] = Convert.ToString(entry.Value, CultureInfo.InvariantCulture);
            keys.GetKeyData(key).Comments = new List<string> { " " + description };
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            _parser.WriteFile(_path, _data);
            return entry;
        }
    }

    public class ConfigEntry<T>
    {
        public T Value { get; set; }
    }
}
