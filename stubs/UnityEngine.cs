// Stand-in for the Unity engine, which can't run here: only the types and members that the
// game's files use. PlayerPrefs keeps its values in memory; Resources and JsonUtility read the
// engine's assets from JSON files (see JsonUtility.cs).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
  public class Object {
    [SerializeField] string m_Name;
    public string name { get { return m_Name; } set { m_Name = value; } }
  }

  public class MonoBehaviour : Object { }
  public class ScriptableObject : Object { }
  public class Sprite : Object { }
  public class AudioClip : Object { }

  public class GameObject : Object {
    public GameObject(string name) { this.name = name; }

    /// <summary>Creates the component as the engine does, through its non-public constructor.</summary>
    public T AddComponent<T>() where T : MonoBehaviour {
      var component = (T) Activator.CreateInstance(typeof(T), nonPublic: true);
      component.name = name;
      return component;
    }
  }

  public struct Color {
    public static readonly Color white = new Color(1, 1, 1);
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
  }

  public struct Vector2 { public float x, y; }

  public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
  }

  public static class Mathf {
    public static int Max(int a, int b) => Math.Max(a, b);
  }

  public static class Application {
    /// <summary>True while the game runs; false in the editor.</summary>
    public static bool isPlaying { get; set; }
  }

  public static class PlayerPrefs {
    static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
    public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var v) ? v : defaultValue;
    public static void SetInt(string key, int value) => ints[key] = value;
    public static void Save() { }
    public static void DeleteAll() => ints.Clear();
  }

  public static class Resources {
    /// <summary>Reads Resources/[path].json under the current directory; null when there is none.</summary>
    public static T Load<T>(string path) where T : Object {
      var file = Path.Combine("Resources", path + ".json");
      if (!File.Exists(file)) return null;
      var asset = (T) Activator.CreateInstance(typeof(T), nonPublic: true);
      JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
      return asset;
    }
  }

  [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
  [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
  [AttributeUsage(AttributeTargets.Field)]
  public class RangeAttribute : Attribute {
    public RangeAttribute(float min, float max) { }
  }
}

namespace UnityEngine.Audio {
  public class AudioMixerGroup : Object { }
  public class AudioMixerSnapshot : Object { }
}

namespace UnityEngine.Serialization {
  [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
  public class FormerlySerializedAsAttribute : Attribute {
    public readonly string oldName;
    public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
  }
}
