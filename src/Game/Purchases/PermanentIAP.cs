using System;
using com.beltelor.LORVARELLib.Extensions;
using com.beltelor.LORVARELLib.Logger;

namespace com.beltelor.LORVARELGame.Purchases {
  /// <summary>A purchase that the player owns for good, such as a world.</summary>
  [Serializable]
  public class PermanentIAP {
    /// <summary>The store's product id. It also keys the world's generated cars.</summary>
    public string uniqueId;
    public LanguageListing defaultLanguageListing;

    [Serializable]
    public class LanguageListing {
      public string title;
    }

    public void onValidate() {
      if (uniqueId.isEmpty())
        Log.d.error($"{nameof(PermanentIAP)} \"{defaultLanguageListing.title}\" has no {nameof(uniqueId)}!");
    }
  }
}
