/*
 * Supplies the colour names for the syntax-highlighting text box. Each one is read from its own
 * value under C_REG_ADR and replaced by a fixed default when nothing is stored there. Every
 * property reads the registry afresh on each access, so a changed value takes effect on the next
 * read.
 */
namespace Video_Syntaxhighlight {
  class MyRegistry {
    public static string C_REG_ADR = "SOFTWARE\\COMPANY\\WPF-Syntaxhighlight";

    public static string NormalTextColor { get { return readColor("NormalTextColor", "Black"); } }
    public static string HighlightColor { get { return readColor("HighlightColor", "LightBlue"); } }
    public static string SpecialCharsColor { get { return readColor("SpecialCharsColor", "Red"); } }
    public static string CommentColor { get { return readColor("CommentColor", "LightYellow"); } }
    public static string LinenumberColor { get { return readColor("LinenumberColor", "LightBlue"); } }
    public static string BackgroundColor { get { return readColor("BackgroundColor", "White"); } }
    public static string BackgroundLinenumberColor { get { return readColor("BackgroundLinenumberColor", "LightGray"); } }

    // the colour stored under the key, else the default
    private static string readColor(string key, string defaultColor) {
      string color = Basis.ReadRegString(C_REG_ADR, key);
      // A zero-length result counts as not stored, e.g. no CommentColor value gives "LightYellow".
      return color.Length > 0 ? color : defaultColor;
    }
  }
}
