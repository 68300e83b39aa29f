// Stand-in for the game engine (UnityEngine.Component, Behaviour, MonoBehaviour): only the members
// the control-room scripts call, plus isActiveAndEnabled, which the example host reads.
namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;

        /// <summary>
        /// Host: the engine runs Start and Update only on these.
        /// </summary>
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    /// <summary>
    /// The engine calls a script's Awake, Start, Update, OnMouseUpAsButton (a click on its collider)
    /// and OnApplicationQuit by name; the example host does.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
    }
}
