// Stand-in for the AdvancedInspector editor plug-in: its attributes only, which shape the
// inspector and have no behaviour at run time.
using System;

namespace AdvancedInspector {
  public enum InspectorLevel { Basic, Advanced }
  public enum HelpType { Info, Error }

  public class AdvancedInspectorAttribute : Attribute {
    public AdvancedInspectorAttribute(bool expandable) { }
  }
  public class InspectAttribute : Attribute {
    public InspectAttribute(InspectorLevel level = InspectorLevel.Basic, string methodName = "") { }
  }
  public class HelpAttribute : Attribute {
    public HelpAttribute(HelpType type, string message) { }
  }
  public class ReadOnlyAttribute : Attribute { }
  public class GroupAttribute : Attribute {
    public GroupAttribute(string name) { }
  }
  public class CollectionAttribute : Attribute {
    public bool AlwaysExpanded { get; set; }
  }
  public class ExpandableAttribute : Attribute {
    public bool AlwaysExpanded { get; set; }
  }
  public class DisplayAsParentAttribute : Attribute {
    public DisplayAsParentAttribute(bool displayAsParent = true) { }
  }
}
