// Stand-in for the BepInEx mod loader, which can't run here: the plugin attribute, the plugin base
// class and its logger, which writes to the console.
using System;
using System.Reflection;
using UnityEngine;

namespace BepInEx
{
    /// <summary>Marks a class as a plugin for the loader to create.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.Name = Name;
        }

        /// <summary>The plugin's display name.</summary>
        public string Name { get; }
    }

    /// <summary>Base of plugins.</summary>
    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            Logger = new Logging.ManualLogSource(GetType().GetCustomAttribute<BepInPlugin>().Name);
        }

        /// <summary>The plugin's log, named after it.</summary>
        protected Logging.ManualLogSource Logger { get; }
    }
}

namespace BepInEx.Logging
{
    /// <summary>A named log.</summary>
    public class ManualLogSource
    {
        private readonly string _sourceName;

        public ManualLogSource(string sourceName)
        {
            _sourceName = sourceName;
        }

        /// <summary>Writes an info line to the console.</summary>
        public void LogInfo(object data)
        {
            Console.WriteLine("[Info: " + _sourceName + "] " + data);
        }
    }
}
