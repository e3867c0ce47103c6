/*
 * Carries one notification's title and body text, which are fixed at construction.
 */
namespace com.beltelor.LORVARELGame.LocalNotifications {
  public struct NotificationTexts {
    public readonly string title, text;

    public NotificationTexts(string title, string text) {
      this.title = title;
      this.text = text;
    }
  }
}
