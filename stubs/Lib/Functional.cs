// Replacement for the game maker's library (Functional, Extensions, Collection, Logger), written
// from its callers in this project: only the members that they use.
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using com.beltelor.LORVARELLib.Collection;
using com.beltelor.LORVARELLib.Functional;

namespace com.beltelor.LORVARELLib.Functional {
  public struct Option<A> : IEquatable<Option<A>> {
    public static readonly Option<A> None = default(Option<A>);

    public readonly bool isSome;
    readonly A value;

    public Option(A value) {
      this.value = value;
      isSome = true;
    }

    public Option<B> map<B>(Func<A, B> mapper) => isSome ? new Option<B>(mapper(value)) : Option<B>.None;
    public A getOrElse(A orElse) => isSome ? value : orElse;
    public A getOrElse(Func<A> orElse) => isSome ? value : orElse();
    public A getOrThrow(string message) => isSome ? value : throw new InvalidOperationException(message);

    public bool Equals(Option<A> other) =>
      isSome == other.isSome && EqualityComparer<A>.Default.Equals(value, other.value);
    public override bool Equals(object obj) => obj is Option<A> other && Equals(other);
    public override int GetHashCode() => isSome ? EqualityComparer<A>.Default.GetHashCode(value) : 0;
    public override string ToString() => isSome ? $"Some({value})" : "None";
  }

  public static class F {
    public static Option<A> some<A>(A value) => new Option<A>(value);
    public static Option<A> none<A>() => Option<A>.None;
    public static LazyVal<A> lazy<A>(Func<A> compute) => new LazyVal<A>(compute);
  }

  /// <summary>Computes its value on the first read of strict, and keeps it.</summary>
  public class LazyVal<A> {
    readonly Lazy<A> lazy;
    public LazyVal(Func<A> compute) { lazy = new Lazy<A>(compute); }
    public A strict => lazy.Value;
  }
}

namespace com.beltelor.LORVARELLib.Collection {
  /// <summary>A collection that is known to hold at least one element.</summary>
  public struct NonEmpty<A> {
    public readonly A a;
    internal NonEmpty(A a) { this.a = a; }
  }
}

namespace com.beltelor.LORVARELLib.Extensions {
  public static class Extensions {
    public static Option<A> some<A>(this A value) => F.some(value);
    public static Option<A> opt<A>(this A value) where A : class => value == null ? F.none<A>() : F.some(value);
    public static bool isEmpty(this string s) => s.Length == 0;

    public static Option<A> find<A>(this IEnumerable<A> enumerable, Func<A, bool> predicate) {
      foreach (var a in enumerable)
        if (predicate(a)) return F.some(a);
      return F.none<A>();
    }

    public static Option<NonEmpty<ImmutableList<A>>> toNonEmpty<A>(this ImmutableList<A> list) =>
      list.IsEmpty ? F.none<NonEmpty<ImmutableList<A>>>() : F.some(new NonEmpty<ImmutableList<A>>(list));
  }
}

namespace com.beltelor.LORVARELLib.Logger {
  public class Log {
    public static readonly Log d = new Log();

    public bool isWarn() => true;
    public void error(string message) => write("Error", message);
    public void warn(string message) => write("Warn", message);
    public void info(string message) => write("Info", message);

    static void write(string level, string message) => Console.WriteLine($"[{level}] {message}");
  }
}
