using UnityEngine;

public class PannelManager
{
    /// <summary>
    /// A new panel made from the prefab at path; an empty object of that name if there is none.
    /// </summary>
    public static GameObject CreatePannel(string path)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            Debug.Log("没有面板: " + path);
            return new GameObject(path);
        }
        return Object.Instantiate(prefab, null, false);
    }
}
