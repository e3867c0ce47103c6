using UnityEngine;

namespace Assets.Code.Cars.assets {
  /// <summary>The cars that the editor generates for one world.</summary>
  public class CarsGroup : ScriptableObject {
    public CarBinding[] cars;
  }
}
