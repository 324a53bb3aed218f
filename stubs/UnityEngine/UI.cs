// Stand-in for Unity's uGUI namespace UnityEngine.UI: the scripts import it and use none of its types,
// so it holds only this marker, which makes the namespace exist.
namespace UnityEngine.UI
{
    internal static class Namespace
    {
    }
}
