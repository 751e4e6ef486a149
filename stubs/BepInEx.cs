// Stand-in for the BepInEx plugin loader: the attributes, the plugin base class and an in-memory
// config file.
using System;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version) { }
    }

    public class BepInDependency : Attribute
    {
        public BepInDependency(string DependencyGUID) { }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected Configuration.ConfigFile Config { get; } = new();
    }
}

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        /// <summary>
        /// Gives a new entry at the default on each call, whereas BepInEx reuses the key's existing
        /// binding and its saved value.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription) =>
            new() { Value = defaultValue, Description = configDescription };
    }

    public abstract class ConfigEntryBase
    {
        public ConfigDescription Description { get; init; }
        public abstract object BoxedValue { get; set; }
    }

    public class ConfigEntry<T> : ConfigEntryBase
    {
        /// <summary>
        /// Unlike BepInEx, setting this neither clamps nor raises SettingChanged.
        /// </summary>
        public T Value { get; set; }
        public override object BoxedValue { get => Value; set => Value = (T)value; }
    }

    public class ConfigDescription
    {
        public ConfigDescription(string description, AcceptableValueBase acceptableValues, params object[] tags) => Tags = tags;

        public object[] Tags { get; }
    }

    public abstract class AcceptableValueBase;

    public class AcceptableValueRange<T> : AcceptableValueBase
    {
        public AcceptableValueRange(T minValue, T maxValue) { }
    }
}
