namespace Assets.Code.Screens.Forwarded {
  public class LevelFinishedScreenAdvanced : LevelFinishedScreenBase {
    public class Init {
      /// <summary>Minutes and two-digit seconds: 90 gives "1:30", 5 gives "0:05".</summary>
      public static string timeFormat(int seconds) => $"{seconds / 60}:{seconds % 60:00}";
    }
  }
}
