/*
 * Wraps a level's int so that levels compare by value: two LevelNumbers are equal, hash alike and
 * print alike exactly when their ints match.
 */
using System;

namespace com.beltelor.LORVARELGame {
  /// <summary>A level's number within its world, counted from 1.</summary>
  public struct LevelNumber : IEquatable<LevelNumber> {
    public readonly int value;

    public LevelNumber(int value) { this.value = value; }

    public override string ToString() => value.ToString();

    public override int GetHashCode() => value;

    public bool Equals(LevelNumber other) => value == other.value;

    /// <summary>
    /// A boxed LevelId is not a LevelNumber, so it gives false here; only == and != convert a
    /// LevelId implicitly.
    /// </summary>
    public override bool Equals(object obj) => obj is LevelNumber && Equals((LevelNumber) obj);

    public static bool operator ==(LevelNumber left, LevelNumber right) => left.Equals(right);

    public static bool operator !=(LevelNumber left, LevelNumber right) => !left.Equals(right);
  }
}
