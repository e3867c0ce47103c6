/*
 * An empty component type for the car-select screen that declares no members.
 */
using UnityEngine;

namespace Assets.Code.Screens.Forwarded {
  public class CarSelectScreenBase : MonoBehaviour { }
}
