using System;
using JetBrains.Annotations;
using UnityEngine;

namespace com.beltelor.LORVARELGame.LocalNotifications {
  /// <summary>The titles and body texts that a local notification picks from.</summary>
  [Serializable]
  public class NotificationTextsLists {
    static readonly System.Random random = new System.Random();

    [SerializeField, NotNull] string[] titles;
    [SerializeField, NotNull] string[] texts;

    /// <summary>Picks a title and a text at random; a list that is empty gives the default.</summary>
    public NotificationTexts randomLocalNotificationText(string defaultTitle, string defaultText) =>
      new NotificationTexts(pick(titles, defaultTitle), pick(texts, defaultText));

    static string pick(string[] list, string orElse) => list.Length == 0 ? orElse : list[random.Next(list.Length)];
  }
}
