// Host: builds the Preloader scene's objects: the AppPreloader with the build environments that the scene would hold,
// read from the game's Settings/*.json (the BuildEnvironment assets as JSON).
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Modules.App.Data.Settings.Environment;
using Modules.Preloader;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace Host.Scenes
{
    public static class PreloaderSceneBuilder
    {
        /// <summary>Where the game server and the messaging app's API answer; the settings' own address is replaced by it.</summary>
        public static string ServerUrl = "http://127.0.0.1:5080";

        public static void Build()
        {
            var preloader = SceneObjects.Add<AppPreloader>(null, "Preloader");
            SceneObjects.Set(preloader, "_buildEnvironments", Environments().ToArray());
        }

        static List<BuildEnvironment> Environments()
        {
            var environments = new List<BuildEnvironment>();
            var folder = Path.Combine(System.AppContext.BaseDirectory, "Settings");
            var settings = new JsonSerializerSettings { ContractResolver = new SerializedFields() };
            foreach (var file in Directory.GetFiles(folder, "*.json"))
            {
                var environment = ScriptableObject.CreateInstance<BuildEnvironment>();
                var json = File.ReadAllText(file).Replace("http://127.0.0.1:5080", ServerUrl);
                JsonConvert.PopulateObject(json, environment, settings);
                environment.name = Path.GetFileNameWithoutExtension(file);
                environments.Add(environment);
            }
            return environments;
        }

        // Unity's serializer reads private [SerializeField] fields too.
        class SerializedFields : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(System.Type objectType)
            {
                var members = new List<MemberInfo>();
                foreach (var f in objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) members.Add(f);
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Writable = true;
                return property;
            }
        }
    }
}
