// Replacement for the game maker's library (Reactive, Data), written from its callers in this
// project: only the members that they use.
using System;
using UnityEngine;

namespace com.beltelor.LORVARELLib.Reactive {
  public interface IRxVal<A> {
    A value { get; }
  }

  public interface IRxRef<A> : IRxVal<A> {
    new A value { get; set; }
  }

  public class RxRef<A> : IRxRef<A> {
    public A value { get; set; }
  }

  public static class RxRef {
    public static IRxRef<A> a<A>(A value) => new RxRef<A> { value = value };
  }
}

namespace com.beltelor.LORVARELLib.Data {
  /// <summary>A value kept in PlayerPrefs.</summary>
  public class PrefVal<A> {
    readonly Func<A> read;
    readonly Action<A> write;
    readonly bool saveOnEveryWrite;

    public PrefVal(Func<A> read, Action<A> write, bool saveOnEveryWrite) {
      this.read = read;
      this.write = write;
      this.saveOnEveryWrite = saveOnEveryWrite;
    }

    public A value {
      get { return read(); }
      set {
        write(value);
        // PlayerPrefs.Save is empty in this stub and values stay in memory, whereas Unity's Save
        // writes the prefs to disk.
        if (saveOnEveryWrite) PlayerPrefs.Save();
      }
    }
  }

  public static class PrefVal {
    public static readonly PlayerPrefVals player = new PlayerPrefVals();
  }

  public class PlayerPrefVals {
    public PrefVal<int> integer(string key, int defaultValue, bool saveOnEveryWrite) =>
      new PrefVal<int>(() => PlayerPrefs.GetInt(key, defaultValue), v => PlayerPrefs.SetInt(key, v), saveOnEveryWrite);
  }
}
