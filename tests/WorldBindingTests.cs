/*
 * Builds a WorldBinding as the engine would, by filling it from JSON and then calling init, and
 * checks each value that it derives from the JSON. The values checked are the scene name, the
 * level count and labels, the achievements per level, the starting hp, the cars loaded from
 * Resources, the notification texts, the play icon, the background data and the validation logs.
 * Helpers capture what Log writes to the console and write car assets as JSON files that the
 * Resources stub reads.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Code;
using com.beltelor.LORVARELGame;
using com.beltelor.LORVARELLib.Extensions;
using com.beltelor.LORVARELLib.Functional;
using com.beltelor.LORVARELLib.unity_serialization;
using UnityEngine;
using Xunit;

// The engine's state (PlayerPrefs, Application.isPlaying, the console) is shared: no test races another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WorldBindingTests {
  /// <summary>Creates and fills the component as the engine, and the example, do.</summary>
  static WorldBinding world(string json) {
    // Set on every build because the cars test turns this static flag off, and the flag would
    // otherwise stay off for later tests.
    Application.isPlaying = true;
    var world = new GameObject("Forest").AddComponent<WorldBinding>();
    JsonUtility.FromJsonOverwrite(json, world);
    // OnValidate is not called here; the tests that check validation call it themselves.
    world.init();
    return world;
  }

  /// <summary>
  /// Runs the action with Console redirected and returns what was written; the finally block
  /// restores the console even when an assertion inside the action throws.
  /// </summary>
  static string logged(Action action) {
    var console = Console.Out;
    var log = new StringWriter();
    Console.SetOut(log);
    try { action(); } finally { Console.SetOut(console); }
    return log.ToString();
  }

  static LevelId level(int number) => new LevelId(new LevelNumber(number));

  /// <summary>
  /// Writes Resources/World Cars/[uniqueId].json under the current directory, where the Resources
  /// stub looks, with one object per name in its cars array. For example, ("x", "Jeep") gives
  /// {"cars": [{"m_Name": "Jeep"}]}, and passing no names gives an empty array.
  /// </summary>
  static void writeCars(string uniqueId, params string[] names) {
    Directory.CreateDirectory("Resources/World Cars");
    var cars = string.Join(", ", names.Select(name => $"{{\"m_Name\": \"{name}\"}}"));
    File.WriteAllText($"Resources/World Cars/{uniqueId}.json", $"{{\"cars\": [{cars}]}}");
  }

  [Fact]
  public void sceneNameIsThePrefixUnlessACustomOneIsEnabled() {
    // Without useCustomSceneName, the _sceneName "Woods" is ignored and the prefix "forest" is
    // used instead.
    Assert.Equal("forest", world("""{"_prefix": "forest", "_sceneName": "Woods"}""").sceneName);
    Assert.Equal("Woods", world("""{"_prefix": "forest", "_sceneName": "Woods", "useCustomSceneName": true}""").sceneName);
  }

  [Fact]
  public void levelsComeFromBlocksElseFromTheSerializedCount() {
    // Block data wins: three level entries give 3, even though _numberOfLevels says 7.
    const string blocks = """{"levelsFromBlocks": {"_isSome": true, "_value": {"levels": [{}, {}, {}]}}, "_numberOfLevels": 7}""";
    Assert.Equal(3, world(blocks).numberOfLevels);
    // Labels count from levelIndexOffset + 1 after the custom scene name, so an offset of 10 with
    // 2 levels gives "Forest Level 11" and "Forest Level 12".
    var labels = world("""{"_sceneName": "Forest", "useCustomSceneName": true, "numberOfLevels": 2, "levelIndexOffset": 10}""")
      .getAllLevelLabels();
    Assert.Equal(new[] { "Forest Level 11", "Forest Level 12" }, labels.Select(label => label.name));
    // Zero levels give an empty list of labels, not an error.
    Assert.Empty(world("""{"_numberOfLevels": 0}""").getAllLevelLabels());
  }

  const string achievements = """
    "achievements": [
      {"sceneRef": {"_sceneName": "Forest Level 7"}, "achievement1": {"type": 0, "value": 65}, "achievement2": {"type": 2, "value": 3}},
      {"sceneRef": {"_sceneName": "Forest Level 8"}, "achievement1": {"type": 1}, "achievement2": {"type": 3, "value": 1}},
      {}
    ]
    """;

  [Fact]
  public void achievementsAreFoundByLevelInAdvancedModeOnly() {
    var advanced = world("{\"_advancedMode\": true, " + achievements + "}");
    var seventh = advanced.getAchievements(level(7));
    // The expected text writes the value 65 as 1:05 (65 / 60 = 1, with remainder 5 padded to two
    // digits), the same form that timeFormat produces.
    Assert.Equal("Complete level in 1:05", seventh.achievement1.description());
    Assert.Equal("Do 3 Backflips", seventh.achievement2.description());
    var eighth = advanced.getAchievements(level(8));
    Assert.Equal("Find special star", eighth.achievement1.description());
    Assert.Equal("Do 1 Frontflip", eighth.achievement2.description());
    // In advanced mode, a level with no entry is expected not to throw and to give an entry
    // carrying the number that was asked for.
    Assert.Equal(new LevelNumber(-1), advanced.getAchievements(level(-1)).levelNumber);

    // Outside advanced mode nothing is parsed, so a look-up misses: it warns and gives a fresh entry.
    var basic = world("{" + achievements + "}");
    var log = logged(() => Assert.Equal(new LevelNumber(-2), basic.getAchievements(level(7)).levelNumber));
    Assert.Contains("No achievements for level 7", log);
  }

  /// <summary>
  /// A scene name ending in "Boss" has no trailing number to parse, and the FormatException from
  /// init passes out through world().
  /// </summary>
  [Fact]
  public void aLevelSceneNameThatEndsInNoNumberThrowsOnInit() =>
    Assert.Throws<FormatException>(() => world("""{"_advancedMode": true, "achievements": [{"sceneRef": {"_sceneName": "Forest Boss"}}]}"""));

  [Fact]
  public void startingHpIsNoneWhenUnsetAndAtLeastOneWithTheMaxHp() {
    // With no _playerStartingHp in the JSON the result is None, not a default hp.
    Assert.False(world("{}").playerStartingHp.isSome);
    // A starting hp of 0 is raised to 1 with a logged message, and the max hp of 5 is carried into
    // the result as Some(5).
    var clamped = world("""{"_playerStartingHp": {"_isSome": true, "_value": 0}, "_playerMaxHp": {"_isSome": true, "_value": 5}}""");
    var log = logged(() => Assert.Equal(new WorldBinding.PlayerHp(1, F.some(5u)).some(), clamped.playerStartingHp));
    Assert.Contains("playerStartingHp for Forest is less than 1", log);
    // PlayerHp also compares its max hp, so hp 1 with None and hp 1 with Some(5) are unequal.
    Assert.NotEqual(new WorldBinding.PlayerHp(1, F.none<uint>()), new WorldBinding.PlayerHp(1, F.some(5u)));
  }

  [Fact]
  public void carsLoadFromTheWorldsGeneratedAssetCachedOnlyWhilePlaying() {
    writeCars("test_cars", "Jeep", "Truck");
    var forest = world("""{"_iapData": {"uniqueId": "test_cars"}}""");
    Assert.Equal(new[] { "Jeep", "Truck" }, forest.cars.a.Select(car => car.name));
    writeCars("test_cars", "Buggy");
    // While playing, the first load is kept, so rewriting the file with Buggy still gives the two
    // earlier cars.
    Assert.Equal(2, forest.cars.a.Count);
    Application.isPlaying = false;
    // Once isPlaying is false, the read loads the file again and sees only Buggy.
    Assert.Equal("Buggy", forest.cars.a.Single().name);
  }

  [Fact]
  public void carsThrowNamingTheWorldOrThePathWhenTheAssetIsEmptyOrMissing() {
    writeCars("empty_cars");
    var empty = Assert.Throws<InvalidOperationException>(() => world("""{"_iapData": {"uniqueId": "empty_cars"}}""").cars);
    // The message for an empty cars array names both the world and the resource path.
    Assert.Contains("for world Forest @ World Cars/empty_cars", empty.Message);
    var missing = Assert.Throws<InvalidOperationException>(() => world("""{"_iapData": {"uniqueId": "no_cars"}}""").cars);
    // For a file that does not exist, the loader's message carries the path it tried.
    Assert.Contains("World Cars/no_cars", missing.Message);
  }

  [Fact]
  public void notificationTextsComeFromTheListsElseTheDefaults() {
    // One-entry lists leave the random pick no choice, so the test can name the exact result.
    var texts = world("""{"localNotificationTexts": {"titles": ["Open!"], "texts": ["Ride now."]}}""").notificationTexts;
    Assert.Equal(("Open!", "Ride now."), (texts.title, texts.text));
    // With {} both lists are empty, so each pick falls back to its default text.
    var defaults = world("{}").notificationTexts;
    Assert.Equal(("New world unlocked!", "Click on me and see it now."), (defaults.title, defaults.text));
  }

  [Fact]
  public void worldSelectPlayIconFallsBackToThePlayIcon() {
    // With no optionalPlayIconWorldSelect set, the world-select icon is the _playIcon.
    Assert.Equal("play", world("""{"_playIcon": {"m_Name": "play"}}""").worldSelectPlayIcon.name);
    var own = world("""{"_playIcon": {"m_Name": "play"}, "optionalPlayIconWorldSelect": {"m_Name": "play_forest"}}""");
    Assert.Equal("play_forest", own.worldSelectPlayIcon.name);
  }

  [Fact]
  public void customizationBackgroundDefaultsToNoPrefabWithTheShadowShown() {
    WorldBinding.CustomizationBackgroundData data(bool shadow) =>
      new WorldBinding.CustomizationBackgroundData(new UnityOptionGameObject(F.none<GameObject>()), shadow);
    // For {}, the expected value is Some, holding no prefab and a shown shadow, not None.
    Assert.Equal(data(true).some(), world("{}").customizationBackgroundData.value);
    var edited = world("""{"_customizationBackgroundData": {"_isSome": true, "_value": {"_showCustomizationShadow": false}}}""");
    Assert.Equal(data(false).some(), edited.customizationBackgroundData.value);
    // The data also compares its shadow flag, so the two values differ.
    Assert.NotEqual(data(true), data(false));
  }

  [Fact]
  public void validationReportsAMissingIapIdAndTheInspectorPrintsTheTitle() {
    var unnamed = world("""{"_iapData": {"defaultLanguageListing": {"title": "Forest World"}}}""");
    // The uniqueId left out of the JSON is filled as an empty string by the JsonUtility stub, so
    // PermanentIAP's check sees it as empty and logs an error that quotes the title.
    Assert.Contains("\"Forest World\" has no uniqueId", logged(unnamed.OnValidate));
    // A world with a uniqueId set logs nothing during validation.
    Assert.Empty(logged(world("""{"_iapData": {"uniqueId": "world_forest"}}""").OnValidate));

    // The method is non-public, so the test finds and calls it through reflection.
    var print = typeof(WorldBinding).GetMethod("inspectorPrintTitleToConsole", BindingFlags.Instance | BindingFlags.NonPublic);
    Assert.Contains("world: Forest, title: Forest World", logged(() => print.Invoke(unnamed, null)));
  }

  /// <summary>
  /// fromBlock takes the block scene's name from the object's name.
  /// </summary>
  [Fact]
  public void aLevelsBlockDataNamesItsBlockScene() =>
    Assert.Equal("Forest Block 3", WorldBinding.LevelFromBlocks.fromBlock(new UnityEngine.Object { name = "Forest Block 3" }).scene.sceneName.name);
}
