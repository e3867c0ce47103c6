using com.beltelor.LORVARELLib.Utilities;

namespace com.beltelor.LORVARELGame.Utils.path {
  public static class BuildPaths {
    /// <summary>Where the editor writes the assets that it generates for Resources.</summary>
    public static readonly PathStr GENERATED_RESOURCES_DIR = new PathStr("Assets/Generated/Resources");
  }
}
