/*
 * Checks that a coin count written to GameCoinsModel is saved, shown and read back, even by a new
 * model, and that negative counts become zero.
 */
using Assets.Code.Models;
using com.beltelor.LORVARELLib.Reactive;
using UnityEngine;
using Xunit;

public class GameCoinsModelTests {
  [Fact]
  public void coinsAreSavedShownAndReadBackNeverBelowZero() {
    // Clears the in-memory prefs so that coins from an earlier test cannot leak in.
    PlayerPrefs.DeleteAll();
    var model = new GameCoinsModel(RxRef.a(false));
    model.coins = 250;
    Assert.Equal((250, 250, 250), (model.coins, model.savedCoins, model.viewCoins));
    var reopened = new GameCoinsModel(RxRef.a(false));
    Assert.Equal((250, 250), (reopened.coins, reopened.viewCoins));

    model.coins = -5;
    Assert.Equal((0, 0, 0), (model.coins, model.savedCoins, model.viewCoins));
    model.viewCoins = 40;
    Assert.Equal((0, 40), (model.coins, model.viewCoins));
  }
}
