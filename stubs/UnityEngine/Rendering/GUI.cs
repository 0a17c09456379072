// Stand-in for UnityEngine's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUIContent, GUISkin, TextEditor) (the engine can't be had here):
// nothing is drawn and no button is ever pressed.
namespace UnityEngine
{
    public static class GUI
    {
        static GUISkin s_Skin;

        public static GUISkin skin
        {
            get { if (s_Skin == null) s_Skin = new GUISkin(); return s_Skin; }
            set { s_Skin = value; }
        }

        public static Color color { get; set; } = Color.white;

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }

        /// <summary>Nothing is typed here: the text comes back unchanged.</summary>
        public static string TextField(string text, params GUILayoutOption[] options) { return text; }

        public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption(); }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    public class GUIContent
    {
        public GUIContent() { text = ""; }
        public GUIContent(string text) { this.text = text; }

        public string text { get; set; }
    }

    public sealed class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyle() { }

        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();

        /// <summary>An estimate (no fonts here): 0.6 of the font size per character, 1.2 of it per line; the default size is 12.</summary>
        public Vector2 CalcSize(GUIContent content)
        {
            float size = fontSize > 0 ? fontSize : 12f;
            string text = content == null || content.text == null ? "" : content.text;
            int lines = 1, longest = 0, current = 0;
            foreach (char c in text)
            {
                if (c == '\n') { lines++; current = 0; continue; }
                current++;
                if (current > longest) longest = current;
            }
            return new Vector2(Mathf.Ceil(longest * size * 0.6f), Mathf.Ceil(lines * size * 1.2f));
        }
    }

    public sealed class GUISkin : Object
    {
        public GUIStyle label { get; set; } = new GUIStyle();
    }

    /// <summary>Copy puts the text on a clipboard kept in the process (there is no system clipboard here).</summary>
    public class TextEditor
    {
        internal static string s_Clipboard = "";

        public string text { get; set; } = "";

        public void OnFocus() { }

        public void Copy() { s_Clipboard = text ?? ""; }
    }
}
