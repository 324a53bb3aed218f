// Stand-in for Unity's UnityEngine.Object: the base of every engine object.
namespace UnityEngine
{
    public class Object
    {
    }
}
