/*
 * A concrete UnityOption subclass for an optional AudioClip that adds no members.
 */
using System;
using com.beltelor.LORVARELLib.unity_serialization;
using UnityEngine;

namespace com.beltelor.LORVARELGame.Audio {
  [Serializable] public class UnityOptionAudioClip : UnityOption<AudioClip> { }
}
