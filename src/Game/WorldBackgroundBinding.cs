/*
 * An empty asset type for a world's background that declares no members.
 */
using UnityEngine;

namespace com.beltelor.LORVARELGame {
  public class WorldBackgroundBinding : ScriptableObject { }
}
