/*
 * Holds one game world's inspector-set configuration: its naming prefix, screen prefabs, text
 * styles, sprites, camera and physics tuning, audio, player health, level layout and per-level
 * achievements. Most serialized fields are exposed through read-only properties, and nullable
 * references are handed out as Option values. The world's cars are loaded on demand from a
 * generated asset through carsGroupLoader, and they are cached only while the application is
 * playing. Level labels are built from sceneName plus levelIndexOffset. Achievements are matched
 * to levels by a number parsed from their scene name, and init must fill that number in before
 * getAchievements can find a match.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using AdvancedInspector;
using Assets.Code.Cars;
using Assets.Code.Cars.assets;
using Assets.Code.Models;
using Assets.Code.Screens.Forwarded;
using Assets.Code.Screens.PlayUI;
using Code.LevelBlocks;
using com.beltelor.LORVARELGame;
using com.beltelor.LORVARELGame.Audio;
using com.beltelor.LORVARELGame.Components;
using com.beltelor.LORVARELGame.LocalNotifications;
using com.beltelor.LORVARELGame.Purchases;
using com.beltelor.LORVARELGame.Utils.path;
using com.beltelor.LORVARELLib.Collection;
using com.beltelor.LORVARELLib.Components.Interfaces;
using com.beltelor.LORVARELLib.Data;
using com.beltelor.LORVARELLib.Data.scenes;
using com.beltelor.LORVARELLib.Extensions;
using com.beltelor.LORVARELLib.Functional;
using com.beltelor.LORVARELLib.Logger;
using com.beltelor.LORVARELLib.ResourceReference;
using com.beltelor.LORVARELLib.Utilities;
using com.beltelor.LORVARELLib.unity_serialization;
using com.beltelor.LORVARELLib.validations;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Serialization;

namespace Assets.Code {
  /// <summary>
  /// Component attached to a world's asset; the nested serializable types below describe its
  /// optional and structured settings.
  /// </summary>
  [AdvancedInspectorAttribute(true)]
  public class WorldBinding : MonoBehaviour, IMB_OnValidate {
    /// <summary>
    /// Inspector group name that collects the audio mixer, snapshot, music and sick-car audio
    /// fields under one heading.
    /// </summary>
    const string GROUP_SOUNDS = "Sounds";

    /// <summary>
    /// Fallback for sceneName, so when no custom scene name is used it feeds every label from
    /// getLevelLabel and getAllLevelLabels.
    /// </summary>
    [SerializeField, NotNull, Inspect(level: InspectorLevel.Advanced)]
    [Help(HelpType.Error, "This should never be changed after first release.")]
    [UniqueValue("World prefix")]
    string _prefix;

    /// <summary>
    /// When true, sceneName returns _sceneName instead of prefix, and the inspector shows
    /// _sceneName through customSceneNameEnabled.
    /// </summary>
    [SerializeField]
    bool useCustomSceneName;

    [SerializeField, NotNull, Inspect(methodName: "customSceneNameEnabled")]
    string _sceneName;
    [Inspect, ReadOnly, Help(HelpType.Info, "Prefix can be edited in advanced mode.\nIt is used in analytics and playerPrefs.")]
    public string prefix { get { return _prefix; } }

    bool customSceneNameEnabled { get { return useCustomSceneName; } }
    /// <summary>
    /// For example, with prefix "W1" and useCustomSceneName false this yields "W1", whatever
    /// _sceneName holds.
    /// </summary>
    [Inspect, ReadOnly]
    public string sceneName { get { return useCustomSceneName ? _sceneName : prefix; } }

    /// <summary>
    /// FormerlySerializedAs lets Unity load values saved under the old field name into the renamed
    /// field; dropping it would lose data in assets saved before the rename.
    /// </summary>
    [FormerlySerializedAs("levelsFromBlocks")]
    [SerializeField, NotNull] LevelsFromBlocksOpt _levelsFromBlocks;
    public LevelsFromBlocksOpt levelsFromBlocks { get { return _levelsFromBlocks; } }

    [FormerlySerializedAs("iapData")]
    [SerializeField, NotNull] PermanentIAP _iapData;
    public PermanentIAP iapData { get { return _iapData; } }

    /// <summary>
    /// Only read by notificationTexts, which picks a random entry from these lists.
    /// </summary>
    [SerializeField, NotNull] NotificationTextsLists localNotificationTexts;

    [FormerlySerializedAs("finishScreenPrefab")]
    [SerializeField, NotNull] LevelFinishedScreenBase _finishScreenPrefab;
    public LevelFinishedScreenBase finishScreenPrefab { get { return _finishScreenPrefab; } }

    [FormerlySerializedAs("levelSelectScreenPrefab")]
    [SerializeField, NotNull] LevelSelectScreen _levelSelectScreenPrefab;
    public LevelSelectScreen levelSelectScreenPrefab { get { return _levelSelectScreenPrefab; } }

    [FormerlySerializedAs("carSelectScreenPrefab")]
    [SerializeField, NotNull] CarSelectScreenBase _carSelectScreenPrefab;
    public CarSelectScreenBase carSelectScreenPrefab { get { return _carSelectScreenPrefab; } }

    [FormerlySerializedAs("playUIPrefab")]
    [SerializeField, NotNull] PlayUI _playUIPrefab;
    public PlayUI playUIPrefab { get { return _playUIPrefab; } }

    /// <summary>
    /// Each old name is listed so that assets saved under any earlier name still load into this
    /// field.
    /// </summary>
    [FormerlySerializedAs("worldButtonTextStyle")]
    [FormerlySerializedAs("worldTextStyle")]
    [SerializeField, NotNull] GraphicStyle _worldButtonTextStyle;
    public GraphicStyle worldButtonTextStyle { get { return _worldButtonTextStyle; } }

    [FormerlySerializedAs("LBTextStyle")]
    [FormerlySerializedAs("levelNumberStyle")]
    [FormerlySerializedAs("LevelNumberStyle")]
    [FormerlySerializedAs("levelButtonStyle")]
    [SerializeField, NotNull] GraphicStyle _levelNumberStyle;
    public GraphicStyle levelNumberStyle { get { return _levelNumberStyle; } }

    [FormerlySerializedAs("worldButtonLockEffectColor")]
    [FormerlySerializedAs("lockColor")]
    [SerializeField] Color _worldButtonLockEffectColor;
    public Color worldButtonLockEffectColor { get { return _worldButtonLockEffectColor; } }

    /// <summary>
    /// The colour is only drawn in the inspector while useTiltControlsColor is true; the getter
    /// returns it either way, so callers should check tiltControlsColorsBeingUsed.
    /// </summary>
    [Inspect(methodName: "tiltControlsColorsBeingUsed")]
    [FormerlySerializedAs("tiltControlsColor")]
    [SerializeField] Color _tiltControlsColor;
    [SerializeField] bool useTiltControlsColor = true;
    public Color tiltControlsColor { get { return _tiltControlsColor; } }
    public bool tiltControlsColorsBeingUsed { get { return useTiltControlsColor; } }

    [NotNull, SerializeField, FormerlySerializedAs("tricksGraphicStyleOpt")]
    UnityOptionGraphicStyle _tricksGraphicStyleOpt;
    public UnityOptionGraphicStyle tricksGraphicStyleOpt { get { return _tricksGraphicStyleOpt; } }

    [FormerlySerializedAs("backgroundImageColorInMenu")]
    [SerializeField] Color _backgroundImageColorInMenu = Color.white;
    public Color backgroundImageColorInMenu { get { return _backgroundImageColorInMenu; } }

    /// <summary>
    /// Defaults to Some, holding a BackgroundColors with its own default colours, so a new
    /// component starts with background colours enabled.
    /// </summary>
    [FormerlySerializedAs("backgroundColors")]
    [SerializeField, NotNull] UnityOptionBackgroundColors _backgroundColors =
      new UnityOptionBackgroundColors(F.some(new BackgroundColors()));
    public UnityOptionBackgroundColors backgroundColors { get { return _backgroundColors; } }

    [FormerlySerializedAs("backgroundEither")]
    [SerializeField, NotNull] WorldBackgroundBinding _backgroundEither;
    public WorldBackgroundBinding backgroundEither { get { return _backgroundEither; } }

    [FormerlySerializedAs("levelButtonImage")]
    [SerializeField, NotNull] Sprite _levelButtonImage;
    public Sprite levelButtonImage { get { return _levelButtonImage; } }

    [FormerlySerializedAs("worldButton")]
    [SerializeField, NotNull] Sprite _worldButton;
    public Sprite worldButton { get { return _worldButton; } }

    [FormerlySerializedAs("playIcon")]
    [SerializeField, NotNull] Sprite _playIcon;
    public Sprite playIcon { get { return _playIcon; } }

    [FormerlySerializedAs("optionalPlayIconWorldSelect")]
    [SerializeField, CanBeNull] Sprite _optionalPlayIconWorldSelect;
    /// <summary>
    /// Wraps the optional sprite in an Option so callers handle an unassigned reference explicitly.
    /// </summary>
    public Option<Sprite> optionalPlayIconWorldSelect { get { return _optionalPlayIconWorldSelect.opt(); } }

    [FormerlySerializedAs("lockIcon")]
    [SerializeField, NotNull] Sprite _lockIcon;
    public Sprite lockIcon { get { return _lockIcon; } }

    [FormerlySerializedAs("lockIconLevelSelect")]
    [SerializeField, CanBeNull] Sprite _optionalLockIconLevelSelect;
    public Option<Sprite> optionalLockIconLevelSelect { get { return _optionalLockIconLevelSelect.opt(); } }

    /// <summary>
    /// Uses the world-select play icon when one is assigned and falls back to playIcon otherwise.
    /// </summary>
    public Sprite worldSelectPlayIcon { get { return optionalPlayIconWorldSelect.getOrElse(playIcon); } }

    [FormerlySerializedAs("terrain")]
    [SerializeField, NotNull] Ferr2DT_TerrainMaterial _menuGroundTerrain;
    public Ferr2DT_TerrainMaterial menuGroundTerrain { get { return _menuGroundTerrain; } }

    [FormerlySerializedAs("customCar")]
    [FormerlySerializedAs("carPhysics")]
    [SerializeField, NotNull] BaseCar _carPhysics;
    public BaseCar carPhysics { get { return _carPhysics; } }
    [SerializeField, FormerlySerializedAs("carZ")] float _carZ;
    public Vector3 cameraOffset { get { return _cameraOffset; } }
    [SerializeField] private Vector3 _cameraOffset = new Vector3(7, 0, 0);
    public Vector3 menuCameraPosition { get { return _menuCameraPosition; } }
    [SerializeField] private Vector3 _menuCameraPosition = new Vector3(0, 0, -20);
    public float carZ { get { return _carZ; } }
    [FormerlySerializedAs("gravity")]
    [SerializeField] private float _gravity = -15;
    public float gravity { get { return this._gravity; } }
    [FormerlySerializedAs("advancedMode")]
    [SerializeField] private bool _advancedMode;
    public bool advancedMode { get { return _advancedMode; } }
    public float cameraSpeedZoom = 0.3f;

    [FormerlySerializedAs("alwaysUnlocked")]
    [SerializeField] bool _alwaysUnlocked;
    public bool alwaysUnlocked { get { return _alwaysUnlocked; } }

    public float cameraZoomChangeSpeed = 5;
    public float cameraMoveChangeSpeed = 100000;

    [FormerlySerializedAs("initialCameraZoom")]
    [SerializeField] private float _initialCameraZoom = -28.3f;
    public float initialCameraZoom { get { return this._initialCameraZoom; } }

    [FormerlySerializedAs("cameraSpeedZoomMode")]
    [SerializeField] CameraSpeedZoomMode _cameraSpeedZoomMode;
    /// <summary>
    /// Stored as a byte. Normal is marked as implicitly used because it is only reached as the
    /// default value.
    /// </summary>
    public enum CameraSpeedZoomMode : byte {
      [UsedImplicitly] Normal = 0,
      OnlyX = 1
    }
    public CameraSpeedZoomMode cameraSpeedZoomMode { get { return _cameraSpeedZoomMode; } }

    public float cameraFarClip = 1210;

    public bool enableCameraShake = true;

    [FormerlySerializedAs("backgroundAudioGroup")]
    [FormerlySerializedAs("_backgroundAudioGroup")]
    [SerializeField, CanBeNull, Group(GROUP_SOUNDS)] AudioMixerGroup _optionalBackgroundAudioGroup;
    public Option<AudioMixerGroup> backgroundAudioGroup { get { return _optionalBackgroundAudioGroup.opt(); } }

    [FormerlySerializedAs("_defaultAMSnapshot")]
    [SerializeField, CanBeNull, Group(GROUP_SOUNDS)] AudioMixerSnapshot _optionalDefaultAMSnapshot;
    public Option<AudioMixerSnapshot> defaultAMSnapshot { get { return _optionalDefaultAMSnapshot.opt(); } }

    [FormerlySerializedAs("backgroundMusic")]
    [SerializeField, NotNull, Group(GROUP_SOUNDS)]
    UnityOptionAudioClip _backgroundMusic;
    public UnityOptionAudioClip backgroundMusic { get { return _backgroundMusic; } }

    /// <summary>
    /// Returned as Option&lt;SickCarAudioData&gt; through a conversion that
    /// CarAudioSickDataSOOption supplies for the property getter to compile.
    /// </summary>
    [SerializeField, NotNull, Group(GROUP_SOUNDS)]
    CarAudioSickDataSOOption _sickCarAudioData;
    public Option<SickCarAudioData> sickCarAudioData { get { return _sickCarAudioData; } }

    /// <summary>
    /// Only shown in the inspector in advanced mode, and init only parses these entries' level
    /// numbers in advanced mode.
    /// </summary>
    [Inspect(methodName: "isAdvanced"),
     SerializeField, NotNull] List<LevelAchievments> achievements;

    /// <summary>
    /// Defaults to Some, holding data with no background prefab and the customization shadow turned
    /// on.
    /// </summary>
    [NotNull, SerializeField]
    UnityOptionCustomizationBackgroundData _customizationBackgroundData = new UnityOptionCustomizationBackgroundData(
      new CustomizationBackgroundData(new UnityOptionGameObject(F.none<GameObject>()), true).some()
    );
    public UnityOptionCustomizationBackgroundData customizationBackgroundData { get { return _customizationBackgroundData; } }

    bool isAdvanced { get { return advancedMode; } }

    /// <summary>
    /// Added to the level number in getLevelLabel, letting a world's labels start past 1.
    /// </summary>
    [SerializeField] int levelIndexOffset;
    /// <summary>
    /// A level count derived from the level blocks, when they are set, takes priority over the
    /// serialized count. For example, blocks defining 5 levels give 5 even if _numberOfLevels is
    /// 12.
    /// </summary>
    public int numberOfLevels {
      get {
        return _levelsFromBlocks.value
        .map(lb => lb.levels.Length)
        .getOrElse(_numberOfLevels);
      }
    }
    [SerializeField, FormerlySerializedAs("numberOfLevels")]
    int _numberOfLevels = 12;

    /// <summary>
    /// Assigned in the constructor because a field initializer cannot read the instance field
    /// _iapData.
    /// </summary>
    [HideInInspector]
    public readonly LazyVal<IAssetLoader<CarsGroup>> carsGroupLoader;

    /// <summary>
    /// The lazy wrapper defers reading _iapData.uniqueId until first use, so it sees the serialized
    /// value and not the one present when the object is constructed.
    /// </summary>
    protected WorldBinding() {
      carsGroupLoader = F.lazy<IAssetLoader<CarsGroup>>(
        () => new AssetLoader<CarsGroup>(
          _iapData.uniqueId, "World Cars", BuildPaths.GENERATED_RESOURCES_DIR / "World Cars"
        )
      );
    }

    /// <summary>
    /// Loads the CarsGroup synchronously on every call and throws with the world name and resource
    /// path if the generated list is empty.
    /// </summary>
    NonEmpty<ImmutableList<CarBinding>> cars__UNCACHED => 
      carsGroupLoader.strict.loadSync().cars.ToImmutableList().toNonEmpty().getOrThrow(
        $"Generated car list should not be empty for world {this.name}"
        + $" @ {carsGroupLoader.strict.assetRuntimeResourcePath}!"
      );

    /// <summary>
    /// Cache for cars during play; null until the first access in play mode.
    /// </summary>
    NonEmpty<ImmutableList<CarBinding>>? __cars;
    /// <summary>
    /// In play mode the first result is kept for the rest of the session; outside play mode every
    /// access reloads the asset.
    /// </summary>
    public NonEmpty<ImmutableList<CarBinding>> cars => Application.isPlaying
                                                        ? (__cars ?? (__cars = cars__UNCACHED)).Value
                                                        : cars__UNCACHED;

    /// <summary>
    /// When unset, playerStartingHp is None; _playerMaxHp is only shown in the inspector once this
    /// has a value.
    /// </summary>
    [SerializeField, NotNull, Help(HelpType.Info, "If this is set, players have health in game.")]
    UnityOptionInt _playerStartingHp;
    [SerializeField, NotNull, Inspect(methodName: "displayMaxHp")]
    UnityOptionInt _playerMaxHp;
    bool displayMaxHp => _playerStartingHp.isSome;
    /// <summary>
    /// Starting health paired with an optional cap, compared by value.
    /// </summary>
    public struct PlayerHp : IEquatable<PlayerHp> {
      public readonly uint hp;
      public readonly Option<uint> maxHP;

      public PlayerHp(uint hp, Option<uint> maxHP) {
        this.hp = hp;
        this.maxHP = maxHP;
      }

      public override string ToString() => $"PlayerHp(hp: {hp}, maxHP: {maxHP})";

      /// <summary>
      /// Combines both fields with the usual multiply-by-397 and XOR, unchecked so an overflow
      /// wraps instead of throwing.
      /// </summary>
      public override int GetHashCode() {
        unchecked {
          var hashCode = (int) hp;
          hashCode = (hashCode * 397) ^ maxHP.GetHashCode();
          return hashCode;
        }
      }

      public bool Equals(PlayerHp other) => 
        hp == other.hp && maxHP.Equals(other.maxHP);

      public override bool Equals(object obj) => 
        !ReferenceEquals(null, obj) && obj is PlayerHp && this.Equals((PlayerHp) obj);

      public static bool operator ==(PlayerHp left, PlayerHp right) => left.Equals(right);

      public static bool operator !=(PlayerHp left, PlayerHp right) => !left.Equals(right);
    }

    /// <summary>
    /// Maps the optional starting HP to an Option&lt;PlayerHp&gt; and then flattens the nested
    /// Option with getOrElse. A value below 1 is logged as an error and raised to 1, so a stored 0
    /// yields PlayerHp(hp: 1). The cap is copied from _playerMaxHp when it is set.
    /// </summary>
    public Option<PlayerHp> playerStartingHp => _playerStartingHp.value.map(
      i => {
        if (i < 1) {
          Log.d.error($"{nameof(playerStartingHp)} for {name} is less than 1!");
          i = 1;
        }
        return new PlayerHp((uint) i, _playerMaxHp.value.map(maxHp => (uint) maxHp)).some();
      }
    ).getOrElse(Option<PlayerHp>.None);

    /// <summary>
    /// Inspector button that logs the world name with the default-language title from the IAP data.
    /// </summary>
    [Inspect, UsedImplicitly]
    void inspectorPrintTitleToConsole() => 
      Log.d.info($"world: {name}, title: {iapData.defaultLanguageListing.title}");

    /// <summary>
    /// Picks a random notification text, passing a fixed title and body as defaults.
    /// </summary>
    public NotificationTexts notificationTexts => 
      localNotificationTexts.randomLocalNotificationText("New world unlocked!", "Click on me and see it now.");

    /// <summary>
    /// The inspector limits this to 1 through 12; it defaults to 4.
    /// </summary>
    [SerializeField, FormerlySerializedAs("unlockedCars"), Range(1, 12)] int _unlockedCars = 4;
    public int unlockedCarCount => _unlockedCars;

    /// <summary>
    /// A non-generic subclass gives Unity a concrete type to serialize for this option field.
    /// </summary>
    [Serializable]
    public class UnityOptionBackgroundColors : UnityOption<BackgroundColors> {
      [PublicAPI] public UnityOptionBackgroundColors() { }
      [PublicAPI] public UnityOptionBackgroundColors(Option<BackgroundColors> value) : base(value) { }
    }

    [Serializable]
    public class BackgroundColors {
      /// <summary>
      /// White at 60% opacity, while the white-background colour is fully opaque.
      /// </summary>
      public Color blackBackgroundColor = new Color(1, 1, 1, 0.6f);
      public Color whiteBackgroundColor = Color.white;
    }
    
    [Serializable]
    public class CustomizationBackgroundData : IEquatable<CustomizationBackgroundData> {
      [SerializeField, NotNull] UnityOptionGameObject _customizationScreenBackgroundPrefab;
      public UnityOptionGameObject customizationScreenBackgroundPrefab => _customizationScreenBackgroundPrefab;
      [SerializeField] bool _showCustomizationShadow = true;
      public bool showCustomizationShadow => _showCustomizationShadow;

      public CustomizationBackgroundData(
        UnityOptionGameObject _customizationScreenBackgroundPrefab,
        bool _showCustomizationShadow
      ) {
        this._customizationScreenBackgroundPrefab = _customizationScreenBackgroundPrefab;
        this._showCustomizationShadow = _showCustomizationShadow;
      }

      public override string ToString() => 
        $"CustomizationBackgroundData(" +
        $"_customizationScreenBackgroundPrefab: {_customizationScreenBackgroundPrefab}, " +
        $"_showCustomizationShadow: {_showCustomizationShadow})";

      public override int GetHashCode() {
        unchecked {
          // A null prefab hashes as 0 before being mixed with the shadow flag.
          var hashCode = (_customizationScreenBackgroundPrefab == null ? 0 : _customizationScreenBackgroundPrefab.GetHashCode());
          hashCode = (hashCode * 397) ^ _showCustomizationShadow.GetHashCode();
          return hashCode;
        }
      }

      /// <summary>
      /// Value equality over both fields; the prefab option's own Equals does the comparison.
      /// </summary>
      public bool Equals(CustomizationBackgroundData other) => 
        _customizationScreenBackgroundPrefab.Equals(other._customizationScreenBackgroundPrefab)
        && _showCustomizationShadow.Equals(other._showCustomizationShadow);

      public override bool Equals(object obj) {
        if (ReferenceEquals(null, obj)) return false;
        // Returns true straight away for the same reference; otherwise the object must be a
        // CustomizationBackgroundData with equal fields.
        return ReferenceEquals(this, obj) || obj is CustomizationBackgroundData && Equals((CustomizationBackgroundData) obj);
      }

      /// <summary>
      /// The static object.Equals handles null on either side before calling the overridden Equals.
      /// </summary>
      public static bool operator ==(CustomizationBackgroundData left, CustomizationBackgroundData right) => Equals(left, right);

      public static bool operator !=(CustomizationBackgroundData left, CustomizationBackgroundData right) => !Equals(left, right);
    }
    
    [Serializable]
    public class UnityOptionCustomizationBackgroundData : UnityOption<CustomizationBackgroundData> {
      public UnityOptionCustomizationBackgroundData(Option<CustomizationBackgroundData> value) : base(value) { }
    }

    /// <summary>
    /// A concrete option type so Unity can serialize the optional level-block layout.
    /// </summary>
    [Serializable] public class LevelsFromBlocksOpt : UnityOption<LevelsFromBlocks> { }

    [Serializable]
    public class LevelFromBlocks {
      [Collection(AlwaysExpanded = true), Expandable(AlwaysExpanded = true)]
      public BlockData[] blocks;

      LevelFromBlocks() { }
      public LevelFromBlocks(BlockData[] blocks) { this.blocks = blocks; }
      /// <summary>
      /// Wraps a Unity object in a scene reference to a LevelBlockBinding and places it at a zero
      /// offset.
      /// </summary>
      public static BlockData fromBlock(UnityEngine.Object block) => new BlockData(new LevelBlockBindingSceneRef(block));

      [Serializable]
      public class LevelBlockBindingSceneRef : RuntimeSceneRefWithComponent<LevelBlockBinding> {
        public LevelBlockBindingSceneRef(UnityEngine.Object o) : base(o) { }
      }
      [Serializable]
      public class BlockData {
        [Expandable(AlwaysExpanded = true)]
        public LevelBlockBindingSceneRef scene;
        public Vector2 offset;

        BlockData() { }
        /// <summary>
        /// offset defaults to the zero vector when not given.
        /// </summary>
        public BlockData(LevelBlockBindingSceneRef scene, Vector2 offset = default(Vector2)) {
          this.scene = scene;
          this.offset = offset;
        }
      }
    }

    [Serializable]
    public class LevelsFromBlocks {
      /// <summary>
      /// Only fields are shown; numberOfLevels uses the length of levels to count the world's
      /// levels.
      /// </summary>
      public RuntimeSceneRef worldDataScene;
      [Collection(AlwaysExpanded = true)]
      public LevelFromBlocks[] levels;
      [Help(HelpType.Info, "If this is false, removes all enemy bikers from the blocks. " +
                           "This is needed if the game does not have biker textures.")]
      public bool supportsEnemyBikers = true;
    }

    [Serializable, AdvancedInspector(true)]
    public class Achievment {
      public AchievementType type;
      [Inspect(methodName: "hasValue")]
      public int value;

      /// <summary>
      /// The value is meaningless for STAR, which is why the inspector hides it and ToString omits
      /// it.
      /// </summary>
      bool hasValue => type != AchievementType.STAR;

      /// <summary>
      /// For example, TIME with value 30 prints "[TIME: 30]", and STAR prints "[STAR]".
      /// </summary>
      public override string ToString() {
        var valueText = hasValue ? $": {value}" : "";
        return $"[{type}{valueText}]";
      }

      /// <summary>
      /// Builds player-facing text; TIME formats the value with the finished screen's time format.
      /// The plural suffix is added only above 1, so 1 gives "Do 1 Backflip" and 3 gives "Do 3
      /// Backflips". An enum value not listed here throws.
      /// </summary>
      public string description() {
        switch (type) {
          case AchievementType.TIME:
            return $"Complete level in {LevelFinishedScreenAdvanced.Init.timeFormat(value)}";
          case AchievementType.STAR:
            return "Find special star";
          case AchievementType.BACKFLIPS:
            var s = value > 1 ? "s" : "";
            return $"Do {value} Backflip{s}";
          case AchievementType.FRONTFLIPS:
            s = value > 1 ? "s" : "";
            return $"Do {value} Frontflip{s}";
          default:
            throw new ArgumentOutOfRangeException();
        }
      }
    }

    public enum AchievementType {
      TIME,
      STAR,
      BACKFLIPS,
      FRONTFLIPS
    }

    [Serializable, Expandable(AlwaysExpanded = true)]
    public class LevelAchievments {
      [DisplayAsParent]
      public RuntimeSceneRef sceneRef;

      [DisplayAsParent(false)] public Achievment achievement1 = new Achievment();

      [DisplayAsParent(false)] public Achievment achievement2 = new Achievment();
      /// <summary>
      /// Stays at -2 until init parses it from sceneRef.
      /// </summary>
      public LevelNumber levelNumber { get; set; } = new LevelNumber(-2);

      public void init() {
        levelNumber = parseLevelNumber();
      }

      /// <summary>
      /// An empty scene name gives -1. Otherwise the last space-separated token is parsed, so "W1
      /// Level 7" gives 7. A last token that is not a number makes int.Parse throw.
      /// </summary>
      LevelNumber parseLevelNumber() {
        var v = sceneRef.sceneName.name.isEmpty()
          ? -1
          : int.Parse(sceneRef.sceneName.name.Split(' ').Last());
        return new LevelNumber(v);
      }

      /// <summary>
      /// Parses the scene name again instead of printing levelNumber, so it shows the parsed number
      /// even before init.
      /// </summary>
      public override string ToString() {
        return $"Level: [{parseLevelNumber()}], 1: {achievement1}, 2: {achievement2}";
      }
    }

    /// <summary>
    /// Finds the entry whose levelNumber matches levelId. When there is none, it logs a warning if
    /// warnings are enabled and returns a fresh LevelAchievments with default achievements and a
    /// level number of -2.
    /// </summary>
    public LevelAchievments getAchievements(LevelId levelId) => 
      achievements
        .find(a => a.levelNumber == levelId)
        .getOrElse(() => {
          if (Log.d.isWarn()) Log.d.warn($"No achievements for {levelId}!");
          return new LevelAchievments();
        });
    
    /// <summary>
    /// For example, sceneName "W1", levelIndexOffset 10 and level 3 give "W1 Level 13".
    /// </summary>
    public SceneName getLevelLabel(LevelNumber level) => new SceneName($"{sceneName} Level {level.value + levelIndexOffset}");

    /// <summary>
    /// Lazily yields labels for levels 1 through numberOfLevels inclusive; a count of zero or less
    /// yields nothing.
    /// </summary>
    public IEnumerable<SceneName> getAllLevelLabels() {
      for (var i = 1; i <= numberOfLevels; i++)
        yield return getLevelLabel(new LevelNumber(i));
    }

    /// <summary>
    /// Outside advanced mode no entry is parsed, so each levelNumber keeps its default of -2 when
    /// getAchievements compares it.
    /// </summary>
    public void init() {
      if (isAdvanced) foreach (var levelAchievements in achievements) {
        levelAchievements.init();
      }
    }

    /// <summary>
    /// Unity calls OnValidate in the editor when values change; this forwards the call to the IAP
    /// data's own validation.
    /// </summary>
    public void OnValidate() => iapData.onValidate();
  }
}
