/*
 * A concrete UnityOption subclass for an optional GraphicStyle asset that adds nothing.
 */
using System;
using com.beltelor.LORVARELLib.unity_serialization;

namespace com.beltelor.LORVARELGame.Components {
  [Serializable] public class UnityOptionGraphicStyle : UnityOption<GraphicStyle> { }
}
