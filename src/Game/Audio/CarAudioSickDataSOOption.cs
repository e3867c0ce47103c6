/*
 * A concrete UnityOption subclass that holds an optional SickCarAudioData asset and adds nothing.
 */
using System;
using com.beltelor.LORVARELLib.unity_serialization;

namespace com.beltelor.LORVARELGame.Audio {
  [Serializable] public class CarAudioSickDataSOOption : UnityOption<SickCarAudioData> { }
}
