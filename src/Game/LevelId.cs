namespace com.beltelor.LORVARELGame {
  /// <summary>Names a level by its number, so it compares equal to a LevelNumber that matches.</summary>
  public struct LevelId {
    public readonly LevelNumber levelNumber;

    public LevelId(LevelNumber levelNumber) { this.levelNumber = levelNumber; }

    public override string ToString() => $"level {levelNumber}";

    public static implicit operator LevelNumber(LevelId id) => id.levelNumber;
  }
}
