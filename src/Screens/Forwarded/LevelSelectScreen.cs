/*
 * An empty component type for the level-select screen that declares no members.
 */
using UnityEngine;

namespace Assets.Code.Screens.Forwarded {
  public class LevelSelectScreen : MonoBehaviour { }
}
