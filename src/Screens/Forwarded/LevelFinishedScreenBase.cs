/*
 * An empty component type that LevelFinishedScreenAdvanced derives from; it adds no members.
 */
using UnityEngine;

namespace Assets.Code.Screens.Forwarded {
  public class LevelFinishedScreenBase : MonoBehaviour { }
}
