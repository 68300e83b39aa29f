// Stand-in for the game engine (UnityEngine.Resources): Load, which the control-room UI calls for
// its panels. The engine reads the project's assets; a stand-in has none, so the example host puts
// the ones it uses in assets.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>
        /// Host: assets by path, e.g. "Prefabs/ConfirmPanel".
        /// </summary>
        public static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// The asset at path, or null when there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            assets.TryGetValue(path, out asset);
            return asset as T;
        }
    }
}
