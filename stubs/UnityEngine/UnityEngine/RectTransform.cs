// Stand-in for UnityEngine.RectTransform: the Transform of a UI object (placed in screen pixels by the scripts).
namespace UnityEngine
{
    public class RectTransform : Transform
    {
    }
}
