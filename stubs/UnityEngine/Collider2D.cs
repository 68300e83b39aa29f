// Stand-in for the game engine (UnityEngine.Collider2D, BoxCollider2D): only the members the
// control-room scripts call (enabled). No physics.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }
}
