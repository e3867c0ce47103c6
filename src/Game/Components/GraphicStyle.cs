/*
 * An empty ScriptableObject asset type that declares no members or data.
 */
using UnityEngine;

namespace com.beltelor.LORVARELGame.Components {
  public class GraphicStyle : ScriptableObject { }
}
