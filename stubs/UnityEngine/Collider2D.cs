// Stand-in for Unity's Collider2D (engine not in the repo): a 2D collider that can be enabled or disabled; no physics is solved.
namespace UnityEngine
{
    public class Collider2D : Behaviour { }
}
