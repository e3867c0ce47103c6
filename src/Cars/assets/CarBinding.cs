/*
 * An empty asset type for one car; CarsGroup lists these per world.
 */
using UnityEngine;

namespace Assets.Code.Cars.assets {
  public class CarBinding : ScriptableObject { }
}
