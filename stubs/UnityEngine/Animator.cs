// Stand-in for Unity's Animator (engine not in the repo): holds the playback speed; no animation is evaluated.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
    }
}
