// Stand-in for Unity's Halo: the glow behaviour that has no public type, reached only by name (GetComponent("Halo")).
namespace UnityEngine
{
    internal sealed class Halo : Behaviour
    {
    }
}
