// Stand-in for the game engine's text component (TMPro.TextMeshPro): only the members the
// control-room scripts call. Nothing is drawn; text and color are kept to be read back.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text { get; set; } = string.Empty;
        public Color color { get; set; } = Color.white;
    }
}
