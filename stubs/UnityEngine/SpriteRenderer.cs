// Stand-in for the game engine (UnityEngine.SpriteRenderer, Sprite): only the members the
// control-room scripts call. Nothing is drawn; the values set are kept to be read back.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
        public bool enabled { get; set; } = true;
        /// <summary>
        /// The engine works it out from the sprite and the scale; here it is whatever was set (zero).
        /// </summary>
        public Bounds bounds { get; set; }
    }

    public class Sprite : Object
    {
    }
}
