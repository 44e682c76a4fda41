// Stands in for HyphenationJpn, the Japanese line-breaking helper for UI Text: SetText puts the text on
// the Text component and returns it. Nothing is drawn here, so no line breaks are worked out.
using UnityEngine.UI;

public static class HyphenationJpn
{
    public static string SetText(Text text, string str)
    {
        text.text = str;
        return str;
    }
}
