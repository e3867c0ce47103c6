/*
 * An empty component type for a car; it declares no members.
 */
using UnityEngine;

namespace Assets.Code.Cars {
  public class BaseCar : MonoBehaviour { }
}
