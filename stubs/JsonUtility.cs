// Stand-in for the Unity engine's JsonUtility: Newtonsoft.Json does the reading, with a contract
// resolver that follows the engine's serialization rules.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine.Serialization;

namespace UnityEngine {
  public static class JsonUtility {
    static readonly JsonSerializerSettings settings = new JsonSerializerSettings {
      ContractResolver = new EngineContractResolver(),
      ObjectCreationHandling = ObjectCreationHandling.Replace
    };

    /// <summary>Fills the serialized fields that the JSON names; the others keep their values.</summary>
    public static void FromJsonOverwrite(string json, object objectToOverwrite) =>
      JsonConvert.PopulateObject(json, objectToOverwrite, settings);

    /// <summary>
    /// Public and [SerializeField] fields, base classes' private ones too, readonly ones left out.
    /// Each is also read under its [FormerlySerializedAs] names. Like the engine, it creates classes
    /// without running a constructor where they have no parameterless one, and leaves no field of a
    /// [Serializable] class, list or array type null.
    /// </summary>
    class EngineContractResolver : DefaultContractResolver {
      protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization) {
        var properties = new List<JsonProperty>();
        foreach (var field in serializedFields(type)) {
          var names = field.GetCustomAttributes<FormerlySerializedAsAttribute>().Select(a => a.oldName).Prepend(field.Name);
          foreach (var name in names) {
            var property = CreateProperty(field, memberSerialization);
            property.PropertyName = name;
            property.Readable = property.Writable = true;
            properties.Add(property);
          }
        }
        return properties;
      }

      protected override JsonObjectContract CreateObjectContract(Type type) {
        var contract = base.CreateObjectContract(type);
        contract.DefaultCreator = () => create(type);
        contract.DefaultCreatorNonPublic = false;
        contract.OnDeserializedCallbacks.Add((o, _) => fillNulls(o));
        return contract;
      }
    }

    static IEnumerable<FieldInfo> serializedFields(Type type) {
      const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
      for (var t = type; t != null; t = t.BaseType)
        foreach (var field in t.GetFields(flags))
          if (!field.IsInitOnly && (field.IsPublic || field.IsDefined(typeof(SerializeField)))) yield return field;
    }

    static object create(Type type) =>
      type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
        ? Activator.CreateInstance(type, nonPublic: true)
        : RuntimeHelpers.GetUninitializedObject(type);

    static void fillNulls(object o) {
      foreach (var field in serializedFields(o.GetType())) {
        var type = field.FieldType;
#pragma warning disable SYSLIB0050 // the engine's rule is the [Serializable] flag itself
        var serializable = type.IsClass && !type.IsAbstract && type.Attributes.HasFlag(TypeAttributes.Serializable);
#pragma warning restore SYSLIB0050
        if (!serializable || field.GetValue(o) != null) continue;
        var value = type == typeof(string) ? "" : type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : create(type);
        field.SetValue(o, value);
        if (!type.IsArray) fillNulls(value);
      }
    }
  }
}
