/*
 * An empty component type for a level block that declares no members.
 */
using UnityEngine;

namespace Code.LevelBlocks {
  public class LevelBlockBinding : MonoBehaviour { }
}
