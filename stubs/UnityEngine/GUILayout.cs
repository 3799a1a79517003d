// Stand-in for UnityEngine.GUILayout (Unity IMGUI): layout does nothing; controls show their text in
// GUI.lines and take the host's queued clicks by label (see GUI), and sliders the values it slid.
using System.Globalization;

namespace UnityEngine {
    public static class GUILayout {
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }

        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

        public static void Label(string text, params GUILayoutOption[] options) { GUI.Show(text); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Show(text); }

        public static bool Button(string text, params GUILayoutOption[] options) {
            GUI.Show("[" + text + "]");
            return GUI.Clicked(text);
        }

        // A click flips the value.
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) {
            if (GUI.Clicked(text)) {
                value = !value;
            }
            GUI.Show((value ? "[x] " : "[ ] ") + text);
            return value;
        }

        // The index of the clicked label, else the selection given; the selected one is starred.
        public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) {
            for (int i = 0; i < texts.Length; i++) {
                if (GUI.Clicked(texts[i])) {
                    selected = i;
                    break;
                }
            }
            string line = string.Empty;
            for (int i = 0; i < texts.Length; i++) {
                line += (i > 0 ? " | " : string.Empty) + (i == selected ? "*" : string.Empty) + texts[i];
            }
            GUI.Show(line);
            return selected;
        }

        // The value the host slid this frame's Nth slider to (Host.Slide), else the value given.
        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) {
            GUI.Show(string.Format(CultureInfo.InvariantCulture, "<{0} in {1}..{2}>", value, leftValue, rightValue));
            float slid;
            if (Host.guiSlides.TryGetValue(++GUI.sliders, out slid)) {
                value = Mathf.Clamp(slid, Mathf.Min(leftValue, rightValue), Mathf.Max(leftValue, rightValue));
            }
            return value;
        }
    }
}
