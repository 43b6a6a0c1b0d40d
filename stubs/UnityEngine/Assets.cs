// Stand-in for Unity's assets and Resources: files under Resources/ beside the program. A
// ScriptableObject comes from JSON with its public fields (a Sprite field holds a Resources path); a
// Sprite or an animator controller comes from a file of that name and carries that name; a controller's
// file lists its states, one a line. The same path gives the same instance; a missing one gives null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly JsonSerializerOptions json = new JsonSerializerOptions
        {
            IncludeFields = true,
            Converters = { new JsonStringEnumConverter(), new SpriteReader() }
        };

        static string Folder(string path)
        {
            return Path.Combine(AppContext.BaseDirectory, "Resources", path);
        }

        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            if (!loaded.ContainsKey(key))
            {
                loaded[key] = Read(typeof(T), path);
            }
            return loaded[key] as T;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            if (!Directory.Exists(Folder(path)))
            {
                return new T[0];
            }
            return Directory.GetFiles(Folder(path)).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load<T>(path + "/" + Path.GetFileNameWithoutExtension(f))).Where(o => o != null).ToArray();
        }

        static Object Read(Type type, string path)
        {
            string folder = Folder(Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                return null;
            }
            Object asset = typeof(ScriptableObject).IsAssignableFrom(type)
                ? (Object)JsonSerializer.Deserialize(File.ReadAllText(file), type, json)
                : (Object)Activator.CreateInstance(type);
            asset.name = Path.GetFileName(path);
            if (asset is RuntimeAnimatorController controller)
            {
                controller.states.AddRange(File.ReadAllLines(file));
            }
            return asset;
        }

        class SpriteReader : JsonConverter<Sprite>
        {
            public override Sprite Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                return Load<Sprite>(reader.GetString());
            }

            public override void Write(Utf8JsonWriter writer, Sprite value, JsonSerializerOptions options)
            {
                writer.WriteStringValue(value.name);
            }
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AnimationClip : Object
    {
    }

    public class Avatar : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
        internal readonly List<string> states = new List<string>();
    }

    // Plays, in place of the states of its controller, the clips set by state name.
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        public RuntimeAnimatorController runtimeAnimatorController;

        public AnimationClip this[string name]
        {
            get { return clips.ContainsKey(name) ? clips[name] : null; }
            set { clips[name] = value; }
        }
    }

    public class Animator : Component
    {
        public Avatar avatar;
        public bool applyRootMotion;
        public RuntimeAnimatorController runtimeAnimatorController;

        // The clip of the state that plays, for the host part to show.
        public AnimationClip clip { get; private set; }

        public void Play(string stateName)
        {
            AnimatorOverrideController overrides = runtimeAnimatorController as AnimatorOverrideController;
            RuntimeAnimatorController controller = overrides != null ? overrides.runtimeAnimatorController : runtimeAnimatorController;
            if (controller == null || !controller.states.Contains(stateName))
            {
                Console.WriteLine("Animator.Play: state " + stateName + " could not be found");
                return;
            }
            clip = overrides != null ? overrides[stateName] : null;
        }
    }

    public class Animation : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}
