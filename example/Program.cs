// The start: does the engine's part for one world asset (creates the WorldBinding component, fills
// it from the world's JSON file, validates and inits it, as the running game does), then drives the
// world's jobs and prints what they give.
// Usage: dotnet run -- [world.json] [coins]
using System;
using System.IO;
using System.Linq;
using Assets.Code;
using Assets.Code.Models;
using com.beltelor.LORVARELGame;
using com.beltelor.LORVARELLib.Reactive;
using UnityEngine;

var file = args.Length > 0 ? args[0] : "world.json";
Application.isPlaying = true;
var world = new GameObject(Path.GetFileNameWithoutExtension(file)).AddComponent<WorldBinding>();
JsonUtility.FromJsonOverwrite(File.ReadAllText(file), world);
world.OnValidate();
world.init();

Console.WriteLine($"prefix: {world.prefix}, scene name: {world.sceneName}");
Console.WriteLine($"levels: {world.numberOfLevels}");
foreach (var label in world.getAllLevelLabels()) {
  // An achievement entry names its level's scene, whose label ends in the level's number.
  var level = new LevelId(new LevelNumber(int.Parse(label.name.Split(' ').Last())));
  var achievements = world.getAchievements(level);
  Console.WriteLine($"  {label.name}: {achievements.achievement1.description()}; {achievements.achievement2.description()}");
}
Console.WriteLine($"starting hp: {world.playerStartingHp}");
var notification = world.notificationTexts;
Console.WriteLine($"notification: {notification.title} / {notification.text}");
try {
  Console.WriteLine($"cars: {string.Join(", ", world.cars.a.Select(car => car.name))}");
} catch (InvalidOperationException e) {
  Console.WriteLine($"cars: {e.Message}");
}
Console.WriteLine($"world-select play icon: {world.worldSelectPlayIcon?.name}");

if (args.Length > 1) {
  var model = new GameCoinsModel(RxRef.a(false));
  model.coins = int.Parse(args[1]);
  Console.WriteLine($"coins: saved {model.savedCoins}, shown {model.viewCoins}, read {model.coins}");
  Console.WriteLine($"a new model reads: {new GameCoinsModel(RxRef.a(false)).coins}");
}
