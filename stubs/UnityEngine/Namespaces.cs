// Stand-in for the game engine and its tween plug-in: namespaces the control-room scripts name in a
// using directive and use nothing from.
namespace UnityEngine.UI
{
}

namespace UnityEngine.SceneManagement
{
}

namespace DG.Tweening
{
}
