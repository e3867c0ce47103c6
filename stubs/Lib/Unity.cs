// Replacement for the game maker's library (unity_serialization, Data.scenes, ResourceReference,
// Utilities, Components.Interfaces, validations), written from its callers in this project: only
// the members that they use.
using System;
using System.IO;
using com.beltelor.LORVARELLib.Functional;
using com.beltelor.LORVARELLib.Utilities;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.beltelor.LORVARELLib.unity_serialization {
  /// <summary>An Option that the engine can serialize: a flag and a value.</summary>
  [Serializable]
  public class UnityOption<A> : IEquatable<UnityOption<A>> {
    [SerializeField] bool _isSome;
    [SerializeField] A _value;

    public UnityOption() { }
    public UnityOption(Option<A> value) {
      _isSome = value.isSome;
      _value = value.getOrElse(default(A));
    }

    public bool isSome => _isSome;
    public Option<A> value => _isSome ? F.some(_value) : F.none<A>();

    public static implicit operator Option<A>(UnityOption<A> option) => option.value;

    public bool Equals(UnityOption<A> other) => other != null && value.Equals(other.value);
    public override bool Equals(object obj) => Equals(obj as UnityOption<A>);
    public override int GetHashCode() => value.GetHashCode();
    public override string ToString() => value.ToString();
  }

  [Serializable]
  public class UnityOptionInt : UnityOption<int> { }

  [Serializable]
  public class UnityOptionGameObject : UnityOption<GameObject> {
    public UnityOptionGameObject(Option<GameObject> value) : base(value) { }
  }
}

namespace com.beltelor.LORVARELLib.Data.scenes {
  public struct SceneName {
    public readonly string name;
    public SceneName(string name) { this.name = name; }
  }

  /// <summary>Names a scene at run time; built from the scene asset.</summary>
  [Serializable]
  public class RuntimeSceneRef {
    [SerializeField] string _sceneName;
    public RuntimeSceneRef(Object scene) { _sceneName = scene.name; }
    public SceneName sceneName => new SceneName(_sceneName);
  }

  /// <summary>A scene whose root holds a component of type C.</summary>
  [Serializable]
  public class RuntimeSceneRefWithComponent<C> : RuntimeSceneRef {
    public RuntimeSceneRefWithComponent(Object scene) : base(scene) { }
  }
}

namespace com.beltelor.LORVARELLib.ResourceReference {
  public interface IAssetLoader<A> {
    string assetRuntimeResourcePath { get; }
    A loadSync();
  }

  /// <summary>
  /// Loads an asset from runtimeDirectory/assetName in the engine's Resources. The editor directory
  /// is where the editor writes the asset; nothing reads it at run time.
  /// </summary>
  public class AssetLoader<A> : IAssetLoader<A> where A : Object {
    public string assetRuntimeResourcePath { get; }

    public AssetLoader(string assetName, string runtimeDirectory, PathStr editorDirectory) {
      assetRuntimeResourcePath = $"{runtimeDirectory}/{assetName}";
    }

    public A loadSync() =>
      Resources.Load<A>(assetRuntimeResourcePath)
      ?? throw new InvalidOperationException($"No {typeof(A).Name} in Resources at {assetRuntimeResourcePath}");
  }
}

namespace com.beltelor.LORVARELLib.Utilities {
  public struct PathStr {
    public readonly string path;
    public PathStr(string path) { this.path = path; }
    public static PathStr operator /(PathStr directory, string name) => new PathStr(Path.Combine(directory.path, name));
  }
}

namespace com.beltelor.LORVARELLib.Components.Interfaces {
  public interface IMB_OnValidate {
    void OnValidate();
  }
}

namespace com.beltelor.LORVARELLib.validations {
  /// <summary>Marks a field whose value must differ between assets; checked by an editor tool.</summary>
  [AttributeUsage(AttributeTargets.Field)]
  public class UniqueValueAttribute : Attribute {
    public UniqueValueAttribute(string name) { }
  }
}
