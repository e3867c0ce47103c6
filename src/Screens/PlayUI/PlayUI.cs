/*
 * An empty component type for the play screen's UI that declares no members.
 */
using UnityEngine;

namespace Assets.Code.Screens.PlayUI {
  public class PlayUI : MonoBehaviour { }
}
