// Stand-in for Unity's immediate-mode GUILayout: it draws nothing, as the rest of the stand-in's rendering,
// and no button is ever pressed.
namespace UnityEngine
{
    public static class GUILayout
    {
        public static void Label(string text)
        {
        }

        public static bool Button(string text)
        {
            return false;
        }

        public static void BeginHorizontal()
        {
        }

        public static void EndHorizontal()
        {
        }
    }
}
